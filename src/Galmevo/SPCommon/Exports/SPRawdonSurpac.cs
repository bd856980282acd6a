/*
 * Asks the user for a save path and then writes either all holes or only the selected ones as
 * string data. Each hole writes a collar line, a toe line and a zero separator line. There is no
 * header or end line, the string number is fixed at 1, and Y comes before X.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using QuateLio;

namespace Galmevo.SPCommon.Exports
{
    public class SPRawdonSurpac
    {
        public static void Execute(IWin32Window mainForm, SPBaseBlast blast, bool allHoles)
        {
            using (var dialog = new SaveFileDialog())
            {
                dialog.DefaultExt = "str";
                dialog.Filter = Utilities.BuildFilterAllFiles(Properties.StrResources.stSurpacExportFiles, "*.str");
                // If the dialog is cancelled, the method returns and no file is written.
                if (dialog.ShowDialog(mainForm) != DialogResult.OK)
                {
                    return;
                }

                var content = new StringBuilder();
                foreach (var node in blast.Nodes)
                {
                    // Nodes that are not holes are skipped.
                    if (node is SPHole)
                    {
                        if (allHoles || ((SPHole)node).Selected)
                        {
                            var hole = node as SPHole;
                            // Angle and bearing are treated as radians and turned into degrees,
                            // and the angle is shifted by -90. For example, an angle of π/2 gives
                            // 90 degrees, which is written as 0.000.
                            content.AppendLine($"{1},{hole.Coords.Y:F3},{hole.Coords.X:F3},{hole.Coords.Z:F3},{hole.HoleID},{hole.Length:F3},{-90.0 + hole.Angle * 180.0 / Math.PI:F3},{hole.Bearing * 180.0 / Math.PI:F3}");
                            content.AppendLine($"{1},{hole.ToePt.Y:F3},{hole.ToePt.X:F3},{hole.ToePt.Z:F3}");
                            content.AppendLine("0,0,0,0");
                        }
                    }
                }

                // Overwrites or creates the chosen file, writing the whole text at once.
                using (var writer = new StreamWriter(dialog.FileName))
                {
                    writer.Write(content.ToString());
                    writer.Flush();
                    writer.Close();
                }
            }
        }
    }
}
