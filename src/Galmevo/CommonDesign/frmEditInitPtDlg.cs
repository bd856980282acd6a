/*
 * Lets the user edit one initiation point's selector, primer, primer count, delay and DRX in a
 * modal dialog. Execute hands the point and rule type to a new dialog. Load fills the three pick
 * lists and preselects the point's current values. On OK, FormClosing checks the input, writes the
 * choices back to the same point object, and undoes those writes if the point's loading then
 * reports mixed initiation modes. The label and button click handlers and the spin handler switch
 * the delay between a real value and the undefined-time marker before closing.
 */
using System;
using System.Windows.Forms;
using Galmevo.RMLibrary;
using DevExpress.XtraEditors;
using Calnoza.WinForms;
using SHOTPlus.Services;

namespace Galmevo.CommonDesign
{
  public partial class frmEditInitPtDlg : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck
  {
    private UserInterfacePrefsMgr _UIPrefs;

    /// <summary>
    /// Edited in place: the dialog has no copy, so the caller sees changes as soon as FormClosing
    /// assigns them.
    /// </summary>
    private InitiationPoint _InitPt;
    private PickList _ISPicklist;
    private PickList _PrimerPicklist;
    private PickList _DRXPicklist;
    /// <summary>
    /// Only compared against 3 in FormClosing, where that value makes a DRX selection mandatory.
    /// </summary>
    private int _RuleType;

    public static bool Execute(IWin32Window owner, InitiationPoint initPt, int ruleType)
    {
      // The using block disposes the dialog once ShowDialog returns, so the result is taken before
      // disposal.
      using (frmEditInitPtDlg dlg = new frmEditInitPtDlg())
      {
        dlg._InitPt = initPt;
        dlg._RuleType = ruleType;

        return (dlg.ShowDialog(owner) == DialogResult.OK);
      }
    }

    public frmEditInitPtDlg()
    {
      InitializeComponent();
      _UIPrefs = new UserInterfacePrefsMgr(this);
    }

    private void frmEditInitPtDlg_Load(object sender, EventArgs e)
    {
      // Without a point or blast context the dialog still opens, but its lists stay empty and
      // FormClosing also skips its work.
      if (_InitPt == null || BlastContext.Context == null)
        return;

      _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);

