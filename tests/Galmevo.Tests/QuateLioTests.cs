using System;
using System.IO;
using System.Text;
using QuateLio;
using Xunit;

namespace Galmevo.Tests
{
    public class QuateLioTests
    {
        private class MainFormWithStatus : IMainForm
        {
            public string LastStatus;
            public string Status { set { LastStatus = value; } }
            public MDLComm Downloader { get { return null; } }
        }

        private static BaseCommDevice MakeDevice(string typeName, IMainForm mainForm)
        {
            var type = typeof(BaseCommDevice).Assembly.GetType("QuateLio." + typeName, true);
            return (BaseCommDevice)Activator.CreateInstance(type, mainForm);
        }

        [Fact]
        public void BoretrakCablelessRecordEndsOnTheSecondColonAndSavesBothSections()
        {
            var mainForm = new MainFormWithStatus();
            var device = MakeDevice("Boretrak2mClType", mainForm);
            byte[] record = Encoding.ASCII.GetBytes("H1,10.0,45.0:S1,0.5,-2.1:");

            int endAt = -1;
            for (int i = 0; i < record.Length && endAt < 0; i++)
                if (device.EndOfTran((char)record[i]))
                    endAt = i;

            Assert.Equal(record.Length - 1, endAt);
            Assert.False(string.IsNullOrEmpty(mainForm.LastStatus));
            Assert.Equal(1200, device.BaudRate);

            string file = Path.Combine(Path.GetTempPath(), "boretrak-" + Guid.NewGuid().ToString("N") + ".CDP");
            try
            {
                device.SaveFile(file, Encoding.ASCII.GetString(record));
                Assert.Equal("H1,10.0,45.0:", File.ReadAllText(file));
                Assert.Equal("S1,0.5,-2.1:", File.ReadAllText(Path.ChangeExtension(file, "CDL")));
            }
            finally
            {
                File.Delete(file);
                File.Delete(Path.ChangeExtension(file, "CDL"));
            }
        }

        [Fact]
        public void QuarrymanSwitchRecordMovesItsHeaderBehindTheReading()
        {
            var device = MakeDevice("MDLMK3SwitchType", new MainFormWithStatus());
            string data = Encoding.ASCII.GetString(Encoding.ASCII.GetBytes("xR123456ABCDEFGHIJKLy"));
            device.PostProcess(ref data);
            Assert.Equal("xABCDEFGHIJKLR123456y", data);
        }
    }
}
