using System.Runtime.CompilerServices;

namespace Cameras
{
    public sealed class EmailNotificationStoppedEventArgs : EmailNotificationEventArgs
    {
        #region emailnotification
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EmailNotificationStoppedEventArgs(EmailType emailType)
            : base(emailType)
        {
        }
        #endregion
    }
}
