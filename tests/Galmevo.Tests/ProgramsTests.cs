/*
 * Runs the small console programs beside the test binaries as separate processes and checks their
 * exit codes, console output and written files. Run starts a program directly on Windows, or
 * through mono elsewhere, and waits up to a minute. FrameFolder builds the numbered bitmaps and
 * frameTimes.txt that AviFileWriter reads from its /f folder. The AVI checks read fixed offsets of
 * the RIFF header.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using Xunit;

namespace Galmevo.Tests
{
    // The small programs, started as their users start them (under Mono off Windows).
    public class ProgramsTests
    {
        /// <summary>
        /// Runs exe from the test's base directory, directly on Windows and elsewhere through mono
        /// with the quoted path before the arguments, and returns its standard output.
        /// </summary>
        private static string Run(string exe, string arguments, out int exitCode)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe);
            bool windows = Environment.OSVersion.Platform == PlatformID.Win32NT;
            ProcessStartInfo info = new ProcessStartInfo(windows ? path : "mono", windows ? arguments : "\"" + path + "\" " + arguments);
            info.UseShellExecute = false;
            // Standard input is redirected and closed at once, so a program that waits for a key
            // reads end of input instead of blocking.
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            // MONO_IOMAP=all lets Mono resolve paths case-insensitively and accept backslashes as
            // separators.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process process = Process.Start(info))
            {
                process.StandardInput.Close();
                // Output is read asynchronously before the wait, so a full output pipe cannot
                // stall the child while the test waits for it to exit.
                var output = process.StandardOutput.ReadToEndAsync();
                bool ended = process.WaitForExit(60000);
                // A program still running after 60 s is killed and the test fails.
                if (!ended) process.Kill();
                Assert.True(ended, exe + " did not end");
                // The exit code is cut to its low byte and read as signed, so exit -1 reads as -1
                // whether the platform reports -1 or 255.
                exitCode = unchecked((sbyte)process.ExitCode);
                return output.Result;
            }
        }

        /// <summary>
        /// Writes one width x height bitmap per time, named frame0000.bmp upward, and the times one
        /// per line. The times are cumulative: each frame lasts from the previous time to its own.
        /// </summary>
        private static string FrameFolder(int width, int height, params string[] times)
        {
            string folder = Path.Combine(Path.GetTempPath(), "frames-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            for (int i = 0; i < times.Length; i++)
                using (Bitmap frame = new Bitmap(width, height))
                {
                    using (Graphics graphics = Graphics.FromImage(frame))
                        graphics.Clear(Color.FromArgb(40 * i, 100, 200));
                    frame.Save(Path.Combine(folder, string.Format("frame{0:d4}.bmp", i)), ImageFormat.Bmp);
                }
            File.WriteAllLines(Path.Combine(folder, "frameTimes.txt"), times);
            return folder;
        }

        [Fact]
        public void MaintenanceClearResourceCacheEmptiesTheCacheBesideIt()
        {
            // The cache folder beside the test binaries is seeded with two files; the program must
            // empty it but keep the folder.
            string cache = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "Cache");
            Directory.CreateDirectory(cache);
            File.WriteAllText(Path.Combine(cache, "ribbon.png"), "x");
            File.WriteAllText(Path.Combine(cache, "report.frx"), "x");

            Run("Maintenance.exe", "/clearresourcecache", out int exitCode);

            Assert.Equal(0, exitCode);
            Assert.True(Directory.Exists(cache));
            Assert.Empty(Directory.GetFiles(cache));
        }

        [Fact]
        public void AviFileWriterRepeatsEachFrameForItsTimeGap()
        {
            // Held 1 s, 1 s and 2 s at 2 frames a second: 2 + 2 + 4 frames.
            string folder = FrameFolder(40, 30, "1", "2", "4");
            string avi = Path.Combine(folder, "out.avi");

            string output = Run("AviFileWriter.exe", "/d:\"" + avi + "\" /f:\"" + folder + "\" /p:2 /c:DIB /q:90 /w:Blast /h:Centre /v:Bottom", out int exitCode);

            Assert.Equal(0, exitCode);
            Assert.Contains("Done.", output);
            // The RIFF size at offset 4 covers everything after the first 8 bytes; avih data
            // starts at 32, putting total frames at 48, streams at 56, and width and height at 64
            // and 68.
            byte[] data = File.ReadAllBytes(avi);
            Assert.Equal("RIFF", Encoding.ASCII.GetString(data, 0, 4));
            Assert.Equal("AVI avih", Encoding.ASCII.GetString(data, 8, 4) + Encoding.ASCII.GetString(data, 24, 4));
            Assert.Equal(data.Length - 8, BitConverter.ToInt32(data, 4));
            Assert.Equal(8, BitConverter.ToInt32(data, 48));   // total frames
            Assert.Equal(1, BitConverter.ToInt32(data, 56));   // streams
            Assert.Equal(40, BitConverter.ToInt32(data, 64));  // width
            Assert.Equal(30, BitConverter.ToInt32(data, 68));  // height
        }

        [Fact]
        public void AviFileWriterCarriesPartFramesForward()
        {
            // Held 0.3 s each at 4 frames a second: 1.2 s of recording gives round(4.8) = 5 frames.
            string folder = FrameFolder(16, 16, "0.3", "0.6", "0.9", "1.2");
            string avi = Path.Combine(folder, "out.avi");

            // Each 0.3 s gap is 1.2 frames; rounding each gap separately would give 4, so carrying
            // the fractions forward is what yields 5.
            Run("AviFileWriter.exe", "/d:\"" + avi + "\" /f:\"" + folder + "\" /p:4 /c:DIB /q:90", out int exitCode);

            Assert.Equal(0, exitCode);
            Assert.Equal(5, BitConverter.ToInt32(File.ReadAllBytes(avi), 48));   // total frames
        }

        [Fact]
        public void AviFileWriterWithoutArgumentsPrintsUsage()
        {
            string output = Run("AviFileWriter.exe", "", out int exitCode);

            // Usage text and exit -1; Run's signed-byte reading makes -1 comparable on every
            // platform.
            Assert.Equal(-1, exitCode);
            Assert.Contains("Usage:", output);
        }

        [Fact]
        public void AviFileWriterAddsTheAudioTrackAsSecondStream()
        {
            string folder = FrameFolder(16, 16, "1");
            using (BinaryWriter wave = new BinaryWriter(File.Create(Path.Combine(folder, "audioTrack.wav"))))
            {
                // A 16-bit mono PCM WAV at 8000 Hz, 16000 bytes a second with 2-byte blocks,
                // holding 8000 bytes, half a second, of silence; the RIFF size 36 + 8000 matches
                // its 44-byte header.
                wave.Write(Encoding.ASCII.GetBytes("RIFF")); wave.Write(36 + 8000); wave.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                wave.Write(16); wave.Write((short)1); wave.Write((short)1); wave.Write(8000); wave.Write(16000); wave.Write((short)2); wave.Write((short)16);
                wave.Write(Encoding.ASCII.GetBytes("data")); wave.Write(8000); wave.Write(new byte[8000]);
            }
            string avi = Path.Combine(folder, "out.avi");

            Run("AviFileWriter.exe", "/d:\"" + avi + "\" /f:\"" + folder + "\" /p:5 /c:DIB /q:90", out int exitCode);

            Assert.Equal(0, exitCode);
            string text = Encoding.ASCII.GetString(File.ReadAllBytes(avi));
            // The audio becomes stream 2: the count at 56 is 2, and the file holds an auds stream
            // header and 01wb audio chunks for stream 1.
            Assert.Equal(2, BitConverter.ToInt32(File.ReadAllBytes(avi), 56));
            Assert.Contains("auds", text);
            Assert.Contains("01wb", text);
        }

        [Fact]
        public void CreateCommonApplicationDataDirectoryMakesAndPrintsItsFolders()
        {
            // The program must create Galmevo and its Protection subfolder under the machine's
            // common application data folder and print a Directory line for each.
            string common = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            string output = Run("CreateCommonApplicationDataDirectory.exe", "", out int exitCode);

            Assert.Equal(0, exitCode);
            Assert.True(Directory.Exists(Path.Combine(common, "Galmevo")));
            Assert.True(Directory.Exists(Path.Combine(common, "Galmevo", "Protection")));
            Assert.Contains("Directory '" + Path.Combine(common, "Galmevo") + "'", output);
            Assert.Contains("Directory '" + Path.Combine(common, "Galmevo\\Protection") + "'", output);
        }
    }
}
