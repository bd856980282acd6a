/*
 * Writes a new AVI file in a single pass. Chunk data goes straight into the file after a fixed
 * reserved area. Each chunk's position is recorded in an in-memory index, and the headers are
 * written into the reserved area last. VideoStream objects, and the audio read in AddAudioStream,
 * append through WriteChunk, and ReadChunks can read a stream's payloads back without moving the
 * append point. Close must come last, after all data is written. It appends the idx1 index,
 * patches the 'movi' LIST header, and then fills the space before the data with the RIFF header,
 * the hdrl list and a JUNK chunk.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;

namespace AviFileWriter
{
    /// <summary>
    /// Writes a new AVI file (RIFF 'AVI ', no OpenDML, so under 4 GB): the stream data goes into the
    /// 'movi' list as it comes, and Close writes the headers in front of it (padded with a JUNK chunk)
    /// and the 'idx1' index after it. Streams are numbered in the order they are added.
    /// </summary>
    public class AviManager
    {
        // Where the 'movi' list starts; the headers before it are written on Close.
        private const int MoviListOffset = 4096;
        /// <summary>
        /// Set in the avih flags so readers know an idx1 index follows the data. Every index entry
        /// is marked as a key frame.
        /// </summary>
        private const uint AVIF_HASINDEX = 0x10;
        private const uint AVIIF_KEYFRAME = 0x10;

        private readonly FileStream file;
        /// <summary>
        /// Holds VideoStream and AudioTrack objects. A stream's position in this list is its stream
        /// number in chunk IDs and in the order of the strl lists.
        /// </summary>
        private readonly List<object> streams = new List<object>();
        private readonly List<IndexEntry> index = new List<IndexEntry>();
        /// <summary>
        /// The largest payload written so far, reported in avih as the suggested buffer size.
        /// </summary>
        private int maxChunkSize;

        /// <summary>
        /// Offset is the absolute file position of the chunk's fourcc. Size is the payload length
        /// without any pad byte.
        /// </summary>
        private class IndexEntry
        {
            public int StreamIndex;
            public string ChunkId;
            public long Offset;
            public int Size;
        }

        /// <summary>
        /// Format holds the raw bytes of the .wav fmt chunk. Start and Length are counted in blocks
        /// of BlockAlign bytes, the units used by its stream header.
        /// </summary>
        private class AudioTrack
        {
            public int StreamIndex;
            public byte[] Format;
            public uint AvgBytesPerSec;
            public ushort BlockAlign;
            public uint Start;
            public long Length;
            public int ChunkSize;
        }

        /// <summary>
        /// Creates (or overwrites) the AVI file. Opening an existing file to read is not done here.
        /// </summary>
        public AviManager(string fileName, bool open)
        {
            if (open) throw new NotSupportedException("AviManager writes new AVI files only");

            // FileMode.Create truncates an existing file. The extra 12 bytes leave room for the
            // 'movi' LIST header, so the first chunk starts at 4108.
            file = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite);
            file.SetLength(MoviListOffset + 12);
            file.Position = MoviListOffset + 12;
        }

        /// <summary>
        /// Adds a video stream whose frame size is that of firstFrame; the frame itself is not
        /// written: AddFrame writes every frame.
        /// </summary>
        public VideoStream AddVideoStream(Avi.AVICOMPRESSOPTIONS compressOptions, double frameRate, Bitmap firstFrame)
        {
            return AddVideoStream(compressOptions, frameRate, firstFrame.Width, firstFrame.Height);
        }

        internal VideoStream AddVideoStream(Avi.AVICOMPRESSOPTIONS compressOptions, double frameRate, int width, int height)
        {
            // The number is the count before adding, so streams are numbered 0, 1, 2 in the order
            // they are added, whether video or audio.
            VideoStream stream = new VideoStream(this, streams.Count, compressOptions, frameRate, width, height);
            streams.Add(stream);
            return stream;
        }

        /// <summary>
        /// Adds the sound of a .wav file as a stream starting with the video frame startAtFrameIndex.
        /// </summary>
        public void AddAudioStream(string waveFileName, int startAtFrameIndex)
        {
            byte[] wave = File.ReadAllBytes(waveFileName);
            if (wave.Length < 12 || Encoding.ASCII.GetString(wave, 0, 4) != "RIFF" || Encoding.ASCII.GetString(wave, 8, 4) != "WAVE")
                throw new InvalidDataException(waveFileName + " is no WAVE file");

            byte[] format = null;
            int dataOffset = -1, dataLength = 0;
            // The loop walks the RIFF chunks after the 12-byte file header, and stops once fewer
            // than 8 header bytes remain.
            for (int pos = 12; pos + 8 <= wave.Length; )
            {
                string id = Encoding.ASCII.GetString(wave, pos, 4);
                // Clamps a declared size to the bytes actually present, so a truncated file cannot
                // cause a read past the end.
                int size = (int)Math.Min(BitConverter.ToUInt32(wave, pos + 4), (uint)(wave.Length - pos - 8));
                if (id == "fmt ") format = wave.Skip(pos + 8).Take(size).ToArray();
                // The first data chunk is used. If there are several fmt chunks, the last one
                // wins.
                if (id == "data" && dataOffset < 0) { dataOffset = pos + 8; dataLength = size; }
                // RIFF pads odd-sized chunks with one byte.
                pos += 8 + size + (size & 1);
            }
            // At least 16 bytes are needed for the average byte rate at offset 8 and the block
            // alignment at offset 12.
            if (format == null || format.Length < 16 || dataOffset < 0)
                throw new InvalidDataException(waveFileName + " has no format or no sound data");

            AudioTrack track = new AudioTrack();
            track.StreamIndex = streams.Count;
            track.Format = format;
            track.AvgBytesPerSec = BitConverter.ToUInt32(format, 8);
            // A flooring of 1 keeps the divisions below from dividing by zero. Length drops any
            // partial final block.
            track.BlockAlign = Math.Max((ushort)1, BitConverter.ToUInt16(format, 12));
            track.Length = dataLength / track.BlockAlign;
            VideoStream video = streams.OfType<VideoStream>().FirstOrDefault();
            if (video != null && video.FrameRate > 0)
                track.Start = (uint)(startAtFrameIndex / video.FrameRate * track.AvgBytesPerSec / track.BlockAlign);
            // Chunks of about a second of sound, whole blocks each.
            track.ChunkSize = Math.Max(track.BlockAlign, (int)(track.AvgBytesPerSec - track.AvgBytesPerSec % track.BlockAlign));
            streams.Add(track);

            // The whole sound is written now, before any later video chunks. The last chunk may be
            // shorter than the rest.
            for (int pos = 0; pos < dataLength; pos += track.ChunkSize)
            {
                byte[] chunk = new byte[Math.Min(track.ChunkSize, dataLength - pos)];
                Buffer.BlockCopy(wave, dataOffset + pos, chunk, 0, chunk.Length);
                WriteChunk(track.StreamIndex, "wb", chunk);
            }
        }

        internal void WriteChunk(int streamIndex, string type, byte[] data)
        {
            // The ID is the two-digit stream number plus the type, for example "01wb". Offset is
            // taken before the header is written.
            IndexEntry entry = new IndexEntry { StreamIndex = streamIndex, ChunkId = streamIndex.ToString("d2") + type, Offset = file.Position, Size = data.Length };
            // RIFF sizes are 32-bit, so the check runs before anything is written.
            if (entry.Offset + 8 + data.Length > uint.MaxValue)
                throw new IOException("AVI file would pass 4 GB");

            // The writer is flushed but not disposed, because disposing a BinaryWriter would close
            // file.
            BinaryWriter writer = new BinaryWriter(file);
            writer.Write(Encoding.ASCII.GetBytes(entry.ChunkId));
            writer.Write((uint)data.Length);
            writer.Write(data);
            if ((data.Length & 1) != 0) writer.Write((byte)0);
            writer.Flush();

            index.Add(entry);
            maxChunkSize = Math.Max(maxChunkSize, data.Length);
        }

        /// <summary>
        /// Reads back one stream's payloads in written order from a snapshot of the index. The
        /// position is restored when enumeration ends or is disposed, so the next WriteChunk still
        /// appends at the end.
        /// </summary>
        internal IEnumerable<byte[]> ReadChunks(int streamIndex)
        {
            long end = file.Position;
            try
            {
                foreach (IndexEntry entry in index.Where(x => x.StreamIndex == streamIndex).ToList())
                {
                    byte[] data = new byte[entry.Size];
                    file.Position = entry.Offset + 8;
                    // A single Read may return fewer bytes than asked, so it is repeated until the
                    // buffer is full.
                    for (int read = 0; read < data.Length; )
                        read += file.Read(data, read, data.Length - read);
                    yield return data;
                }
            }
            finally
            {
                file.Position = end;
            }
        }

        /// <summary>
        /// Releases the streams and finishes the file: headers, 'movi' list size and index.
        /// </summary>
        public void Close()
        {
            // Closed before moviEnd is taken, so any chunks they write while closing land inside
            // the 'movi' list.
            foreach (VideoStream stream in streams.OfType<VideoStream>())
                stream.Close();

            try
            {
                long moviEnd = file.Position;
                BinaryWriter writer = new BinaryWriter(file);

                // idx1: offsets count from the 'movi' fourcc.
                writer.Write(Encoding.ASCII.GetBytes("idx1"));
                // Each entry is 16 bytes: ID, flags, offset and size.
                writer.Write((uint)(index.Count * 16));
                foreach (IndexEntry entry in index)
                {
                    writer.Write(Encoding.ASCII.GetBytes(entry.ChunkId));
                    writer.Write(AVIIF_KEYFRAME);
                    // Offsets count from the 'movi' fourcc at 4104, so the first chunk, at 4108,
                    // gets offset 4.
                    writer.Write((uint)(entry.Offset - (MoviListOffset + 8)));
                    writer.Write((uint)entry.Size);
                }
                long fileEnd = file.Position;

                file.Position = MoviListOffset;
                writer.Write(Encoding.ASCII.GetBytes("LIST"));
                // Counts from the 'movi' fourcc to the end of the data. With no chunks at all it
                // is 4.
                writer.Write((uint)(moviEnd - MoviListOffset - 8));
                writer.Write(Encoding.ASCII.GetBytes("movi"));

                byte[] hdrl = HeaderList();
                // The 12-byte RIFF header, hdrl and the 8-byte JUNK header must all fit before the
                // 4096-byte mark.
                if (12 + hdrl.Length + 8 > MoviListOffset)
                    throw new IOException("AVI headers do not fit before the data");

                file.Position = 0;
                writer.Write(Encoding.ASCII.GetBytes("RIFF"));
                // The RIFF size excludes its own 8-byte header.
                writer.Write((uint)(fileEnd - 8));
                writer.Write(Encoding.ASCII.GetBytes("AVI "));
                writer.Write(hdrl);
                writer.Write(Encoding.ASCII.GetBytes("JUNK"));
                // Once "JUNK" is written, the size covers the rest up to 4096 minus the 4-byte
                // size field. For a 500-byte hdrl, "JUNK" ends at 516, the size is 3576, and the
                // zeros fill 520 to 4096.
                writer.Write((uint)(MoviListOffset - file.Position - 4));
                writer.Write(new byte[MoviListOffset - file.Position]);
                writer.Flush();
            }
            finally
            {
                // The file is released even if a header write throws.
                file.Dispose();
            }
        }

        private byte[] HeaderList()
        {
            // Only the first video stream supplies the avih frame rate, frame count and
            // dimensions.
            VideoStream video = streams.OfType<VideoStream>().FirstOrDefault();
            double bytesPerSec = 0;
            foreach (object stream in streams)
                bytesPerSec += (stream is VideoStream v) ? v.FrameSize * Math.Max(0, v.FrameRate) : ((AudioTrack)stream).AvgBytesPerSec;

            MemoryStream body = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(body);
            writer.Write(Encoding.ASCII.GetBytes("hdrl"));

            // MainAVIHeader
            writer.Write(Encoding.ASCII.GetBytes("avih"));
            // 56 bytes: ten 32-bit fields and 16 reserved bytes.
            writer.Write(56u);
            // Microseconds per frame, so 25 fps gives 40000.
            writer.Write(video != null && video.FrameRate > 0 ? (uint)Math.Round(1000000 / video.FrameRate) : 0u);
            writer.Write((uint)Math.Min(uint.MaxValue, bytesPerSec));
            writer.Write(0u);
            writer.Write(AVIF_HASINDEX);
            writer.Write((uint)(video?.FrameCount ?? 0));
            writer.Write(0u);
            writer.Write((uint)streams.Count);
            writer.Write((uint)maxChunkSize);
            writer.Write((uint)(video?.Width ?? 0));
            writer.Write((uint)(video?.Height ?? 0));
            writer.Write(new byte[16]);

            foreach (object stream in streams)
            {
                MemoryStream strl = new MemoryStream();
                BinaryWriter s = new BinaryWriter(strl);
                s.Write(Encoding.ASCII.GetBytes("strl"));
                s.Write(Encoding.ASCII.GetBytes("strh"));
                // 56 bytes: two fourccs, flags, two 16-bit fields, eight 32-bit fields and an
                // 8-byte frame rectangle.
                s.Write(56u);
                if (stream is VideoStream v)
                {
                    s.Write(Encoding.ASCII.GetBytes("vids"));
                    s.Write(Encoding.ASCII.GetBytes("DIB "));
                    s.Write(0u);                                   // flags
                    s.Write((ushort)0);                            // priority
                    s.Write((ushort)0);                            // language
                    s.Write(0u);                                   // initial frames
                    s.Write(1000u);                                // scale
                    // Frame rate kept to three decimals as rate over a scale of 1000, so 29.97 fps
                    // is 29970/1000.
                    s.Write((uint)Math.Max(0, Math.Round(v.FrameRate * 1000))); // rate
                    s.Write(0u);                                   // start
                    s.Write((uint)v.FrameCount);                   // length
                    s.Write((uint)v.FrameSize);                    // suggested buffer size
                    s.Write(uint.MaxValue);                        // quality: default
                    s.Write(0u);                                   // sample size
                    // The frame rectangle as 16-bit left, top, right and bottom.
                    s.Write((short)0); s.Write((short)0); s.Write((short)v.Width); s.Write((short)v.Height);

                    // BITMAPINFOHEADER
                    s.Write(Encoding.ASCII.GetBytes("strf"));
                    // A 40-byte BITMAPINFOHEADER for uncompressed 24-bit frames of FrameSize
                    // bytes. The last four fields are zero.
                    s.Write(40u);
                    s.Write(40u);
                    s.Write(v.Width);
                    s.Write(v.Height);
                    s.Write((ushort)1);
                    s.Write((ushort)24);
                    s.Write(0u);                                   // BI_RGB
                    s.Write((uint)v.FrameSize);
                    s.Write(0); s.Write(0); s.Write(0u); s.Write(0u);
                }
                else
                {
                    AudioTrack a = (AudioTrack)stream;
                    s.Write(Encoding.ASCII.GetBytes("auds"));
                    s.Write(0u);                                   // handler
                    s.Write(0u);
                    s.Write((ushort)0);
                    s.Write((ushort)0);
                    s.Write(0u);
                    // Rate over scale is blocks per second, so 176400 / 4 gives 44100.
                    s.Write((uint)a.BlockAlign);                   // scale
                    s.Write(a.AvgBytesPerSec);                     // rate
                    s.Write(a.Start);
                    s.Write((uint)a.Length);
                    s.Write((uint)a.ChunkSize);
                    s.Write(uint.MaxValue);
                    s.Write((uint)a.BlockAlign);                   // sample size
                    // Eight zero bytes for the frame rectangle, which audio does not use.
                    s.Write(0L);

                    // WAVEFORMATEX as the .wav file has it
                    s.Write(Encoding.ASCII.GetBytes("strf"));
                    s.Write((uint)a.Format.Length);
                    s.Write(a.Format);
                    if ((a.Format.Length & 1) != 0) s.Write((byte)0);
                }
                s.Flush();
                writer.Write(Encoding.ASCII.GetBytes("LIST"));
                // The size includes the 'strl' fourcc, which is written inside strl.
                writer.Write((uint)strl.Length);
                writer.Write(strl.ToArray());
            }
            writer.Flush();

            // Wraps the body, which starts with the 'hdrl' fourcc, in its LIST header. Close
            // writes the result right after the RIFF header.
            MemoryStream list = new MemoryStream();
            BinaryWriter l = new BinaryWriter(list);
            l.Write(Encoding.ASCII.GetBytes("LIST"));
            l.Write((uint)body.Length);
            l.Write(body.ToArray());
            l.Flush();
            return list.ToArray();
        }
    }
}
