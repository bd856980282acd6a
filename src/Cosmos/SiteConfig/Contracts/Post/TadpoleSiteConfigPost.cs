/*
 * Tadpole request body holding name lists, feature flags, per-task comment lists and allowed
 * diameters. Every collection starts empty, so any that the JSON omits arrive empty rather than
 * null.
 */
using System.Collections.Generic;

namespace Cosmos.SiteConfig.Contracts.Post
{
    public class TadpoleSiteConfigPost : SiteConfigPost
    {
        public override SiteConfigType Type { get; } = SiteConfigType.Tadpole;
        public List<string> UserNames { get; set; } = new List<string>();
        public List<string> EquipmentNames { get; set; } = new List<string>();
        public bool EnforceDippingBeforeLoading { get; set; }
        public bool EnableGuestUser { get; set; }
        public bool EnableDiameterMeasurements { get; set; }
        public bool EnableDepthToFirstIntercept { get; set; }
        public bool DisplayCalculatedActuals { get; set; }
        public bool EnableTemperature { get; set; }
        public bool EnableStemAll { get; set; }
        public bool SetHorizonRecalculatesNextDeckWeight { get; set; }
        public bool RequirePin { get; set; }
        public bool EnableWaterAfterDeck { get; set; }
        public bool EnableSiteTaskComments { get; set; }
        public bool HideSuggestedDeckWeight { get; set; }
        /// <summary>
        /// Keys are read from JSON property names and converted to HoleCommentTask, and each maps
        /// to an array of comment strings.
        /// </summary>
        public Dictionary<HoleCommentTask, string[]> SiteTaskComments { get; set; } = new Dictionary<HoleCommentTask, string[]>();
        public bool EnableCheckedHoles { get; set; }
        /// <summary>
        /// The diameters are ushort, so each value lies between 0 and 65535.
        /// </summary>
        public List<ushort> DefinedDiameters { get; set; } = new List<ushort>();
    }
}
