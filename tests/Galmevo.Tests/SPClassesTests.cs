/*
 * Round-trips common classes through the extended XML writer and reader, and checks hole log
 * ranges, interpolation, copying and a two-point resection. Save and Read must agree on the
 * "Blast" root and the "Settings" value name, or the value is not found. Read registers the
 * classes of the assembly holding TimingOverlapSettings so that types from it can be rebuilt from
 * the XML.
 */
using System.IO;
using System.Text;
using Calnoza.Utils.IO;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Classes;
using Xunit;

namespace Galmevo.Tests
{
    public class SPClassesTests
    {
        private static string Save(object value)
        {
            var stream = new MemoryStream();
            var writer = new XmlExtendedWriter(stream, Encoding.UTF8) { XmlRootName = "Blast" };
            writer.BeginDoc();
            writer.WriteValue("Settings", value);
            writer.EndDoc();
            // Flush comes before ToArray so that buffered output is in the returned text.
            writer.Flush();
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        private static object Read(string xml)
        {
            var reader = new XmlExtendedReader(new MemoryStream(Encoding.UTF8.GetBytes(xml)));
            reader.AddDefaultClasses(typeof(TimingOverlapSettings).Assembly);
            reader.XmlRootName = "Blast";
            reader.BeginDoc();
            object read = reader.ReadObjectValue("Settings");
            reader.EndDoc();
            return read;
        }

        [Fact]
        public void TimingOverlapSettingsDefaultsReadBackAfterSave()
        {
            var read = (TimingOverlapSettings)Read(Save(new TimingOverlapSettings()));

            // A default settings object reads back with these values after a save.
            Assert.Equal(8.0, read.TimeEnvelope);
            Assert.Equal(TimingOverlapSettings.DesignStateType.UpdatedDesign, read.DesignState);
            Assert.Equal(TimingOverlapSettings.GraphModeType.Charges, read.GraphMode);
            Assert.Null(read.MonitorPoint);
            Assert.False(read.UseAirVelocity);
            Assert.Equal(string.Empty, read.Name);
        }

        [Fact]
        public void TimingOverlapSettingsFromAnOlderFileWithoutDesignStateGetUpdatedDesign()
        {
            string xml = Save(new TimingOverlapSettings { DesignState = TimingOverlapSettings.DesignStateType.ActualsOnly, TimeEnvelope = 12 });
            // Cuts the DesignState element out of the saved text, whether it is written with a
            // closing tag or self-closed. With no closing tag, IndexOf gives -1, so end becomes
            // 13, which is below start. The code then looks for "/>" after start instead.
            int start = xml.IndexOf("<DesignState");
            int end = xml.IndexOf("</DesignState>") + "</DesignState>".Length;
            if (end < start)
                end = xml.IndexOf("/>", start) + 2;

            var read = (TimingOverlapSettings)Read(xml.Remove(start, end - start));

            // A missing DesignState leaves the default UpdatedDesign, while the TimeEnvelope of 12
            // that is still present is read.
            Assert.Equal(TimingOverlapSettings.DesignStateType.UpdatedDesign, read.DesignState);
            Assert.Equal(12.0, read.TimeEnvelope);
        }
            [Fact]
        public void HoleLogIsReadBackFromItsSavedDataWithRangesAndInterpolation()
        {
            var log = new HoleLogData("Gamma", SPGammaLog.GammaLogDataSource.LAS);
            log.Data.Add(new HoleLogDataItem(2, 10));
            log.Data.Add(new HoleLogDataItem(4, 20));
            log.Data.Add(new HoleLogDataItem(6, 30));

            var read = (HoleLogData)Read(Save(log));

            Assert.Equal("Gamma", read.DataName);
            Assert.Equal(SPGammaLog.GammaLogDataSource.LAS, read.DataSource);
            Assert.Equal(3, read.Data.Count);
            // Reading back sets the ranges from the data, giving a minimum of 10 and a maximum of
            // 30. Percent places a value within that range, so 20 is (20-10)/(30-10) = 50%.
            Assert.Equal(10, read.MinValue);
            Assert.Equal(30, read.MaxValue);
            Assert.Equal(50, read.Data[1].Percent, 6);
            // Depth 3 lies between depths 2 and 4, so the value is halfway between 10 and 20,
            // which is 15. Depth 1 is above the first item and gives -1. Depth 9 is past the last
            // item and gives its value, 30. MaxDepth is the deepest item's depth, 6.
            Assert.Equal(15, read.GetValue(3), 6);
            Assert.Equal(-1, read.GetValue(1));
            Assert.Equal(30, read.GetValue(9));
            Assert.Equal(6, read.MaxDepth());
        }

        // A copy of a log (as copying a hole makes) keeps the log's smallest and largest values.
        [Fact]
        public void HoleLogCopyKeepsItsRanges()
        {
            var log = new HoleLogData("Gamma", SPGammaLog.GammaLogDataSource.LAS);
            log.Data.Add(new HoleLogDataItem(2, 10));
            log.Data.Add(new HoleLogDataItem(4, 20));
            log.Data.Add(new HoleLogDataItem(6, 30));
            log.SetRanges();

            // Clone keeps the MinValue and MaxValue that SetRanges computed, without SetRanges
            // being called again.
            var copy = (HoleLogData)log.Clone();

            Assert.Equal(10, copy.MinValue);
            Assert.Equal(30, copy.MaxValue);
        }

        [Fact]
        public void HoleLogRangeLeavesOutValuesBelowTheNegatedLargest()
        {
            var log = new HoleLogData("Gamma", SPGammaLog.GammaLogDataSource.XML);
            log.Data.Add(new HoleLogDataItem(1, 5));
            log.Data.Add(new HoleLogDataItem(2, -3));
            log.Data.Add(new HoleLogDataItem(3, -9));

            // Values below the negated maximum, -5, are left out, so -9 is ignored, the minimum is
            // -3 and the maximum is 5.
            log.SetRanges();

            Assert.Equal(-3, log.MinValue);
            Assert.Equal(5, log.MaxValue);
        }

        // A resection from two control points: a station 1.5 m instrument height below its
        // theodolite, with the readings turned 0.1 rad from true bearings, is found at its own
        // height and with that orientation correction.
        [Fact]
        public void ResectionTriangleFindsTheStationHeightAndTheOrientationCorrection()
        {
            var station = new T3DVector(100, 200, 50);
            const double instrumentHeight = 1.5;
            const double correction = 0.1;
            // Sights from the instrument, the station raised by instrument height, to the target
            // raised by its own height. Subtracting the correction from the horizontal angle gives
            // readings whose orientation is off by 0.1 rad.
            SPResectionPrimitive Sighted(string name, T3DVector point, double targetHeight)
            {
                var sight = new PolarVector(station + new T3DVector(0, 0, instrumentHeight), point + new T3DVector(0, 0, targetHeight));
                var reading = new SurveyReading();
                reading.AssignStart(sight.StartPt);
                reading.AssignFromAngles(sight.HorzAngle() - correction, sight.VertAngle(), sight.Length);
                return new SPResectionPrimitive(point, name, reading, targetHeight);
            }
            var triangle = new SPResectionTriangle(Sighted("A", new T3DVector(150, 230, 60), 1.2), Sighted("B", new T3DVector(90, 260, 45), 1.8), instrumentHeight);

            T3DVector found = triangle.GetMeanStationEstimate(true);

            Assert.Equal(100, found.X, 3);
            Assert.Equal(200, found.Y, 3);
            Assert.Equal(50, found.Z, 3);
            // The station is recovered to 3 decimal places, and HorizCorr equals the 0.1 rad taken
            // off each reading.
            Assert.Equal(correction, triangle.HorizCorr, 6);
        }
    }
}
