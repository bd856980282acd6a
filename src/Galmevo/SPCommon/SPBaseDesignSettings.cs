/*
 * Maps settings page names to new page controls and lists the page names on offer, chosen by the
 * SPFeatures flags. GetSettingPageNames builds the ordered name list, and CreateSettingsPage turns
 * one name into a new page instance. The two must use the same names for a listed page to open.
 * Both methods are virtual, so a derived class can add or replace pages.
 */
using System.Collections.Generic;
using System.Linq;
using Calnoza.WinForms;
using Galmevo.CommonDesign.Classes;
using QuateLio;

namespace Galmevo.SPCommon
{
    public class SPBaseDesignSettings : IModuleAppSettings
    {
        /// <summary>
        /// Matches the name with case-sensitive string equality and builds a new control on each
        /// call; an unknown name returns null.
        /// </summary>
        public virtual IModuleAppSettingsPage CreateSettingsPage(string name)
        {
            if (name == SPUserSettings.OPTION_PAGE_SURVEYSETTINGS)
                return new Forms.ucSurveySettings();

            if (name == SPUserSettings.OPTION_PAGE_VOLUMES)
                return new Forms.ucVolumesPrefs();

            // These literal names must match the ones added in GetSettingPageNames.
            if (name == "EBS")
                return new CommonDesign.Forms.ucEBSPrefs();

            if (name == "Strata")
                return new CommonDesign.Forms.ucStrataPrefs();

            if (name == "MaterialTypes")
                return new CommonDesign.Forms.ucMaterialTypesPrefs();

            if (name == "Initiation")
                return new CommonDesign.Forms.ucInitiationPrefs();

            if (name == "Loading")
                return new CommonDesign.Forms.ucLoadingPrefs();

            if (name == LoadingChartPrefs.OPTION_PAGE_SETTINGS)
                return new CommonDesign.Forms.ucLoadingChartPrefs();

            if (name == SPUserSettings.OPTION_PAGE_BLASTIQ)
                return new Forms.ucBlastIqPrefs();

            if (name == SPUserSettings.OPTION_PAGE_SUMMARYBLOCK)
                return new Forms.ucSummaryBlockPrefs();
            if (name == SPUserSettings.OPTION_PAGE_EXCLUSIONAREA)
                return new Forms.ucExclusionAreaPrefs();

            return null;
        }

        /// <summary>
        /// Order is fixed: Initiation, Loading and the loading chart come first, then the
        /// feature-dependent pages, with BlastIQ and the exclusion area always last; DataContainer
        /// is null for every entry.
        /// </summary>
        public virtual ModuleAppSettingsItem[] GetSettingPageNames()
        {
            List<ModuleAppSettingsItem> lst = new List<ModuleAppSettingsItem>();
            lst.Add(new ModuleAppSettingsItem { PageName = "Initiation", DataContainer = null });
            lst.Add(new ModuleAppSettingsItem { PageName = "Loading", DataContainer = null });
            lst.Add(new ModuleAppSettingsItem { PageName = LoadingChartPrefs.OPTION_PAGE_SETTINGS, DataContainer = null });
            // The EBS page is left out when only pyrotechnics are enabled.
            if (!SPFeatures.PyrotechnicsOnly)
            {
                lst.Add(new ModuleAppSettingsItem { PageName = "EBS", DataContainer = null });
            }
            if (SPFeatures.UseHorizons)
            {
                lst.Add(new ModuleAppSettingsItem { PageName = "Strata", DataContainer = null });
            }
            if (SPFeatures.UseMaterialType)
            {
                lst.Add(new ModuleAppSettingsItem { PageName = "MaterialTypes", DataContainer = null });
            }
            // A single flag controls two pages, volumes and the summary block.
            if (SPFeatures.AdvHoleLayout)
            {
                lst.Add(new ModuleAppSettingsItem { PageName = SPUserSettings.OPTION_PAGE_VOLUMES, DataContainer = null });
                lst.Add(new ModuleAppSettingsItem { PageName = SPUserSettings.OPTION_PAGE_SUMMARYBLOCK, DataContainer = null });
            }
            if (SPFeatures.BlastSurvey)
            {
                lst.Add(new ModuleAppSettingsItem { PageName = SPUserSettings.OPTION_PAGE_SURVEYSETTINGS, DataContainer = null });
            }
            // Added regardless of any feature flag.
            lst.Add(new ModuleAppSettingsItem { PageName = SPUserSettings.OPTION_PAGE_BLASTIQ, DataContainer = null });
            lst.Add(new ModuleAppSettingsItem { PageName = SPUserSettings.OPTION_PAGE_EXCLUSIONAREA, DataContainer = null });

            return lst.ToArray();
        }
    }
}
