/*
 * Event data for a failed recording, pairing the folder involved with a failure reason.
 */
using System;
using System.Runtime.CompilerServices;

namespace Cameras
{
    public sealed class RecordingFailedEventArgs : EventArgs
    {
        #region Properties

        RecordingFailureReason recordingFailureReason;
        string folderPath;

        public RecordingFailureReason RecordingFailureReason
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return recordingFailureReason; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { recordingFailureReason = value; }
        }

        public string FolderPath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return folderPath; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { folderPath = value; }
        }
        #endregion

        /// <summary>
        /// The parameters take the path first and the reason second, while the body assigns them in
        /// the opposite order. Both go through private setters, so the values are fixed after
        /// construction, and neither is validated.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RecordingFailedEventArgs(string folderPath, RecordingFailureReason recordingFailureReason)
        {
            this.RecordingFailureReason = recordingFailureReason;
            FolderPath = folderPath;
        }
    }
}
