/*
 * Singleton registry of settings providers, plus the entry points that build and show the settings
 * dialog from it. RegisterModule asks a module for its items and files them by kind: items with no
 * DataContainer go to the machine set, items with one go to the data set. Each EditSettings,
 * EditData and EditDataCaption overload creates a fresh frmAppSettingsDlg, sets its caption and
 * passes it to the five-argument EditSettings. That method creates one page per matching item,
 * adds it to the dialog and shows the dialog modally. A module only appears in a dialog if it was
 * registered before the dialog was opened.
 */
using Calnoza.WinForms.Properties;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Calnoza.WinForms
{
    /// <summary>
    /// The constructor is private, so Instance is the only way to reach the object.
    /// </summary>
    public sealed class AppSettingsMgr
    {
        ////////////////////////////////////////////////////////
        /// Implementation as singleton
        ///
        //  These two sets of vars are used to lazy instantiate the singleton
        //  It is a complex method but has two advantages...
        //   It supports a future usage in a multi-threaded environment
        //   I can easily change the nature of the singleton (session-based, add thread
        //   specific code) at a later or future date since the implementation
        //   is hidden from the clients of the singleton

        // These are in a nested class for lazy instantiation, which is delayed until access
        // See Nested class at the end of this one
        public static AppSettingsMgr Instance {
            get { return Nested.AppSettingsMgr; }
        }

        private AppSettingsMgr()
        {
            Init();
        }

        /////////////////////////////////////////////////////////

        Dictionary<IModuleAppSettings, ModuleAppSettingsItem[]> _RegisteredModules;
        Dictionary<IModuleAppSettings, ModuleAppSettingsItem[]> _RegisteredDataModules;

        /// <summary>
        /// Creates both dictionaries once, keyed by module instance; each holds only the items of
        /// its kind, and a module with no items of a kind gets no key in that dictionary.
        /// </summary>
        private void Init()
        {
            _RegisteredModules = new Dictionary<IModuleAppSettings, ModuleAppSettingsItem[]>();
            _RegisteredDataModules = new Dictionary<IModuleAppSettings, ModuleAppSettingsItem[]>();
        }

        /// <summary>
        /// Empties both dictionaries of the shared instance, whichever object this is called on;
        /// modules must then be registered again.
        /// </summary>
        public void Clear()
        {
            Instance._RegisteredModules.Clear();
            Instance._RegisteredDataModules.Clear();
        }

        public static void RegisterModule(IModuleAppSettings module)
        {
            // The first pass counts each kind so the arrays below can be sized exactly. For items
            // A (no container), B (container) and C (no container) the counts are 2 and 1, giving
            // machine [A, C] and data [B], in the order GetSettingPageNames returned them.
            int machineCount = 0;
            int userCount = 0;
            ModuleAppSettingsItem[] settingsItems = module.GetSettingPageNames();
            foreach (ModuleAppSettingsItem item in settingsItems)
            {
                if (item.DataContainer == null)
                {
                    machineCount++;
                }
                else
                {
                    userCount++;
                }
            }

            // A module that is already registered keeps its first arrays, so registering it again
            // does not refresh them; module must be non-null, since GetSettingPageNames is called
            // on it above.
            if (machineCount > 0 && !Instance._RegisteredModules.ContainsKey(module))
            {
                ModuleAppSettingsItem[] pn = new ModuleAppSettingsItem[machineCount];
                int index = 0;
                foreach (ModuleAppSettingsItem item in settingsItems)
                {
                    if (item.DataContainer == null)
                    {
                        pn[index] = item;
                        index++;
                    }
                }
                Instance._RegisteredModules.Add(module, pn);
            }

            if (userCount > 0 && !Instance._RegisteredDataModules.ContainsKey(module))
            {
                ModuleAppSettingsItem[] pn = new ModuleAppSettingsItem[userCount];
                int index = 0;
                foreach (ModuleAppSettingsItem item in settingsItems)
                {
                    if (item.DataContainer != null)
                    {
                        pn[index] = item;
                        index++;
                    }
                }
                Instance._RegisteredDataModules.Add(module, pn);
            }
        }

        public static void DeRegisterModule(IModuleAppSettings module)
        {
            // A null key would make the dictionary lookups throw ArgumentNullException, so null is
            // ignored here.
            if (module == null)
            {
                return;
            }

            if (Instance._RegisteredModules.ContainsKey(module))
            {
                Instance._RegisteredModules.Remove(module);
            }

            if (Instance._RegisteredDataModules.ContainsKey(module))
            {
                Instance._RegisteredDataModules.Remove(module);
            }
        }

        /// <summary>
        /// Drops every data registration and leaves the machine registrations in place.
        /// </summary>
        public static void DeRegisterDataModules()
        {
            Instance._RegisteredDataModules.Clear();
        }

        /// <summary>
        /// For Machine settings
        /// </summary>
        public static DialogResult EditSettings()
        {
            frmAppSettingsDlg form = new frmAppSettingsDlg();
            form.Text = StrResources.stEditAppOptions;
            return EditSettings(form, false, false, "", null);
        }

        /// <summary>
        /// For Machine settings
        /// </summary>
        public static DialogResult EditSettings(string caption, bool defaults)
        {
            frmAppSettingsDlg form = new frmAppSettingsDlg();
            form.Text = caption;
            return EditSettings(form, false, defaults, "", null);
        }

        /// <summary>
        /// For Machine settings
        /// </summary>
        public static DialogResult EditSettings(string caption, bool defaults, string selectedPage)
        {
            frmAppSettingsDlg form = new frmAppSettingsDlg();
            form.Text = caption;
            return EditSettings(form, false, defaults, selectedPage, null);
        }


        /// <summary>
        /// For User data file settings
        /// </summary>
        public static DialogResult EditData()
        {
            frmAppSettingsDlg form = new frmAppSettingsDlg();
            form.Text = StrResources.stEditFileOptions;
            return EditSettings(form, true, false, "", null);
        }

        public static DialogResult EditDataCaption(string caption)
        {
            frmAppSettingsDlg form = new frmAppSettingsDlg();
            form.Text = caption;
            return EditSettings(form, true, false, "", null);
        }

        /// <summary>
        /// For User data file settings
        /// </summary>
        public static DialogResult EditData(string selectedPage)
        {
            frmAppSettingsDlg form = new frmAppSettingsDlg();
            form.Text = StrResources.stEditFileOptions;
            return EditSettings(form, true, false, selectedPage, null);
        }

        /// <summary>
        /// For User data file settings
        /// </summary>
        public static DialogResult EditDataCaption(string caption, string selectedPage)
        {
            frmAppSettingsDlg form = new frmAppSettingsDlg();
            form.Text = caption;
            return EditSettings(form, true, false, selectedPage, null);
        }


        /// <summary>
        /// For User data file settings
        /// </summary>
        public static DialogResult EditDataCaption(string caption, string selectedPage, object selectedOwner)
        {
            frmAppSettingsDlg form = new frmAppSettingsDlg();
            form.Text = caption;
            return EditSettings(form, true, false, selectedPage, selectedOwner);
        }


        /// <summary>
        /// A non-empty selectedPage puts the dialog in single-page mode and filters items to that
        /// page name; null or empty shows every page.
        /// </summary>
        public static DialogResult EditSettings(IAppSettingsDlg form, bool dataSettings, bool defaults, string selectedPage, object selectedOwner)
        {
            if (string.IsNullOrEmpty(selectedPage))
            {
                form.ShowSinglePage = false;
            }
            else
            {
                form.ShowSinglePage = true;
            }

            // Setup Data settings. File modules and Module File settings
            if (dataSettings)
            {
                // Restore-defaults is turned on only when all data pages are listed; otherwise it
                // is left as the dialog has it.
                if (!form.ShowSinglePage)
                {
                    form.ShowRestoreDefaults = true;
                }

                foreach (KeyValuePair<IModuleAppSettings, ModuleAppSettingsItem[]> entry in Instance._RegisteredDataModules)
                {
                    foreach (ModuleAppSettingsItem item in entry.Value)
                    {
                        if (string.IsNullOrEmpty(selectedPage) || selectedPage == item.PageName)
                        {
                            // selectedOwner is compared by reference with each item's container,
                            // so passing a container limits the dialog to that container's pages;
                            // null accepts all.
                            if (selectedOwner == null || selectedOwner == item.DataContainer)
                            {
                                // A new page is created for each matching item, so one page name
                                // registered under two containers yields two pages, each bound to
                                // its own container.
                                IModuleAppSettingsPage page = entry.Key.CreateSettingsPage(item.PageName);
                                page.SetDataContainer(item.DataContainer);
                                form.AddPage(page);
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (KeyValuePair<IModuleAppSettings, ModuleAppSettingsItem[]> entry in Instance._RegisteredModules)
                {
                    foreach (ModuleAppSettingsItem item in entry.Value)
                    {
                        if (string.IsNullOrEmpty(selectedPage) || selectedPage == item.PageName)
                        {
                            // In machine mode a page is added only if ProgramOnly returns true or
                            // defaults is set, and it is always given a null container; defaults
                            // has no effect in data mode.
                            IModuleAppSettingsPage page = entry.Key.CreateSettingsPage(item.PageName);
                            if (page.ProgramOnly() || defaults)
                            {
                                page.SetDataContainer(null);
                                form.AddPage(page);
                            }
                        }
                    }
                }
            }

            // ShowDialog blocks until the dialog closes, and its DialogResult is passed back
            // unchanged through every overload.
            DialogResult result = form.ShowDialog();
            return result;
        }


        class Nested
        {
            //
            // Constructor
            // Static constructors are guranteed to be called once only
            static Nested()
            { 
            }

            // The constructor here is called when the function in the main class is called.
            // It is where the singleton is created
            internal static readonly AppSettingsMgr AppSettingsMgr = new AppSettingsMgr();
        }
    }
}
