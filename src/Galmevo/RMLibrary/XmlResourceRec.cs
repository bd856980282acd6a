using System;
using System.Collections.Generic;

namespace Galmevo.RMLibrary
{
    /// <summary>
    /// Fields every cached XML resource record carries: its id, status, region and the regions it
    /// is excluded from.
    /// </summary>
    public class XmlResourceRec
    {
        public Guid _ID = Guid.Empty;
        public ResourceStatus _Status = ResourceStatus.Production;
        public string _Source = "";
        public List<string> _Exclusions = new List<string>();

        public string Name = "";
        public string Abbrev = "";
        public string Group = "";

        /// <summary>
        /// Reads the ExcludeFromRegions text, a list of region codes separated by commas or
        /// semicolons.
        /// </summary>
        public void SetExclusions(string regions)
        {
            _Exclusions = new List<string>();
            if (string.IsNullOrEmpty(regions))
            {
                return;
            }
            foreach (string region in regions.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string code = region.Trim();
                if (code != "")
                {
                    _Exclusions.Add(code);
                }
            }
        }

        public void Assign(XmlResourceRec rec)
        {
            _ID = rec._ID;
            _Status = rec._Status;
            _Source = rec._Source;
            _Exclusions = new List<string>(rec._Exclusions);
            Name = rec.Name;
            Abbrev = rec.Abbrev;
            Group = rec.Group;
        }
    }
}
