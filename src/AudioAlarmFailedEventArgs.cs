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

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AudioAlarmFailedEventArgs(Exception exception)
        {
            this.exception = exception;
        }

        #region Properties

        public Exception Exception
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return exception; }
        }

        #endregion
    }
}
