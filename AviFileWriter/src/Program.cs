/*
 * Command-line entry point that turns switches into settings, checks them, and hands them to
 * AviRecorder.SaveAVIRecording. Each switch is matched on its first three characters regardless of
 * case, and the text after them is taken as its value with its case kept. Exit code -1 means a
 * usage or validation problem and follows the usage text; 1 means saving failed.
 */
using System;
using System.IO;

namespace AviFileWriter
{
    class Program
    {
        static int Main(string[] args)
        {
            // Usage is shown only for no arguments or a lone /?; a /? alongside other switches is
            // ignored.
            if (args.Length == 0 || (args.Length == 1 && args[0] == "/?"))
            {
                DisplayDiagnostics();
                return -1;
            }

            // These defaults apply when a switch is absent; the destination, folder and codec
            // start empty, and the folder and codec are checked after parsing.
            string destAviFile = "";
            string recordingFolder = "";
            int framesPerSec = 15;
            string codec = "";
            uint quality = 100;
            string caption = "";
            HorizontalAlignment horizAlign = HorizontalAlignment.Left;
            VerticalAlignment vertAlign = VerticalAlignment.Top;

            // Each argument is tested against every prefix in turn, so a repeated switch keeps its
            // last value and an unrecognised argument is silently skipped.
            foreach (string arg in args)
            {
                if (arg.ToLower().StartsWith("/d:"))
                    destAviFile = arg.Substring(3);

                if (arg.ToLower().StartsWith("/f:"))
                    recordingFolder = arg.Substring(3);

                if (arg.ToLower().StartsWith("/p:"))
                {
                    if (!int.TryParse(arg.Substring(3), out framesPerSec))
                    {
                        Console.WriteLine("Frames per second must be an integer [1..25]");
                        DisplayDiagnostics();
                        return -1;
                    }
                }

                if (arg.ToLower().StartsWith("/c:"))
                    codec = arg.Substring(3);

                if (arg.ToLower().StartsWith("/q:"))
                {
                    if (!uint.TryParse(arg.Substring(3), out quality))
                    {
                        Console.WriteLine("Quality value must be an integer [0..100]");
                        DisplayDiagnostics();
                        return -1;
                    }
                }

                if (arg.ToLower().StartsWith("/w:"))
                    caption = arg.Substring(3);

                if (arg.ToLower().StartsWith("/h:"))
                {
                    // Enum.TryParse here is case-sensitive, so the value must be written as
                    // Centre, not centre. It also accepts a numeric string, and a number that
                    // names no member falls to the default branch in GetFrameImage.
                    if (!Enum.TryParse<HorizontalAlignment>(arg.Substring(3), out horizAlign))
                    {
                        Console.WriteLine("Invalid horizontal alignment (Left, Centre, Right)");
                        DisplayDiagnostics();
                        return -1;
                    }
                }

                if (arg.ToLower().StartsWith("/v:"))
                {
                    if (!Enum.TryParse<VerticalAlignment>(arg.Substring(3), out vertAlign))
                    {
                        Console.WriteLine("Invalid vertical alignment (Top, Centre, Bottom)");
                        DisplayDiagnostics();
                        return -1;
                    }
                }
            }

            if (!Directory.Exists(recordingFolder))
            {
                Console.WriteLine("Frame store folder does not exist");
                DisplayDiagnostics();
                return -1;
            }
            // The frame times file is the only input required up front; frame images and the audio
            // track are looked for only during recording.
            if (!File.Exists(Path.Combine(recordingFolder, AviRecorder.FRAME_TIMES_FILENAME)))
            {
                Console.WriteLine("Frame time file does not exist");
                DisplayDiagnostics();
                return -1;
            }
            if (codec == "")
            {
                Console.WriteLine("Codec must be specified");
                DisplayDiagnostics();
                return -1;
            }
            // quality is unsigned, so the lower bound rejects only 0, and accepted values are 1 to
            // 100 inclusive.
            if (quality < 1 || quality > 100)
            {
                Console.WriteLine("Quality value must be an integer [1..99]");
                DisplayDiagnostics();
                return -1;
            }

            try
            {
                Console.WriteLine("Starting AVI storage...");

                AviRecorder recorder = new AviRecorder();
                if (!recorder.SaveAVIRecording(destAviFile, recordingFolder, framesPerSec, codec, quality, caption, horizAlign, vertAlign))
                {
                    Console.WriteLine("Failed to save AVI file");
                    return 1;
                }
                
                Console.WriteLine("Done.");

                // This returns 0 only when SaveAVIRecording returned true. A false result or an
                // exception thrown out of it gives exit code 1.
                return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine("Failed to save AVI file:");
                Console.WriteLine(e.Message);
                return 1;
            }
        }

        /// <summary>
        /// Prints usage and then waits for a key press, so every validation failure pauses before
        /// Main returns.
        /// </summary>
        private static void DisplayDiagnostics()
        {
            Console.WriteLine("Usage:");
            Console.WriteLine("  AviFileWriter /d:destination_file_name /f:folder_name /p:frames_per_sec /c:codec /q:quality [/w:watermark_caption] [/h:horizAlign] [/v:vertAlign]");
            Console.WriteLine("Where:");
            Console.WriteLine("  destination_file_name: fully specified filename of output file. Extension should be .avi");
            Console.WriteLine("  folder_name: folder containing frame images");
            Console.WriteLine("  frames_per_sec: (optional) frames per second (integer), default 15");
            Console.WriteLine("  codec: 4-letter codec identifier");
            Console.WriteLine("  quality: quality of recording (1..99). May have no effect depending on codec used.");
            Console.WriteLine("  caption: (optional) caption to be added to each frame");
            Console.WriteLine("  horizAlign: (optional) horizontal alignment of caption (Left, Centre, Right), default Left");
            Console.WriteLine("  vertAlign: (optional) vertical alignment of caption (Top, Centre, Bottom), default Top");

            Console.ReadKey();
        }
    }
}
