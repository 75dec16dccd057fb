/*
 * Reports a saved photo by its full file name and the reason it was taken. Both values are set
 * only in the constructor; the private setters keep them fixed afterwards.
 */
using System;
using System.Runtime.CompilerServices;

namespace Cameras
{
    /// <summary>
    /// Event data for photo taken event of camera object.
    /// </summary>
    public sealed class PhotoTakenEventArgs
        : EventArgs
    {
        public string FileFullName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        public PhotoCaptureReason PhotoCaptureReason
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        /// <summary>
        /// Arguments are stored without validation, so a null file name reaches handlers as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PhotoTakenEventArgs(string fileFullName, PhotoCaptureReason reason)
        {
            FileFullName = fileFullName;

            PhotoCaptureReason = reason;
        }
    }
}
