/*
 * Event data that pairs a new IP address with a new broadcasting URL. Both are set once in the
 * constructor through private setters, so handlers can read them but cannot replace them.
 */
using System;
using System.Runtime.CompilerServices;

namespace Cameras
{
    public sealed class BroadcastingIPAddressChangedEventArgs : EventArgs
    {
        string newIPAddress;
        string newBroadcastingUrl;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BroadcastingIPAddressChangedEventArgs(string newIPAddress, string newBroadcastingUrl)
        {
            // The two values are stored independently. Nothing checks that the URL contains the
            // address, and either one may be null.
            IPAddress = newIPAddress;
            BroadcastingUrl = newBroadcastingUrl;
        }

        #region Properties

        public string IPAddress
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return newIPAddress; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { newIPAddress = value; }
        }
       
        public string BroadcastingUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return newBroadcastingUrl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { newBroadcastingUrl = value; }
        }

        #endregion
    }
}
