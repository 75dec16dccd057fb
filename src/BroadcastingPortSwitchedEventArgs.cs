/*
 * Event data that carries the new broadcasting port number, held in a readonly field set at
 * construction.
 */
using System;
using System.Runtime.CompilerServices;

namespace Cameras
{
    public sealed class BroadcastingPortSwitchedEventArgs : EventArgs
    {
        readonly int portNumber;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BroadcastingPortSwitchedEventArgs(int portNumber)
        {
            this.portNumber = portNumber;
        }

        #region Properties

        /// <summary>
        /// The property name differs from the constructor parameter name, and the value is returned
        /// as given, with no range check.
        /// </summary>
        public int NewBroadcastingPort
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return portNumber; }
        }

        #endregion
    }
}
