using System;
using System.Runtime.CompilerServices;

namespace Cameras
{
    /// <summary>
    /// Event data that carries the reason monitoring stopped. The class is sealed, and the reason
    /// is assigned once through a private setter, so it stays fixed for every handler.
    /// </summary>
    public sealed class MonitoringStoppedEventArgs : EventArgs
    {
        #region Properties

        MonitoringStopReason reason;
        
        public MonitoringStopReason Reason
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return reason; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { reason = value; }
        }
        
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MonitoringStoppedEventArgs(MonitoringStopReason reason)
        {
            Reason = reason;
        }
    }
}
