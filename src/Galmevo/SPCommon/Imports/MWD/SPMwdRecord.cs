using Galmevo.CommonDesign;
using Galmevo.IREDES;

namespace Galmevo.SPCommon.Imports.MWD
{
    /// <summary>
    /// One measure-while-drilling file read from IREDES: its data, the hole it names and the
    /// blast hole it was linked to.
    /// </summary>
    public class SPMwdRecord
    {
        public SPMwdRecord(string fileName, DRMWDWrapper data)
        {
            FileName = fileName;
            Data = data;
        }

        /// <summary>The name of the file the record came from.</summary>
        public string FileName { get; }

        public DRMWDWrapper Data { get; }

        /// <summary>The hole ID the file gives (empty when it gives none).</summary>
        public string HoleID
        {
            get { return Data?.Root?._MWDholeId?.Value ?? ""; }
        }

        /// <summary>The hole name the file gives (empty when it gives none).</summary>
        public string HoleName
        {
            get { return Data?.Root?._MWDholeName?.Value ?? ""; }
        }

        /// <summary>The blast hole the record is linked to, or null.</summary>
        public BaseHole Hole { get; set; }
    }
}
