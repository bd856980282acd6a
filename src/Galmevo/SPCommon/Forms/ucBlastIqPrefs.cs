/*
 * Declares the settings page for the BlastIQ import and export options entirely through the base
 * page's constructor. Each pair gives a row caption and, through nameof, the SPUserSettings
 * property it names. Renaming a property therefore updates the string at compile time. The c => c
 * selector hands the data container itself over as the settings object, whereas the other pages
 * pick a part of it.
 */
namespace Galmevo.SPCommon.Forms
{
    /// <summary>Settings page of the cloud plan exchange: what imports and exports carry.</summary>
    public class ucBlastIqPrefs : ucSettingsPropertyPage
    {
        public ucBlastIqPrefs()
            : base("BlastIQ", SPUserSettings.PREF_NODENAME4, () => new SPUserSettings(), c => c,
                   ("Apply the loading rules after import", nameof(SPUserSettings.ApplyRulesAfterImport)),
                   ("Import loading rules", nameof(SPUserSettings.ImportLoadingRules)),
                   ("Import tolerances", nameof(SPUserSettings.ImportTolerances)),
                   ("Import material types", nameof(SPUserSettings.ImportMaterialTypes)),
                   ("Import actuals", nameof(SPUserSettings.ImportActuals)),
                   ("Remove holes", nameof(SPUserSettings.ImportRemoveHoles)),
                   ("Only holes without actuals", nameof(SPUserSettings.ImportOnlyHolesWithoutActuals)),
                   ("Remove all holes", nameof(SPUserSettings.ImportRemoveAllHoles)),
                   ("Export tolerances", nameof(SPUserSettings.ExportTolerances)),
                   ("Export loading rules", nameof(SPUserSettings.ExportLoadingRules)),
                   ("Export blast details", nameof(SPUserSettings.ExportBlastDetails)),
                   ("Export surface tie-up", nameof(SPUserSettings.ExportSurfaceTieUp)),
                   ("Export deck actuals", nameof(SPUserSettings.ExportDeckActuals)))
        {
        }
    }
}
