/*
 * Extends the email notification event data with a failure reason and a free-text description. The
 * email type goes to the base constructor, which runs before the two assignments in this class.
 */
using System.Runtime.CompilerServices;

namespace Cameras
{
    public sealed class EmailNotificationFailedEventArgs : EmailNotificationEventArgs
    {
        #region Properties

        string description;
        EmailFailureReason failureReason;

        public string Description
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return description; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { description = value; }
        }

        public EmailFailureReason FailureReason
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return failureReason; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { failureReason = value; }
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EmailNotificationFailedEventArgs(EmailType emailType, EmailFailureReason failureReason, string description)
            : base(emailType)
        {
            // Both values are assigned through private setters, so the object is read-only to
            // callers once built. The description is stored as given, even when it is null or
            // empty.
            this.Description = description;
            this.FailureReason = failureReason;
        }
    }
}
