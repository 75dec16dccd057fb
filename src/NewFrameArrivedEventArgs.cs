/*
 * Wraps one Image as event data for handlers; the constructor stores it through a private setter,
 * so handlers can read Frame but cannot replace it.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace Cameras
{
    public class NewFrameArrivedEventArgs : EventArgs
    {
        Image image;

        public Image Frame
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return image; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { image = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public NewFrameArrivedEventArgs(Image frame)
        {
            Frame = frame;
        }
    }
}
