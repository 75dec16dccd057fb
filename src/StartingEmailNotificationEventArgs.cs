using System.Runtime.CompilerServices;

namespace Cameras
{
    public class StartingEmailNotificationEventArgs : EmailNotificationEventArgs
    {
        #region emailnotification
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StartingEmailNotificationEventArgs(EmailType emailType)
            : base(emailType)
        {
        }
        #endregion
    }
}
