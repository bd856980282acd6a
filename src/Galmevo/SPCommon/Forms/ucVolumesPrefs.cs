/*
 * A settings page with no logic of its own; its behaviour comes from ucSettingsPropertyPage,
 * driven by the constructor's arguments.
 */
namespace Galmevo.SPCommon.Forms
{
    /// <summary>Settings page of blast volumes: the breaks added round the blast, rock density and what is shown.</summary>
    public class ucVolumesPrefs : ucSettingsPropertyPage
    {
        /// <summary>
        /// Each tuple pairs a caption with a property name taken by nameof, so renaming a property
        /// changes the name passed here. Units appear only in the captions.
        /// </summary>
        public ucVolumesPrefs()
            : base("Volumes", SPUserSettings.PREF_NODENAME, () => new SPUserSettings(), c => c,
                   ("Perimeter overbreak (m)", nameof(SPUserSettings.PerimeterOverbreak)),
                   ("Back break (m)", nameof(SPUserSettings.BackBreak)),
                   ("Side break (m)", nameof(SPUserSettings.SideBreak)),
                   ("Rock density (t/m3)", nameof(SPUserSettings.RockDensity)),
                   ("Manual blast volume (m3)", nameof(SPUserSettings.ManualBlastVolume)),
                   ("Show volumes", nameof(SPUserSettings.VolumesShowVolumes)),
                   ("Show tonnage", nameof(SPUserSettings.VolumesShowTonnage)))
        {
        }
    }
}
