/*
 * Marks that an email notification of the given type started, adding no data beyond the base type.
 */
using System.Runtime.CompilerServices;

namespace Cameras
{
    public sealed class EmailNotificationStartedEventArgs : EmailNotificationEventArgs
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EmailNotificationStartedEventArgs(EmailType emailType)
            : base(emailType)
        {
        }
    }
}
