using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// The settings a new baseline is made with: its name, its marker names, the offset of its
    /// first row and how its rows are staggered.
    /// </summary>
    public class BaselineDesignData
    {
        public string Name { get; set; } = StrResources.stMainBaselineName;

        public string LeftMarkerName { get; set; }

        public string RightMarkerName { get; set; }

        public double RowOffset { get; set; }

        public bool Stagger { get; set; }

        public bool RefRight { get; set; }

        public bool RearBaseline { get; set; }
    }
}