      var isDragon = BlastContext.Context.SPDefaultValues.IsDragonDet();
      var isWebGen = BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_100 || BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_200;
      // Electronic selectors get the EBS in-hole list, filtered by WebGen and Dragon settings; any
      // other selector gets the pyrotechnic in-hole list.
      if (_InitPt.Selector.IsEBS())
      {
        _ISPicklist = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetEBS | RMPickListMgr.GetInhole | RMPickListMgr.GetNoPackages, isWebGen, isDragon);
      }
      else
      {
        _ISPicklist = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetAnyPyro | RMPickListMgr.GetInhole | RMPickListMgr.GetNoPackages, false, false);
      }
      _ISPicklist.FillList(cbxIS.Properties.Items);


      _PrimerPicklist = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetPrimers, isWebGen, false);
      _PrimerPicklist.FillList(cbxPrimer.Properties.Items);
      // The "< None >" entry at index 0 has an empty XRID, which is why a null primer maps to
      // index 0 and why an empty XRID later means no primer.
      cbxPrimer.Properties.Items.Insert(0, new PickListItem("< " + Properties.StrResources.stNone + " >", "", null, "", true, false));


      // DRX selection is only available for WebGen blasters
      if (isWebGen)
      {
        cbxDRX.Enabled = true;

        _DRXPicklist = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetOther, isWebGen, false);
        _DRXPicklist.FillList(cbxDRX.Properties.Items);
        cbxDRX.Properties.Items.Insert(0, new PickListItem("< " + Properties.StrResources.stNone + " >", "", null, "", true, false));

        if (_InitPt.Drx == null)
          cbxDRX.SelectedIndex = 0;
        else
          cbxDRX.SelectedIndex = PickListItem.SearchPickList(cbxDRX.Properties.Items, _InitPt.Drx.GetGRID());
      }
      else
      {
        // For other blasters the DRX list is never filled, so the combo has no selection at close.
        cbxDRX.Enabled = false;
      }


      cbxIS.SelectedIndex = PickListItem.SearchPickList(cbxIS.Properties.Items, _InitPt.Selector.XRID);
      if (_InitPt.Primer == null)
        cbxPrimer.SelectedIndex = 0;
      else
        cbxPrimer.SelectedIndex = PickListItem.SearchPickList(cbxPrimer.Properties.Items, _InitPt.Primer.GetGRID());
      // Set after the primer index, so this stored count overwrites whatever the primer
      // SelectedIndexChanged handler set while index 0 or a match was being selected.
      editNumPrimers.Value = Convert.ToDecimal(_InitPt.PrimerCount);
      editDelay.Value = Convert.ToDecimal(_InitPt.ProgramTime);

      // delay time handling for electronic selectors
      labUnknownDelay.Visible = _InitPt.ProgramTime == ISResource.EBS_UNDEF_TIME;
      btnDeprogram.Visible = (_InitPt.Selector.IsEBS() && !labUnknownDelay.Visible);

      editDelay.Enabled = _InitPt.Selector.IsEBS();
      labUnknownDelay.Enabled = _InitPt.Selector.IsEBS();

      // When design data exists, its maximum firing time replaces the designer's upper limit of
      // 100000.
      if (BlastContext.Context.SPDesignData != null)
        editDelay.Properties.MaxValue = Convert.ToDecimal(BlastContext.Context.SPDesignData.EBSMaxFiringTime);

    }

    private void frmEditInitPtDlg_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Cancel, or any close other than OK, leaves the point untouched.
      if (BlastContext.Context == null || _InitPt == null || DialogResult != DialogResult.OK)
        return;

      // Check that a DRX is defined when in a DRX rule (for combining and splitting points)
      if (_RuleType == 3 && ((PickListItem)cbxDRX.SelectedItem).XRID == "")
      {
        XtraMessageBox.Show(Properties.StrResources.stPleaseSelectDRX);
        e.Cancel = true;
        return;
      }

      _UIPrefs.Save();

      // Every field that the rollback below restores is captured before any assignment.
      var oldProgramTime = _InitPt.ProgramTime;
      var oldPrimer = _InitPt.Primer;
      var oldPrimerCount = _InitPt.PrimerCount;
      var oldSelector = _InitPt.Selector;
      var oldDrx = _InitPt.Drx;
      var oldDLineExt = _InitPt.DLineExt;
      var oldAutoTime = _InitPt.AutoTime;
      var oldEditted = _InitPt.Editted;
      // Rounds to a whole number using the default to-even midpoint rule, e.g. 12.6 becomes 13 and
      // 12.5 becomes 12.
      _InitPt.ProgramTime = Math.Round(Convert.ToDouble(editDelay.Value));
      if (((PickListItem)cbxPrimer.SelectedItem).XRID == "")
      {
        _InitPt.Primer = null;
        _InitPt.PrimerCount = 0;
      }
      else
      {
        // ResourceKey is used for reference and not key, so look up by XRID
        _InitPt.Primer = (ExplResource)BlastContext.Context.Resources.GetResource(((PickListItem)cbxPrimer.SelectedItem).XRID);
        _InitPt.PrimerCount = Convert.ToInt32(editNumPrimers.Value);
      }
      // ResourceKey is used for reference and not key, so look up by XRID
      _InitPt.Selector = BlastContext.Context.Resources.GetSelector(((PickListItem)cbxIS.SelectedItem).XRID, true);

      // Add DRX to Initiation Point
      if (cbxDRX.SelectedItem != null)
        _InitPt.Drx = (ISResource)BlastContext.Context.Resources.GetResource(((PickListItem)cbxDRX.SelectedItem).XRID);


      // This check runs after the point has already been changed. Cancelling here keeps the dialog
      // open and puts the previous selector, primer, delay and DRX back on the point.
      if (_InitPt.Loading.ContainsMixedInitModes())
      {
        XtraMessageBox.Show(Properties.StrResources.stMixedEBSWarn);
        e.Cancel = true;
        _InitPt.Selector = oldSelector;
        _InitPt.ProgramTime = oldProgramTime;
        _InitPt.Primer = oldPrimer;
        _InitPt.PrimerCount = oldPrimerCount;
        _InitPt.Drx = oldDrx;
        _InitPt.DLineExt = oldDLineExt;
        _InitPt.AutoTime = oldAutoTime;
        _InitPt.Editted = oldEditted;
      }
    }


    private void frmEditInitPtDlg_Shown(object sender, EventArgs e)
    {
      AnalyticsService.Instance.TrackFormView(this);
    }

    #region IFormTranslationCheck Members

    /// <summary>
    /// Exposes a single translation view, and every member simply forwards to the form's own Show,
    /// Hide, Close and Location.
    /// </summary>
    public int GetNumTranslationViews()
    {
      return 1;
    }

    public void ShowTranslationView(int view)
    {
      Show();
    }

    void IFormTranslationCheck.Hide()
    {
      Hide();
    }

    void IFormTranslationCheck.Close()
    {
      Close();
    }

    System.Drawing.Point IFormTranslationCheck.Location
    {
      get
      {
        return Location;
      }
      set
      {
        Location = value;
      }
    }

    #endregion

    // set delay value in order to program Set Time action
    private void labUnknownDelay_Click(object sender, EventArgs e)
    {
      // Replaces the undefined marker with 0, which is a real delay, and offers the deprogram
      // button instead.
      editDelay.Value = 0;
      labUnknownDelay.Visible = false;
      btnDeprogram.Visible = true;
    }

    // change delay if arrow down used
    private void editDelay_Spin(object sender, DevExpress.XtraEditors.Controls.SpinEventArgs e)
    {
      // Spinning from the undefined marker starts from 0 instead of stepping from the marker
      // value.
      if (labUnknownDelay.Visible)
      {
        editDelay.Value = 0;
        labUnknownDelay.Visible = false;
        btnDeprogram.Visible = true;
      }
    }

    // set Unknown delay value in order to remove program Set Time action
    private void simpleButton1_Click(object sender, EventArgs e)
    {
      // Puts the undefined-time marker back so that FormClosing stores it as the program time.
      labUnknownDelay.Visible = true;
      editDelay.Value = Convert.ToDecimal(ISResource.EBS_UNDEF_TIME);
      btnDeprogram.Visible = false;
    }

    /// <summary>
    /// Keeps the count consistent with the primer choice while the dialog is open, so the count
    /// read at close matches the selected primer.
    /// </summary>
    private void cbxPrimer_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Set the quantity to 0 if the primer type is <none>
      if (((PickListItem)cbxPrimer.SelectedItem).XRID == "" && Convert.ToInt32(editNumPrimers.Value) > 0)
        editNumPrimers.Value = 0;

      // Set the quantity to 1 if the primer type is not <none> and current quantity is 0
      if (((PickListItem)cbxPrimer.SelectedItem).XRID != "" && Convert.ToInt32(editNumPrimers.Value) == 0)
        editNumPrimers.Value = 1;
    }
  }
}
