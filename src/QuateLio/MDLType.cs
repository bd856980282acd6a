/*
 * Quarryman MK2 device settings: its name, its type code and a save filter offering .DAT or .CDU,
 * with .DAT as the default name and extension.
 */
using QuateLio.Properties;

namespace QuateLio
{
    class MDLType : BaseCommDevice
    {
        public MDLType(IMainForm mainForm)
            : base(mainForm)
        {
            _Name = "Quarryman MK2";
            _DevType = "MDLMK2";
        }

        public override void SetupCommunication(out string filter, out string fileName, out string defaultExt)
        {
            filter = Utilities.BuildFilter(StrResources.stReaderDataFile, "*.DAT"
                                                , StrResources.stReaderQuarrymanFile, "*.CDU");
            fileName = "*.DAT";
            defaultExt = "DAT";
        }
    }
}
