/*
 * Event data that carries the reason a capture stopped.
 */
using System;
using System.Runtime.CompilerServices;

namespace Cameras
{
    /// <summary>
    /// The class is not sealed, so a derived type may extend it. The reason is assigned once,
    /// through the private setter, and any value of the enum type is accepted.
    /// </summary>
    public class CaptureStoppedEventArgs : EventArgs
    {
        #region Properties

        CaptureStopReason reason;

        public CaptureStopReason Reason
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return reason; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { reason = value; }
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CaptureStoppedEventArgs(CaptureStopReason reason)
        {
            Reason = reason;
        }
    }
}
