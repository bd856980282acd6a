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
    }
}
