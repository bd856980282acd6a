/*
 * Keeps a process-wide registry of modules that supply settings pages and builds the settings
 * dialog from it. RegisterModule asks a module for its page descriptors and splits them into two
 * tables: pages with no data container (program settings) and pages bound to one (data or file
 * settings). The EditSettings and EditData overloads each create a dialog, set its caption and
 * forward to the last EditSettings overload. That overload picks one table, filters its entries by
 * page name, owner and sub-selector, and asks the owning module for a fresh page per match before
 * showing the dialog modally.
 */
using System.Windows.Forms;
using System.Collections.Generic;

namespace Calnoza.WinForms 
{
	//--------------------------------------------------------------------
	public sealed class AppSettingsMgr
	{
		//--------------------------------------------------------------------
		private class Nested { static Nested(){}
			/// <summary>
			/// The nested class's static initializer builds the single instance on first access to
			/// Instance, which is the only way the private constructor is reached.
			/// </summary>
			internal static readonly AppSettingsMgr AppSettingsMgr = new AppSettingsMgr(); }
		//--------------------------------------------------------------------
		public static AppSettingsMgr Instance { get { return Nested.AppSettingsMgr; } }
		//--------------------------------------------------------------------

		private Dictionary<IModuleAppSettings, ModuleAppSettingsItem[]> _RegisteredModules;
		/// <summary>
		/// Keyed by module like _RegisteredModules, but holds only descriptors whose DataContainer
		/// is non-null; a module can appear in both tables.
		/// </summary>
		private Dictionary<IModuleAppSettings, ModuleAppSettingsItem[]> _RegisteredDataModules;
    //--------------------------------------------------------------------
    private AppSettingsMgr() 
		{
      Init();
    }
    //--------------------------------------------------------------------
    private void Init() 
		{
      _RegisteredModules = new Dictionary<IModuleAppSettings, ModuleAppSettingsItem[]>();
      _RegisteredDataModules = new Dictionary<IModuleAppSettings, ModuleAppSettingsItem[]>();
    }
    //--------------------------------------------------------------------
    public void Clear() 
		{
      // Empties both tables, so any later dialog shows no pages until modules register again.
      Instance._RegisteredModules.Clear();
      Instance._RegisteredDataModules.Clear();
    }
    //--------------------------------------------------------------------
    public static void RegisterModule(IModuleAppSettings module, object subSelector = null) 
		{
      // The two counts size the exact arrays built below. For example, three descriptors with
      // containers null, null and X give ProgramOnlyCount 2 and FilePageCount 1.
      int ProgramOnlyCount = 0;
			int FilePageCount = 0;

      ModuleAppSettingsItem[] allPages = module.GetSettingPageNames();

			foreach (ModuleAppSettingsItem x in allPages)
			{
				// Every descriptor gets the sub-selector before the duplicate checks. A repeat
				// call can therefore change SubSelector on descriptor objects already stored, even
				// though the table entry itself is not replaced.
				x.SubSelector = subSelector;
				if (x.DataContainer == null) ProgramOnlyCount++; else FilePageCount++;
			}

			if (ProgramOnlyCount > 0)
			{
				// A module already in the table keeps its first array; the newly split pages are
				// discarded rather than merged.
				if (!Instance._RegisteredModules.ContainsKey(module)) 
				{
					ModuleAppSettingsItem[] pageNames = new ModuleAppSettingsItem[ProgramOnlyCount];

					int i = 0;
					foreach (ModuleAppSettingsItem x in allPages)
					{
						if (x.DataContainer == null)
						{
							pageNames[i] = x;
							i++;
						}
					}
					Instance._RegisteredModules.Add(module, pageNames);
				}
			}

			if (FilePageCount > 0)
			{
				// Same duplicate rule as the program table: the first registration of a module
				// wins.
				if (!Instance._RegisteredDataModules.ContainsKey(module)) 
				{
					ModuleAppSettingsItem[] pageNames = new ModuleAppSettingsItem[FilePageCount];

					int i = 0;
					foreach (ModuleAppSettingsItem x in allPages)
					{
						if (x.DataContainer != null)
						{
							pageNames[i] = x;
							i++;
						}
					}
					Instance._RegisteredDataModules.Add(module, pageNames);
				}
			}

		}
    //--------------------------------------------------------------------
    public static void DeRegisterModule(IModuleAppSettings module)
    {
      // A null module is ignored here, though RegisterModule would throw on one when it calls
      // GetSettingPageNames.
      if (module == null) return;

      if (Instance._RegisteredModules.ContainsKey(module)) 
			{
				Instance._RegisteredModules.Remove(module);
			}

      if (Instance._RegisteredDataModules.ContainsKey(module)) 
			{
				Instance._RegisteredDataModules.Remove(module);
			}
    }
    //--------------------------------------------------------------------
    public static void DeRegisterDataModules ()
    {
      // Drops every data-bound page in one step while leaving program pages registered.
      Instance._RegisteredDataModules.Clear();
    }
    //--------------------------------------------------------------------
		public static DialogResult EditSettings() 
		{
			frmAppSettingsDlg f = new frmAppSettingsDlg();
			f.Text = WinForms.Properties.StrResources.stEditAppOptions;
			// An empty page name means every registered program page is offered, with no owner or
			// sub-selector filter.
			return EditSettings(f, false, false, "", null, null);
		}
    //--------------------------------------------------------------------
    public static DialogResult EditSettings(string caption, bool defaults) 
    {
      frmAppSettingsDlg f = new frmAppSettingsDlg();
      f.Text = caption;
      return EditSettings(f, false, defaults, "", null, null);
    }
    //--------------------------------------------------------------------
    public static DialogResult EditSettings(string caption, bool defaults, string selectedPage) 
    {
      frmAppSettingsDlg f = new frmAppSettingsDlg();
      f.Text = caption;
      return EditSettings(f, false, defaults, selectedPage, null, null);
    }
    //--------------------------------------------------------------------
    public static DialogResult EditData() 
		{
			frmAppSettingsDlg f = new frmAppSettingsDlg();
			f.Text = WinForms.Properties.StrResources.stEditFileOptions;
			// Passing true for dataSettings makes the shared overload read the data-page table
			// instead of the program table.
			return EditSettings(f, true, false, "", null, null);
		}
    //--------------------------------------------------------------------
    public static DialogResult EditDataCaption(string caption, object owner) 
    {
      frmAppSettingsDlg f = new frmAppSettingsDlg();
      f.Text = caption;
      return EditSettings(f, true, false, "", owner, null);
		}
    //--------------------------------------------------------------------
    public static DialogResult EditDataCaptionSub(string caption, object owner, object subSelect) 
    {
      frmAppSettingsDlg f = new frmAppSettingsDlg();
      f.Text = caption;
      return EditSettings(f, true, false, "", owner, subSelect);
		}
    //--------------------------------------------------------------------
    public static DialogResult EditData(string selectedPage) 
		{
			frmAppSettingsDlg f = new frmAppSettingsDlg();
      f.Text = WinForms.Properties.StrResources.stEditFileOptions;
      return EditSettings(f, true, false, selectedPage, null, null);
		}
    //--------------------------------------------------------------------
    public static DialogResult EditDataCaption(string caption, string selectedPage)
    {
      frmAppSettingsDlg f = new frmAppSettingsDlg();
      f.Text = caption;
      return EditSettings(f, true, false, selectedPage, null, null);
    }
    //--------------------------------------------------------------------
    public static DialogResult EditDataCaption(string caption, string selectedPage, object selectedOwner)
    {
      frmAppSettingsDlg f = new frmAppSettingsDlg();
      f.Text = caption;
      return EditSettings(f, true, false, selectedPage, selectedOwner, null);
    }
    //--------------------------------------------------------------------
    public static DialogResult EditSettings(IAppSettingsDlg form, bool dataSettings, bool defaults, string selectedPage, object selectedOwner, object subSelect) 
		{
			// A non-empty page name switches the dialog to single-page mode. In that mode the data
			// branch below never turns on the restore-defaults option.
			if (string.IsNullOrEmpty(selectedPage)) form.ShowSinglePage = false; else form.ShowSinglePage = true;

			if (dataSettings) 
			{
				if (!form.ShowSinglePage) form.ShowRestoreDefaults = true;

				foreach (KeyValuePair<IModuleAppSettings,ModuleAppSettingsItem[]> x in Instance._RegisteredDataModules) 
				{
					foreach (ModuleAppSettingsItem item in x.Value)
					{
						if (string.IsNullOrEmpty(selectedPage) || selectedPage == item.PageName)
						{
							// Both null filters mean "any". Otherwise the owner and sub-selector
							// are compared by reference to the values stored on the descriptor at
							// registration time.
							if ((selectedOwner == null || selectedOwner == item.DataContainer) & (subSelect == null || subSelect == item.SubSelector))
							{
								// The module builds a new page object on each call, and the page
								// is bound to the descriptor's own container before it joins the
								// form.
								IModuleAppSettingsPage p = x.Key.CreateSettingsPage(item.PageName);
								p.SetDataContainer(item.DataContainer);
								form.AddPage(p);
							}
						}
					}
					
				}
			}
			else 
			{
				foreach (KeyValuePair<IModuleAppSettings,ModuleAppSettingsItem[]> x in Instance._RegisteredModules) 
				{
					foreach (ModuleAppSettingsItem item in x.Value)
					{
						if (string.IsNullOrEmpty(selectedPage) || selectedPage == item.PageName)
						{
							// A page is created for every name that matches, but it is added only
							// if it reports itself program-only or defaults mode was asked for.
							IModuleAppSettingsPage p = x.Key.CreateSettingsPage(item.PageName);
							if (p.ProgramOnly() || defaults) 
							{
								// Program pages always get a null container, matching the way
								// RegisterModule stored them.
								p.SetDataContainer(null);
								form.AddPage(p);
							}
						}
					}
				}
			}

			// The dialog's result is passed back to every convenience overload unchanged.
			return form.ShowDialog();
		}
    //--------------------------------------------------------------------
	}
}
