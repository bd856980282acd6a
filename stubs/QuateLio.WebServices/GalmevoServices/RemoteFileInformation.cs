// Stand-in: the file record of the maker's update service (its SOAP data type), with the fields the updater reads.
using System;

namespace QuateLio.GalmevoServices
{
    [Serializable]
    public class RemoteFileInformation
    {
        public int FileID { get; set; }
        public string FileName { get; set; }
        public string FileVer { get; set; }
        public DateTime FileDate { get; set; }
        public int FileCRC { get; set; }
        public int FileSize { get; set; }
        public string Location { get; set; }
        public string Regions { get; set; }
    }
}
