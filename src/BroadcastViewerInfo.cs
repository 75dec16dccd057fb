/*
 * Carries an IP address, a port and a DNS name for a broadcast viewer. The values are fixed in the
 * constructor and exposed only through getters, so the object cannot change after it is created.
 */
using System.Runtime.CompilerServices;

namespace Cameras
{
    /// <summary>
    /// Class to be used for the broadcasting projects
    /// </summary>
    public sealed class BroadcastViewerInfo
    {
        /// <summary>
        /// None of the three values is checked, so null strings, or a port outside 0 to 65535, are
        /// stored and returned unchanged.
        /// </summary>
        readonly string ipAddress;
        readonly int port;
        readonly string dnsName;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BroadcastViewerInfo(string ipAddress, int port, string dnsName)
        {
            this.ipAddress = ipAddress;
            this.port = port;
            this.dnsName = dnsName;
        }

        #region Properties

        public string IPAddress
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ipAddress; }
        }

        public int Port
        {

            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return port; }
        }
        
        public string DnsName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return dnsName; }
        }

        #endregion
    }
}
