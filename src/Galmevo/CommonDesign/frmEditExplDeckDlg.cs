/*
 * Edits one explosive deck in place through a modal dialog. Execute hands the form the deck and a
 * control to repaint, then shows it. On load the form fills the explosive combo and copies the
 * deck's flags and tolerances into the editors. Each edit handler writes its value straight into
 * the deck and calls UpdateWeights, which copies every derived value back into the spin editors
 * and repaints the editor control. Changes reach the deck as they are made, not on OK; closing
 * with OK only checks length and horizon.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Galmevo.WinForms;
using Galmevo.RMLibrary;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using SHOTPlus.Services;

using QuateLio;

namespace Galmevo.CommonDesign
{
  /// <summary>
  /// Dialog for editing an explosive deck of a hole.
  /// </summary>
  public class frmEditExplDeckDlg : XtraForm, IFormTranslationCheck
  {
    UserInterfacePrefsMgr _UIPrefs;
    /// <summary>
    /// The deck being edited; every handler writes into this same object, and Execute sets it
    /// before ShowDialog so Load can read it.
    /// </summary>
    HoleLoadingDeck _Deck;
    PickList _ExplPicklist;
    /// <summary>
    /// Repainted at the end of each UpdateWeights so the caller's view follows the deck while the
    /// dialog is open.
    /// </summary>
    System.Windows.Forms.Control _Editor;
    /// <summary>
    /// True while UpdateWeights writes to the editors; the guarded handlers then return early, so
    /// those writes are not sent back into the deck.
    /// </summary>
    bool _Updating = false;

    #region Component Designer generated code

    private System.ComponentModel.IContainer components;

    private DevExpress.XtraEditors.SimpleButton btnCancel;
    private DevExpress.XtraEditors.SimpleButton btnOK;
    private DevExpress.XtraEditors.CheckEdit chkDecoupled;
    private DevExpress.XtraEditors.LabelControl labelControl3;
    private DevExpress.XtraEditors.LabelControl labUnits1;
    private DevExpress.XtraEditors.LabelControl labelControl1;
    private DevExpress.XtraEditors.SpinEdit editLength;
    private DevExpress.XtraEditors.CheckEdit chkPillow;
    private DevExpress.XtraEditors.ComboBoxEdit cbxExplosive;
    private DevExpress.XtraEditors.LabelControl labelControl4;
    private DevExpress.XtraEditors.LabelControl labUnits3;
    private DevExpress.XtraEditors.SpinEdit editWeight;
    private DevExpress.XtraEditors.LabelControl labelControl6;
    private DevExpress.XtraEditors.SpinEdit editItems;
    private DevExpress.XtraEditors.LabelControl labelControl8;
    private DevExpress.XtraEditors.LabelControl labUnits2;
    private DevExpress.XtraEditors.SpinEdit editTol;
    private DevExpress.XtraEditors.CheckEdit chkVariable;
    private DevExpress.XtraEditors.LabelControl labelControl2;
    private DevExpress.XtraEditors.SpinEdit editLoadingFactor;
    private DevExpress.XtraEditors.LabelControl labelControl5;
    private DevExpress.XtraEditors.LabelControl labelControl7;
    private DevExpress.XtraEditors.SpinEdit editWeightTol;
    private DevExpress.XtraEditors.LabelControl labelControl9;
    private DevExpress.XtraEditors.LabelControl labUnits6;
    private DevExpress.XtraEditors.SpinEdit editHorizon;
    #endregion

    #region Public Methods

    /// <summary>
    /// Execute the dialog on a deck
    /// </summary>
    /// <param name="owner">The parent window</param>
    /// <param name="deck">The deck to edit</param>
    /// <param name="editor">The control to refresh when the deck changes</param>
    /// <returns>true if successful</returns>
    public static bool Execute(IWin32Window owner, HoleLoadingDeck deck, Control editor)
    {
      using (frmEditExplDeckDlg Dialog = new frmEditExplDeckDlg())
      {
        Dialog._Deck = deck;
        Dialog._Editor = editor;
        // FormClosing cancels an OK close when length or horizon is invalid, so this returns true
        // only once both checks pass.
        return Dialog.ShowDialog(owner) == DialogResult.OK;
      }
    }
    #endregion

    #region Constructors, Destructors, etc.

    /// <summary>
    /// constructor
    /// </summary>
    public frmEditExplDeckDlg()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      _UIPrefs = new UserInterfacePrefsMgr(this);
    }
    #endregion

    #region Private Dialog Methods

    /// <summary>
    /// Dialog load method
    /// </summary>
    /// <param name="sender">event sender</param>
    /// <param name="e">EventArgs</param>
    private void frmEditExplDeckDlg_Load(object sender, System.EventArgs e)
    {
      // With no context or no deck the controls keep their designer defaults and no pick list is
      // loaded.
      if (BlastContext.Context == null || _Deck == null) return;
      _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);

      // Common controls
      UIEditControlsMgr.SetUIEditors(this);

      // Explosives
      _ExplPicklist = BlastContext.Context.PickLists.GetPickList(
                RMPickListMgr.GetExplosives, false, false);
      _ExplPicklist.FillList(cbxExplosive.Properties.Items);

      // Changing SelectedIndex raises cbxExplosive_SelectedIndexChanged, which reloads
      // _Deck.Explosive from the resource manager and runs UpdateWeights before the rest of Load.
      cbxExplosive.SelectedIndex = PickListItem.SearchPickList(
                                    cbxExplosive.Properties.Items, _Deck.Explosive.GetGRID());

      // Set the units label for the imperial unit if necessary
      if (!UnitsMgr.IsMetric)
      {
        // Only the imperial case rewrites these labels; the metric text comes from the form
        // resources.
        labUnits1.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
        labUnits2.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
        labUnits6.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
        labUnits3.Text = "(" + UnitsMgr.UnitStr(UnitType.DeckWeight) + ")";
      }

      if (_Deck.DeckInx == 0)
        editHorizon.Enabled = false;

      // These checks and the tolerance editors have unguarded handlers, so setting them here can
      // write the same value back into the deck and, for the checks, run UpdateWeights.
      chkPillow.Checked = _Deck.IsPillow;
      chkVariable.Checked = _Deck.Variable;

      editTol.Value = Convert.ToDecimal(_Deck.DisplayTolerance);
      editWeightTol.Value = Convert.ToDecimal(_Deck.DisplayWeightTolerance);

      UpdateWeights();
    }

    private void frmEditExplDeckDlg_Shown(object sender, EventArgs e)
    {
      AnalyticsService.Instance.TrackFormView(this);
    }

    /// <summary>
    /// Reads the deck after each edit, so any value the deck recomputed from the edited one shows
    /// in the other editors.
    /// </summary>
    private void UpdateWeights()
    {
      // Cleared in finally so a failed conversion cannot leave every guarded handler disabled.
      _Updating = true;
      try
      {
        editWeight.Value = Convert.ToDecimal(UnitsMgr.Convert(_Deck.Weight,
                                             UnitType.DeckWeight));
        editLength.Value = Convert.ToDecimal(UnitsMgr.Convert(_Deck.Length,
                                             UnitType.Length));
        editHorizon.Value = Convert.ToDecimal(UnitsMgr.Convert(_Deck.DeckStart,
                                              UnitType.Length));
        editItems.Value = Convert.ToDecimal(_Deck.NItems);
        editLoadingFactor.Value = Convert.ToDecimal(_Deck.LoadingFactor);

        // Item count is editable only for a packaged explosive in a deck that is not variable.
        editItems.Enabled = _Deck.Explosive.Packaged && !_Deck.Variable;
        editLength.Enabled = !_Deck.Variable;
        editWeight.Enabled = !_Deck.Variable;
        // Enabled is reset on every call, so the first-deck rule set in Load has to be repeated
        // here.
        editHorizon.Enabled = !_Deck.Variable && (_Deck.DeckInx != 0);

        chkDecoupled.Checked = _Deck.Explosive.Decoupled;
      }
      finally
      {
        _Updating = false;
      }
      _Editor.Refresh();
    }

    /// <summary>
    /// Form closing event
    /// </summary>
    /// <param name="sender">Event sender</param>
    /// <param name="e">FormClosingEventArgs</param>
    private void frmEditExplDeckDlg_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Cancel skips both checks and also skips saving the form's size and position.
      if (BlastContext.Context == null || DialogResult == DialogResult.Cancel)
        return;

      // Check deck length
      const Decimal MINLENGTH = (Decimal)0.1;
      // Both checks always run, so a length of 0.05 with a negative horizon shows two messages.
      // Preferences are still saved even when the close is cancelled.
      if (editLength.Value < MINLENGTH)
      {
        e.Cancel = true;
        XtraMessageBox.Show(Galmevo.CommonDesign.Properties.StrResources.stInvldDeckLength);
      }

      // Check deck horizon
      if (editHorizon.Value < 0)
      {
        e.Cancel = true;
        XtraMessageBox.Show(Galmevo.CommonDesign.Properties.StrResources.stInvldHorizon);
      }
      _UIPrefs.Save();
    }

    #endregion

    #region IFormTranslationcheck Members

    /// <summary>
    /// Translation view has how many
    /// </summary>
    /// <returns></returns>
    public int GetNumTranslationViews()
    {
      // The form offers a single translation view.
      return 1;
    }

    void IFormTranslationCheck.Hide()
    {
      Hide();
    }

    void IFormTranslationCheck.Close()
    {
      Close();
    }

    Point IFormTranslationCheck.Location
    {
      get => Location;
      set => Location = value;
    }

    /// <summary>
    /// Show translation view
    /// </summary>
    /// <param name="view"></param>
    public void ShowTranslationView(int view)
    {
      // The view number is ignored; the form is shown modeless.
      Show();
    }
    #endregion

    #region Data Event Handlers

    private void editLength_EditValueChanged(object sender, System.EventArgs e)
    {
      if (_Updating) return;
      // The spin editor holds display units, so the value is converted to the deck's internal
      // units before storing.
      _Deck.Length = UnitsMgr.ConvertExternal(Convert.ToDouble(editLength.Value),
                                      UnitType.Length);
      UpdateWeights();
    }

    private void editWeight_EditValueChanged(object sender, System.EventArgs e)
    {
      if (_Updating) return;
      _Deck.Weight = UnitsMgr.ConvertExternal(Convert.ToDouble(editWeight.Value),
                                      UnitType.DeckWeight);
      UpdateWeights();
    }

    private void editItems_EditValueChanged(object sender, System.EventArgs e)
    {
      if (_Updating) return;
      _Deck.NItems = Convert.ToDouble(editItems.Value);
      UpdateWeights();
    }

    private void editLoadingFactor_EditValueChanged(object sender, System.EventArgs e)
    {
      if (_Updating) return;
      _Deck.LoadingFactor = Convert.ToDouble(editLoadingFactor.Value);
      UpdateWeights();
    }

    private void chkDecoupled_EditValueChanged(object sender, System.EventArgs e)
    {
      if (_Updating) return;
      _Deck.Explosive.Decoupled = chkDecoupled.Checked;
      // The value is unchanged; the assignment only makes the setter run again now that Decoupled
      // has flipped.
      _Deck.LoadingFactor = _Deck.LoadingFactor; // make sure we recalculate
      UpdateWeights();
    }

    /// <summary>
    /// No _Updating guard is needed: UpdateWeights never writes chkPillow, so this cannot loop.
    /// </summary>
    private void chkPillow_EditValueChanged(object sender, System.EventArgs e)
    {
      _Deck.IsPillow = chkPillow.Checked;
      UpdateWeights();
    }

    private void chkVariable_EditValueChanged(object sender, System.EventArgs e)
    {
      // Unchecking calls NotVariable instead of assigning false.
      if (chkVariable.Checked)
        _Deck.Variable = true;
      else
        _Deck.NotVariable();
      UpdateWeights();
    }

    private void cbxExplosive_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      if (BlastContext.Context == null) return;
      // The selected pick-list item's XRID picks the resource, which is cast to ExplResource;
      // UpdateWeights then re-enables editors for the new explosive.
      _Deck.Explosive = (ExplResource)((RMResourceMgr)BlastContext.Context.Resources)
                         .GetResource((cbxExplosive.SelectedItem as PickListItem).XRID);
      UpdateWeights();

      SetComboBackground(sender as ComboBoxEdit);
    }

    private void editTol_ValueChanged(object sender, EventArgs e)
    {
      // Tolerances feed no other editor, so UpdateWeights is not called.
      _Deck.DisplayTolerance = (double)editTol.Value;
    }

    private void editWeightTol_ValueChanged(object sender, EventArgs e)
    {
      _Deck.DisplayWeightTolerance = (double)editWeightTol.Value;
    }

    private void editHorizon_EditValueChanged(object sender, System.EventArgs e)
    {
      if (_Updating) return;
      _Deck.SetHorizon(UnitsMgr.ConvertExternal(Convert.ToDouble(editHorizon.Value), UnitType.Length));
      UpdateWeights();
    }

    private void cbxExplosive_Properties_CustomItemDisplayText(object sender, DevExpress.XtraEditors.CustomItemDisplayTextEventArgs e)
    {

    }

    private void cbxExplosive_DrawItem(object sender, DevExpress.XtraEditors.ListBoxDrawItemEventArgs e)
    {
      var item = e.Item as PickListItem;

      // Applies only when the item is a PickListItem whose FromCosmos is false; a null item gives
      // null, which is not false, so default drawing is used.
      if (item?.FromCosmos == false)
      {
        // Alpha 31 of 255 gives a faint red tint over the row.
        using (Brush customBackgroundBrush = new SolidBrush(Color.FromArgb(31, 255, 0, 0)))
        {
          e.Graphics.FillRectangle(customBackgroundBrush, e.Bounds);
        }

        var itemText = e.Item.ToString();

        e.Graphics.DrawString(itemText, Font, Brushes.Black, new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));

        // The bold red X is placed one pixel past the measured width of the item text.
        e.Graphics.DrawString("X", new Font(Font, FontStyle.Bold), Brushes.Red,
          e.Bounds.X + e.Graphics.MeasureString(itemText, Font).Width + 1, e.Bounds.Y);

        // Handled is set only for custom-drawn rows; other rows keep the combo's own drawing.
        e.Handled = true;
      }
    }
    private void SetComboBackground(ComboBoxEdit combo)
    {
      // The selected item gets a light red background when FromCosmos is false, and white
      // otherwise, including when nothing is selected.
      combo.Properties.Appearance.BackColor = (combo?.SelectedItem as PickListItem)?.FromCosmos == false ? Color.FromArgb(255, 128, 128) : Color.White;
    }
    #endregion

    #region Windows Form Designer generated methods
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          // The designer container owns the form's components and disposes them with it.
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer setup wires every edit handler. Ranges set here: items up to 10000, tolerance 0.1
    /// to 1000, loading factor 0.01 to 100, weight tolerance 1 to 200.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditExplDeckDlg));
      btnCancel = new DevExpress.XtraEditors.SimpleButton();
      btnOK = new DevExpress.XtraEditors.SimpleButton();
      chkDecoupled = new DevExpress.XtraEditors.CheckEdit();
      labelControl3 = new DevExpress.XtraEditors.LabelControl();
      labUnits1 = new DevExpress.XtraEditors.LabelControl();
      labelControl1 = new DevExpress.XtraEditors.LabelControl();
      editLength = new DevExpress.XtraEditors.SpinEdit();
      chkPillow = new DevExpress.XtraEditors.CheckEdit();
      cbxExplosive = new DevExpress.XtraEditors.ComboBoxEdit();
      labelControl4 = new DevExpress.XtraEditors.LabelControl();
      labUnits3 = new DevExpress.XtraEditors.LabelControl();
      editWeight = new DevExpress.XtraEditors.SpinEdit();
      labelControl6 = new DevExpress.XtraEditors.LabelControl();
      editItems = new DevExpress.XtraEditors.SpinEdit();
      labelControl8 = new DevExpress.XtraEditors.LabelControl();
      labUnits2 = new DevExpress.XtraEditors.LabelControl();
      editTol = new DevExpress.XtraEditors.SpinEdit();
      chkVariable = new DevExpress.XtraEditors.CheckEdit();
      labelControl2 = new DevExpress.XtraEditors.LabelControl();
      editLoadingFactor = new DevExpress.XtraEditors.SpinEdit();
      labelControl5 = new DevExpress.XtraEditors.LabelControl();
      labelControl7 = new DevExpress.XtraEditors.LabelControl();
      editWeightTol = new DevExpress.XtraEditors.SpinEdit();
      labelControl9 = new DevExpress.XtraEditors.LabelControl();
      labUnits6 = new DevExpress.XtraEditors.LabelControl();
      editHorizon = new DevExpress.XtraEditors.SpinEdit();
      ((System.ComponentModel.ISupportInitialize)chkDecoupled.Properties).BeginInit();
      ((System.ComponentModel.ISupportInitialize)editLength.Properties).BeginInit();
      ((System.ComponentModel.ISupportInitialize)chkPillow.Properties).BeginInit();
      ((System.ComponentModel.ISupportInitialize)cbxExplosive.Properties).BeginInit();
      ((System.ComponentModel.ISupportInitialize)editWeight.Properties).BeginInit();
      ((System.ComponentModel.ISupportInitialize)editItems.Properties).BeginInit();
      ((System.ComponentModel.ISupportInitialize)editTol.Properties).BeginInit();
      ((System.ComponentModel.ISupportInitialize)chkVariable.Properties).BeginInit();
      ((System.ComponentModel.ISupportInitialize)editLoadingFactor.Properties).BeginInit();
      ((System.ComponentModel.ISupportInitialize)editWeightTol.Properties).BeginInit();
      ((System.ComponentModel.ISupportInitialize)editHorizon.Properties).BeginInit();
      SuspendLayout();
      // 
      // btnCancel
      // 
      btnCancel.DialogResult = DialogResult.Cancel;
      resources.ApplyResources(btnCancel, "btnCancel");
      btnCancel.Name = "btnCancel";
      // 
      // btnOK
      // 
      btnOK.DialogResult = DialogResult.OK;
      resources.ApplyResources(btnOK, "btnOK");
      btnOK.Name = "btnOK";
      // 
      // chkDecoupled
      // 
      resources.ApplyResources(chkDecoupled, "chkDecoupled");
      chkDecoupled.Name = "chkDecoupled";
      chkDecoupled.Properties.Caption = resources.GetString("chkDecoupled.Properties.Caption");
      chkDecoupled.EditValueChanged += chkDecoupled_EditValueChanged;
      // 
      // labelControl3
      // 
      labelControl3.Appearance.Options.UseTextOptions = true;
      labelControl3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      resources.ApplyResources(labelControl3, "labelControl3");
      labelControl3.Name = "labelControl3";
      // 
      // labUnits1
      // 
      resources.ApplyResources(labUnits1, "labUnits1");
      labUnits1.Name = "labUnits1";
      // 
      // labelControl1
      // 
      labelControl1.Appearance.Options.UseTextOptions = true;
      labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      resources.ApplyResources(labelControl1, "labelControl1");
      labelControl1.Name = "labelControl1";
      // 
      // editLength
      // 
      resources.ApplyResources(editLength, "editLength");
      editLength.Name = "editLength";
      editLength.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
      editLength.Tag = "DECK_LENGTH";
      editLength.EditValueChanged += editLength_EditValueChanged;
      // 
      // chkPillow
      // 
      resources.ApplyResources(chkPillow, "chkPillow");
      chkPillow.Name = "chkPillow";
      chkPillow.Properties.Caption = resources.GetString("chkPillow.Properties.Caption");
      chkPillow.EditValueChanged += chkPillow_EditValueChanged;
      // 
      // cbxExplosive
      // 
      resources.ApplyResources(cbxExplosive, "cbxExplosive");
      cbxExplosive.Name = "cbxExplosive";
      cbxExplosive.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("cbxExplosive.Properties.Buttons")) });
      cbxExplosive.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
      cbxExplosive.Properties.CustomItemDisplayText += cbxExplosive_Properties_CustomItemDisplayText;
      cbxExplosive.SelectedIndexChanged += cbxExplosive_SelectedIndexChanged;
      cbxExplosive.DrawItem += cbxExplosive_DrawItem;
      // 
      // labelControl4
      // 
      labelControl4.Appearance.Options.UseTextOptions = true;
      labelControl4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      resources.ApplyResources(labelControl4, "labelControl4");
      labelControl4.Name = "labelControl4";
      // 
      // labUnits3
      // 
      resources.ApplyResources(labUnits3, "labUnits3");
      labUnits3.Name = "labUnits3";
      // 
      // editWeight
      // 
      resources.ApplyResources(editWeight, "editWeight");
      editWeight.Name = "editWeight";
      editWeight.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
      editWeight.Tag = "DECK_WEIGHT";
      editWeight.EditValueChanged += editWeight_EditValueChanged;
      // 
      // labelControl6
      // 
      labelControl6.Appearance.Options.UseTextOptions = true;
      labelControl6.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      resources.ApplyResources(labelControl6, "labelControl6");
      labelControl6.Name = "labelControl6";
      // 
      // editItems
      // 
      resources.ApplyResources(editItems, "editItems");
      editItems.Name = "editItems";
      editItems.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
      editItems.Properties.DisplayFormat.FormatString = "0.##";
      editItems.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      editItems.Properties.EditFormat.FormatString = "0.##";
      editItems.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      editItems.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
      editItems.Properties.Mask.EditMask = resources.GetString("editItems.Properties.Mask.EditMask");
      editItems.Properties.MaxValue = new decimal(new int[] { 10000, 0, 0, 0 });
      editItems.EditValueChanged += editItems_EditValueChanged;
      // 
      // labelControl8
      // 
      labelControl8.Appearance.Options.UseTextOptions = true;
      labelControl8.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      resources.ApplyResources(labelControl8, "labelControl8");
      labelControl8.Name = "labelControl8";
      // 
      // labUnits2
      // 
      resources.ApplyResources(labUnits2, "labUnits2");
      labUnits2.Name = "labUnits2";
      // 
      // editTol
      // 
      resources.ApplyResources(editTol, "editTol");
      editTol.Name = "editTol";
      editTol.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
      editTol.Properties.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
      editTol.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
      editTol.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 65536 });
      editTol.Tag = "DECK_TOLERANCE";
      editTol.ValueChanged += editTol_ValueChanged;
      // 
      // chkVariable
      // 
      resources.ApplyResources(chkVariable, "chkVariable");
      chkVariable.Name = "chkVariable";
      chkVariable.Properties.Caption = resources.GetString("chkVariable.Properties.Caption");
      chkVariable.EditValueChanged += chkVariable_EditValueChanged;
      // 
      // labelControl2
      // 
      labelControl2.Appearance.Options.UseTextOptions = true;
      labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      resources.ApplyResources(labelControl2, "labelControl2");
      labelControl2.Name = "labelControl2";
      // 
      // editLoadingFactor
      // 
      resources.ApplyResources(editLoadingFactor, "editLoadingFactor");
      editLoadingFactor.Name = "editLoadingFactor";
      editLoadingFactor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
      editLoadingFactor.Properties.MaxValue = new decimal(new int[] { 100, 0, 0, 0 });
      editLoadingFactor.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 131072 });
      editLoadingFactor.Tag = "LOADING_FACTOR";
      editLoadingFactor.EditValueChanged += editLoadingFactor_EditValueChanged;
      // 
      // labelControl5
      // 
      labelControl5.Appearance.Options.UseTextOptions = true;
      labelControl5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      resources.ApplyResources(labelControl5, "labelControl5");
      labelControl5.Name = "labelControl5";
      // 
      // labelControl7
      // 
      resources.ApplyResources(labelControl7, "labelControl7");
      labelControl7.Name = "labelControl7";
      // 
      // editWeightTol
      // 
      resources.ApplyResources(editWeightTol, "editWeightTol");
      editWeightTol.Name = "editWeightTol";
      editWeightTol.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
      editWeightTol.Properties.MaxValue = new decimal(new int[] { 200, 0, 0, 0 });
      editWeightTol.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
      editWeightTol.Tag = "PERCENT";
      editWeightTol.ValueChanged += editWeightTol_ValueChanged;
      // 
      // labelControl9
      // 
      labelControl9.Appearance.Options.UseTextOptions = true;
      labelControl9.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      resources.ApplyResources(labelControl9, "labelControl9");
      labelControl9.Name = "labelControl9";
      // 
      // labUnits6
      // 
      resources.ApplyResources(labUnits6, "labUnits6");
      labUnits6.Name = "labUnits6";
      // 
      // editHorizon
      // 
      resources.ApplyResources(editHorizon, "editHorizon");
      editHorizon.Name = "editHorizon";
      editHorizon.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
      editHorizon.Tag = "DECK_LENGTH";
      editHorizon.EditValueChanged += editHorizon_EditValueChanged;
      // 
      // frmEditExplDeckDlg
      // 
      AcceptButton = btnOK;
      resources.ApplyResources(this, "$this");
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      CancelButton = btnCancel;
      Controls.Add(labelControl9);
      Controls.Add(labUnits6);
      Controls.Add(editHorizon);
      Controls.Add(labelControl5);
      Controls.Add(labelControl7);
      Controls.Add(editWeightTol);
      Controls.Add(labelControl2);
      Controls.Add(editLoadingFactor);
      Controls.Add(chkVariable);
      Controls.Add(labelControl8);
      Controls.Add(labUnits2);
      Controls.Add(editTol);
      Controls.Add(labelControl6);
      Controls.Add(editItems);
      Controls.Add(labelControl4);
      Controls.Add(labUnits3);
      Controls.Add(editWeight);
      Controls.Add(chkDecoupled);
      Controls.Add(labelControl3);
      Controls.Add(labUnits1);
      Controls.Add(labelControl1);
      Controls.Add(editLength);
      Controls.Add(chkPillow);
      Controls.Add(cbxExplosive);
      Controls.Add(btnCancel);
      Controls.Add(btnOK);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      IconOptions.ShowIcon = false;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "frmEditExplDeckDlg";
      ShowInTaskbar = false;
      FormClosing += frmEditExplDeckDlg_FormClosing;
      Load += frmEditExplDeckDlg_Load;
      Shown += frmEditExplDeckDlg_Shown;
      ((System.ComponentModel.ISupportInitialize)chkDecoupled.Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize)editLength.Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize)chkPillow.Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize)cbxExplosive.Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize)editWeight.Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize)editItems.Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize)editTol.Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize)chkVariable.Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize)editLoadingFactor.Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize)editWeightTol.Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize)editHorizon.Properties).EndInit();
      ResumeLayout(false);
      PerformLayout();

    }
    #endregion




  }
}
