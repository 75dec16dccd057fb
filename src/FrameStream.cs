using System;
using System.Runtime.CompilerServices;

namespace Cameras
{
    /// <summary>
    /// A FrameStream is a high level abstraction of a video stream. It should
    /// be able to provide new frames as they become available and dispose
    /// themselves of resources when Dispose gets called.
    /// </summary>
    public class FrameStream : IFrameStream, IDisposable
    {
        readonly Camera.IFrameStream frameStream;

        event EventHandler<NewFrameArrivedEventArgs> newFrameArrived;

        public event EventHandler<NewFrameArrivedEventArgs> NewFrameArrived
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { newFrameArrived += value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { newFrameArrived -= value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FrameStream(Camera.IFrameStream frameStream)
        {
            this.frameStream = frameStream;
            this.frameStream.NewFrameArrived += OnNewFrameArrived;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnNewFrameArrived(object sender, Camera.NewFrameArrivedEventArgs e)
        {
            TriggerNewFrameArrived(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void TriggerNewFrameArrived(Camera.NewFrameArrivedEventArgs e)
        {
            if(newFrameArrived!=null)
                newFrameArrived(this, new NewFrameArrivedEventArgs(e.Frame));
        }

        #region IFrameStream Members

        #region IDisposable Members

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            frameStream.NewFrameArrived -= OnNewFrameArrived;
            ((IDisposable)frameStream).Dispose();
        }

        #endregion

        #endregion
    }
}
