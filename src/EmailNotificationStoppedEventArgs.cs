/*
 * Marks that an email notification of the given type stopped, adding no data beyond the base type.
 */
using System.Runtime.CompilerServices;

namespace Cameras
{
    public sealed class EmailNotificationStoppedEventArgs : EmailNotificationEventArgs
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EmailNotificationStoppedEventArgs(EmailType emailType)
            : base(emailType)
        {
        }
    }
}
