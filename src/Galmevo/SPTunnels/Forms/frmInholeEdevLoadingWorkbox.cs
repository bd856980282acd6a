/*
 * Hosts the editing window for an in-hole EDEV loading template, backed by the owner's
 * EdevTemplateArray. On first display it fills the booster and detonator lists, binds the grid to
 * the manager's template array, and builds a New/Load/Save As template menu. Editing works on
 * cloned records in _EditList, which are pushed back to the manager only on Accept. Accept is
 * followed by delay, hole ID and timing recalculation through the owner. The _Editing flag decides
 * which buttons are enabled, how rows and cells are highlighted, and whether the form may close.
 * _ManualSet guards the deck mode checkbox against its own handler.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Columns;
using DevExpress.Data;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using System.Collections.Generic;
using Galmevo.SPTunnels.Classes;
using Galmevo.EVLibrary;
using Calnoza.WinForms;
using Galmevo.RMLibrary;
using Galmevo.CommonDesign;
using Galmevo.SPTunnels.Properties;
using System.Text.RegularExpressions;
using System.Drawing;
using DevExpress.XtraGrid.Views.Base;
using System.ComponentModel;

namespace Galmevo.SPTunnels.Forms
{
    public partial class frmInholeEdevLoadingWorkbox : XtraForm, IFormTranslationCheck
    {
        #region Interface

        /// <summary>
        /// Tool that owns this window; FormClosing asks its Manager to close it.
        /// </summary>
        private SPTInholeEdevLoadingTool _Tool;

        public SPTInholeEdevLoadingTool Tool
        {
            get
            {
                return _Tool;
            }
            set
            {
                _Tool = value;
            }
        }

        /// <summary>
        /// Supplies the EdevManager and the timing updates; it must be assigned before the form is
        /// shown, because Shown dereferences it through EdevManager.
        /// </summary>
        private IEdevOwner _EdevOwner;
        public IEdevOwner EdevOwner
        {
            get { return _EdevOwner; }
            set { _EdevOwner = value; }
        }

        /// <summary>
        /// Read through the owner on every access, so whatever manager the owner holds at that
        /// moment is the one used.
        /// </summary>
        private SPTEdevManager EdevManager
        {
            get { return _EdevOwner.EdevManager; }
        }

        public bool Editing
        {
            get { return _Editing; }
        }

        public int CurrentSelected
        {
            // Converts the focused grid row handle to a data source index; UpdateEnableState
            // treats values below 0 as no row.
            get { return gridView1.GetDataSourceRowIndex(gridView1.FocusedRowHandle); }
        }

        public RMISSelector SelectedProduct
        {
            // Returns null when no row is focused or no detonator is chosen; otherwise it resolves
            // the selector from the chosen item's XRID.
            get
            {
                if (gridView1.FocusedRowHandle < 0)
                    return null;
                if (comboDetonator.SelectedItem == null)
                    return null;
                return BlastContext.Context.Resources.GetSelector((comboDetonator.SelectedItem as PickListItem).XRID, true);
            }
        }

        public ExplResource SelectedPrimer
        {
            get
            {
                // Index 0 is the no-booster entry that Shown inserts, so both that entry and no
                // selection (-1) give null.
                if (comboBooster.SelectedIndex <= 0)
                    return null;
                return (BlastContext.Context.Resources as RMResourceMgr).GetResource((comboBooster.SelectedItem as PickListItem).XRID) as ExplResource;
            }
	    }
	
	    /// <summary>
	    /// Working copies of the template records while editing; the grid is bound to this list
	    /// only while _Editing is true.
	    /// </summary>
	    private readonly List<EdevTemplateRecord> _EditList = new List<EdevTemplateRecord>();
	    /// <summary>
	    /// True between Edit and Accept or Cancel; it blocks closing and switches the grid between
	    /// cell editing and row selection.
	    /// </summary>
	    private bool _Editing;
        /// <summary>
        /// Set around code-driven changes to checkDeckMode so checkDeckMode_CheckedChanged returns
        /// without prompting.
        /// </summary>
        private bool _ManualSet;
	    /// <summary>
	    /// Set by GetNumTranslationViews; Load, Shown and FormClosing then skip all context work.
	    /// </summary>
	    private bool _TransCheck;
        private readonly UserInterfacePrefsMgr _UIPrefs;

        public frmInholeEdevLoadingWorkbox()
        {
            InitializeComponent();
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        private void frmInholeDetLoadingWorkbox_Load(object sender, EventArgs e)
        {
            if (_TransCheck)
                return;

            if (BlastContext.Context == null)
                return;

            // Restores and tracks the window position and size; the settings are saved in
            // FormClosing.
            _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);
        }

        private void frmInholeDetLoadingWorkbox_Shown(object sender, EventArgs e)
        {
            if (_TransCheck)
                return;

            if (BlastContext.Context == null)
                return;

            // Load Primers
            PickList pl;
            // Packaged primers are added to the booster list only when the design data enables
            // them.
            if ((BlastContext.Context != null) && BlastContext.Context.BaseDesignData.PackagedPrimers)
                pl = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetPrimers | RMPickListMgr.GetIncludePackaged, false, false);
            else
                pl = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetPrimers, false, false);
            pl.FillList(comboBooster.Properties.Items);
            // Puts the no-booster entry at index 0, which SelectedPrimer reads as no primer.
            comboBooster.Properties.Items.Insert(0, new PickListItem(strResources.stNoBooster, "", "", null, true, false));
            comboBooster.SelectedIndex = 0;

            // Set Decking Mode to false if it on and confirm with user
            if (EdevManager.DeckingMode && XtraMessageBox.Show(strResources.stEdevDeckingModeWarning, strResources.stConfirmation, MessageBoxButtons.YesNo) == DialogResult.No)
            {
                // If the user answers No, decking mode is switched off before the grid is bound.
                EdevManager.DeckingMode = false;
            }

            // The checkbox is only touched when decking mode is on, and _ManualSet keeps the
            // change handler from asking to change the mode again.
            if (EdevManager.DeckingMode)
            {
                _ManualSet = true;
                checkDeckMode.Checked = EdevManager.DeckingMode;
                _ManualSet = false;
            }

            gridDetLookup.DataSource = EdevManager.EdevTemplateArray;

            // Load the template file menu
            var m = new DXPopupMenu();
            // Each menu item is wired to its click handler in this file.
            m.Items.Add(new DXMenuItem(strResources.stNew, OnNewItemClick));
            m.Items.Add(new DXMenuItem(strResources.stLoad, OnLoadItemClick));
            m.Items.Add(new DXMenuItem(strResources.stSaveAs, OnSaveAsItemClick));
            btnTemplateMenu.DropDownControl = m;

            // Load list of detonators
            pl = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetEBS + RMPickListMgr.GetNoPackages + RMPickListMgr.GetInhole, false, false);
            // Keeps only pick list entries whose name starts with EDEV, ignoring case.
            for (int i = 0; i < pl.Items.Count; i++)
            {
                PickListItem ip = pl.Items[i];
                if (ip.Name.ToUpper().StartsWith("EDEV"))
                    comboDetonator.Properties.Items.Add(ip);
	        }

	        // Prefers the first EDEV II entry; for example "Edev II Std" matches after ToUpper.
	        foreach (PickListItem p in comboDetonator.Properties.Items)
	        {
	            if (p.Name.ToUpper().StartsWith("EDEV II"))
	            {
	                comboDetonator.SelectedItem = p;
	                break;
	            }
	        }

	        // Falls back to the first listed detonator when no EDEV II entry was found.
	        if (comboDetonator.SelectedItem == null)
	            comboDetonator.SelectedIndex = 0;

	        SetStatus(strResources.stInholeDetLoadingInstructions);
	        SetQuantities();
	        UpdateEnableState();
        }

        /// <summary>
        /// Closing is blocked while a template edit is open, so unaccepted edits cannot be lost.
        /// </summary>
        private void frmInholeDetLoadingWorkbox_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_TransCheck)
                return;

            if (BlastContext.Context == null)
                return;

            if (_Editing)
            {
                XtraMessageBox.Show(strResources.stEDEVYouAreCurrentlyEditing, strResources.stError, MessageBoxButtons.OK);
                e.Cancel = true;
                return;
            }
            // After closing the tool and saving UI prefs, the close is cancelled and the form is
            // hidden, so the same instance can be shown again.
            _Tool.Manager.CloseTool(_Tool);
            _UIPrefs.Save();
            e.Cancel = true;
            Hide();
            // ReSharper disable once AssignNullToNotNullAttribute
            Owner.Focus();
        }

        private void OnNewItemClick(object sender, EventArgs e)
        {
            // Confirmation is asked only when the manager already holds template rows.
            if (EdevManager.EDevTemplateCount == 0 ||
                XtraMessageBox.Show(strResources.stLoadTemplateConfirm, strResources.stConfirmation, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                EdevManager.CreateDefaultTemplate();
                // Rebinds so the grid shows the manager's array as it stands after
                // CreateDefaultTemplate.
                gridDetLookup.DataSource = EdevManager.EdevTemplateArray;
                UpdateEnableState();
            }
        }

        public void SetQuantities()
        {
            _EdevOwner.EdevManager.SetQuantities();
            // Refresh makes the grid redraw the recalculated Quantity column.
            gridDetLookup.RefreshDataSource();
        }

        public void SetMultipleDeckWarning()
        {
            labelMultipleDecksWarning.Visible = EdevManager.MultipleDecks;
        }

        private void OnLoadItemClick(object sender, EventArgs e)
        {
            // The dialog opens in the EDEVTemplates subfolder of the application data folder.
            openFileDialog1.InitialDirectory = AppUtils.GetAppDataSubfolder("EDEVTemplates");
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                if (EdevManager.EDevTemplateCount == 0 ||
                    XtraMessageBox.Show(strResources.stLoadTemplateConfirm, strResources.stConfirmation, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    string boosterRid;
                    EdevManager.LoadTemplate(openFileDialog1.FileName, out boosterRid);
                    // An empty boosterRid leaves the booster choice unchanged; a rid that is not
                    // in the list makes FindBoosterRid return -1, which clears the selection.
                    if (boosterRid != "")
                    {
                        comboBooster.SelectedIndex = FindBoosterRid(boosterRid);
                    }
                    gridDetLookup.DataSource = EdevManager.EdevTemplateArray;
                    // Set Decking Mode to false if on and confirm with user
                    if (EdevManager.DeckingMode && XtraMessageBox.Show(strResources.stEdevDeckingModeWarning, strResources.stConfirmation, MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        EdevManager.DeckingMode = false;
                    }

                    // Unlike Shown, the checkbox is always synced here, since a loaded template
                    // may turn decking mode off as well as on.
                    _ManualSet = true;
                    checkDeckMode.Checked = EdevManager.DeckingMode;
                    _ManualSet = false;

                    UpdateEnableState();
                }
            }
        }

        private int FindBoosterRid(string rid)
        {
            // Linear search over the booster items by XRID, returning the first matching index or
            // -1.
            for (int i = 0; i < comboBooster.Properties.Items.Count; i++)
            {
                if ((comboBooster.Properties.Items[i] as PickListItem).XRID == rid)
                    return i;
            }
            return -1;
        }

        private void OnSaveAsItemClick(object sender, EventArgs e)
        {
            saveFileTemplate.InitialDirectory = AppUtils.GetAppDataSubfolder("EDEVTemplates");
            if (saveFileTemplate.ShowDialog() == DialogResult.OK)
            {
                // The null-conditional passes null as the booster rid when no booster item is
                // selected.
                EdevManager.SaveTemplate(saveFileTemplate.FileName, (comboBooster.SelectedItem as PickListItem)?.XRID);
            }
        }

        private void frmInholeDetLoadingWorkbox_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+Z reaches the form even while a child control has focus, because the designer
            // sets KeyPreview.
            if (e.Control && (e.KeyCode == Keys.Z))
            {
                BlastContext.Context.UndoManager.Undo();
                BlastContext.Context.RefreshViews();
            }
        }

        public int GetNumTranslationViews()
        {
            // Puts the form into translation check mode, in which the lifecycle handlers skip all
            // context access; the form offers one view.
            _TransCheck = true;
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            Show();
        }
        #endregion

        /// <summary>
        /// Example: while editing with 3 rows and CurrentSelected 2, Up is enabled (2 &gt; 0) and
        /// Down is disabled (2 &lt; 2 is false).
        /// </summary>
        private void UpdateEnableState()
        {
            btnAddRow.Enabled = _Editing;
            btnDeleteRow.Enabled = _Editing && (CurrentSelected > -1) && (_EditList.Count > 0);
            btnMoveRowUp.Enabled = _Editing && (CurrentSelected > 0);
            btnMoveRowDown.Enabled = _Editing && (CurrentSelected > -1) && (CurrentSelected < _EditList.Count - 1);
            btnEditTemplate.Enabled = !_Editing;
            btnAcceptChanges.Enabled = _Editing;
            btnCancelChanges.Enabled = _Editing;
            btnTemplateMenu.Enabled = !_Editing;
            btnExportEDEV.Enabled = !_Editing;

            // Focus cell is only valid (and visible) when _Editing, otherwise the focus is the selected row.
            // This makes multi select selections inline with lines on edge of grid when not editing.
            gridView1.OptionsSelection.EnableAppearanceFocusedCell = _Editing;
            gridView1.OptionsSelection.EnableAppearanceFocusedRow = !_Editing;

            // Cell selection while editing is what lets gridView1_SelectionChanged fill a selected
            // column; otherwise whole rows are selected.
            gridView1.OptionsSelection.MultiSelectMode = (_Editing) ? GridMultiSelectMode.CellSelect : GridMultiSelectMode.RowSelect;
        }

        private void btnEditTemplate_Click(object sender, EventArgs e)
	    {
	        // Each record is cloned, so edits do not touch the manager's array until Accept.
	        _EditList.Clear();
	        foreach (EdevTemplateRecord edevTemp in EdevManager.EdevTemplateArray)
	        {
	            _EditList.Add((EdevTemplateRecord)edevTemp.Clone());
	        }

	        gridDetLookup.DataSource = _EditList;
	        gridView1.OptionsBehavior.Editable = true;
	        _Editing = true;
	        UpdateEnableState();
	    }

	    private void btnAddRow_Click(object sender, EventArgs e)
	    {
	        // With no focused row or an empty list the new record is appended; otherwise it goes
	        // right after the focused row, so focus at index 1 of 3 puts it at index 2.
	        if ((CurrentSelected < 0) || (_EditList.Count == 0))
	        {
	            _EditList.Add(new EdevTemplateRecord());
	        }
            else
            {
                _EditList.Insert(CurrentSelected + 1, new EdevTemplateRecord());
            }
	        gridDetLookup.RefreshDataSource();
	        UpdateEnableState();
	    }

	    private void btnDeleteRow_Click(object sender, EventArgs e)
	    {
	        // Relies on btnDeleteRow being enabled only when CurrentSelected is a valid index.
	        _EditList.RemoveAt(CurrentSelected);
	        gridDetLookup.RefreshDataSource();
            UpdateEnableState();
	    }

	    private void btnMoveRowUp_Click(object sender, EventArgs e)
	    {
	        // Reverse over two items swaps the focused record with the one above it; focus then
	        // follows the record. The grid disallows sorting, filtering and grouping, so row
	        // handles line up with list indices.
	        if ((gridView1.FocusedRowHandle >= 1))
	        {
	            _EditList.Reverse(gridView1.FocusedRowHandle - 1, 2);
	        }
	        gridView1.FocusedRowHandle--;
	        UpdateEnableState();
	    }

	    private void btnMoveRowDown_Click(object sender, EventArgs e)
	    {
	        // The bound stops at Count - 2; with 4 rows and focus at 2, items 2 and 3 are swapped
	        // and focus moves to 3.
	        if ((gridView1.FocusedRowHandle >= 0) && (gridView1.FocusedRowHandle <= _EditList.Count - 2))
	        {
	            _EditList.Reverse(gridView1.FocusedRowHandle, 2);
	        }
	        gridView1.FocusedRowHandle++;
	        UpdateEnableState();
	    }

	    private void btnAcceptChanges_Click(object sender, EventArgs e)
	    {
	        // When templates already exist and the edited list has no more rows than
	        // HighestLoadedHole, the user must confirm. For example, 5 rows against a highest
	        // loaded hole of 5 prompts, while 6 rows do not.
	        if (EdevManager.EDevTemplateCount > 0 && _EditList.Count <= EdevManager.HighestLoadedHole)
	        {
                if (XtraMessageBox.Show(strResources.stEdevDeletedRows, strResources.stConfirmation, MessageBoxButtons.YesNo) == DialogResult.No)
                    return;
	        }
	        EdevManager.AssignEdevTemplateArray(_EditList.ToArray());
	        gridDetLookup.DataSource = EdevManager.EdevTemplateArray;
	        gridView1.SelectRow(0);
	        gridView1.OptionsBehavior.Editable = false;
	        _Editing = false;
            UpdateEnableState();
            // Same recalculation order as the deck mode handler: delay times, then hole IDs, then
            // the owner's hole timing.
            _EdevOwner.EdevManager.CalcDelayTimes();
            _EdevOwner.EdevManager.SetHoleIDs();
            _EdevOwner.UpdateHoleTiming();
            SetMultipleDeckWarning();
	        BlastContext.Context.RefreshViews();
        }

        private void btnCancelChanges_Click(object sender, EventArgs e)
	    {
	        // Rebinding to the manager's array discards the edits; _EditList keeps its contents
	        // until the next Edit clears it.
	        gridDetLookup.DataSource = EdevManager.EdevTemplateArray;
	        gridView1.SelectRow(0);
            gridView1.OptionsBehavior.Editable = false;
	        _Editing = false;
	        UpdateEnableState();
	    }

	    private void btnTemplateMenu_Click(object sender, EventArgs e)
	    {
	        btnTemplateMenu.ShowDropDown();
	    }

	    private void btnExportEDEV_Click(object sender, EventArgs e)
	    {
	        saveFileEdev.InitialDirectory = AppUtils.ExePath();
            // The default file name is SPT_ followed by the current date in yyyyMMdd form.
            saveFileEdev.FileName = string.Format(@"SPT_{0}.txt", DateTime.Now.ToString("yyyyMMdd"));
	        if (saveFileEdev.ShowDialog() == DialogResult.OK)
	        {
	            // Writes through the same SaveTemplate call as Save As, with the selected booster
	            // rid.
	            EdevManager.SaveTemplate(saveFileEdev.FileName, (comboBooster.SelectedItem as PickListItem)?.XRID);
	        }
	    }

	    private void gridView1_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
	    {
	        GridView view = sender as GridView;
            // Only the delay ID column is checked: an optional single letter followed by digits,
            // so "A12" and "7" pass while "AB1" and "" fail.
            if ((view.FocusedColumn == gridColumn1) && !Regex.IsMatch(e.Value.ToString(), @"^[A-Za-z]?\d+$"))
	        {
	            e.Valid = false;
	            e.ErrorText = strResources.stEdevInvalidDelayID;
	        }
	    }

        private void gridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // Outside edit mode the selection follows the focus, so exactly one row is selected.
            if (!_Editing)
            {
                gridView1.ClearSelection();
                gridView1.SelectRow(e.FocusedRowHandle);
            }
            UpdateEnableState();
        }

        public void MoveSelection(int delta)
        {
            // A positive delta moves focus toward row 0 and a negative one toward the end, bounded
            // by EDevTemplateCount.
            if ((delta > 0) && (gridView1.FocusedRowHandle > 0))
                gridView1.FocusedRowHandle--;
            else if ((delta < 0) && (gridView1.FocusedRowHandle < EdevManager.EDevTemplateCount - 1))
                gridView1.FocusedRowHandle++;
            gridView1.ClearSelection();
            gridView1.SelectRow(gridView1.FocusedRowHandle);
        }

        public void SetStatus(string s)
        {
            barStatusMessage.Caption = s;
        }

        private void checkDeckMode_CheckedChanged(object sender, EventArgs e)
        {
            if (_ManualSet)
                return;

            if (_EdevOwner.HasEdevLoaded())
            {
                if (XtraMessageBox.Show(strResources.stEdevConfirmChangeMode, strResources.stConfirmation,
                        MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    _EdevOwner.RemoveEbsTiming(true);
                    _EdevOwner.EdevManager.DeckingMode = checkDeckMode.Checked;
                    _EdevOwner.EdevManager.CalcDelayTimes();
                    _EdevOwner.EdevManager.SetHoleIDs();
                    _EdevOwner.UpdateHoleTiming();
                    SetMultipleDeckWarning();
                    BlastContext.Context.RefreshViews();
                }
                else
                {
                    _ManualSet = true;
                    checkDeckMode.Checked = !checkDeckMode.Checked;
                    _ManualSet = false;
                }
            }
            else
            {
                _EdevOwner.EdevManager.DeckingMode = checkDeckMode.Checked;
            }
        }

        private void GetSelectedExtents(out int minCol, out int maxCol, out int minRowHandle, out int maxRowHandle)
        {
            // beg starts at the first visible column and is raised to the largest selected index,
            // while ext starts at the last and is lowered to the smallest. Cells in columns 1 to 2
            // and rows 3 to 5 give minCol 1, maxCol 2, minRowHandle 3 and maxRowHandle 5.
            GridColumn ext = gridView1.VisibleColumns[gridView1.VisibleColumns.Count - 1];
            GridColumn beg = gridView1.VisibleColumns[0];
            GridCell[] selected = gridView1.GetSelectedCells();
            // With no selection, all four results are 0.
            if (selected.Length == 0)
            {
                minCol = 0;
                maxCol = 0;
                minRowHandle = 0;
                maxRowHandle = 0;
                return;
            }
            minRowHandle = int.MaxValue;
            maxRowHandle = int.MinValue;
            foreach (GridCell cell in selected)
            {
                GridColumn[] cols = gridView1.GetSelectedCells(cell.RowHandle);
                foreach (GridColumn col in cols)
                {
                    if (col.VisibleIndex > beg.VisibleIndex)
                        beg = col;
                    if (col.VisibleIndex < ext.VisibleIndex)
                        ext = col;
                }
                minRowHandle = Math.Min(minRowHandle, cell.RowHandle);
                maxRowHandle = Math.Max(maxRowHandle, cell.RowHandle);
            }
            minCol = ext.VisibleIndex;
            maxCol = beg.VisibleIndex;
        }

        private void gridView1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!_Editing)
                return;

            GridCell[] selected = gridView1.GetSelectedCells();
            if (selected.Length < 2)
                return;

            // Only do DelayID when only one column is selected so it doesn't recurse with the DelayNum fills
            GetSelectedExtents(out int minCol, out int maxCol, out int minRowHandle, out int maxRowHandle);
            // Fill only runs for a single column spanning at least two rows.
            if (minCol != maxCol || maxRowHandle - minRowHandle < 1)
                return;

            if (minCol == 0)
            {
                // DelayID
                string delayID = (string) gridView1.GetListSourceRowCellValue(minRowHandle, gridView1.VisibleColumns[minCol]);
                char delayChar;
                int delayNum;

                // A purely numeric ID has no prefix; otherwise the first character is the prefix
                // and the rest must parse, or nothing is filled.
                if (int.TryParse(delayID, out delayNum))
                    delayChar = ' ';
                else
                {
                    delayChar = delayID[0];
                    if (!int.TryParse(delayID.Substring(1), out delayNum))
                        return;
                }

                foreach (var cell in selected)
                {
                    // Each cell gets the top value plus its row offset, so a top ID "A5" over rows
                    // 2 to 4 yields A5, A6 and A7.
                    int delayValue = delayNum + cell.RowHandle - minRowHandle;
                    string strValue = delayChar == ' ' ? delayValue.ToString() : delayChar.ToString() + delayValue;
                    gridView1.SetRowCellValue(cell.RowHandle, cell.Column, strValue);
                }
            }
            else if (minCol == 1 || minCol == 2)
            {
                // Start delay and delay increment
                int initialValue = (int) gridView1.GetListSourceRowCellValue(minRowHandle, gridView1.VisibleColumns[minCol]);
                // Columns at visible index 1 and 2 copy the top cell's value unchanged into every
                // selected cell; the other columns are not filled.
                foreach (var cell in selected)
                {
                    gridView1.SetRowCellValue(cell.RowHandle, cell.Column, initialValue);
                }

            }

        }

        private void gridView1_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // Editing highlights individual selected cells, otherwise whole selected rows; every
            // other cell is drawn black on white.
            if ((_Editing && gridView1.IsCellSelected(e.RowHandle, e.Column)) ||
                (!_Editing && gridView1.IsRowSelected(e.RowHandle)))
            {
                e.Appearance.BackColor = Color.Blue;
            }
            else
            {
                e.Appearance.ForeColor = Color.Black;
                e.Appearance.BackColor = Color.White;
            }
        }

        private void frmInholeEdevLoadingWorkbox_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Opens this form's help topic when a help provider is configured; the event is
            // cancelled either way.
            if (AppUtils.Help_Provider != null)
                Help.ShowHelp(this, AppUtils.Help_Provider.HelpNamespace, HelpNavigator.TopicId, 1102.ToString());
            // get the help page for this screen only and set e.Cancel to true to stop the normal help process
            e.Cancel = true;
        }

        private void frmInholeEdevLoadingWorkbox_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            if (AppUtils.Help_Provider != null)
                Help.ShowHelp(this, AppUtils.Help_Provider.HelpNamespace, HelpNavigator.TopicId, 1102.ToString());
            // Marking the event handled stops the request from reaching the parent's help
            // handling.
            hlpevent.Handled = true;
        }
    }
}
