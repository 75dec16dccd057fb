/*
 * Carries the name and parameter string of a program about to be launched to event handlers. Both
 * are set only by the constructor; the private setters keep them fixed afterwards, and the class
 * is not sealed.
 */
using System;
using System.Runtime.CompilerServices;

namespace Cameras
{
    /// <summary>
    /// Event data for Starting Launch Program event of camera object.
    /// </summary>
    public class StartingLaunchProgramEventArgs : EventArgs
    {
        /// <summary>
        /// Both strings are stored unvalidated; parameters is kept separate from programName.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StartingLaunchProgramEventArgs(string programName, string parameters)
        {
            Parameters = parameters;

            ProgramName = programName;
        }

        public string ProgramName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        public string Parameters
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }
    }
}
