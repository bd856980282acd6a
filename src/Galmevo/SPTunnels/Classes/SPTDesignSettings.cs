/*
 * Adds two tunnel-specific option pages to the base design settings. It adds a round types page
 * and an IREDES hole types page. GetSettingPageNames publishes their names after the base ones,
 * and CreateSettingsPage maps those same names back to the controls. The base class always gets
 * the first chance to build a page.
 */
using System.Collections.Generic;
using System.Linq;
using Galmevo.SPTunnels.Forms;
using Galmevo.SPCommon;
using Calnoza.WinForms;

namespace Galmevo.SPTunnels.Classes
{
    public class SPTDesignSettings : SPBaseDesignSettings, IModuleAppSettings
    {

        /// <summary>
        /// A non-null page from the base wins, so a base page with the same name would hide either
        /// page here. Unknown names give null.
        /// </summary>
        public override IModuleAppSettingsPage CreateSettingsPage(string name)
        {
            IModuleAppSettingsPage pg = base.CreateSettingsPage(name);
            if (pg != null)
                return pg;
            else if (name == OPTION_PAGE_IREDES_HOLE_TYPES)
                return new ucSPTIREDESHoleTypesPrefs();
            else if (name == OPTION_PAGE_ROUND_TYPES)
                return new ucProjectRoundTypes();
            return null;
        }

        /// <summary>
        /// These names are the only link between the two methods below. They are public static and
        /// can be reassigned, and a changed value is seen by both.
        /// </summary>
        public static string OPTION_PAGE_IREDES_HOLE_TYPES = "IredesHoleTypes";
        public static string OPTION_PAGE_ROUND_TYPES = "Round types";

        public override ModuleAppSettingsItem[] GetSettingPageNames()
        {
            // Copies the base names first, then appends round types and IREDES, in that order,
            // with no data container.
            List<ModuleAppSettingsItem> opts = new List<ModuleAppSettingsItem>(base.GetSettingPageNames());

            opts.Add(new ModuleAppSettingsItem() { PageName = OPTION_PAGE_ROUND_TYPES, DataContainer = null });
            opts.Add(new ModuleAppSettingsItem() { PageName = OPTION_PAGE_IREDES_HOLE_TYPES, DataContainer = null });
            return opts.ToArray();
        }
    }

}
