/*
 * Holds three integer audio parameters as a mutable value type. Because it is a struct, reading it
 * out of a property or passing it to a method gives a copy, so setting a field on that copy leaves
 * the original unchanged.
 */
using System.Runtime.CompilerServices;

namespace Cameras
{
    public struct AudioFormat
    {
        #region Properties

        /// <summary>
        /// In a default AudioFormat all three fields are zero, and no setter checks its input, so
        /// zero or negative values are stored as given.
        /// </summary>
        int bitsPerSample;
        int sampleRate;
        int channels;

        public int BitsPerSample
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return bitsPerSample; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { bitsPerSample = value; }
        }

        public int SampleRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return sampleRate; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { sampleRate = value; }
        }

        public int Channels
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return channels; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { channels = value; }
        }

        #endregion
    }
}
