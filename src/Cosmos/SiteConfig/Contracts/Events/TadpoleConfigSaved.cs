/*
 * Event payload for saved Tadpole settings: a set of feature flags plus user names, equipment
 * names, per-task comment lists and defined diameters.
 */
using System.Collections.Generic;

namespace Cosmos.SiteConfig.Contracts.Events
{
    public class TadpoleConfigSaved : ConfigSaved
    {
        public override SiteConfigType Type => SiteConfigType.Tadpole;

        public bool EnforceDippingBeforeLoading { get; set; }

        public bool EnableGuestUser { get; set; }

        public bool EnableDiameterMeasurements { get; set; }

        public bool EnableDepthToFirstIntercept { get; set; }

        public bool DisplayCalculatedActuals { get; set; }

        public bool EnableTemperature { get; set; }

        public bool EnableStemAll { get; set; }

        public bool SetHorizonRecalculatesNextDeckWeight { get; set; }

        public bool EnableWaterAfterDeck { get; set; }

        public bool EnableSiteTaskComments { get; set; }

        public bool HideSuggestedDeckWeight { get; set; }

        public bool EnableCheckedHoles { get; set; }

        public List<string> UserNames { get; set; } = new List<string>();

        public List<string> EquipmentNames { get; set; } = new List<string>();

        /// <summary>
        /// Maps each hole comment task to its array of comment strings; starts as an empty
        /// dictionary.
        /// </summary>
        public Dictionary<HoleCommentTask, string[]> SiteTaskComments { get; set; } = new Dictionary<HoleCommentTask, string[]>();

        /// <summary>
        /// Has no initializer, so it stays null unless set; each diameter fits an unsigned 16-bit
        /// value, 0 to 65535.
        /// </summary>
        public List<ushort> DefinedDiameters { get; set; }
    }
}
