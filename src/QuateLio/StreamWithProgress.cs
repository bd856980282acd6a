/*
 * Passes reads through to the wrapped stream and, after each one, raises ProgressChanged with the
 * running total of bytes read and the wrapped stream's length. The wrapper is read-only and
 * forward-only: seeking, writing, setting the position and setting the length all throw
 * NotSupportedException.
 */
using System;
using System.IO;

namespace QuateLio
{
    /// <summary>
    /// Wraps a stream being uploaded and raises ProgressChanged after each read with the bytes read so
    /// far and the length of the wrapped stream.
    /// </summary>
    public class StreamWithProgress : Stream
    {
        public class ProgressChangedEventArgs : EventArgs
        {
            public long BytesRead { get; }
            public long Length { get; }

            public ProgressChangedEventArgs(long bytesRead, long length)
            {
                BytesRead = bytesRead;
                Length = length;
            }
        }

        private readonly Stream _Inner;
        private long _BytesRead;

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        public StreamWithProgress(Stream inner)
        {
            _Inner = inner;
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            int read = _Inner.Read(buffer, offset, count);
            _BytesRead += read;
            // Raised on every read, including the zero-byte read at the end, which repeats the
            // final total. The inner Length is queried each time, so with a stream whose Length
            // throws, every read fails after its bytes were already taken from the inner stream.
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(_BytesRead, _Inner.Length));
            return read;
        }

        public override bool CanRead => _Inner.CanRead;
        public override bool CanSeek => false;
        public override bool CanWrite => false;
        public override long Length => _Inner.Length;
        public override long Position { get => _Inner.Position; set => throw new NotSupportedException(); }
        public override void Flush() => _Inner.Flush();
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
        public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
    }
}
