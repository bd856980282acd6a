/*
 * Copies one blast record returned by the web service into a plain object with public fields, so
 * it can be held and listed apart from the service type. The constructor copies each value one to
 * one, except that CreatedFromLoadplus is taken from the service's CreatedFromLoadplusBool.
 * ToString returns Name, so anything that turns the object into text shows the blast name.
 */
using Utils = QuateLio;
using System;

namespace Galmevo.SPCommon.Blis
{
    public class BlastDataDisplay
    {
        public int Id;
        public string GlobalId;
        public string Name;
        /// <summary>
        /// IsDeleted keeps the service's string form next to IsDeletedBool; the two are copied
        /// separately and nothing here checks that they agree.
        /// </summary>
        public string IsDeleted;
        public bool IsDeletedBool;
        public string BlastId;
        public string GalmevoId;
        public string ExternalId;
        public string SiteName;
        public string Description;
        public string SiteGlobalId;
        public DateTime? UpdatedUTC;
        public int? BlastState;
        public int? DocVersion;
        public string UploadedName;
        public DateTime? UploadedAt;
        public string SP5Guid;
        public bool CreatedFromLoadplus;

        public BlastDataDisplay(Utils.BlueBlisWebService.DisplayBlastItem data)
        {
            Id = data.Id;
            GlobalId = data.GlobalId;
            Name = data.Name;
            IsDeleted = data.IsDeleted;
            IsDeletedBool = data.IsDeletedBool;
            BlastId = data.BlastId;
            GalmevoId = data.GalmevoId;
            ExternalId = data.ExternalId;
            SiteName = data.SiteName;
            Description = data.Description;
            SiteGlobalId = data.SiteGlobalId;
            UpdatedUTC = data.UpdatedUTC;
            BlastState = data.BlastState;
            DocVersion = data.DocVersion;
            UploadedName = data.UploadedName;
            UploadedAt = data.UploadedAt;
            SP5Guid = data.SP5Guid;
            CreatedFromLoadplus = data.CreatedFromLoadplusBool;
        }

        public override string ToString()
        {
            return Name;
        }
    }

}
