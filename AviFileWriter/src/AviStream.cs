/*
 * Base for streams in an AVI file, holding the file handle, the raw stream and an optional
 * compressed stream. Close releases the compressed stream only when writeCompressed is set, then
 * releases StreamPointer, which subclasses may override.
 */
using System;

namespace AviFileWriter
{
    public abstract class AviStream
    {
        protected int aviFile;
        protected IntPtr aviStream;

        protected IntPtr compressedStream;
        protected bool writeCompressed;
        
        internal int FilePointer => aviFile;
        internal virtual IntPtr StreamPointer => aviStream;
        internal bool WriteCompressed => writeCompressed;

        public virtual void Close()
        {
            if (writeCompressed)
            {
                Avi.AVIStreamRelease(compressedStream);
            }
            Avi.AVIStreamRelease(StreamPointer);
        }

        public abstract void ExportStream(string fileName);
    }
}
