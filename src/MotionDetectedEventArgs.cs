/*
 * Carries a motion event's frame, its motion level and the time the frame arrived. The setters are
 * private, so handlers see the values exactly as the constructor received them.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace Cameras
{
    /// <summary>
    /// Event data for MotionDetected event of camera object.
    /// </summary>
    public sealed class MotionDetectedEventArgs
        : EventArgs
    {
        /// <summary>
        /// The Image is stored by reference and not copied, so its lifetime follows whoever created
        /// it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MotionDetectedEventArgs(Image motionFrame, double motionLevel,
                                       DateTime motionFrameArrivedTime)
        {
            MotionLevel = motionLevel;
            MotionFrame = motionFrame;
            MotionFrameArrivedTime = motionFrameArrivedTime;
        }

        /// <summary>
        /// The measured level, stored exactly as passed with no range check.
        /// </summary>
        public double MotionLevel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        public DateTime MotionFrameArrivedTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        public Image MotionFrame
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }
    }
}
