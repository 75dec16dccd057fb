/*
 * Adds no members to the base email event data. Unlike the sent, started and stopped variants,
 * this class is not sealed, so other types can derive from it.
 */
using System.Runtime.CompilerServices;

namespace Cameras
{
    public class StartingEmailNotificationEventArgs : EmailNotificationEventArgs
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StartingEmailNotificationEventArgs(EmailType emailType)
            : base(emailType)
        {
        }
    }
}
