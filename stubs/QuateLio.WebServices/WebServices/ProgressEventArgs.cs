// Stand-in: transfer progress of a web service call (bytes done of the whole).
using System;

namespace QuateLio.WebServices
{
    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(long processedSize, long totalSize)
        {
            ProcessedSize = processedSize;
            TotalSize = totalSize;
        }

        public long ProcessedSize { get; }
        public long TotalSize { get; }
    }
}
