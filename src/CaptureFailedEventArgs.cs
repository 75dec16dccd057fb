/*
 * Carries the reason and text of a failed capture to event handlers. Both values are set once by
 * the constructor and exposed through get-only properties.
 */
using System;
using Cameras.FrameGrabber;
using System.Runtime.CompilerServices;

namespace Cameras
{
    /// <summary>
    /// Event data for capture fail of camera object.
    /// </summary>
    public sealed class CaptureFailedEventArgs
        : EventArgs
    {
        /// <summary>
        /// No checks are made, so a null description is passed on as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CaptureFailedEventArgs(CaptureFailureReason failureReason,
                                      string failureDescription)
        {
            this.failureReason = failureReason;
            this.failureDescription = failureDescription;
        }

        public CaptureFailureReason FailureReason
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return failureReason;
            }
        }

        public string FailureDescription
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return failureDescription;
            }
        }

        /// <summary>
        /// Readonly backing fields keep the event data fixed after construction.
        /// </summary>
        readonly CaptureFailureReason failureReason;

        readonly string failureDescription;
    }
}
