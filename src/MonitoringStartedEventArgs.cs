/*
 * Event data that carries the reason monitoring started. The reason is set once in the constructor
 * through a private setter, so handlers can read it but cannot change it.
 */
using System;
using System.Runtime.CompilerServices;

namespace Cameras
{
    public sealed class MonitoringStartedEventArgs : EventArgs
    {
        MonitoringStartReason reason;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MonitoringStartedEventArgs(MonitoringStartReason reason)
        {
            Reason = reason;
        }

        #region Properties

        public MonitoringStartReason Reason
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return reason; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { reason = value; }
        }
        #endregion
    }
}
