/*
 * Easy Ranger device settings: an .ODB or .DAT save filter, a character filter that keeps line
 * breaks and printable text, and an end-of-transfer test that never fires.
 */
using System.IO.Ports;
using QuateLio.Properties;

namespace QuateLio
{
    class EasyRangerType : BaseCommDevice
    {
        public EasyRangerType(IMainForm mainForm)
            : base(mainForm)
        {
            _Name = "Easy Ranger";
            _DevType = "EasyRgr";
        }

        /// <summary>
        /// Always false, so in MDLComm this download ends only through a serial error when
        /// stop-on-error is set.
        /// </summary>
        public override bool EndOfTran(char TestChar)
        {
            return false;
        }

        /// <summary>
        /// Keeps '\n', '\r' and codes 27 to 127 inclusive; a tab (9) is rejected.
        /// </summary>
        public override bool Filter(char TestChar)
        {
            switch (TestChar)
            {
                case '\n':
                case '\r':
                    return true;
            }
            return (TestChar >= 27) && (TestChar <= 127);
        }

        public override void SetupCommunication(out string filter, out string fileName, out string defaultExt)
        {
            filter = Utilities.BuildFilter(StrResources.stReaderRawDataFile, "*.ODB"
                                                , StrResources.stReaderGenDataFile, "*.DAT");
            fileName = "*.ODB";
            defaultExt = "ODB";
        }
    }
}
