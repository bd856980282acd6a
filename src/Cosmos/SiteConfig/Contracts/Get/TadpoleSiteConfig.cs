/*
 * Site config for Tadpole settings: feature flags, a PIN requirement and verification data, user
 * and equipment names, per-task comments and defined diameters.
 */
using System.Collections.Generic;

namespace Cosmos.SiteConfig.Contracts.Get
{
    public class TadpoleSiteConfig : SiteConfig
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

        public bool RequirePin { get; set; }

        public bool EnableWaterAfterDeck { get; set; }

        /// <summary>
        /// Holds an iteration count and a salt-and-hash per key; has no initializer, so it is null
        /// unless set.
        /// </summary>
        public PinVerificationData Pins { get; set; }

        public bool EnableSiteTaskComments { get; set; }

        public bool HideSuggestedDeckWeight { get; set; }

        public bool EnableCheckedHoles { get; set; }

        public List<string> UserNames { get; set; } = new List<string>();

        public List<string> EquipmentNames { get; set; } = new List<string>();

        /// <summary>
        /// Maps each hole comment task to its comment strings; starts empty.
        /// </summary>
        public Dictionary<HoleCommentTask, string[]> SiteTaskComments { get; set; } = new Dictionary<HoleCommentTask, string[]>();

        /// <summary>
        /// Starts empty here, unlike the event form, where it stays null unless set; values range
        /// from 0 to 65535.
        /// </summary>
        public List<ushort> DefinedDiameters { get; set; } = new List<ushort>();
    }
}
