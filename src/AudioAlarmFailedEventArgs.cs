using System;
using System.Runtime.CompilerServices;

namespace Cameras
{
    /// <summary>
    /// Gives some information about the exception that happened while
    /// attempting to start an audio alarm
    /// </summary>
    public sealed class AudioAlarmFailedEventArgs : EventArgs
    {
        readonly Exception exception;

        #region audioalarmfailedeventargs

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AudioAlarmFailedEventArgs(Exception exception)
        {
            this.exception = exception;
        }

        #endregion

        #region Properties

        public Exception Exception
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return exception; }
        }

        #endregion
    }
}
