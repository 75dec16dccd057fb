/*
 * Event data that carries a failure message for a broadcasting failure. The message is set once in
 * the constructor and is read back unchanged, even when it is null.
 */
using System;
using System.Runtime.CompilerServices;

namespace Cameras
{
    public sealed class BroadcastingFailedEventArgs : EventArgs
    {
        readonly string failureMessage;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BroadcastingFailedEventArgs(string failureMessage)
        {
            this.failureMessage = failureMessage;
        }

        #region Properties

        public string FailureMessage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return failureMessage; }
        }

        #endregion
    }
}
