using System.Text;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Xunit;

namespace Galmevo.Tests
{
    public class SPModelTests
    {
        // The Logger II file is written with Serialise and read back with ToObject, as the logger
        // transfer and upload do; the logger identity and hole comments must survive the trip.
        [Fact]
        public void LoggerIIFileKeepsLoggerIdentityAndHoleComment()
        {
            var logger = new rootPatternBlasterLogger
            {
                ID = "1",
                SerialNo = 123456,
                Version = "2.10",
                PreviousId = "P9",
                LIFVersion = "3",
                Unlogged = 4,
                Holes = new[] { new rootPatternBlasterLoggerHole { Name = "A1", UUID = "u-1", Comment = "wet hole" } }
            };
            var data = new root { Pattern = new rootPattern { Blaster = new[] { new rootPatternBlaster { Logger = new[] { logger } } } } };

            string xml = data.Serialise(Encoding.UTF8, false);
            Assert.StartsWith("<?xml", xml);
            Assert.DoesNotContain("<?xml", data.Serialise(Encoding.UTF8, true));

            root back = Encoding.UTF8.GetBytes(xml).ToObject<root>();
            rootPatternBlasterLogger read = back.Pattern.Blaster[0].Logger[0];
            Assert.Equal(123456u, read.SerialNo);
            Assert.Equal("2.10", read.Version);
            Assert.Equal("P9", read.PreviousId);
            Assert.Equal("3", read.LIFVersion);
            Assert.Equal(4u, read.Unlogged);
            Assert.Equal("wet hole", read.Holes[0].Comment);
        }
    }
}
