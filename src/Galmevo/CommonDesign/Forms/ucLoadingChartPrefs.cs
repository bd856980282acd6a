/*
 * The page moves loading chart display settings between the controls and one of two stores: user
 * preference keys built as PREF_NODENAME + "/" + key, or a blast's LoadingChartPrefs object.
 * SetDataContainer picks the store and fills the controls through SetControlValues. AcceptChanges
 * writes the controls back through GetControlValues. Each show-and-side setting is split by
 * SetThreeState into a check box and a two-item radio group, and GetThreeState joins them again.
 * The Load handler tests the same _Settings field, so the heading it builds depends on whether
 * SetDataContainer ran first. The static properties read the same user keys for code that has no
 * page instance.
 */
using Galmevo.CommonDesign.Classes;
using Calnoza.WinForms;
using static Calnoza.WinForms.AppUtils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Galmevo.CommonDesign.Controls;
using Galmevo.CommonDesign.Properties;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Galmevo.CommonDesign.Forms
{
  /// <summary>
  /// This is a settings page that edits loading chart options. It edits user defaults when no blast
  /// is given and a blast's LoadingChartPrefs when one is.
  /// </summary>
  public class ucLoadingChartPrefs : XtraUserControl, IModuleAppSettingsPage, IucTranslationCheck
  {
    /// <summary>
    /// Holds the blast object whose fields GetControlValues overwrites directly, or null when the
    /// page works on user defaults. Only SetDataContainer assigns it.
    /// </summary>
    private LoadingChartPrefs _Settings;
    /// <summary>
    /// Dispose releases this container only when it is not null.
    /// </summary>
    private IContainer components;

    /// <summary>
    /// A plain on/off setting. Grade, hole id, powder factor, water and inferred values work the
    /// same way: one check box maps to one boolean.
    /// </summary>
    private CheckEdit checkDiameter;
    /// <summary>
    /// Pairs with rgExplosives to hold one LoadDiaShowPosition. The same pairing links initiating
    /// system, intercepts and relative level with their radio groups.
    /// </summary>
    private CheckEdit checkExplosives;
    private CheckEdit checkGrade;
    private CheckEdit checkHoleId;
    private CheckEdit checkInitiatingSystem;
    private CheckEdit checkPowderFactor;
    private CheckEdit checkWater;
    private CheckEdit checkIntercepts;
    private CheckEdit checkRelativeLevel;
    /// <summary>
    /// Each radio group has two items in two columns. Index 0 means left and index 1 means right in
    /// both SetThreeState and GetThreeState.
    /// </summary>
    private RadioGroup rgInitiatingSystem;
    private RadioGroup rgExplosives;
    private RadioGroup rgIntercepts;
    private RadioGroup rgRelativeLevel;
    /// <summary>
    /// Its designer text is only the start. Load and SetControlValues append suffixes to it at run
    /// time.
    /// </summary>
    private DevExpress.XtraEditors.LabelControl labelHeading;
    private CheckEdit checkShowInferredValues;
    private DevExpress.XtraEditors.LabelControl labelControl1;
    /// <summary>
    /// Holds whole numbers only, because IsFloatValue is false, from 8 to 32. It is stored as a
    /// float in both stores.
    /// </summary>
    private DevExpress.XtraEditors.SpinEdit spinPrintFontSize;

    public ucLoadingChartPrefs()
    {
      // This only builds the controls. They hold no setting values until SetDataContainer or
      // CopyFromProgramSettings fills them.
      InitializeComponent();
    }

    private void ucLoadingChartPrefs_Load(object sender, EventArgs e)
    {
      // _Settings is only set through SetDataContainer, so a null here means the page edits
      // starting values for new blasts. The heading gets a suffix to say so.
      if (this._Settings == null)
        this.labelHeading.Text = this.labelHeading.Text + " " + StrResources.stForNewBlasts;
      // UpdateEnableState below re-enables the groups from the check boxes and then disables
      // relative level again.
      this.rgRelativeLevel.Enabled = false;
      this.UpdateEnableState();
      this.SetRelativeLevelDefault();
    }

    /// <summary>
    /// Four methods call this: Load, SetControlValues, CopyFromProgramSettings and
    /// UpdateEnableState. Load reaches it twice, directly and through UpdateEnableState.
    /// </summary>
    private void SetRelativeLevelDefault()
    {
      // The relative level group is always set to its second item and disabled, so whenever
      // relative level is checked it is read back and saved as ShowOnRight. Any stored left
      // position is replaced on every load, copy and enable update.
      this.rgRelativeLevel.SelectedIndex = 1;
      this.rgRelativeLevel.Enabled = false;
    }

    /// <summary>
    /// This copies either user defaults or the blast's stored values into the controls. Missing
    /// user keys fall back to the LoadingChartPrefs DEF_ constants.
    /// </summary>
    private void SetControlValues()
    {
      // The same null test chooses the store in GetControlValues, so reads and writes always go to
      // the same place for a given container.
      if (this._Settings == null)
      {
        // Each read passes the matching DEF_ constant, so a fresh profile with no saved keys shows
        // the class defaults.
        this.checkShowInferredValues.Checked = UserData.asBool(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_ShowInferredValues, LoadingChartPrefs.DEF_ShowInferredValues);
        this.checkDiameter.Checked = UserData.asBool(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_ShowDiameter, LoadingChartPrefs.DEF_ShowDiameter);
        this.checkGrade.Checked = UserData.asBool(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_ShowGrade, LoadingChartPrefs.DEF_ShowGrade);
        this.checkHoleId.Checked = UserData.asBool(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_ShowHoleID, LoadingChartPrefs.DEF_ShowHoleId);
        this.checkPowderFactor.Checked = UserData.asBool(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_ShowPowderFactor, LoadingChartPrefs.DEF_ShowPowderFactor);
        this.checkWater.Checked = UserData.asBool(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_ShowWater, LoadingChartPrefs.DEF_ShowWater);
        // asEnum returns an Enum, which is cast back to LoadDiaShowPosition. For example, a stored
        // ShowOnLeft ticks the box and selects index 0.
        LoadDiaShowPosition def1 = (LoadDiaShowPosition)UserData.asEnum(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_InitSysPosition, typeof (LoadDiaShowPosition), (Enum) LoadingChartPrefs.DEF_InitSys);
        this.SetThreeState(def1, this.checkInitiatingSystem, this.rgInitiatingSystem);
        LoadDiaShowPosition def2 = (LoadDiaShowPosition)UserData.asEnum(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_ExplPosition, typeof (LoadDiaShowPosition), (Enum) LoadingChartPrefs.DEF_Explos);
        this.SetThreeState(def2, this.checkExplosives, this.rgExplosives);
        LoadDiaShowPosition def3 = (LoadDiaShowPosition)UserData.asEnum(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_InterceptPosition, typeof (LoadDiaShowPosition), (Enum) LoadingChartPrefs.DEF_Intercepts);
        this.SetThreeState(def3, this.checkIntercepts, this.rgIntercepts);
        LoadDiaShowPosition def4 = (LoadDiaShowPosition)UserData.asEnum(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_RLPosition, typeof (LoadDiaShowPosition), (Enum) LoadingChartPrefs.DEF_RelLevel);
        // Relative level goes through SetThreeState like the others, but the index it chooses is
        // overwritten by SetRelativeLevelDefault at the end of this method.
        this.SetThreeState(def4, this.checkRelativeLevel, this.rgRelativeLevel);
        // This suffix is added on every call. Repeated SetDataContainer calls with no blast keep
        // lengthening the heading.
        this.labelHeading.Text = this.labelHeading.Text + " ( " + StrResources.stStartingValuesPrefs + " )";
        // The stored size is a double, and it is converted to decimal for the spin edit, whose
        // range is 8 to 32. A value outside that range is left to the editor to handle.
        this.spinPrintFontSize.Value = Convert.ToDecimal(UserData.asDouble(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_PrintFontSize, (double) LoadingChartPrefs.DEF_PrintFontSize));
      }
      else
      {
        // The blast branch copies the object's properties as they are, with no fallback to
        // defaults and no change to the heading.
        this.checkShowInferredValues.Checked = this._Settings.ShowInferredValues;
        this.checkDiameter.Checked = this._Settings.ShowDiameter;
        this.checkGrade.Checked = this._Settings.ShowGrade;
        this.checkHoleId.Checked = this._Settings.ShowHoleId;
        this.checkPowderFactor.Checked = this._Settings.ShowPowderFactor;
        this.checkWater.Checked = this._Settings.ShowWater;
        this.SetThreeState(this._Settings.InitSys, this.checkInitiatingSystem, this.rgInitiatingSystem);
        this.SetThreeState(this._Settings.Explos, this.checkExplosives, this.rgExplosives);
        this.SetThreeState(this._Settings.Intercepts, this.checkIntercepts, this.rgIntercepts);
        this.SetThreeState(this._Settings.RelLevel, this.checkRelativeLevel, this.rgRelativeLevel);
        // A float to decimal conversion. The editor's 8 to 32 range then applies to the result.
        this.spinPrintFontSize.Value = Convert.ToDecimal(this._Settings.PrintFontSize);
      }
      // This runs after both branches so the relative level side is forced to the right whether
      // values came from user defaults or from the blast.
      this.SetRelativeLevelDefault();
    }

    /// <summary>
    /// Each position setting maps onto a check box for shown or hidden plus a two-item radio group
    /// for the side.
    /// </summary>
    private void SetThreeState(
      LoadDiaShowPosition val,
      CheckEdit checkEdit,
      RadioGroup radioGroup)
    {
      // Anything other than DontShow ticks the box. Both ShowOnLeft and ShowOnRight count as
      // shown.
      checkEdit.Checked = (int) val != 0;
      // Only ShowOnLeft picks the first item. DontShow also selects the second item, so re-ticking
      // a hidden entry starts it on the right.
      if (val == LoadDiaShowPosition.ShowOnLeft)
        radioGroup.SelectedIndex = 0;
      else
        radioGroup.SelectedIndex = 1;
    }

    /// <summary>
    /// This writes the control values back to the same store SetControlValues read from. The blast
    /// object is changed in place.
    /// </summary>
    private void GetControlValues()
    {
      // An unticked position box writes DontShow here, even if its radio group still shows a side.
      if (this._Settings == null)
      {
        UserData.SetValue(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_ShowInferredValues, (object) this.checkShowInferredValues.Checked);
        UserData.SetValue(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_ShowDiameter, (object) this.checkDiameter.Checked);
        UserData.SetValue(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_ShowGrade, (object) this.checkGrade.Checked);
        UserData.SetValue(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_ShowHoleID, (object) this.checkHoleId.Checked);
        UserData.SetValue(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_ShowPowderFactor, (object) this.checkPowderFactor.Checked);
        UserData.SetValue(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_ShowWater, (object) this.checkWater.Checked);
        // Example: box ticked and index 0 selected saves ShowOnLeft, and box ticked with index 1
        // selected saves ShowOnRight.
        UserData.SetValue(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_InitSysPosition, (object) this.GetThreeState(this.checkInitiatingSystem, this.rgInitiatingSystem));
        UserData.SetValue(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_ExplPosition, (object) this.GetThreeState(this.checkExplosives, this.rgExplosives));
        UserData.SetValue(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_InterceptPosition, (object) this.GetThreeState(this.checkIntercepts, this.rgIntercepts));
        // Because the relative level group is held at index 1, this key is only ever written as
        // DontShow or ShowOnRight.
        UserData.SetValue(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_RLPosition, (object) this.GetThreeState(this.checkRelativeLevel, this.rgRelativeLevel));
        // The size is saved as a float to match PrintFontSize, which reads it back through
        // asDouble.
        UserData.SetValue(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_PrintFontSize, (object) Convert.ToSingle(this.spinPrintFontSize.Value));
      }
      else
      {
        // These assignments go into the object taken from the DefaultValues container, so anything
        // else holding that container sees the new values without a further copy.
        this._Settings.ShowInferredValues = this.checkShowInferredValues.Checked;
        this._Settings.ShowDiameter = this.checkDiameter.Checked;
        this._Settings.ShowGrade = this.checkGrade.Checked;
        this._Settings.ShowHoleId = this.checkHoleId.Checked;
        this._Settings.ShowPowderFactor = this.checkPowderFactor.Checked;
        this._Settings.ShowWater = this.checkWater.Checked;
        this._Settings.InitSys = this.GetThreeState(this.checkInitiatingSystem, this.rgInitiatingSystem);
        this._Settings.Explos = this.GetThreeState(this.checkExplosives, this.rgExplosives);
        this._Settings.Intercepts = this.GetThreeState(this.checkIntercepts, this.rgIntercepts);
        this._Settings.RelLevel = this.GetThreeState(this.checkRelativeLevel, this.rgRelativeLevel);
        // The spin edit holds whole numbers from 8 to 32, so the decimal to float conversion here
        // is exact.
        this._Settings.PrintFontSize = Convert.ToSingle(this.spinPrintFontSize.Value);
      }
    }

    /// <summary>
    /// Inverse of SetThreeState, but lossy for hidden entries. ShowOnLeft unticked and saved comes
    /// back as DontShow, and when it is ticked again it starts on the right.
    /// </summary>
    private LoadDiaShowPosition GetThreeState(
      CheckEdit checkEdit,
      RadioGroup radioGroup)
    {
      // An unticked box saves DontShow whatever side is selected, so the radio choice is lost once
      // the setting is written.
      if (!checkEdit.Checked)
        return LoadDiaShowPosition.DontShow;
      // Item 0 is left and every other index is right. An index of -1, meaning nothing selected,
      // also gives ShowOnRight.
      return radioGroup.SelectedIndex == 0 ? LoadDiaShowPosition.ShowOnLeft : LoadDiaShowPosition.ShowOnRight;
    }

    /// <summary>
    /// Each side selector is usable only while its check box is ticked.
    /// </summary>
    private void UpdateEnableState()
    {
      // Each side selector follows its own box, so changing one box re-evaluates all four groups
      // at once.
      this.rgExplosives.Enabled = this.checkExplosives.Checked;
      this.rgInitiatingSystem.Enabled = this.checkInitiatingSystem.Checked;
      this.rgIntercepts.Enabled = this.checkIntercepts.Checked;
      this.rgRelativeLevel.Enabled = this.checkRelativeLevel.Checked;
      // This runs after the enable line above, so ticking relative level never leaves its radio
      // group enabled or changes its side.
      this.SetRelativeLevelDefault();
    }

    /// <summary>
    /// This always accepts and never asks for a restart, so restartRequired is left unchanged. With
    /// no blast the values go straight into user data here.
    /// </summary>
    public bool AcceptChanges(ref bool restartRequired)
    {
      // The values are written with no validation step. With a blast, its object changes here, and
      // with no blast the user store does.
      this.GetControlValues();
      return true;
    }

    /// <summary>
    /// This reloads every control from user defaults, even when a blast is being edited. The blast
    /// only changes if AcceptChanges is called afterwards.
    /// </summary>
    public void CopyFromProgramSettings()
    {
      // This repeats the default branch of SetControlValues but leaves _Settings and the heading
      // alone. Accepting afterwards therefore copies the defaults into the blast.
      this.checkShowInferredValues.Checked = UserData.asBool(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_ShowInferredValues, LoadingChartPrefs.DEF_ShowInferredValues);
      this.checkDiameter.Checked = UserData.asBool(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_ShowDiameter, LoadingChartPrefs.DEF_ShowDiameter);
      this.checkGrade.Checked = UserData.asBool(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_ShowGrade, LoadingChartPrefs.DEF_ShowGrade);
      this.checkHoleId.Checked = UserData.asBool(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_ShowHoleID, LoadingChartPrefs.DEF_ShowHoleId);
      this.checkPowderFactor.Checked = UserData.asBool(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_ShowPowderFactor, LoadingChartPrefs.DEF_ShowPowderFactor);
      this.checkWater.Checked = UserData.asBool(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_ShowWater, LoadingChartPrefs.DEF_ShowWater);
      LoadDiaShowPosition def1 = (LoadDiaShowPosition)UserData.asEnum(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_InitSysPosition, typeof (LoadDiaShowPosition), (Enum) LoadingChartPrefs.DEF_InitSys);
      this.SetThreeState(def1, this.checkInitiatingSystem, this.rgInitiatingSystem);
      LoadDiaShowPosition def2 = (LoadDiaShowPosition)UserData.asEnum(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_ExplPosition, typeof (LoadDiaShowPosition), (Enum) LoadingChartPrefs.DEF_Explos);
      this.SetThreeState(def2, this.checkExplosives, this.rgExplosives);
      LoadDiaShowPosition def3 = (LoadDiaShowPosition)UserData.asEnum(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_InterceptPosition, typeof (LoadDiaShowPosition), (Enum) LoadingChartPrefs.DEF_Intercepts);
      this.SetThreeState(def3, this.checkIntercepts, this.rgIntercepts);
      LoadDiaShowPosition def4 = (LoadDiaShowPosition)UserData.asEnum(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_RLPosition, typeof (LoadDiaShowPosition), (Enum) LoadingChartPrefs.DEF_RelLevel);
      // The side chosen for relative level is replaced at the end of this method, as it is in
      // SetControlValues.
      this.SetThreeState(def4, this.checkRelativeLevel, this.rgRelativeLevel);
      // Reads the double key and falls back to DEF_PrintFontSize cast to double, then converts it
      // for the spin edit.
      this.spinPrintFontSize.Value = Convert.ToDecimal(UserData.asDouble(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_PrintFontSize, (double) LoadingChartPrefs.DEF_PrintFontSize));
      this.SetRelativeLevelDefault();
    }

    public string GetSettingsCaption()
    {
      // The host uses this resource string as the page's title.
      return StrResources.stLoadingChartOptions;
    }

    /// <summary>
    /// Returning false lets the page be used for a blast as well as for program defaults.
    /// </summary>
    public bool ProgramOnly()
    {
      return false;
    }

    /// <summary>
    /// The host passes its container here. A DefaultValues container switches the page to that
    /// blast's LoadingChartPrefs, and anything else switches it back to user defaults.
    /// </summary>
    public void SetDataContainer(object dataContainer)
    {
      // Any container that is not a DefaultValues leaves _Settings null. The page then reads and
      // writes user defaults instead of per-blast values. This must run before SetControlValues,
      // which picks its branch by the same null test.
      this._Settings = dataContainer is DefaultValues ? (dataContainer as DefaultValues).LoadingChartPrefs : (LoadingChartPrefs) null;
      // Called on every container change. Each call reloads all controls and, with no blast,
      // appends another heading suffix.
      this.SetControlValues();
    }

    public int GetNumTranslationViews()
    {
      // Reports a single translation view, and ShowTranslationView does nothing for any view
      // number.
      return 1;
    }

    public void ShowTranslationView(int view)
    {
    }

    /// <summary>
    /// InitializeComponent hooks this handler and the other three position box handlers to
    /// CheckedChanged.
    /// </summary>
    private void checkRelativeLevel_CheckedChanged(object sender, EventArgs e)
    {
      this.UpdateEnableState();
    }

    private void checkIntercepts_CheckedChanged(object sender, EventArgs e)
    {
      this.UpdateEnableState();
    }

    private void checkInitiatingSystem_CheckedChanged(object sender, EventArgs e)
    {
      this.UpdateEnableState();
    }

    private void checkExplosives_CheckedChanged(object sender, EventArgs e)
    {
      this.UpdateEnableState();
    }

    /// <summary>
    /// Inferred values has no radio group. This handler only reapplies the common enable rules.
    /// </summary>
    private void checkShowInferredValues_CheckedChanged(object sender, EventArgs e)
    {
      this.UpdateEnableState();
    }

    /// <summary>
    /// These static readers always use user defaults and never a blast's own values. Callers that
    /// want per-blast values must read LoadingChartPrefs instead.
    /// </summary>
    public static bool ShowInferredValues
    {
      // Each get reads the user store again, with nothing cached. A change saved through
      // AcceptChanges is seen on the next read.
      get
      {
        return UserData.asBool(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_ShowInferredValues, LoadingChartPrefs.DEF_ShowInferredValues);
      }
    }

    /// <summary>
    /// ShowActual is read here but no control on this page edits it.
    /// </summary>
    public static bool ShowActual
    {
      get
      {
        // Uses the same node and fallback pattern as the other readers, with PREF_ShowActual and
        // DEF_ShowActual.
        return UserData.asBool(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_ShowActual, LoadingChartPrefs.DEF_ShowActual);
      }
    }

    public static bool ShowDiameter
    {
      get
      {
        return UserData.asBool(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_ShowDiameter, LoadingChartPrefs.DEF_ShowDiameter);
      }
    }

    public static bool ShowGrade
    {
      get
      {
        return UserData.asBool(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_ShowGrade, LoadingChartPrefs.DEF_ShowGrade);
      }
    }

    public static bool ShowHoleId
    {
      get
      {
        return UserData.asBool(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_ShowHoleID, LoadingChartPrefs.DEF_ShowHoleId);
      }
    }

    public static bool ShowPowderFactor
    {
      get
      {
        return UserData.asBool(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_ShowPowderFactor, LoadingChartPrefs.DEF_ShowPowderFactor);
      }
    }

    public static bool ShowWater
    {
      get
      {
        return UserData.asBool(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_ShowWater, LoadingChartPrefs.DEF_ShowWater);
      }
    }

    public static LoadDiaShowPosition ISDataPosition
    {
      get
      {
        // Reads the same key that the initiating system pair on this page writes, with DEF_InitSys
        // as the fallback.
        return (LoadDiaShowPosition) UserData.asEnum(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_InitSysPosition, typeof (LoadDiaShowPosition), (Enum) LoadingChartPrefs.DEF_InitSys);
      }
    }

    public static LoadDiaShowPosition ExplDataPosition
    {
      get
      {
        return (LoadDiaShowPosition) UserData.asEnum(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_ExplPosition, typeof (LoadDiaShowPosition), (Enum) LoadingChartPrefs.DEF_Explos);
      }
    }

    public static LoadDiaShowPosition InterceptsPosition
    {
      get
      {
        return (LoadDiaShowPosition) UserData.asEnum(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_InterceptPosition, typeof (LoadDiaShowPosition), (Enum) LoadingChartPrefs.DEF_Intercepts);
      }
    }

    public static LoadDiaShowPosition RelLevelPosition
    {
      get
      {
        // Values saved through this page are only DontShow or ShowOnRight. A missing key still
        // returns DEF_RelLevel unchanged.
        return (LoadDiaShowPosition) UserData.asEnum(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_RLPosition, typeof (LoadDiaShowPosition), (Enum) LoadingChartPrefs.DEF_RelLevel);
      }
    }

    public static float PrintFontSize
    {
      get
      {
        // The stored value is read as a double and narrowed to float. Values saved by this page
        // are whole numbers, so nothing is lost.
        return (float) UserData.asDouble(LoadingChartPrefs.PREF_NODENAME + "/" + LoadingChartPrefs.PREF_PrintFontSize, (double) LoadingChartPrefs.DEF_PrintFontSize);
      }
    }

    protected override void Dispose(bool disposing)
    {
      // Only managed disposal frees the container. The base call then disposes the child controls
      // added in InitializeComponent.
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Sizes, captions and radio item values come from the form's resources by control name. The
    /// spin edit's button and mask keys are looked up under spinEdit1 names. Load and four
    /// CheckedChanged handlers are hooked here.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Galmevo.CommonDesign.Forms.ucLoadingChartPrefs));
      this.checkDiameter = new DevExpress.XtraEditors.CheckEdit();
      this.checkExplosives = new DevExpress.XtraEditors.CheckEdit();
      this.checkGrade = new DevExpress.XtraEditors.CheckEdit();
      this.checkHoleId = new DevExpress.XtraEditors.CheckEdit();
      this.checkInitiatingSystem = new DevExpress.XtraEditors.CheckEdit();
      this.checkPowderFactor = new DevExpress.XtraEditors.CheckEdit();
      this.checkWater = new DevExpress.XtraEditors.CheckEdit();
      this.checkIntercepts = new DevExpress.XtraEditors.CheckEdit();
      this.checkRelativeLevel = new DevExpress.XtraEditors.CheckEdit();
      this.rgInitiatingSystem = new DevExpress.XtraEditors.RadioGroup();
      this.rgExplosives = new DevExpress.XtraEditors.RadioGroup();
      this.rgIntercepts = new DevExpress.XtraEditors.RadioGroup();
      this.rgRelativeLevel = new DevExpress.XtraEditors.RadioGroup();
      this.labelHeading = new DevExpress.XtraEditors.LabelControl();
      this.checkShowInferredValues = new DevExpress.XtraEditors.CheckEdit();
      this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
      this.spinPrintFontSize = new DevExpress.XtraEditors.SpinEdit();
      ((System.ComponentModel.ISupportInitialize)(this.checkDiameter.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkExplosives.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkGrade.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkHoleId.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkInitiatingSystem.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkPowderFactor.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkWater.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkIntercepts.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkRelativeLevel.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.rgInitiatingSystem.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.rgExplosives.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.rgIntercepts.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.rgRelativeLevel.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkShowInferredValues.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.spinPrintFontSize.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // checkDiameter
      // 
      resources.ApplyResources(this.checkDiameter, "checkDiameter");
      this.checkDiameter.Name = "checkDiameter";
      this.checkDiameter.Properties.Caption = resources.GetString("checkDiameter.Properties.Caption");
      // 
      // checkExplosives
      // 
      resources.ApplyResources(this.checkExplosives, "checkExplosives");
      this.checkExplosives.Name = "checkExplosives";
      this.checkExplosives.Properties.Caption = resources.GetString("checkExplosives.Properties.Caption");
      this.checkExplosives.CheckedChanged += new System.EventHandler(this.checkExplosives_CheckedChanged);
      // 
      // checkGrade
      // 
      resources.ApplyResources(this.checkGrade, "checkGrade");
      this.checkGrade.Name = "checkGrade";
      this.checkGrade.Properties.Caption = resources.GetString("checkGrade.Properties.Caption");
      // 
      // checkHoleId
      // 
      resources.ApplyResources(this.checkHoleId, "checkHoleId");
      this.checkHoleId.Name = "checkHoleId";
      this.checkHoleId.Properties.Caption = resources.GetString("checkHoleId.Properties.Caption");
      // 
      // checkInitiatingSystem
      // 
      resources.ApplyResources(this.checkInitiatingSystem, "checkInitiatingSystem");
      this.checkInitiatingSystem.Name = "checkInitiatingSystem";
      this.checkInitiatingSystem.Properties.Caption = resources.GetString("checkInitiatingSystem.Properties.Caption");
      this.checkInitiatingSystem.CheckedChanged += new System.EventHandler(this.checkInitiatingSystem_CheckedChanged);
      // 
      // checkPowderFactor
      // 
      resources.ApplyResources(this.checkPowderFactor, "checkPowderFactor");
      this.checkPowderFactor.Name = "checkPowderFactor";
      this.checkPowderFactor.Properties.Caption = resources.GetString("checkPowderFactor.Properties.Caption");
      // 
      // checkWater
      // 
      resources.ApplyResources(this.checkWater, "checkWater");
      this.checkWater.Name = "checkWater";
      this.checkWater.Properties.Caption = resources.GetString("checkWater.Properties.Caption");
      // 
      // checkIntercepts
      // 
      resources.ApplyResources(this.checkIntercepts, "checkIntercepts");
      this.checkIntercepts.Name = "checkIntercepts";
      this.checkIntercepts.Properties.Caption = resources.GetString("checkIntercepts.Properties.Caption");
      this.checkIntercepts.CheckedChanged += new System.EventHandler(this.checkIntercepts_CheckedChanged);
      // 
      // checkRelativeLevel
      // 
      resources.ApplyResources(this.checkRelativeLevel, "checkRelativeLevel");
      this.checkRelativeLevel.Name = "checkRelativeLevel";
      this.checkRelativeLevel.Properties.Caption = resources.GetString("checkRelativeLevel.Properties.Caption");
      this.checkRelativeLevel.CheckedChanged += new System.EventHandler(this.checkRelativeLevel_CheckedChanged);
      // 
      // rgInitiatingSystem
      // 
      resources.ApplyResources(this.rgInitiatingSystem, "rgInitiatingSystem");
      this.rgInitiatingSystem.Name = "rgInitiatingSystem";
      this.rgInitiatingSystem.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.rgInitiatingSystem.Properties.Appearance.Options.UseBackColor = true;
      this.rgInitiatingSystem.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.rgInitiatingSystem.Properties.Columns = 2;
      this.rgInitiatingSystem.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgInitiatingSystem.Properties.Items"), resources.GetString("rgInitiatingSystem.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgInitiatingSystem.Properties.Items2"), resources.GetString("rgInitiatingSystem.Properties.Items3"))});
      // 
      // rgExplosives
      // 
      resources.ApplyResources(this.rgExplosives, "rgExplosives");
      this.rgExplosives.Name = "rgExplosives";
      this.rgExplosives.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.rgExplosives.Properties.Appearance.Options.UseBackColor = true;
      this.rgExplosives.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.rgExplosives.Properties.Columns = 2;
      this.rgExplosives.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgExplosives.Properties.Items"), resources.GetString("rgExplosives.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgExplosives.Properties.Items2"), resources.GetString("rgExplosives.Properties.Items3"))});
      // 
      // rgIntercepts
      // 
      resources.ApplyResources(this.rgIntercepts, "rgIntercepts");
      this.rgIntercepts.Name = "rgIntercepts";
      this.rgIntercepts.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.rgIntercepts.Properties.Appearance.Options.UseBackColor = true;
      this.rgIntercepts.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.rgIntercepts.Properties.Columns = 2;
      this.rgIntercepts.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgIntercepts.Properties.Items"), resources.GetString("rgIntercepts.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgIntercepts.Properties.Items2"), resources.GetString("rgIntercepts.Properties.Items3"))});
      // 
      // rgRelativeLevel
      // 
      resources.ApplyResources(this.rgRelativeLevel, "rgRelativeLevel");
      this.rgRelativeLevel.Name = "rgRelativeLevel";
      this.rgRelativeLevel.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.rgRelativeLevel.Properties.Appearance.Options.UseBackColor = true;
      this.rgRelativeLevel.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.rgRelativeLevel.Properties.Columns = 2;
      this.rgRelativeLevel.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgRelativeLevel.Properties.Items"), resources.GetString("rgRelativeLevel.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgRelativeLevel.Properties.Items2"), resources.GetString("rgRelativeLevel.Properties.Items3"))});
      // 
      // labelHeading
      // 
      this.labelHeading.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelHeading.Appearance.Font")));
      this.labelHeading.Appearance.Options.UseFont = true;
      this.labelHeading.AutoEllipsis = true;
      resources.ApplyResources(this.labelHeading, "labelHeading");
      this.labelHeading.Name = "labelHeading";
      // 
      // checkShowInferredValues
      // 
      resources.ApplyResources(this.checkShowInferredValues, "checkShowInferredValues");
      this.checkShowInferredValues.Name = "checkShowInferredValues";
      this.checkShowInferredValues.Properties.Caption = resources.GetString("checkShowInferredValues.Properties.Caption");
      // 
      // labelControl1
      // 
      resources.ApplyResources(this.labelControl1, "labelControl1");
      this.labelControl1.Name = "labelControl1";
      // 
      // spinPrintFontSize
      // 
      resources.ApplyResources(this.spinPrintFontSize, "spinPrintFontSize");
      this.spinPrintFontSize.Name = "spinPrintFontSize";
      this.spinPrintFontSize.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinEdit1.Properties.Buttons"))))});
      this.spinPrintFontSize.Properties.IsFloatValue = false;
      this.spinPrintFontSize.Properties.Mask.EditMask = resources.GetString("spinEdit1.Properties.Mask.EditMask");
      this.spinPrintFontSize.Properties.MaxValue = new decimal(new int[] {
            32,
            0,
            0,
            0});
      this.spinPrintFontSize.Properties.MinValue = new decimal(new int[] {
            8,
            0,
            0,
            0});
      // 
      // ucLoadingChartPrefs
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.spinPrintFontSize);
      this.Controls.Add(this.labelControl1);
      this.Controls.Add(this.checkShowInferredValues);
      this.Controls.Add(this.labelHeading);
      this.Controls.Add(this.rgRelativeLevel);
      this.Controls.Add(this.rgIntercepts);
      this.Controls.Add(this.rgExplosives);
      this.Controls.Add(this.rgInitiatingSystem);
      this.Controls.Add(this.checkRelativeLevel);
      this.Controls.Add(this.checkIntercepts);
      this.Controls.Add(this.checkWater);
      this.Controls.Add(this.checkPowderFactor);
      this.Controls.Add(this.checkInitiatingSystem);
      this.Controls.Add(this.checkHoleId);
      this.Controls.Add(this.checkGrade);
      this.Controls.Add(this.checkExplosives);
      this.Controls.Add(this.checkDiameter);
      this.Name = "ucLoadingChartPrefs";
      this.Load += new System.EventHandler(this.ucLoadingChartPrefs_Load);
      ((System.ComponentModel.ISupportInitialize)(this.checkDiameter.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkExplosives.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkGrade.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkHoleId.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkInitiatingSystem.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkPowderFactor.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkWater.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkIntercepts.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkRelativeLevel.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.rgInitiatingSystem.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.rgExplosives.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.rgIntercepts.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.rgRelativeLevel.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkShowInferredValues.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.spinPrintFontSize.Properties)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
  }
}
