/*
 * Event data for the start of a broadcast, carrying the broadcasting URL and the reason the
 * broadcast was started.
 */
using System;
using System.Runtime.CompilerServices;

namespace Cameras
{
    public sealed class BroadcastingStartedEventArgs : EventArgs
    {
        readonly string broadcastingUrl;
        /// <summary>
        /// Unlike the readonly URL, this field is writable, and Reason has a public setter. Any
        /// code holding the instance can therefore overwrite the reason after construction, while
        /// the URL stays fixed.
        /// </summary>
        ReasonForStartingBroadcasting reasonForStartingBroadcasting;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BroadcastingStartedEventArgs(string broadcastingUrl, ReasonForStartingBroadcasting reasonForStartingBroadcasting)
        {
            this.broadcastingUrl = broadcastingUrl;
            Reason = reasonForStartingBroadcasting;
        }

        #region Properties

        public string BroadcastingUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return broadcastingUrl; }
        }

        public ReasonForStartingBroadcasting Reason
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return reasonForStartingBroadcasting; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { reasonForStartingBroadcasting = value; }
        }
        #endregion
    }
}
