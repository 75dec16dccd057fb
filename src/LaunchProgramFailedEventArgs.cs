using System;
using System.Runtime.CompilerServices;

namespace Cameras
{
    /// <summary>
    /// Provides information to the event handler about an alertLaunchProgramFailed event.
    /// AlertLaunchProgramFailed events are raised when there is a problem encountered launching the desired program.
    /// </summary>
    public class LaunchProgramFailedEventArgs : EventArgs
    {
        #region Properties

        string errorDescription;
        string programName;

        public string ErrorDescription
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return errorDescription; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { errorDescription = value; }
        }

        public string ProgramName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return programName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { programName = value; }
        }
        #endregion

        /// <summary>
        /// Creates a new LaunchProgramFailedEventArgs object with the specified errorDescription
        /// and programName
        /// </summary>
        /// <param name="errorDescription">Description of the error.</param>
        /// <param name="programName">The program that caused the error.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LaunchProgramFailedEventArgs(string errorDescription, string programName)
        {
            ErrorDescription = errorDescription;
            ProgramName = programName;
        }
    }
}
