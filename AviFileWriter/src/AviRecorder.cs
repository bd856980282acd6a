/*
 * Builds an AVI file from a folder of numbered bitmap frames and a text file of cumulative frame
 * times, optionally stamping a caption on each frame and adding a WAV track. SaveAVIRecording
 * loads the times into _RecordingTimes and opens an AviManager. It then calls AddVideoStream,
 * which reads the frames in order through GetFrameImage and repeats each one to match its recorded
 * time. Audio is added last if present, and the manager is closed whether or not a stream fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;

namespace AviFileWriter
{
    public class AviRecorder
    {
        /// <summary>
        /// Both names are looked up inside the frame store folder, and Program uses
        /// FRAME_TIMES_FILENAME to check the folder before recording starts.
        /// </summary>
        public static string FRAME_TIMES_FILENAME = "frameTimes.txt";
        public static string AUDIO_TRACK_FILENAME = "audioTrack.wav";

        /// <summary>
        /// Cumulative times in seconds, read one per line, where entry i is paired with the frame
        /// file numbered i.
        /// </summary>
        List<double> _RecordingTimes = new List<double>();

        private AviManager _AviManager;

        /// <summary>
        /// Caption font shared by every frame; measuring and drawing both use it, so the computed
        /// offsets match the drawn text.
        /// </summary>
        private readonly Font font = new Font("Tahoma", 9);

        public bool SaveAVIRecording(string aviFilename, string frameStore, int framesPerSec, string codec, uint quality, 
            string caption = "", HorizontalAlignment horizAlign = HorizontalAlignment.Left, VerticalAlignment vertAlign = VerticalAlignment.Top)
        {
            // double.Parse uses the current culture and throws on a malformed line; that throw
            // happens before the try block, so it escapes to the catch in Program instead of
            // returning false.
            _RecordingTimes.AddRange(File.ReadAllLines(Path.Combine(frameStore, FRAME_TIMES_FILENAME)).Select(x => double.Parse(x)));

            _AviManager = new AviManager(aviFilename, false);

            try
            {
                // A failure in either stream prints a message and returns false, and the finally
                // block still closes the file. The caller in Program then reports the failure
                // and exits with code 1.
                try
                {
                    AddVideoStream(frameStore, framesPerSec, codec, quality, caption, horizAlign, vertAlign);
                }
                catch (Exception e)
                {
                    Console.WriteLine("Error saving video to AVI file: " + e.Message);
                    return false;
                }

                try
                {
                    // The audio track is optional; without audioTrack.wav the AVI holds only
                    // video.
                    if (File.Exists(Path.Combine(frameStore, AUDIO_TRACK_FILENAME))) _AviManager.AddAudioStream(Path.Combine(frameStore, AUDIO_TRACK_FILENAME), 0);
                }
                catch (Exception e)
                {
                    Console.WriteLine("Error saving audio to AVI file: " + e.Message);
                    return false;
                }
            }
            finally
            {
                _AviManager.Close();
            }

            return true;
        }

        private Bitmap GetFrameImage(string filename, string caption, HorizontalAlignment horizAlign, VerticalAlignment vertAlign)
        {
            // Image.FromFile keeps the file open until the bitmap is disposed, which the using
            // block in AddVideoStream does.
            Bitmap frame = (Bitmap) Image.FromFile(filename);

            // With an empty caption the frame is returned exactly as loaded.
            if (caption != "")
            {
                using (Graphics graphics = Graphics.FromImage(frame))
                {
                    SizeF textSize = graphics.MeasureString(caption, font);
                    
                    // All three positions on each axis are computed and one is picked below. For a
                    // frame 640 pixels wide and text 100 pixels wide, centre is 270 and right is
                    // 540; text wider than the frame gives negative offsets, and its left part
                    // falls off the image.
                    float xLeft = 0;
                    float xCentre = (frame.Width - textSize.Width) / 2;
                    float xRight = frame.Width - textSize.Width;
                    
                    float yTop = 0;
                    float yCentre = (frame.Height - textSize.Height) / 2;
                    float yBottom = frame.Height - textSize.Height;
                    
                    float xPosn;
                    switch (horizAlign)
                    {
                        case HorizontalAlignment.Centre:
                            xPosn = xCentre;
                            break;
                        case HorizontalAlignment.Right:
                            xPosn = xRight;
                            break;
                        case HorizontalAlignment.Left:
                        // Left and any value that names no enum member fall back to the left edge.
                        default:
                            xPosn = xLeft;
                            break;
                    }

                    float yPosn;
                    switch (vertAlign)
                    {
                        case VerticalAlignment.Centre:
                            yPosn = yCentre;
                            break;
                        case VerticalAlignment.Bottom:
                            yPosn = yBottom;
                            break;
                        case VerticalAlignment.Top:
                        // Top and any value that names no enum member fall back to the top edge.
                        default:
                            yPosn = yTop;
                            break;
                    }

                    graphics.DrawString(caption, font, Brushes.Blue, xPosn, yPosn);
                }
            }

            return frame;
        }

        /// <summary>
        /// Frame files are read as frame0000.bmp, frame0001.bmp and so on until the first missing
        /// number, so a gap in the numbering ends the video there. If there are more frames than
        /// time lines, indexing _RecordingTimes throws, and SaveAVIRecording reports it as a video
        /// error.
        /// </summary>
        private void AddVideoStream(string recordingFrameStore, int framesPerSec, string codec, uint quality,
            string caption, HorizontalAlignment horizAlign, VerticalAlignment vertAlign)
        {
            VideoStream videoStream = null;
            int framesWritten = 0;

            for (int i = 0; ; i++)
            {
                var framePath = Path.Combine(recordingFrameStore, string.Format("frame{0:d4}.bmp", i));
                if (!File.Exists(framePath)) break;

                using (Bitmap bmp = GetFrameImage(framePath, caption, horizAlign, vertAlign))
                {
                    // The stream is created from the first frame, which sets its format; that
                    // frame is still added below like every other frame.
                    if (videoStream == null)
                    {
                        using (Bitmap bmp2 = (Bitmap)bmp.Clone())
                        {
                            videoStream = _AviManager.AddVideoStream(GetCompressOptions(codec, quality).ToStruct(), framesPerSec, bmp2);
                        }
                    }

                    // frameTime is used only for frame 0, where it equals the cumulative time.
                    // Example at 10 fps with times 0.2, 0.5 and 0.52: frame 0 gets round(2) = 2
                    // copies, frame 1 gets round(5) - 2 = 3, and frame 2 gets round(5.2) - 5 = 0.
                    double frameTime = (i == 0) ? _RecordingTimes[i] : _RecordingTimes[i] - _RecordingTimes[i - 1];
                    // The repeat count is taken from the cumulative time rounded to whole output
                    // frames, less the frames already written, so rounding is carried forward and
                    // the video length tracks the recording. A hold shorter than one output frame
                    // may still write nothing.
                    int repeats = Math.Max(0, (int) Math.Round((i == 0 ? frameTime : _RecordingTimes[i]) * framesPerSec) - framesWritten);
                    framesWritten += repeats;
                    
                    for (int j = 0; j < repeats; j++)
                    {
                        // Each added frame is a separate clone that is disposed right after the
                        // call, so bmp itself stays intact for the next repeat.
                        using (Bitmap bmp2 = (Bitmap)bmp.Clone())
                        {
                            videoStream.AddFrame(bmp2);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds codec settings that set only the video stream type, the FOURCC built from the
        /// codec string and the quality; every other field is zero or a null pointer.
        /// </summary>
        private Avi.AVICOMPRESSOPTIONS_CLASS GetCompressOptions(string codec, uint quality)
        {
            Avi.AVICOMPRESSOPTIONS_CLASS opts = new Avi.AVICOMPRESSOPTIONS_CLASS();
            
            opts.fccType = (uint)Avi.streamtypeVIDEO;
            opts.fccHandler = (uint)Avi.mmioStringToFOURCC(codec, 0);
            opts.dwKeyFrameEvery = 0;
            opts.dwQuality = quality;
            opts.dwFlags = 0;
            opts.dwBytesPerSecond = 0;
            opts.lpFormat = new IntPtr(0);
            opts.cbFormat = 0;
            opts.lpParms = new IntPtr(0);
            opts.cbParms = 0;
            opts.dwInterleaveEvery = 0;

            return opts;
        }
    }
}
