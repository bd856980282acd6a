using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Calnoza.Utils;
using Calnoza.WinForms;
using Galmevo.CommonDesign;
using DevExpress.XtraEditors;
using QuateLio;

namespace Galmevo.SPCommon {
	public class SPTemplateMgr {
		public static string FILE_EXT = ".spf";
		public static string FILE_EXT_MASK = "*.spf";
		public static string TemplateFolder => AppUtils.UserData.asString("General/TemplateFolder", DefaultTemplateFolder);

		public static string DefaultTemplateFolder => AppUtils.GetAppDataSubfolder("Templates");

		public static void SetTemplateFolder(string folder) {
			AppUtils.UserData.SetValue("General/TemplateFolder", folder);
		}

		public static void CopyTemplatesFromOldFolder(string oldFolder) {
			if (!Directory.Exists(oldFolder))
				return;

			foreach (var file in Directory.GetFiles(oldFolder, FILE_EXT_MASK))
				File.Copy(file, Path.Combine(TemplateFolder, Path.GetFileName(file)), true);
		}

		private readonly List<TemplateItem> _Items = new List<TemplateItem>();

		public List<TemplateItem> Items => _Items;

		public SPTemplateMgr() {
			LoadList();
		}

		public void FillPickList(IList list) {
			list.Clear();
			// The first entry carries a null item and stands for "no template", so template
			// entries start at list position 1.
			list.Add(new ListItemHelper<TemplateItem>("<" + Properties.StrResources.stNoTemplate + ">", null));
			foreach (var item in _Items)
				list.Add(new ListItemHelper<TemplateItem>(item.Name, item));
		}

		public int Indexof(string name) {
			var i = 0;
			foreach (var item in _Items) {
				// Names are compared case-insensitively. A null name throws here.
				if (name.ToLower() == item.Name.ToLower())
					return i;
				i++;
			}

			return -1;
		}

		public void RenameTemplate(int index, string newName) {
			if (index > -1 && index < _Items.Count && !string.IsNullOrEmpty(newName)) {
				if (_Items[index].Name.ToLower() == newName.ToLower())
					return;
				if (Indexof(newName) > -1)
					return;

				// Rename only when the index is valid, the new name is non-empty, and no other
				// template already uses it case-insensitively. A rename that differs only in case
				// counts as the same name and does nothing.
				File.Move(_Items[index].Filename, Path.GetDirectoryName(_Items[index].Filename) + @"\" + newName + FILE_EXT);
				_Items[index].Filename = Path.GetDirectoryName(_Items[index].Filename) + @"\" + newName + FILE_EXT;
				_Items[index].Name = newName;
			}
		}

		public void ExportTemplate(int index, string filename) {
			if (index > -1 && index < _Items.Count && !string.IsNullOrEmpty(filename)) {
				// Any existing file at the target is removed first, because File.Copy here does
				// not overwrite.
				File.Delete(filename);
				File.Copy(_Items[index].Filename, filename);
			}
		}

		/// <summary>
		/// Import a template
		/// </summary>
		/// <param name="filename">Template to import</param>
		/// <param name="silent">TRUE= Dont ask to overwrite if template already exists</param>
		/// <returns>Index of new template or &lt;0 for fail</returns>
		public int ImportTemplate(string filename, bool silent = false) {
			if (!string.IsNullOrEmpty(filename)) {
				var folder = TemplateFolder;
				var destName = Path.GetFileNameWithoutExtension(filename);
				if (Indexof(destName) != -1) {
					if (!silent
					    && XtraMessageBox.Show(Properties.StrResources.stOverwriteTemplate + " " + destName,
						    Properties.StrResources.stImportTemplate, MessageBoxButtons.YesNo,
						    MessageBoxIcon.Question)
					    == DialogResult.No)
						return -1;

					// An existing template of the same name is deleted before the copy. If the
					// copy or the load then fails, the old template is gone.
					DeleteTemplate(Indexof(destName));
				}

				var destFile = folder + @"\" + destName + FILE_EXT;
				// File.Copy without overwrite throws if a file of this name is already in the
				// folder but was never listed, for example because its header could not be read.
				File.Copy(filename, destFile);
				try {
					LoadFile(destFile);
					// The index is looked up again by name because LoadFile appends the item
					// without re-sorting, so the list is no longer in name order.
					return Indexof(destName);
				} catch {
					XtraMessageBox.Show(Properties.StrResources.stProblemTemplateFile);
				}
			}

			return -1;
		}

		public void DeleteTemplate(int index) {
			if (index > -1 && index < _Items.Count) {
				File.Delete(_Items[index].Filename);
				_Items.RemoveAt(index);
			}
		}

		private void LoadFile(string filename) {
			try {
				var header = SPBlast.ReadFileHeader(filename);
				if (header != null) {
					var s = Path.GetFileNameWithoutExtension(filename);
					var mine = "";
					var loc = "";

					var blHeader = SPBlast.ReadBlastHeader(filename);
					if (blHeader != null) {
						mine = blHeader.Mine;
						loc = blHeader.Location;
					}

					// The filename is kept as found, so it opens where file names are case-sensitive.
					var item = new TemplateItem(filename, s, header.Description, header.Author,
						header.Revision, mine, loc, "");
					_Items.Add(item);
				}
			} catch {
				//ignore
			}

		}

		private void LoadList() {
			var path = TemplateFolder;
			// An empty folder setting loads nothing. A folder that does not exist makes GetFiles
			// throw from the constructor.
			if (path == "")
				return;

			var files = Directory.GetFiles(path, "*" + FILE_EXT);
			foreach (var file in files) {
				LoadFile(file);
			}

			_Items.Sort(new DynamicComparer<TemplateItem>("Name ASC"));
		}
	}

	public class TemplateItem {
		private string _Filename;
		private string _Name;
		private string _Description;
		private string _Author;

		/// <summary>
		/// Get or Set the template name
		/// </summary>
		public string Name {
			get { return _Name; }
			set { _Name = value; }
		}

		/// <summary>
		/// Access to the template filename
		/// </summary>
		public string Filename {
			get { return _Filename; }
			set { _Filename = value; }
		}

		/// <summary>
		/// Access to the description READ from the file
		/// </summary>
		public string Description {
			get { return _Description; }
			set { _Description = value; }
		}

		/// <summary>
		/// Access to the author READ from the file
		/// </summary>
		public string Author {
			get { return _Author; }
			set { _Author = value; }
		}

		/// <summary>
		/// Access to the mine name READ from the file
		/// </summary>
		public string Mine {
			get { return _Mine; }
			set { _Mine = value; }
		}

		/// <summary>
		/// Access to the location READ from the file
		/// </summary>
		public string Location {
			get { return _Location; }
			set { _Location = value; }
		}

		/// <summary>
		/// Access to the comment READ from the file
		/// </summary>
		public string Comment {
			get { return _Comments; }
			set { _Comments = value; }
		}

		/// <summary>
		/// Access to the revision READ from the file
		/// </summary>
		public int Revision {
			get { return _Revision; }
			set { _Revision = value; }
		}

		private string _Mine;
		private string _Location;
		private string _Comments;
		private int _Revision;

		public TemplateItem(string filename, string name, string description, string author, int revision, string mine,
			string location, string comments) {
			_Filename = filename;
			_Name = name;
			_Author = author;
			_Description = description;
			_Revision = revision;
			_Mine = mine;
			_Location = location;
			_Comments = comments;
		}
	}
}
