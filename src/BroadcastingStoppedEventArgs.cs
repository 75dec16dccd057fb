/*
 * Event data that carries only the reason a broadcast stopped.
 */
using System;
using System.Runtime.CompilerServices;

namespace Cameras
{
    public sealed class BroadcastingStoppedEventArgs : EventArgs
    {
        ReasonForStoppingBroadcasting reasonForStoppingBroadcasting;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BroadcastingStoppedEventArgs(ReasonForStoppingBroadcasting reasonForStoppingBroadcasting)
        {
            // The private setter fixes the reason once the object is built. No check limits it to
            // the enum's named values, since any integer cast to the enum type is accepted.
            Reason = reasonForStoppingBroadcasting;
        }

        #region Properties

        public ReasonForStoppingBroadcasting Reason
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return reasonForStoppingBroadcasting; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { reasonForStoppingBroadcasting = value; }
        }

        #endregion
    }
}
