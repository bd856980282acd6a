/*
 * Stores a blast's link to a site, plan and domain, along with its update times, tags and status
 * flags. ReadXml and WriteXml use the extended reader and writer with no wrapper element, and
 * handle the same elements in the same order. Some XML names differ from the property names:
 * PlanID is DrillPlanID, Environment is CosmosEnv and CountryCode is CosmosCountry.
 */
using Calnoza.Utils.IO;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.CommonDesign.Classes;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using IXmlSerializable = System.Xml.Serialization.IXmlSerializable;

namespace Galmevo.CommonDesign
{
    [XSerializable]
    public class BlastCosmosSettings : IXmlSerializable, ICloneable
    {
        public Guid SiteID { get; set; }

        public string SiteName { get; set; }

        public string CountryCode { get; set; }

        public Guid PlanID { get; set; }

        public string PlanName { get; set; }

        public Guid? LastDesignUpdateId { get; set; }

        /// <summary>
        /// DateTime.MinValue is also the value ReadXml keeps when a file has no update time.
        /// </summary>
        public DateTime LastFullUpdateUtc { get; set; } = DateTime.MinValue;

        public DateTime LastDeckHistoryUpdateUtc { get; set; } = DateTime.MinValue;

        public List<string> BlastTags { get; set; } = new List<string>();

        public bool? IsFired { get; set; }

        public bool? IsDeleted { get; set; }

        public Guid? AvmDomainID { get; set; }

        public string AvmDomainName { get; set; }

        public CosmosSite Site { get; set; }

        public string Environment { get; set; }

        /// <summary>
        /// Site is cloned through its own Clone when it is not null. BlastTags is assigned by
        /// reference, so both objects share one tag list.
        /// </summary>
        public object Clone()
        {
            var cosmosSettings = new BlastCosmosSettings
            {
                SiteID = this.SiteID,
                SiteName = this.SiteName,
                PlanID = this.PlanID,
                PlanName = this.PlanName,
                LastDesignUpdateId = this.LastDesignUpdateId,
                AvmDomainID = this.AvmDomainID,
                AvmDomainName = this.AvmDomainName,
                LastFullUpdateUtc = this.LastFullUpdateUtc,
                LastDeckHistoryUpdateUtc = this.LastDeckHistoryUpdateUtc,
                IsFired = this.IsFired,
                IsDeleted = this.IsDeleted,
                BlastTags = this.BlastTags,
                Site = (CosmosSite) this.Site?.Clone(),
                Environment = Environment,
                CountryCode = CountryCode
            };

            return cosmosSettings;
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader rdr = reader as XmlExtendedReader;

            SiteID = rdr.ReadGuid("SiteID");
            // A missing or null plan ID becomes Guid.Empty.
            PlanID = rdr.ReadNullableGuid("DrillPlanID") ?? Guid.Empty;
            PlanName = rdr.ReadString("DrillPlanName");
            this.SiteName = rdr.ReadString("SiteName");
            LastFullUpdateUtc = rdr.ReadDateTime("LastFullUpdate", this.LastFullUpdateUtc);
            LastDeckHistoryUpdateUtc = rdr.ReadDateTime("LastDeckHistoryUpdate", this.LastDeckHistoryUpdateUtc);
            IsFired = rdr.ReadNullableBool("IsFired");
            // Tags are read into the existing list, so the list instance stays the same.
            rdr.ReadList("BlastTags", this.BlastTags);
            IsDeleted = rdr.ReadNullableBool("IsDeleted");
            AvmDomainID = rdr.ReadNullableGuid("AvmDomainID");
            AvmDomainName = rdr.ReadString("AvmDomainName");
            // The spatial transform is read to get past that element, and the value is not kept.
            var spatialTransform = (EVSpatialTransform)rdr.ReadObjectValue("SpatialTransform");
            LastDesignUpdateId = rdr.ReadNullableGuid("LastDesignUpdateId");
            Site = (CosmosSite)rdr.ReadObjectValue("CosmosSite");
            Environment = rdr.ReadString("CosmosEnv");
            CountryCode = rdr.ReadString("CosmosCountry");
            rdr.ReadBool("UseCountryProducts", true); //no longer used or set but needs to be in file for backwards compatibility
        }

        /// <summary>
        /// Writes the same elements in the same order that ReadXml reads them.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter wrtr = writer as XmlExtendedWriter;

            wrtr.WriteValue("SiteID", SiteID);
            wrtr.WriteValue("DrillPlanID", PlanID);
            wrtr.WriteValue("DrillPlanName", PlanName);
            wrtr.WriteValue("SiteName", SiteName);
            wrtr.WriteValue("LastFullUpdate", LastFullUpdateUtc);
            wrtr.WriteValue("LastDeckHistoryUpdate", LastDeckHistoryUpdateUtc);
            wrtr.WriteValue("IsFired", IsFired);
            wrtr.WriteList("BlastTags", BlastTags);
            wrtr.WriteValue("IsDeleted", IsDeleted);
            wrtr.WriteValue("AvmDomainID", AvmDomainID);
            wrtr.WriteValue("AvmDomainName", AvmDomainName);
            // Always written as null, so the element is present but empty.
            wrtr.WriteValue("SpatialTransform", null);
            wrtr.WriteValue("LastDesignUpdateId", LastDesignUpdateId);
            wrtr.WriteValue("CosmosSite", Site);
            wrtr.WriteValue("CosmosEnv", Environment);
            wrtr.WriteValue("CosmosCountry", CountryCode);
            // Always written as false, and ReadXml discards whatever value it finds.
            wrtr.WriteValue("UseCountryProducts", false);
        }
    }
}
