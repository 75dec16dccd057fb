/*
 * Wraps a single broadcast URL string in a mutable reference object.
 */
using System.Runtime.CompilerServices;

namespace Cameras
{
    public sealed class BroadcastInfo
    {
        string broadcastUrl;

        /// <param name="broadcastUrl">The URL to access camera broadcast</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BroadcastInfo(string broadcastUrl)
        {
            // The constructor assigns through the public setter, which stores the value without
            // checks, so a null or empty URL is kept as is.
            BroadcastUrl = broadcastUrl;
        }
        
        public string BroadcastUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return broadcastUrl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { broadcastUrl = value; }
        }
    }
}
