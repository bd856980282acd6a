/*
 * Summary block settings page: it hands the property page base a fresh SPUserSettings as program
 * defaults, SPUserSettings' preference node, and the data container itself as the edited object.
 * The base builds one row per listed pair, in order, and picks each control from the property's
 * type. Names come through nameof, so a renamed property still finds its row.
 */
namespace Galmevo.SPCommon.Forms
{
    /// <summary>Settings page of the summary block drawn on the blast: where it sits and what it lists.</summary>
    public class ucSummaryBlockPrefs : ucSettingsPropertyPage
    {
        /// <summary>
        /// The identity target means a non-null container must itself be an SPUserSettings, since
        /// values are read by reflection on that type.
        /// </summary>
        public ucSummaryBlockPrefs()
            : base("Summary Block", SPUserSettings.PREF_NODENAME, () => new SPUserSettings(), c => c,
                   ("Position", nameof(SPUserSettings.SummaryBlockPosition)),
                   ("Front row hole type", nameof(SPUserSettings.SummaryBlockFrontRowType)),
                   ("Body hole type", nameof(SPUserSettings.SummaryBlockBodyHoleType)),
                   ("Show as weight", nameof(SPUserSettings.SummaryBlockShowAsWeight)),
                   ("Show volumes", nameof(SPUserSettings.SummaryBlockShowVolumes)),
                   ("Enter the volume by hand", nameof(SPUserSettings.SummaryBlockVolumeManualEntry)),
                   ("Show tonnage", nameof(SPUserSettings.SummaryBlockShowTonnage)),
                   ("Show hole type data", nameof(SPUserSettings.SummaryBlockShowHoleTypeData)),
                   ("Show design charge weight", nameof(SPUserSettings.SummaryBlockShowDesignChargeWeight)),
                   ("Show average bench height", nameof(SPUserSettings.SummaryBlockShowAverageBenchHeight)),
                   ("Show average design hole length", nameof(SPUserSettings.SummaryBlockShowAverageDesignHoleLength)),
                   ("Show average actual hole length", nameof(SPUserSettings.SummaryBlockShowAverageActualHoleLength)),
                   ("Show number of holes", nameof(SPUserSettings.SummaryBlockShowNumHoles)),
                   ("Show drilled metres", nameof(SPUserSettings.SummaryBlockShowDrilledMetres)))
        {
        }
    }
}
