/*
 * Marks that an email notification of the given type was sent, adding no data beyond the base
 * type.
 */
using System.Runtime.CompilerServices;

namespace Cameras
{
    public sealed class EmailNotificationSentEventArgs : EmailNotificationEventArgs
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EmailNotificationSentEventArgs(EmailType emailType)
            : base(emailType)
        {
        }
    }
}
