/*
 * Edits a list of MwdProfileAlternative rules, one tab per rule, each with a grid of alternate
 * loadings. Execute hands over the caller's list and display flags, shows the dialog modally, and
 * writes the minimum deck length back to the shared design data only on OK. Rules are edited in
 * place in that list, so changes to them stay even when the dialog is cancelled. SetControls
 * copies the selected rule into the controls and rebuilds the grid's wrapper list, and GetControls
 * copies the controls back. Every tab switch and every rule added calls GetControls before
 * _Alternative moves. When the dialog closes with OK, every in-use rule and the uniqueness of the
 * names are checked, and a failure keeps the dialog open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Calnoza.WinForms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTab;

using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Properties;
using Galmevo.RMLibrary;
using QuateLio;

using SHOTPlus.Services;


namespace Galmevo.CommonDesign.Forms
{
	public partial class frmMwdAlternateRulesDlg : DevExpress.XtraEditors.XtraForm, Calnoza.WinForms.IFormTranslationCheck
	{
		/// <summary>
		/// Rule shown on the current tab. Change it only after GetControls has saved the edits into
		/// the previous rule, or those edits go to the wrong rule.
		/// </summary>
		private MwdProfileAlternative _Alternative;
		/// <summary>
		/// The caller's list, mutated directly by add and delete. Tab page i always shows element
		/// i. Load reads element 0, so the list must not be empty.
		/// </summary>
		private List<MwdProfileAlternative> _Alternatives;
		private PickList _ExplPickList;
		private UserInterfacePrefsMgr _UIPrefs;
		private bool _ShowSDOB;
		/// <summary>
		/// When false, UpdateEnableState hides the tab strip and the add and delete rule buttons,
		/// so only the first rule can be edited.
		/// </summary>
		private bool _ShowMultiple;
		/// <summary>
		/// True while UpdateTabs rebuilds the pages. The tab-change and name-change handlers then
		/// return at once, so a rebuild doesn't save or rename into the wrong rule.
		/// </summary>
		private bool _Setup = false;
		/// <summary>
		/// Set by IsValid and shown as the message text when closing is refused.
		/// </summary>
		private string _Error;
		private string _ErrorRule;
		/// <summary>
		/// Held once for the whole dialog rather than per rule, in internal units.
		/// </summary>
		private double _MinDeckLength;

		/// <summary>
		/// Grid data source. It holds wrappers rebuilt from _Alternative.AlternateRuleLoadings in
		/// the same order, so a grid row index also indexes the rule's list, which Swap relies on.
		/// </summary>
		private List<AlternateItem> _Alternates = new List<AlternateItem>();

		public frmMwdAlternateRulesDlg()
		{
			this.InitializeComponent();
			this._UIPrefs = new UserInterfacePrefsMgr(this);
		}

		/// <summary>
		/// Returns true only when the dialog closes with OK.
		/// </summary>
		public static bool Execute(IWin32Window window, List<MwdProfileAlternative> alternatives, bool showSDOB, bool showMultiple)
		{
			using (frmMwdAlternateRulesDlg dlg = new frmMwdAlternateRulesDlg())
			{
				dlg._Alternatives = alternatives;
				dlg._ShowSDOB = showSDOB;
				dlg._ShowMultiple = showMultiple;
				dlg._MinDeckLength = BlastContext.Context.SPDesignData.MinProfileDeckLength;

				if (dlg.ShowDialog(window) == DialogResult.OK)
				{
					BlastContext.Context.SPDesignData.MinProfileDeckLength = dlg._MinDeckLength;
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		/// <summary>
		/// UpdateTabs already selects a tab and loads its controls. The first rule is then selected
		/// again explicitly to match tab index 0.
		/// </summary>
		private void frmDeckProfileRulesDlg_Load(object sender, EventArgs e)
		{
			this._UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);

			this._ExplPickList = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetExplosives, false, false);
			this.lookupExplosive.DataSource = this._ExplPickList.Items;

			this.gridControl1.DataSource = this._Alternates;

			this.labelUnitStr1.Text = UnitsMgr.UnitStr(UnitType.Length);
			this.labelUnitStr2.Text = UnitsMgr.UnitStr(UnitType.Length);
			this.labelUnitStr3.Text = UnitsMgr.UnitStr(UnitType.ScaledDepthOfBurial);

			this.UpdateTabs();
			this.TabControl.SelectedTabPageIndex = 0;

			this._Alternative = this._Alternatives[0];
			this.SetControls();
			this.UpdateEnableState();
		}

        private void frmDeckProfileRulesDlg_Shown(object sender, EventArgs e)
        {
            AnalyticsService.Instance.TrackFormView(this);
        }

		/// <summary>
		/// GetControls runs before validation so the current tab's unsaved edits are checked too.
		/// </summary>
		private void frmDeckProfileRulesDlg_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (this.DialogResult == DialogResult.OK)
			{
				this.GetControls();
				if (!IsValid())
				{
					DevExpress.XtraEditors.XtraMessageBox.Show(this, this._Error, string.Format(StrResources.stInvProRule, this._ErrorRule), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					e.Cancel = true;
					return;
				}
			}

			// Runs on Cancel as well, so control values always reach the current rule.
			this.GetControls();
			this._UIPrefs.Save();
		}

		/// <summary>
		/// The first in-use rule whose own IsValid returns a message fails. Names are then sorted
		/// and neighbours compared after lowercasing and trimming. For example, "Deck" and "deck"
		/// sort side by side and match, so the error names "Deck". The name check covers rules not
		/// in use too.
		/// </summary>
		private bool IsValid()
		{
			foreach (MwdProfileAlternative alternative in this._Alternatives)
			{
				if (alternative.InUse)
				{
					this._Error = alternative.IsValid();

					if (this._Error != null)
					{
						this._ErrorRule = alternative.Name;
						return false;
					}
				}
			}

			var sortList = this._Alternatives.Select(x => x.Name).OrderBy(x => x).ToList();

			for (int inx = 0; inx < this._Alternatives.Count - 1; inx++)
			{
				if (sortList[inx].ToLower().Trim() == sortList[inx + 1].ToLower().Trim())
				{
					_ErrorRule = sortList[inx];
					_Error = StrResources.stDuplProfRuleName;
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Rebuilds one page per rule and keeps the previous index, clamped to the range 0 to
		/// count−1. With three pages and index 4 it selects 2. With no rules the index becomes −1
		/// and SelectTab ignores it.
		/// </summary>
		private void UpdateTabs()
		{
			this._Setup = true;

			int sel = this.TabControl.SelectedTabPageIndex;

			this.TabControl.BeginUpdate();
			this.TabControl.TabPages.Clear();
			foreach (MwdProfileAlternative alt in this._Alternatives)
			{
				this.TabControl.TabPages.Add(new XtraTabPage() { Text = alt.Name });
			}

			this.TabControl.EndUpdate();
			this.TabControl.Refresh();

			if (sel < 0)
			{
				sel = 0;
			}
			if (sel > this.TabControl.TabPages.Count - 1)
			{
				sel = this.TabControl.TabPages.Count - 1;
			}

			this.TabControl.SelectedTabPageIndex = sel;
			this.SelectTab(sel);
			this._Setup = false;
		}

		private void SelectTab(int tab)
		{
			if (tab < 0 || tab > this._Alternatives.Count)
			{
				return;
			}

			this.TabControl.SelectedTabPageIndex = tab;
			this._Alternative = this._Alternatives[tab];
			this.SetControls();
		}

		/// <summary>
		/// Values are converted from internal to display units. The grid list is rebuilt from
		/// scratch, so the grid must be refreshed afterwards.
		/// </summary>
		private void SetControls()
		{
			this.editMinDeck.Value = Convert.ToDecimal(UnitsMgr.Convert(this._MinDeckLength, UnitType.Length));
			this.editMinTrigger.Value = Convert.ToDecimal(UnitsMgr.Convert(this._Alternative.TriggerDist, UnitType.Length));
			this.spinScaledDepthOfBurial.Value = Convert.ToDecimal(UnitsMgr.Convert(this._Alternative.SdobTarget, UnitType.ScaledDepthOfBurial));
			this.checkSetFromSdob.Checked = this._Alternative.SetStemmingFromSdob;
			this.chkDefault.Checked = this._Alternative.IsDefault;
			this.editName.Text = this._Alternative.Name;

			this._Alternates.Clear();
			foreach (ProfileAlternate loading in this._Alternative.AlternateRuleLoadings)
			{
				this._Alternates.Add(new AlternateItem(loading));
			}

			this.gridControl1.RefreshDataSource();
		}

		/// <summary>
		/// Reverses SetControls' unit conversions. The rule is then reordered, as after any change
		/// to its loadings.
		/// </summary>
		private void GetControls()
		{
			this._Alternative.Name = this.editName.Text;
			this._MinDeckLength = UnitsMgr.ConvertExternal(Convert.ToDouble(this.editMinDeck.Value), UnitType.Length);
			this._Alternative.TriggerDist = UnitsMgr.ConvertExternal(Convert.ToDouble(this.editMinTrigger.Value), UnitType.Length);
			this._Alternative.SdobTarget = UnitsMgr.ConvertExternal(Convert.ToDouble(this.spinScaledDepthOfBurial.Value), UnitType.ScaledDepthOfBurial);
			this._Alternative.SetStemmingFromSdob = this.checkSetFromSdob.Checked;
			this._Alternative.IsDefault = this.chkDefault.Checked;
			this._Alternative.Reorder();
		}

		private void UpdateTable()
		{
			this._Alternative.Reorder();
			this.SetControls();
		}

		/// <summary>
		/// Adds a blank loading, reorders the rule, and rebuilds the grid from the reordered list.
		/// </summary>
		private void btnAdd_Click(object sender, EventArgs e)
		{
			ProfileAlternate alternate = new ProfileAlternate();
			this._Alternative.AlternateRuleLoadings.Add(alternate);
			this._Alternative.Reorder();
			this.SetControls();
			this.UpdateEnableState();
		}

		/// <summary>
		/// Commits the chosen explosive to the row straight away instead of when the cell loses
		/// focus.
		/// </summary>
		private void lookupExplosive_EditValueChanged(object sender, EventArgs e)
		{
			this.gridView1.PostEditor();
		}

		/// <summary>
		/// The row is removed from both the wrapper list and the rule's list so the two stay
		/// aligned. UpdateTable then reorders and rebuilds the grid.
		/// </summary>
		private void btnRemove_Click(object sender, EventArgs e)
		{
			if (this.gridView1.FocusedRowHandle == GridControl.InvalidRowHandle)
			{
				return;
			}

			AlternateItem item = this.gridView1.GetRow(gridView1.FocusedRowHandle) as AlternateItem;
			this._Alternates.Remove(item);
			this._Alternative.AlternateRuleLoadings.Remove(item.LoadingRec);
			this.UpdateTable();
			this.UpdateEnableState();
		}

		/// <summary>
		/// Moves the item at inx one place down in both lists, so it swaps with inx+1. For example,
		/// [A,B,C] with inx 0 becomes [B,A,C]. Callers must ensure inx+1 is in range.
		/// </summary>
		private void Swap(int inx)
		{
			AlternateItem item = this._Alternates[inx];
			this._Alternates.RemoveAt(inx);
			this._Alternates.Insert(inx + 1, item);
			this._Alternative.AlternateRuleLoadings.Remove(item.LoadingRec);
			this._Alternative.AlternateRuleLoadings.Insert(inx + 1, item.LoadingRec);
		}

		/// <summary>
		/// Moving row inx up is done as Swap(inx−1). Focus is then moved up with the row.
		/// </summary>
		private void btnUp_Click(object sender, EventArgs e)
		{
			if (this.gridView1.FocusedRowHandle == GridControl.InvalidRowHandle)
			{
				return;
			}

			int inx = this.gridView1.GetDataSourceRowIndex(this.gridView1.FocusedRowHandle);
			if (inx > 0)
			{
				this.Swap(inx - 1);
			}

			this.gridControl1.RefreshDataSource();
			this.gridView1.FocusedRowHandle--;
		}

		/// <summary>
		/// Swap(inx) moves the focused row down when it isn't last. Focus then follows the row.
		/// </summary>
		private void btnDown_Click(object sender, EventArgs e)
		{
			if (this.gridView1.FocusedRowHandle == GridControl.InvalidRowHandle)
			{
				return;
			}

			int inx = this.gridView1.GetDataSourceRowIndex(this.gridView1.FocusedRowHandle);
			if (inx < this._Alternates.Count - 1)
			{
				this.Swap(inx);
			}
			this.gridControl1.RefreshDataSource();
			this.gridView1.FocusedRowHandle++;
		}

		private void gridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			this.UpdateEnableState();
		}

		/// <summary>
		/// Visibility is only ever switched off here. With no focused row it returns early, so the
		/// up, down and SDOB controls keep their previous enabled state.
		/// </summary>
		private void UpdateEnableState()
		{
			if (!this._ShowSDOB)
			{
				this.checkSetFromSdob.Visible = false;
				this.labelControl1.Visible = false;
				this.labelUnitStr3.Visible = false;
				this.spinScaledDepthOfBurial.Visible = false;
			}

			if (!this._ShowMultiple)
			{
				this.btnAddRule.Visible = false;
				this.btnDeleteRule.Visible = false;
				this.TabControl.Visible = false;
			}
			// With a single rule, delete and default are disabled, so the last rule can't be
			// removed.
			this.btnDeleteRule.Enabled = this._Alternatives.Count > 1;
			this.chkDefault.Enabled = this._Alternatives.Count > 1;

			this.btnRemove.Enabled = this.gridView1.FocusedRowHandle != GridControl.InvalidRowHandle;

			if (this.gridView1.FocusedRowHandle == GridControl.InvalidRowHandle)
			{
				return;
			}

			this.btnUp.Enabled = this._Alternates.Count > 1 && this.gridView1.GetDataSourceRowIndex(this.gridView1.FocusedRowHandle) != 0;
			this.btnDown.Enabled = this._Alternates.Count > 1 && this.gridView1.GetDataSourceRowIndex(this.gridView1.FocusedRowHandle) < this._Alternates.Count - 1;
			this.labelControl1.Enabled = this.checkSetFromSdob.Checked;
			this.spinScaledDepthOfBurial.Enabled = this.checkSetFromSdob.Checked;
			this.labelUnitStr3.Enabled = this.checkSetFromSdob.Checked;
		}

		private void checkSetFromSdob_CheckedChanged(object sender, EventArgs e)
		{
			this.UpdateEnableState();
		}


		#region IFormTranslationCheck Implementation
		/// <summary>
		/// The dialog has one view to check for translation.
		/// </summary>
		public int GetNumTranslationViews()
		{
			return 1;
		}

		public void ShowTranslationView(int view)
		{
			this.Show();
		}
		#endregion

		/// <summary>
		/// The current tab is saved before the list changes. Answering Yes copies the selected
		/// rule's data into the new one and names it as a copy. The new rule is appended and its
		/// tab selected.
		/// </summary>
		private void btnAddRule_Click(object sender, EventArgs e)
		{
			MwdProfileAlternative alt = new MwdProfileAlternative();
			alt.Name = StrResources.stNewRule;
			this.GetControls();

			if (DevExpress.XtraEditors.XtraMessageBox.Show(this, StrResources.stCopyNewRule, StrResources.stNewRule, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				alt.AssignData(this._Alternatives[this.TabControl.SelectedTabPageIndex]);
				alt.Name = string.Format(StrResources.stCopyOfItem, this._Alternatives[this.TabControl.SelectedTabPageIndex].Name);
			}
			
			this._Alternatives.Add(alt);

			this.UpdateTabs();
			this.SelectTab(this._Alternatives.Count - 1);
			this.UpdateEnableState();
		}

		/// <summary>
		/// After RemoveAt, UpdateTabs clamps the index. Deleting index 2 of three rules leaves 2
		/// entries, so the selection goes to index 1.
		/// </summary>
		private void btnDeleteRule_Click(object sender, EventArgs e)
		{
			if (DevExpress.XtraEditors.XtraMessageBox.Show(this, StrResources.stConfirmDelete, StrResources.stConfirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
			{
				int sel = this.TabControl.SelectedTabPageIndex;

				this._Alternatives.RemoveAt(sel);

				this.UpdateTabs();

				if (sel > this._Alternatives.Count - 1)
				{
					sel = this._Alternatives.Count - 1;
				}
				this.SelectTab(sel);
				this.UpdateEnableState();
			}
		}

		/// <summary>
		/// Keeps the tab caption and the rule name in step as the user types.
		/// </summary>
		private void editName_EditValueChanged(object sender, EventArgs e)
		{
			if (this._Setup)
			{
				return;
			}

			this.TabControl.TabPages[this.TabControl.SelectedTabPageIndex].Text = this.editName.Text;
			this._Alternative.Name = this.editName.Text;
		}

		private void chkDefault_CheckedChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// GetControls stores the edits into the old rule before _Alternative switches to the newly
		/// selected one.
		/// </summary>
		private void TabControl_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
		{
			if (this._Setup)
			{
				return;
			}

			this.GetControls();
			int sel = this.TabControl.SelectedTabPageIndex;
			this._Alternative = this._Alternatives[sel];
			this.SetControls();
		}

		/// <summary>
		/// Absolute index 2 is the Condition column, because the columns were added in the order
		/// explosive, value, condition, range. A change there reorders the loadings and rebuilds
		/// the grid.
		/// </summary>
		private void gridView1_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			if (e.Column.AbsoluteIndex == 2)
			{
				this.UpdateTable();
			}
		}

		/// <summary>
		/// Column 0 is the explosive column. A set explosive whose IsValidCosmos is false is drawn
		/// with a faint red fill (alpha 31), its text, and a bold red "X" one pixel after the
		/// measured text width.
		/// </summary>
		private void gridView1_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			if (e.Column.AbsoluteIndex == 0 && this._Alternates[this.gridView1.GetDataSourceRowIndex(e.RowHandle)].LoadingRec.Explosive != null &&
				 !this._Alternates[this.gridView1.GetDataSourceRowIndex(e.RowHandle)].LoadingRec.Explosive.IsValidCosmos)
			{
				Brush brText = new SolidBrush(Color.FromArgb(31, 255, 0, 0));

				e.Graphics.FillRectangle(brText, e.Bounds);
				e.Graphics.DrawString(e.DisplayText, this.Font, Brushes.Black, new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));
				e.Graphics.DrawString("X", new Font(this.Font, FontStyle.Bold), Brushes.Red, e.Bounds.X + e.Graphics.MeasureString(e.DisplayText, this.Font).Width + 1, e.Bounds.Y);
				e.Handled = true;
			}
		}

		/// <summary>
		/// Marks drop-down items whose FromCosmos is false in the same way as the grid cells. A row
		/// that isn't a PickListItem yields null and is drawn normally.
		/// </summary>
		private void lookupExplosive_CustomDrawCell(object sender, LookUpCustomDrawCellArgs e)
		{
			if ((e.Row as PickListItem)?.FromCosmos == false)
			{
				Brush brText = new SolidBrush(Color.FromArgb(31, 255, 0, 0));

				e.Graphics.FillRectangle(brText, e.Bounds);
				e.Graphics.DrawString(e.DisplayText, this.Font, Brushes.Black, new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));
				e.Graphics.DrawString("X", new Font(this.Font, FontStyle.Bold), Brushes.Red, e.Bounds.X + e.Graphics.MeasureString(e.DisplayText, this.Font).Width + 1, e.Bounds.Y);
				e.Handled = true;
			}
		}
	}
}
