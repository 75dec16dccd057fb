/*
 * Event data that carries the reason a capture started.
 */
using System;
using System.Runtime.CompilerServices;

namespace Cameras
{
    /// <summary>
    /// The class is not sealed, so a derived type may add data. The reason itself is set once,
    /// through a private setter, and is not validated.
    /// </summary>
    public class CaptureStartedEventArgs : EventArgs
    {
        CaptureStartReason reason;

        public CaptureStartReason Reason
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return reason; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { reason = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CaptureStartedEventArgs(CaptureStartReason reason)
        {
            Reason = reason;
        }
    }
}
