/*
 * Describes a stopped recording: its file, the reason it stopped, and its start and end times.
 * Private setters fix all four after construction; the class is not sealed, so it can be derived
 * from.
 */
using System;
using System.Runtime.CompilerServices;

namespace Cameras
{
    public class RecordingStoppedEventArgs
        : EventArgs
    {
        /// <summary>
        /// The recordingFileName argument is what RecordingFileFullName returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RecordingStoppedEventArgs(string recordingFileName, RecordingStopReason reason,
                                         DateTime startTime, DateTime endTime)
        {
            RecordingFileFullName = recordingFileName;

            Reason = reason;

            StartTime = startTime;

            EndTime = endTime;
        }

        public string RecordingFileFullName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }


        /// <summary>
        /// Why the recording stopped, as passed to the constructor.
        /// </summary>
        public RecordingStopReason Reason
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        public DateTime StartTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        public DateTime EndTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }
    }
}
