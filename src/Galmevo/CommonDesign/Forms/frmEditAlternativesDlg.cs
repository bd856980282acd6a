/*
 * Lets the user add, edit and delete the alternatives of a loading scheme by changing the scheme's
 * Alternates list directly while it is bound to a read-only grid. Execute stores the scheme and
 * two indices on the dialog before it is shown, and the Shown handler then sorts and binds the
 * list. Each button handler maps the focused grid row to a list index, changes the list, sorts it
 * again and refreshes the grid and the button states. Add and Edit hand the actual editing to
 * frmEditAlternateDlg and pass the scheme and horizon indices through unchanged.
 */
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Controls;
using Galmevo.CommonDesign.Properties;
using QuateLio;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Galmevo.CommonDesign.Forms
{
  /// <summary>
  /// Implements IFormTranslationCheck with a single translation view, and showing that view only
  /// makes the form visible.
  /// </summary>
  public class frmEditAlternativesDlg : XtraForm, IFormTranslationCheck
  {
    #region constructor(s) + destructor

    public frmEditAlternativesDlg()
    {
      InitializeComponent();
      // The preferences manager is tied to this form and is saved in the FormClosing handler.
      _UIPrefs = new UserInterfacePrefsMgr(this);
    }

    #endregion constructor(s) + destructor

    #region private methods

    private void frmPickDepthDlg_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Interface preferences are saved only when the dialog is not cancelled.
      if (this.DialogResult == DialogResult.Cancel)
      {
        return;
      }

      _UIPrefs.Save();
    }

    #endregion private methods

    #region private fields

    private UserInterfacePrefsMgr _UIPrefs;
    /// <summary>
    /// The scheme whose Alternates list the grid shows and the buttons change. It must be set
    /// before the form is shown.
    /// </summary>
    private LoadingScheme _Scheme;
    /// <summary>
    /// Not read by this form except to pass it to frmEditAlternateDlg.
    /// </summary>
    private int _iScheme;
    private int _Ihorizon;

    #endregion private fields

    /// <summary>
    /// Returns true only when the dialog closes with OK. The list is changed in place either way.
    /// </summary>
    public static bool Execute(IWin32Window parent, LoadingScheme scheme, int ischeme, int ihorizon)
    {
      // The using block disposes the dialog after ShowDialog returns, because a form shown modally
      // is not disposed when it closes.
      using (frmEditAlternativesDlg dlg = new frmEditAlternativesDlg())
      {
        // These fields must be set before ShowDialog, because the Shown handler reads _Scheme.
        dlg._Scheme = scheme;
        dlg._iScheme = ischeme;
        dlg._Ihorizon = ihorizon;
        // btnOk carries DialogResult.OK and is the AcceptButton, so either clicking it or pressing
        // Enter gives true. Any other way of closing gives false.
        if (dlg.ShowDialog(parent) == DialogResult.OK)
        {
          return true;
        }
        return false;
      }
    }

    public int GetNumTranslationViews()
    {
      return 1;
    }

    public void ShowTranslationView(int view)
    {
      // Shows the form without blocking (non-modal), unlike Execute.
      Show();
    }

    /// <summary>
    /// Runs once, when the form first appears, and needs _Scheme to be non-null.
    /// </summary>
    private void frmCopySeamDlg_Shown(object sender, EventArgs e)
    {
      // Sort before binding so the first display is already in order.
      _Scheme.Alternates.Sort();
      gridAltTable.DataSource = _Scheme.Alternates;
      UpdateEnableState();
    }

    private void gridViewAltTable_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
    {
      UpdateEnableState();
    }

    /// <summary>
    /// Called at startup, on every focus change and after each list change, so the buttons follow
    /// the focused alternative.
    /// </summary>
    private void UpdateEnableState()
    {
      // int.MinValue is the grid's invalid row handle, meaning no row is focused. In that case the
      // buttons keep their previous state.
      if (gridViewAltTable.FocusedRowHandle != int.MinValue)
      {
        // Map the view's row handle to an index in the bound list, because the two can differ.
        int iRow = gridViewAltTable.GetDataSourceRowIndex(gridViewAltTable.FocusedRowHandle);
        SchemeAlternative sa = _Scheme.Alternates[iRow];

        // Edit and Delete are enabled only for an alternative with a MinAbove or MinBelow bound.
        btnEdit.Enabled = sa.MinAbove.HasValue || sa.MinBelow.HasValue;
        btnDelete.Enabled = btnEdit.Enabled;
      }
    }

    private void btnAdd_Click(object sender, EventArgs e)
    {
      // -1 means no row is focused, so no copy is offered.
      int iCopyRow = -1;
      if (gridViewAltTable.FocusedRowHandle != int.MinValue)
      {
        iCopyRow = gridViewAltTable.GetDataSourceRowIndex(gridViewAltTable.FocusedRowHandle);
      }

      LoadingSchemeType eLoadingSchemeType = _Scheme.SchemeType;
      double dMinHeight = _Scheme.MinHeight;
      double dHeight = _Scheme.Height;
      LoadingScheme defaultScheme = _Scheme;
      // A new alternative starts from the scheme's type and heights with both bounds null. Unless
      // it is filled from a copy or in the edit dialog, the empty check below refuses it.
      SchemeAlternative alt = new SchemeAlternative(eLoadingSchemeType, dMinHeight, dHeight, defaultScheme, null, null);
      // Copying is offered only when a row is focused. The user may still decline and start from
      // the blank alternative.
      if (iCopyRow > -1)
      {
        DialogResult dr = XtraMessageBox.Show(StrResources.stCopyLoadingOfAlternative, StrResources.stCopyAlternate, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        if (dr == DialogResult.Yes)
        {
          // A Clone assignment copies the focused alternative's data into alt, so later changes to
          // alt leave the source row alone.
          alt.AssignData(_Scheme.Alternates[iCopyRow], UndoManager.AssignDataType.Clone);
        }
      }

      // The list argument is null here, while btnEdit passes the remaining alternatives. On this
      // path the empty and duplicate checks below run after the dialog closes with OK.
      if (frmEditAlternateDlg.Execute(this, alt, null, _iScheme, _Ihorizon))
      {

        // An alternative needs at least one of MinAbove or MinBelow. With neither set it is
        // refused and nothing is added.
        if (alt.MinAbove == null && alt.MinBelow == null)
        {
          XtraMessageBox.Show(StrResources.stCantCreateAlternate);
          return;
        }
        // Duplicates are found through the equality of SchemeAlternative, not by reference,
        // because alt is a new object.
        if (_Scheme.Alternates.Contains(alt))
        {
          XtraMessageBox.Show(StrResources.stDuplicateAlt);
          return;
        }

        // Sort after every add so the grid keeps the same order the Shown handler set up.
        _Scheme.Alternates.Add(alt);
        _Scheme.Alternates.Sort();
        UpdateEnableState();
        // The grid re-reads the list after the add and the sort, so the new row appears in its
        // sorted place.
        gridAltTable.RefreshDataSource();
        gridAltTable.Refresh();
      }
    }

    private void btnEdit_Click(object sender, EventArgs e)
    {
      // A row is focused and Edit is usually disabled for an alternative with no bounds, but the
      // handler still returns without doing anything when no row is focused.
      int iRow = -1;
      if (gridViewAltTable.FocusedRowHandle != int.MinValue)
      {
        iRow = gridViewAltTable.GetDataSourceRowIndex(gridViewAltTable.FocusedRowHandle);
      }

      if (iRow < 0)
      {
        return;
      }

      // Looked up by list index, so the row handle must already be mapped through
      // GetDataSourceRowIndex.
      SchemeAlternative origAlt = _Scheme.Alternates[iRow];
      // The edited entry is taken out of the list before the edit dialog gets the list, so the
      // dialog compares the changed copy only against the other alternatives.
      _Scheme.Alternates.Remove(origAlt);
      // Work on a clone so the original stays unchanged if the edit is cancelled.
      SchemeAlternative newAlt = (SchemeAlternative)origAlt.Clone();
      if (frmEditAlternateDlg.Execute(this, newAlt, _Scheme.Alternates, _iScheme, _Ihorizon))
      {
        // On OK the edited clone takes the original's place, and the original object is dropped.
        _Scheme.Alternates.Add(newAlt);
        _Scheme.Alternates.Sort();

        // Here the refresh runs before UpdateEnableState, so the button state is worked out from
        // the focused row after the grid has re-read the list.
        gridAltTable.RefreshDataSource();
        UpdateEnableState();
        gridAltTable.Refresh();
      }
      else
      {
        // On cancel the original goes back in and the list is sorted again, because removing it
        // and adding it back does not keep its position.
        _Scheme.Alternates.Add(origAlt);
        _Scheme.Alternates.Sort();
      }
    }

    private void btnDelete_Click(object sender, EventArgs e)
    {
      int iRow = -1;
      if (gridViewAltTable.FocusedRowHandle != int.MinValue)
      {
        iRow = gridViewAltTable.GetDataSourceRowIndex(gridViewAltTable.FocusedRowHandle);
      }

      if (iRow < 0)
      {
        return;
      }

      // Removing an item does not disturb the order of the rest, but the list is sorted again to
      // match the add and edit paths.
      SchemeAlternative alt = _Scheme.Alternates[iRow];
      // The alternative is removed at once and no confirmation is asked.
      _Scheme.Alternates.Remove(alt);
      _Scheme.Alternates.Sort();
      gridAltTable.RefreshDataSource();
      UpdateEnableState();
      gridAltTable.Refresh();
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Holds the designer's components, which are disposed with the form.
    /// </summary>
    private IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Components are released only on an explicit Dispose, not when a finalizer runs.
      if (disposing && (components != null))
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// This method is required for Windows Forms designer support.
    /// Do not change the method contents inside the source code editor. The Forms designer might
    /// not be able to load this method if it was changed manually.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditAlternativesDlg));
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
      this.btnOk = new DevExpress.XtraEditors.SimpleButton();
      this.gridAltTable = new DevExpress.XtraGrid.GridControl();
      this.gridViewAltTable = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
      this.repExplProduct = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
      this.repDeck = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
      this.repCheckVary = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
      this.repCheckStd = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
      this.repEditTol = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
      this.repEditLF = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
      this.repEditDensityBtn = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
      this.repDensity = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
      this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
      this.btnEdit = new DevExpress.XtraEditors.SimpleButton();
      this.btnDelete = new DevExpress.XtraEditors.SimpleButton();
      ((System.ComponentModel.ISupportInitialize)(this.gridAltTable)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewAltTable)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repExplProduct)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repDeck)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repCheckVary)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repCheckStd)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repEditTol)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repEditLF)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repEditDensityBtn)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repDensity)).BeginInit();
      this.SuspendLayout();
      // 
      // btnOk
      // 
      resources.ApplyResources(this.btnOk, "btnOk");
      this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOk.Name = "btnOk";
      // 
      // gridAltTable
      // 
      resources.ApplyResources(this.gridAltTable, "gridAltTable");
      this.gridAltTable.MainView = this.gridViewAltTable;
      this.gridAltTable.Name = "gridAltTable";
      this.gridAltTable.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repExplProduct,
            this.repDeck,
            this.repCheckVary,
            this.repCheckStd,
            this.repEditTol,
            this.repEditLF,
            this.repEditDensityBtn,
            this.repDensity});
      this.gridAltTable.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewAltTable});
      // 
      // gridViewAltTable
      // 
      this.gridViewAltTable.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1});
      this.gridViewAltTable.GridControl = this.gridAltTable;
      this.gridViewAltTable.Name = "gridViewAltTable";
      this.gridViewAltTable.OptionsBehavior.AutoSelectAllInEditor = false;
      this.gridViewAltTable.OptionsBehavior.Editable = false;
      this.gridViewAltTable.OptionsCustomization.AllowColumnMoving = false;
      this.gridViewAltTable.OptionsCustomization.AllowFilter = false;
      this.gridViewAltTable.OptionsCustomization.AllowGroup = false;
      this.gridViewAltTable.OptionsCustomization.AllowQuickHideColumns = false;
      this.gridViewAltTable.OptionsCustomization.AllowSort = false;
      this.gridViewAltTable.OptionsDetail.EnableMasterViewMode = false;
      this.gridViewAltTable.OptionsView.ColumnAutoWidth = false;
      this.gridViewAltTable.OptionsView.ShowGroupPanel = false;
      this.gridViewAltTable.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridViewAltTable_FocusedRowChanged);
      // 
      // gridColumn1
      // 
      resources.ApplyResources(this.gridColumn1, "gridColumn1");
      this.gridColumn1.FieldName = "AlternateName";
      this.gridColumn1.Name = "gridColumn1";
      // 
      // repExplProduct
      // 
      resources.ApplyResources(this.repExplProduct, "repExplProduct");
      this.repExplProduct.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repExplProduct.Buttons"))))});
      this.repExplProduct.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("repExplProduct.Columns"), resources.GetString("repExplProduct.Columns1"))});
      this.repExplProduct.DisplayMember = "Name";
      this.repExplProduct.KeyMember = "XRID";
      this.repExplProduct.Name = "repExplProduct";
      this.repExplProduct.SearchMode = DevExpress.XtraEditors.Controls.SearchMode.AutoComplete;
      this.repExplProduct.ShowFooter = false;
      this.repExplProduct.ShowHeader = false;
      this.repExplProduct.ValueMember = "XRID";
      // 
      // repDeck
      // 
      resources.ApplyResources(this.repDeck, "repDeck");
      this.repDeck.DisplayFormat.FormatString = "F1";
      this.repDeck.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.repDeck.EditFormat.FormatString = "F1";
      this.repDeck.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.repDeck.Name = "repDeck";
      // 
      // repCheckVary
      // 
      resources.ApplyResources(this.repCheckVary, "repCheckVary");
      this.repCheckVary.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgToggle1;
      this.repCheckVary.ImageOptions.ImageChecked = global::Galmevo.CommonDesign.Properties.Resources.OR3471_Icons_Variable_Length;
      this.repCheckVary.Name = "repCheckVary";
      // 
      // repCheckStd
      // 
      resources.ApplyResources(this.repCheckStd, "repCheckStd");
      this.repCheckStd.Name = "repCheckStd";
      // 
      // repEditTol
      // 
      resources.ApplyResources(this.repEditTol, "repEditTol");
      this.repEditTol.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
      this.repEditTol.DisplayFormat.FormatString = "0.0";
      this.repEditTol.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.repEditTol.EditFormat.FormatString = "0.0";
      this.repEditTol.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.repEditTol.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
      this.repEditTol.Mask.EditMask = resources.GetString("repEditTol.Mask.EditMask");
      this.repEditTol.MaxValue = new decimal(new int[] {
            10,
            0,
            0,
            0});
      this.repEditTol.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            65536});
      this.repEditTol.Name = "repEditTol";
      this.repEditTol.Tag = "DECK_TOLERANCE";
      // 
      // repEditLF
      // 
      resources.ApplyResources(this.repEditLF, "repEditLF");
      this.repEditLF.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
      this.repEditLF.DisplayFormat.FormatString = "0.0";
      this.repEditLF.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.repEditLF.EditFormat.FormatString = "0.0";
      this.repEditLF.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.repEditLF.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
      this.repEditLF.Mask.EditMask = resources.GetString("repEditLF.Mask.EditMask");
      this.repEditLF.MaxValue = new decimal(new int[] {
            10,
            0,
            0,
            0});
      this.repEditLF.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            65536});
      this.repEditLF.Name = "repEditLF";
      this.repEditLF.Tag = "LOADING_FACTOR";
      // 
      // repEditDensityBtn
      // 
      resources.ApplyResources(this.repEditDensityBtn, "repEditDensityBtn");
      this.repEditDensityBtn.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repEditDensityBtn.Buttons"))), resources.GetString("repEditDensityBtn.Buttons1"), ((int)(resources.GetObject("repEditDensityBtn.Buttons2"))), ((bool)(resources.GetObject("repEditDensityBtn.Buttons3"))), ((bool)(resources.GetObject("repEditDensityBtn.Buttons4"))), ((bool)(resources.GetObject("repEditDensityBtn.Buttons5"))), editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, resources.GetString("repEditDensityBtn.Buttons6"), resources.GetObject("repEditDensityBtn.Buttons7"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("repEditDensityBtn.Buttons8"))), ((DevExpress.Utils.ToolTipAnchor)(resources.GetObject("repEditDensityBtn.Buttons9"))))});
      this.repEditDensityBtn.Name = "repEditDensityBtn";
      this.repEditDensityBtn.ReadOnly = true;
      this.repEditDensityBtn.Tag = "DENSITY";
      // 
      // repDensity
      // 
      resources.ApplyResources(this.repDensity, "repDensity");
      this.repDensity.Name = "repDensity";
      this.repDensity.Tag = "DENSITY";
      // 
      // btnAdd
      // 
      resources.ApplyResources(this.btnAdd, "btnAdd");
      this.btnAdd.Name = "btnAdd";
      this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
      // 
      // btnEdit
      // 
      resources.ApplyResources(this.btnEdit, "btnEdit");
      this.btnEdit.Name = "btnEdit";
      this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
      // 
      // btnDelete
      // 
      resources.ApplyResources(this.btnDelete, "btnDelete");
      this.btnDelete.Name = "btnDelete";
      this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
      // 
      // frmEditAlternativesDlg
      // 
      resources.ApplyResources(this, "$this");
      this.AcceptButton = this.btnOk;
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.btnDelete);
      this.Controls.Add(this.btnEdit);
      this.Controls.Add(this.btnAdd);
      this.Controls.Add(this.gridAltTable);
      this.Controls.Add(this.btnOk);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.IconOptions.ShowIcon = false;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmEditAlternativesDlg";
      this.ShowInTaskbar = false;
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmPickDepthDlg_FormClosing);
      this.Shown += new System.EventHandler(this.frmCopySeamDlg_Shown);
      ((System.ComponentModel.ISupportInitialize)(this.gridAltTable)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewAltTable)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repExplProduct)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repDeck)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repCheckVary)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repCheckStd)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repEditTol)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repEditLF)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repEditDensityBtn)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repDensity)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion Windows Form Designer generated code

    private DevExpress.XtraEditors.SimpleButton btnOk;
    private DevExpress.XtraGrid.GridControl gridAltTable;
    private DevExpress.XtraGrid.Views.Grid.GridView gridViewAltTable;
    /// <summary>
    /// The only column shows the AlternateName field, and because the view is not editable, every
    /// change goes through the Add, Edit and Delete buttons.
    /// </summary>
    private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
    private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repExplProduct;
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repDeck;
    private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repCheckVary;
    private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repCheckStd;
    private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repEditTol;
    private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repEditLF;
    private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repEditDensityBtn;
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repDensity;
    /// <summary>
    /// Add stays enabled at all times, while Edit and Delete follow UpdateEnableState.
    /// </summary>
    private DevExpress.XtraEditors.SimpleButton btnAdd;
    private DevExpress.XtraEditors.SimpleButton btnEdit;
    private DevExpress.XtraEditors.SimpleButton btnDelete;
  }
}
