using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;

namespace QuateLio
{
    // More shared helpers: colour ranges, fitting images, gzip and running external programs.
    public static partial class Utilities
    {
        /// <summary>
        /// Colour for value on a straight scale from minColor at min to maxColor at max; values
        /// outside the range take the colour of the nearer end.
        /// </summary>
        public static Color GetColorInRange(double value, double min, double max, Color minColor, Color maxColor)
        {
            double f = max > min ? (value - min) / (max - min) : 0.0;
            f = Math.Max(0.0, Math.Min(1.0, f));
            return Color.FromArgb(
                (int)Math.Round(minColor.A + (maxColor.A - minColor.A) * f),
                (int)Math.Round(minColor.R + (maxColor.R - minColor.R) * f),
                (int)Math.Round(minColor.G + (maxColor.G - minColor.G) * f),
                (int)Math.Round(minColor.B + (maxColor.B - minColor.B) * f));
        }

        /// <summary>
        /// The largest rectangle with the aspect of source that fits in bounds, centred in it.
        /// </summary>
        public static Rectangle FitRectWithAspect(Rectangle bounds, Rectangle source)
        {
            if (source.Width <= 0 || source.Height <= 0)
                return bounds;
            double scale = Math.Min((double)bounds.Width / source.Width, (double)bounds.Height / source.Height);
            int w = (int)Math.Round(source.Width * scale);
            int h = (int)Math.Round(source.Height * scale);
            return new Rectangle(bounds.Left + (bounds.Width - w) / 2, bounds.Top + (bounds.Height - h) / 2, w, h);
        }

        /// <summary>Decompresses gzip data read from stream.</summary>
        public static byte[] GUnzipStream(Stream stream)
        {
            using (var gz = new GZipStream(stream, CompressionMode.Decompress))
            using (var result = new MemoryStream())
            {
                gz.CopyTo(result);
                return result.ToArray();
            }
        }

        /// <summary>Compresses data with gzip.</summary>
        public static byte[] GZipArray(byte[] data)
        {
            using (var result = new MemoryStream())
            {
                using (var gz = new GZipStream(result, CompressionMode.Compress))
                    gz.Write(data, 0, data.Length);
                return result.ToArray();
            }
        }

        /// <summary>
        /// Runs an external program in workingDir, waits for it to end and returns its exit code,
        /// with what it wrote to standard output in output.
        /// </summary>
        public static int RunExeProgram(string exeFile, string workingDir, out string output)
        {
            var info = new ProcessStartInfo(exeFile)
            {
                WorkingDirectory = workingDir,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                CreateNoWindow = true
            };
            using (Process p = Process.Start(info))
            {
                output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return p.ExitCode;
            }
        }
    }
}
