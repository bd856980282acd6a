/*
 * Survey settings page with four SPUserSettings values, each edited with the control its type
 * selects. It shows the container's own settings or, with no container, the program defaults kept
 * under SPUserSettings' node.
 */
namespace Galmevo.SPCommon.Forms
{
    /// <summary>Settings page of blast surveying: the target heights and the floor elevation.</summary>
    public class ucSurveySettings : ucSettingsPropertyPage
    {
        public ucSurveySettings()
            : base("Survey", SPUserSettings.PREF_NODENAME, () => new SPUserSettings(), c => c,
                   ("Target height 1 (m)", nameof(SPUserSettings.TargetHeight1)),
                   ("Target height 2 (m)", nameof(SPUserSettings.TargetHeight2)),
                   ("Target height 3 (m)", nameof(SPUserSettings.TargetHeight3)),
                   ("Floor elevation (m)", nameof(SPUserSettings.FloorElevation)))
        {
        }
    }
}
