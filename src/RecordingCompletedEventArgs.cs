/*
 * Describes a finished recording by its file's full name and the start and end times passed in.
 * All three properties have private setters, so they are fixed after construction.
 */
using System;
using System.Runtime.CompilerServices;

namespace Cameras
{
    public sealed class RecordingCompletedEventArgs
        : EventArgs
    {
        /// <summary>
        /// No check ties endTime to startTime; the values are stored as given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RecordingCompletedEventArgs(string recordingFileFullName, DateTime startTime,
                                           DateTime endTime)
        {
            RecordingFileFullName = recordingFileFullName;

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
