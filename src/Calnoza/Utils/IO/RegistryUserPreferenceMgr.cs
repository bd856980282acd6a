/*
 * Mirrors a preference tree to and from the current user's registry under a
 * Software\company\application key: registry subkeys become branch nodes and registry values
 * become leaf nodes. Reading walks keys recursively, creates any missing nodes and clears their
 * change flags, so freshly loaded entries are not treated as edits. Updating visits branch keys
 * recursively and writes only changed leaves, removes the keys or values of deleted ones, and
 * clears each leaf's flag once written. Initialize installs a new instance as the shared manager
 * and then loads the whole store into it.
 */
using Microsoft.Win32;
using System;
using System.Xml;

namespace Calnoza.Utils.IO
{
	public class RegistryUserPreferenceMgr : PreferenceMgr
	{
		public RegistryUserPreferenceMgr()
		{
			_Company = "Calnoza";
			_Application = "TestApp";
		}

		public RegistryUserPreferenceMgr(string company, string application)
		{
			_Company = company;
			_Application = application;
		}

		public override void InternalClearAll()
		{
			// Clears the in-memory state first, then deletes the application's registry key tree
			// if it can be opened.
			base.InternalClearAll();

			// Deletes the registery tree
            if (Registry.CurrentUser.OpenSubKey(
                RegRootNodeName(), RegistryKeyPermissionCheck.ReadWriteSubTree) != null)
            {
                Registry.CurrentUser.DeleteSubKeyTree(RegRootNodeName());
            }
        }

        public override void InternalReadStore()
		{
			// Note that RegistryKey is a dispose object
			RegistryKey rk;

			// OpenSubKey returns null when the key is absent, and ReadSubTree then returns without
			// reading anything.
			rk = Registry.CurrentUser.OpenSubKey(RegRootNodeName(), RegistryKeyPermissionCheck.ReadSubTree);
			ReadSubTree(rk, RootNode);
		}


		public override void InternalUpdateStore()
		{
			// Note that RegistryKey is a dispose object
			RegistryKey rk;
			// Skips writing entirely when the root has no live children, so no application key is
			// created for an empty tree.
			if (RootNode.Count > 0)
			{
				rk = Registry.CurrentUser.CreateSubKey(RegRootNodeName(), RegistryKeyPermissionCheck.ReadWriteSubTree);
				UpdateSubTree(rk, RootNode);
			}
		}

		public override void InternalReadStore(string path)
		{
			IPreferenceNode lroot;

			lroot = RootNode.NavigatePath(path);
			if (lroot != null)
			{
				// PathString starts with "/", so the converted path already begins with a
				// backslash, which joins it to the root key name.
				string regpath = lroot.PathString.Replace('/', '\\');
				RegistryKey rk = Registry.CurrentUser.CreateSubKey(
					RegRootNodeName() + regpath,
					RegistryKeyPermissionCheck.ReadWriteSubTree);
				ReadSubTree(rk, lroot);
			}
		}


		public override void InternalReadStore(string path, out PreferenceNode node)
		{
			// Loads into a new detached root instead of RootNode. CreateSubKey makes the key if it
			// is missing, so an absent path yields an empty node.
			node = new PreferenceNode(null, "");
			string regpath = path.Replace('/', '\\');
			RegistryKey rk = Registry.CurrentUser.CreateSubKey(
				RegRootNodeName() + "\\" + regpath,
				RegistryKeyPermissionCheck.ReadWriteSubTree);
			ReadSubTree(rk, node);
		}


		public override void InternalUpdateStore(string path)
		{
			IPreferenceNode lroot;

			lroot = RootNode.NavigatePath(path);
			if (lroot != null)
			{
				if (lroot.Count > 0)
				{
					string regpath = lroot.PathString.Replace('/', '\\');
					RegistryKey rk = Registry.CurrentUser.CreateSubKey(
						RegRootNodeName() + "\\" + regpath,
						RegistryKeyPermissionCheck.ReadWriteSubTree);
					UpdateSubTree(rk, lroot);
				}
			}
		}


