/*
 * Finds menu add-ins in a folder and wires them into a DevExpress main menu. It skips DLLs whose
 * lowercase name is on a fixed list, loads the rest, and creates an instance of every concrete
 * class that implements IMenuExtensionItem. Each item's pipe-separated location is walked through
 * the menu: captions are matched case-insensitively with ampersands removed, and any missing
 * submenus are created. A button with the item's caption is then added to the last submenu. Button
 * and item are paired in a MenuAddinLink kept in the singleton's list, which UpdateEnableState
 * refreshes against the shared DataObject and Clear empties.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraBars;

namespace Galmevo.WinForms {
	public class MenuAddinsManager {
		public static uint EXT_MSG = 5000;
		public static int EXT_ZOOM_ALL = 1;

		/// <summary>
		/// File names are lowercased before this lookup, so entries must be lowercase; a listed DLL
		/// is never loaded.
		/// </summary>
		static List<string> Blacklist = new List<string>() {
			"extensionminesight3d.dll", "extensionoricaio.dll", "extensionsurpacnodiam.dll",
			"extension3dfileimport.dll", "extensionpodfileimport.dll", "extensionlasfileimport.dll", "extensione57fileimport.dll",
			"extensionmsw.dll", "extensioncblast.dll"
		};

		#region Singleton implementation

		MenuAddinsManager() {
			Initialize();
		}

		/// <summary>
		/// The explicit static constructor stops the runtime from initialising the field early, so
		/// the singleton is created on the first read of Instance.
		/// </summary>
		class Nested {
			static Nested() { }
			internal static readonly MenuAddinsManager MenuAddinsManager = new MenuAddinsManager();
		}

		public static MenuAddinsManager Instance {
			get {
				return Nested.MenuAddinsManager;
			}
		}

		object _DataObject = null;
		IWin32Window _MainForm = null;

		#endregion
		/// <summary>
		/// Filled by SearchForAddins, read by UpdateEnableState and emptied by Clear.
		/// </summary>
		List<MenuAddinLink> _Links = new List<MenuAddinLink>();

		public void Initialize() {
		}

		#region Property accessors
		public static IWin32Window MainForm {
			get {
				return Instance._MainForm;
			}

			set {
				Instance._MainForm = value;
			}
		}

		public static object DataObject {
			get {
				return Instance._DataObject;
			}

			set {
				Instance._DataObject = value;
			}
		}
		#endregion

		public static void SearchForAddins(string folder, BarManager mgr) {
			if (!Directory.Exists(folder)) {
				return;
			}
			// Only the top level of the folder is searched, without subfolders.
			string[] files = Directory.GetFiles(folder, "*.dll");

			foreach (string dll in files) {
				if (!Blacklist.Contains(Path.GetFileName(dll).ToLower())) {
					AppUtils.LogDebug("Found addin " + dll);
					Assembly assembly;
					try {
						// A DLL that is not a .NET assembly throws BadImageFormatException and is
						// skipped; other load exceptions propagate to the caller.
						assembly = Assembly.LoadFrom(dll);
					} catch (BadImageFormatException) {
						AppUtils.LogDebug("Skipped non-managed file " + dll);
						continue;
					}

					SearchForAddins(assembly, mgr);
				}
			}
		}

		public static void SearchForAddins(Assembly assembly, BarManager mgr) {
			// Every public type in the assembly is scanned; types that cannot be loaded are
			// skipped and the rest of the scan continues.
			Type[] types;
			try {
				types = assembly.GetTypes();
			} catch (ReflectionTypeLoadException ex) {
				// When some types fail to load, ex.Types holds null in their slots, which is why
				// the loop below checks t for null.
				types = ex.Types;
			}
			foreach (Type t in types) {
				if (t != null && typeof(IMenuExtensionItem).IsAssignableFrom(t)) {
					if (t.IsClass && !t.IsAbstract) {
						// Needs a public parameterless constructor; otherwise Activator throws and
						// the rest of the scan stops.
						IMenuExtensionItem item = (IMenuExtensionItem)Activator.CreateInstance(t);

						string location = item.MenuLocation; // location e.g. File|Export, or Tools|Extensions
						string caption = item.MenuCaption; // item name e.g. MyExtension...
						MenuExtensionExecuteDelegate exec = new MenuExtensionExecuteDelegate(item.Execute);

						// For example "Tools|Extensions" becomes ["Tools", "Extensions"]: the
						// first segment is searched on the main menu bar, each later one inside
						// the previous submenu.
						string[] bits = location.Split(new char[] { '|' });

						BarItemLink parentItem = null;

						// A missing level is created with the segment's original casing. If
						// "Tools" exists but "Extensions" does not, the loop finds Tools and then
						// creates Extensions under it.
						for (int i = 0; i < bits.Length; ++i) {
							BarItemLink search = null;
							if (i == 0) {
								search = GetMenuItem(mgr.MainMenu, bits[i].ToLower());
							} else {
								search = GetMenuItem(parentItem, bits[i].ToLower());
							}

							if (search == null) {
								if (parentItem == null) {
									parentItem = AddSubMenuItem(mgr.MainMenu, mgr, bits[i]);
								} else {
									parentItem = AddSubMenuItem(parentItem, mgr, bits[i]);
								}
							} else {
								parentItem = search;
							}

							// AddSubMenuItem returns null when the parent link is not a submenu
							// (for example a plain button with the same caption). The walk then
							// stops and the item gets no button.
							if (parentItem == null) {
								break;
							}
						}

						// A last segment that matched an existing plain button is also not a
						// submenu, so no button is added in that case either.
						if (parentItem != null && parentItem.Item is BarSubItem) {
							BarButtonItem btn = new BarButtonItem(mgr, caption);
							((parentItem.Item as BarSubItem) as BarLinkContainerItem).AddItem(btn);

							MenuAddinLink link = new MenuAddinLink(item, btn);
							btn.ItemClick += link.OnClick;

							Instance._Links.Add(link);
						}
					}
				}
			}
		}

		static BarItemLink AddMenuItem(BarItemLink menu, BarManager mgr, string caption) {
			BarButtonItem item = new BarButtonItem(mgr, caption);
			if (menu.Item is BarSubItem) {
				return ((menu.Item as BarSubItem) as BarLinkContainerItem).AddItem(item) as BarItemLink;
			}

			return null;
		}

		static BarItemLink AddSubMenuItem(BarItemLink menu, BarManager mgr, string caption) {
			BarSubItem subItem = new BarSubItem(mgr, caption);
			if (menu.Item is BarSubItem) {
				return ((menu.Item as BarSubItem) as BarLinkContainerItem).AddItem(subItem) as BarItemLink;
			}

			return null;
		}

		static BarItemLink AddSubMenuItem(Bar bar, BarManager mgr, string caption) {
			BarSubItem subItem = new BarSubItem(mgr, caption);
			return bar.AddItem(subItem);
		}

		/// <summary>
		/// Callers pass an already lowercased search string. Captions are lowercased and stripped
		/// of '&amp;' mnemonic markers, so "&amp;File" matches "file"; the first match wins.
		/// </summary>
		static BarItemLink GetMenuItem(BarItemLink menu, string search) {
			if (!(menu.Item is BarSubItem)) {
				return null;
			}

			// search through menu items...
			foreach (BarItemLink link in (menu.Item as BarSubItem).ItemLinks) {
				if (link.Caption.ToLower().Replace("&", "") == search) {
					return link;
				}
			}

			return null;
		}

		static BarItemLink GetMenuItem(Bar bar, string search) {
			foreach (BarItemLink link in bar.ItemLinks) {
				if (link.Caption.ToLower().Replace("&", "") == search) {
					return link;
				}
			}

			return null;
		}

		public static void Clear() {
			Instance._Links.Clear();
		}

		/// <summary>
		/// Reads DataObject at call time, so each button's Enabled state reflects the value set
		/// most recently.
		/// </summary>
		public static void UpdateEnableState() {
			foreach (MenuAddinLink link in Instance._Links) {
				link.BarItem.Enabled = link.CheckEnabled(DataObject);
			}
		}
	}

	/// <summary>
	/// Sample item that SearchForAddins would place as "Test extension" under File|Import whenever
	/// its assembly is scanned. CheckFeatures reports true only for non-null data.
	/// </summary>
	public class MenuAddin : IMenuExtensionItem {
		public string MenuLocation {
			get {
				return "File|Import";
			}
		}

		public string MenuCaption {
			get {
				return "Test extension";
			}
		}

		public MenuAddin() {
		}

		public void Execute(IWin32Window mainForm, object data) {
			System.Windows.Forms.MessageBox.Show("Execute!");
		}

		public bool CheckFeatures(object data) {
			return data != null;
		}
	}
}
