using System.IO;
using System.Text;
using Calnoza.Utils.IO;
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
            int start = xml.IndexOf("<DesignState");
            int end = xml.IndexOf("</DesignState>") + "</DesignState>".Length;
            if (end < start)
                end = xml.IndexOf("/>", start) + 2;

            var read = (TimingOverlapSettings)Read(xml.Remove(start, end - start));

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
            Assert.Equal(10, read.MinValue);
            Assert.Equal(30, read.MaxValue);
            Assert.Equal(50, read.Data[1].Percent, 6);
            Assert.Equal(15, read.GetValue(3), 6);
            Assert.Equal(-1, read.GetValue(1));
            Assert.Equal(30, read.GetValue(9));
            Assert.Equal(6, read.MaxDepth());
        }

        [Fact]
        public void HoleLogRangeLeavesOutValuesBelowTheNegatedLargest()
        {
            var log = new HoleLogData("Gamma", SPGammaLog.GammaLogDataSource.XML);
            log.Data.Add(new HoleLogDataItem(1, 5));
            log.Data.Add(new HoleLogDataItem(2, -3));
            log.Data.Add(new HoleLogDataItem(3, -9));

            log.SetRanges();

            Assert.Equal(-3, log.MinValue);
            Assert.Equal(5, log.MaxValue);
        }
    }
}