		#region Private Implementation

		/// <summary>
		/// The instance must be installed before InternalReadStore is called on
		/// PreferenceMgr.Instance, because that call runs on it.
		/// </summary>
		public static void Initialize(string company, string application)
		{
			PreferenceMgr.SetInstance(new RegistryUserPreferenceMgr(company, application));
			PreferenceMgr.Instance.InternalReadStore();
		}

		/// <summary>
		/// Reads a registry key and its sub keys into a preference node.
		/// </summary>
		/// <param name="regKey">Root registry key</param>
		/// <param name="aNode">Root preference node</param>
		private void ReadSubTree(RegistryKey regKey, IPreferenceNode aNode)
		{
			if (regKey == null)
				return;

			string[] lentries = regKey.GetSubKeyNames();
			foreach (string s in lentries)
			{
				// Branch nodes are created only when absent, so re-reading into an existing tree
				// reuses its nodes.
				if (!aNode.DoesChildExist(s))
				{
					aNode.AddNew(s);
				}
				ReadSubTree(regKey.OpenSubKey(s, RegistryKeyPermissionCheck.ReadWriteSubTree), aNode.Child(s));
			}

			lentries = regKey.GetValueNames();
			foreach (string s in lentries)
			{
				// NavigatePath creates a missing leaf. Registry values go through the Value
				// setter, and NodeUpdated then clears the change flag the setter raised.
				aNode.NavigatePath(s).Value = regKey.GetValue(s);
				aNode.NavigatePath(s).NodeUpdated();
			}
		}


		/// <summary>
		/// Writes to the registry any preference options that are new.
		/// </summary>
		/// <param name="regKey">Root registry key for this application</param>
		/// <param name="aNode">root registry node</param>
		private void UpdateSubTree(RegistryKey regKey, IPreferenceNode aNode)
		{
			if (regKey == null)
				return;

			// Deal with and subkeys of this key
			string[] subkeys = aNode.GetChildrenNames();
			foreach (string s in subkeys)
			{
				// Only a branch that is both deleted and flagged changed has its key tree removed;
				// otherwise the key is created or opened and the walk continues into it.
				if (aNode.Child(s).IsDeleted && aNode.Child(s).IsChanged)
				{
					// Delete only if the sub key exists
					if (regKey.OpenSubKey(s) != null)
					{
						regKey.DeleteSubKeyTree(s);
					}
				}
				else
				{
					RegistryKey rk = regKey.CreateSubKey(s, RegistryKeyPermissionCheck.ReadWriteSubTree);
					UpdateSubTree(rk, aNode.Child(s));
				}
			}

			string[] valnames = aNode.GetValueNames();
			foreach (string s in valnames)
			{
				IPreferenceNode pref = aNode.Child(s);
				if (pref.IsChanged)
				{
					if (pref.IsDeleted)
					{
						// Passing false suppresses the exception when the value is already absent
						// from the registry.
						regKey.DeleteValue(s, false);
					}
					else
					{
						// Store doubles and decimals as invariant strings
						if (pref.Value is Double)
						{
							regKey.SetValue(s, XmlConvert.ToString((Double)pref.Value));
						}
						else if (pref.Value is Decimal)
						{
							regKey.SetValue(s, XmlConvert.ToString((Decimal)pref.Value));
						}
						else
						{
							regKey.SetValue(s, pref.Value);
						}
					}

					// Clearing the flag here means the next update skips this value until it
					// changes again.
					pref.NodeUpdated();
				}
			}
		}

		/// <summary>
		/// Obtains the registry path for root preference node
		/// </summary>
		private string RegRootNodeName()
		{
			// With both names set this gives Software\company\application; with both empty it is
			// just Software.
			var lnodename = "Software";

			if (!String.IsNullOrEmpty(this.Company))
				lnodename += "\\" + Company;

			if (!String.IsNullOrEmpty(this.Application))
				lnodename += "\\" + Application;

			return lnodename;
		}
		#endregion
	}
}
