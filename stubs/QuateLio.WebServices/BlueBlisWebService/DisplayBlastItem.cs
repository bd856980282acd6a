// Stand-in: a blast as the maker's BLIS web service lists it (its SOAP data type), with the fields the blast
// pick list reads.
using System;

namespace QuateLio.BlueBlisWebService
{
    [Serializable]
    public class DisplayBlastItem
    {
        public int Id { get; set; }
        public string GlobalId { get; set; }
        public string Name { get; set; }
        public string IsDeleted { get; set; }
        public bool IsDeletedBool { get; set; }
        public string BlastId { get; set; }
        public string GalmevoId { get; set; }
        public string ExternalId { get; set; }
        public string SiteName { get; set; }
        public string Description { get; set; }
        public string SiteGlobalId { get; set; }
        public DateTime? UpdatedUTC { get; set; }
        public int? BlastState { get; set; }
        public int? DocVersion { get; set; }
        public string UploadedName { get; set; }
        public DateTime? UploadedAt { get; set; }
        public string SP5Guid { get; set; }
        public bool CreatedFromLoadplusBool { get; set; }
    }
}
