using System;
using System.Runtime.CompilerServices;

namespace Cameras
{
    /// <summary>
    /// Used for EventArgs for the RecordingStartedEvent
    /// </summary>
    public class RecordingStartedEventArgs: EventArgs
    {
        #region Properties

        string recordingFilename;
        RecordingStartReason reason;

        /// <summary>
        /// Recording Filename
        /// </summary>
        public string RecordingFilename
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return recordingFilename; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { recordingFilename = value; }
        }

        public RecordingStartReason Reason
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return reason; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { reason = value; }
        }
        #endregion

        /// <summary>
        /// Provides information to the event handler about a recording started event.
        /// </summary>
        /// <param name="recordingFileName">Recording filename</param>
        /// <param name="reason">The reason why a recording has been started</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RecordingStartedEventArgs(string recordingFileName, RecordingStartReason reason)
        {
            RecordingFilename = recordingFileName;
            Reason = reason;
        }
    }
}
