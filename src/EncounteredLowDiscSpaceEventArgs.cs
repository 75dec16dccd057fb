/*
 * Event data that names the folder where low disc space was encountered. The path is set once,
 * through a private setter, and is returned unchanged, with no check for null or for whether the
 * folder exists.
 */
using System;
using System.Runtime.CompilerServices;

namespace Cameras
{
    public class EncounteredLowDiscSpaceEventArgs : EventArgs
    {
        #region Properties

        string folderPath;

        public string FolderPath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return folderPath; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { folderPath = value; }
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EncounteredLowDiscSpaceEventArgs(string folderPath)
        {
            FolderPath = folderPath;
        }
    }
}
