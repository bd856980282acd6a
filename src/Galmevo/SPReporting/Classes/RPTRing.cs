/*
 * Holds one ring's report fields and its holes, and can fill itself with sample data for report
 * previews. SamplePopulate adds ten sample holes and loads a diagram image from a ReportImages
 * folder beside the executable. Dispose(bool) disposes every hole in Holes, whether reached from
 * Dispose() or from the finalizer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Calnoza.Utils;
using System.Windows.Forms;

namespace Galmevo.SPReporting.Classes
{
    [ReportDataSet]
    public class RPTRing : BaseReportItem, IDisposable
    {
        public string RingID { get; set; }

        public string GroupID { get; set; }

        public string FullGroupID { get; set; }

        public int Sequence { get; set; }

        public double Bearing { get; set; }

        public double Angle { get; set; }

        public byte[] HoleDiagram { get; set; }

        public byte[] RingDiagramPortrait { get; set; }

        public byte[] RingDiagramLandscape { get; set; }

        public string CardinalDirection { get; set; }

        public List<RPTHole> Holes { get; } = new List<RPTHole>();

        public RPTRing() { }

        ~RPTRing()
        {
            this.Dispose(false);
        }

        public override void SamplePopulate(int seq)
        {
            // Turns seq into a letter: seq 0 gives "A", seq 2 gives "C".
            this.RingID = Convert.ToChar(65 + seq).ToString();
            for (var u = 0; u < 10; u++)
            {
                var hole = new RPTHole();
                // Each ring numbers its holes from seq*10, so ring 1 gets holes 10 through 19.
                hole.SamplePopulate(seq * 10 + u);
                this.Holes.Add(hole);
            }

            // ReadAllBytes throws if this image file is missing.
            this.HoleDiagram = File.ReadAllBytes(Path.Combine(
                Path.GetDirectoryName(Application.ExecutablePath),
                "ReportImages",
                "Ring Image.jpg"));
        }

        public override int SampleSize()
        {
            return 4;
        }

        public void Dispose(bool disposing)
        {
            foreach (var p in this.Holes)
            {
                p.Dispose();
            }
        }

        /// <summary>
        /// Because this uses new, a call made through a BaseReportItem reference runs the base
        /// method, not this one.
        /// </summary>
        public new void Dispose()
        {
            this.Dispose(true);
            // Stops the finalizer from disposing the holes a second time.
            GC.SuppressFinalize(this);
        }
    }
}
