using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace AviFileWriter
{
    /// <summary>
    /// A video stream of an AVI file being written: every frame is stored as an uncompressed 24-bit
    /// DIB (bottom-up rows, each padded to four bytes). The size is fixed by the stream's first frame.
    /// There are no codecs here, so the compress options are kept but the frames are never compressed.
    /// </summary>
    public class VideoStream : AviStream
    {
        private readonly AviManager owner;
        private readonly Avi.AVICOMPRESSOPTIONS compressOptions;
        private int frameCount;

        internal VideoStream(AviManager owner, int streamIndex, Avi.AVICOMPRESSOPTIONS compressOptions, double frameRate, int width, int height)
        {
            this.owner = owner;
            this.compressOptions = compressOptions;
            StreamIndex = streamIndex;
            FrameRate = frameRate;
            Width = width;
            Height = height;
            writeCompressed = false;
            aviStream = GCHandle.ToIntPtr(GCHandle.Alloc(this));
        }

        internal int StreamIndex { get; }
        internal double FrameRate { get; }
        internal int Width { get; }
        internal int Height { get; }
        internal int FrameCount => frameCount;
        internal int FrameSize => Stride * Height;
        private int Stride => (Width * 3 + 3) & ~3;

        /// <summary>
        /// Appends the bitmap as the stream's next frame.
        /// </summary>
        public void AddFrame(Bitmap bmp)
        {
            if (bmp.Width != Width || bmp.Height != Height)
                throw new ArgumentException(string.Format("Frame is {0}x{1}, the stream's frames are {2}x{3}", bmp.Width, bmp.Height, Width, Height));

            byte[] bits = new byte[FrameSize];
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            try
            {
                // A DIB stores its bottom row first.
                for (int y = 0; y < Height; y++)
                    Marshal.Copy(data.Scan0 + (Height - 1 - y) * data.Stride, bits, y * Stride, Width * 3);
            }
            finally
            {
                bmp.UnlockBits(data);
            }

            owner.WriteChunk(StreamIndex, "db", bits);
            frameCount++;
        }

        /// <summary>
        /// Writes this stream's frames alone into a new AVI file.
        /// </summary>
        public override void ExportStream(string fileName)
        {
            AviManager target = new AviManager(fileName, false);
            try
            {
                VideoStream copy = target.AddVideoStream(compressOptions, FrameRate, Width, Height);
                foreach (byte[] bits in owner.ReadChunks(StreamIndex))
                {
                    target.WriteChunk(copy.StreamIndex, "db", bits);
                    copy.frameCount++;
                }
            }
            finally
            {
                target.Close();
            }
        }
    }
}
