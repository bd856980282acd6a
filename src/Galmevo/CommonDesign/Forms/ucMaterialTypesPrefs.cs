/*
 * Lets the user edit the names of material types 1 through CDDefinitions.MAX_MATERIAL_TYPES in a
 * grid, storing them either as user preferences or in a DefaultValues object passed to
 * SetDataContainer. SetDataContainer or CopyFromProgramSettings fills materialTypes with one view
 * model per number and binds that list to the grid. AcceptChanges rejects any blank name;
 * otherwise it writes each name back to the store that _Settings selects. Grid handlers send
 * clicks on the label to the name column, and the name editor's button resets a name to its label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Calnoza.Utils.IO;
using Calnoza.WinForms;
using DevExpress.XtraEditors;


namespace Galmevo.CommonDesign.Forms
{
	public partial class ucMaterialTypesPrefs : XtraUserControl, IModuleAppSettingsPage, IucTranslationCheck
	{
		/// <summary>
		/// One grid row. Label is fixed text of the form "&lt;stMaterialType&gt; &lt;n&gt;" and
		/// also serves as the default and reset value of Name.
		/// </summary>
		private class MaterialTypeViewModel
		{
			public MaterialTypeViewModel(int materialTypeNumber)
			{
				Label = string.Format("{0} {1}", Properties.StrResources.stMaterialType, materialTypeNumber);
				// Reads the key DefaultValues/MaterialTypeN (for number 3,
				// DefaultValues/MaterialType3) and falls back to Label when the key is unset.
				Name = PreferenceMgr.UserData.asString(string.Format("{0}/{1}{2}", "DefaultValues", "MaterialType", materialTypeNumber), Label);
				Number = materialTypeNumber;
			}

			public MaterialTypeViewModel(List<string> materialTypes, int materialTypeNumber)
			{
				Label = string.Format("{0} {1}", Properties.StrResources.stMaterialType, materialTypeNumber);
				// Numbers start at 1, so type n reads index n-1; the list must hold at least
				// MAX_MATERIAL_TYPES entries.
				Name = materialTypes[materialTypeNumber - 1];
				Number = materialTypeNumber;
			}

			private string name;

			public string Label { get; }

			public string Name
			{
				get => name;
				// Trimming turns a name made only of spaces into an empty string, which
				// AcceptChanges then rejects; null stays null.
				set => name = value?.Trim();
			}

			public int Number { get; }

			public void Reset()
			{
				Name = Label;
			}
		}

		/// <summary>
		/// Null means the page edits user preferences; non-null means it edits this object's
		/// MaterialTypes list.
		/// </summary>
		private DefaultValues _Settings = null;
		private List<MaterialTypeViewModel> materialTypes;

		public ucMaterialTypesPrefs()
		{
			InitializeComponent();

			materialTypes = new List<MaterialTypeViewModel>();
		}

		private void PopulateFromUserData()
		{
			gridMaterialTypes.BeginUpdate();

			try
			{
				// The grid is detached before Clear so it does not show the list while it is being
				// emptied and refilled.
				gridMaterialTypes.DataSource = null;
				materialTypes.Clear();

				for (var i = 1; i <= CDDefinitions.MAX_MATERIAL_TYPES; i++)
				{
					materialTypes.Add(new MaterialTypeViewModel(i));
				}

				gridMaterialTypes.DataSource = materialTypes;
			}
			finally
			{
				gridMaterialTypes.EndUpdate();
			}
		}

		private void PopulateFromDesignData()
		{
			gridMaterialTypes.BeginUpdate();

			try
			{
				gridMaterialTypes.DataSource = null;
				materialTypes.Clear();

				for (var i = 1; i <= CDDefinitions.MAX_MATERIAL_TYPES; i++)
				{
					materialTypes.Add(new MaterialTypeViewModel(_Settings.MaterialTypes, i));
				}

				gridMaterialTypes.DataSource = materialTypes;
			}
			finally
			{
				gridMaterialTypes.EndUpdate();
			}
		}

		private void SaveValues()
		{
			if (_Settings == null)
			{
				foreach (var materialType in materialTypes)
				{
					PreferenceMgr.UserData.SetValue(string.Format("{0}/{1}{2}", "DefaultValues", "MaterialType", materialType.Number), materialType.Name);
				}
			}
			else
			{
				foreach (var materialType in materialTypes)
				{
					// Overwrites the existing list entries in place at index Number-1.
					_Settings.MaterialTypes[materialType.Number - 1] = materialType.Name;
				}
			}
		}

		#region IModuleAppSettingsPage Members

		public bool AcceptChanges(ref bool restartRequired)
		{
			// Only the first blank name is reported, and nothing is saved until every name is
			// non-blank.
			var errMessage = materialTypes.Where(x => string.IsNullOrWhiteSpace(x.Name)).Select(x => string.Format(Properties.StrResources.stInvalidMatType, x.Number)).FirstOrDefault();

			if (errMessage == null)
			{
				SaveValues();
				return true;
			}

			XtraMessageBox.Show(errMessage);
			return false;
		}

		public void CopyFromProgramSettings()
		{
			PopulateFromUserData();
		}

		public string GetSettingsCaption()
		{
			return Properties.StrResources.stMaterialTypes;
		}

		public void SetDataContainer(object dataContainer)
		{
			_Settings = dataContainer as DefaultValues;

			if (_Settings == null)
			{
				PopulateFromUserData();
			}
			else
			{
				PopulateFromDesignData();
			}
		}

		public bool ProgramOnly()
		{
			return false;
		}

		#endregion

		#region IucTranslationCheck Members

		public int GetNumTranslationViews()
		{
			return 1;
		}

		public void ShowTranslationView(int view)
		{
		}

		#endregion

		private void ucMaterialTypesPrefs_Load(object sender, EventArgs e)
		{
			if (_Settings == null)
			{
				// The heading gets this suffix only in preference mode, judged by _Settings at
				// load time, so SetDataContainer must run before the control loads.
				labelHeading.Text = $"{labelHeading.Text} {Properties.StrResources.stForNewBlasts}";
			}
		}

		private void viewMaterialTypes_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
		{
			if (e.Column == colMaterialTypeLabel)
			{
				// A click on the read-only label cell moves focus to the same row's name cell and
				// opens its editor.
				viewMaterialTypes.FocusedRowHandle = e.RowHandle;
				viewMaterialTypes.FocusedColumn = colMaterialTypeName;
				viewMaterialTypes.ShowEditor();
				e.Handled = true;
			}
		}

		private void repHoleTypeName_Enter(object sender, EventArgs e)
		{
			var edit = sender as TextEdit;

			if (edit != null)
			{
				// Deferred until the current message is done, so the whole text is selected after
				// the editor has taken focus.
				BeginInvoke((MethodInvoker)(() =>
				{
					edit.SelectionStart = 0;
					edit.SelectionLength = edit.Text.Length;
				}));
			}
		}

		private void repHoleTypeName_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			if (viewMaterialTypes.GetFocusedRow() is MaterialTypeViewModel materialType)
			{
				// The editor is closed before the reset so its pending text cannot overwrite it;
				// RefreshData then shows the label value and editing resumes.
				viewMaterialTypes.CloseEditor();
				materialType.Reset();
				viewMaterialTypes.RefreshData();
				viewMaterialTypes.ShowEditor();
			}
		}
	}
}
