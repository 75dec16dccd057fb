/*
 * Base event data for email notification events, holding the email type. The sent, started,
 * stopped, failed and starting variants derive from it and pass their type to this constructor.
 */
using System;
using System.Runtime.CompilerServices;

namespace Cameras
{
    public class EmailNotificationEventArgs : EventArgs
    {
        EmailType emailType;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EmailNotificationEventArgs(EmailType emailType)
        {
            this.EmailType = emailType;
        }

        #region Properties

        /// <summary>
        /// The setter is private, so derived classes cannot change the type either. Only this
        /// constructor assigns it.
        /// </summary>
        public EmailType EmailType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return emailType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { emailType = value; }
        }

        #endregion
    }
}
