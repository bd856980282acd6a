/*
 * Holds one tunnel blast round: its holes, ties, baselines, harnesses, as-drilled records, face
 * and end planes, per-hole-type tables and a set of attached calculations, all exposed through
 * many owner interfaces. Both constructors build the managers and headers, attach the same eight
 * calculations and fill the hole-type name, void, colour and IREDES tables from preferences. The
 * parameterless one always makes itself the global BlastContext and registers its settings
 * modules. The second does that only when asked, and can also add the end and face planes as
 * entities. The end plane's ZOffset is shared state, read as RequiredAdvance, DefaultLoadingLength
 * and the initial ScanCalcEnd.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using C5;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.IREDES;
using Galmevo.RMLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Printing;
using Galmevo.SPCommon.Vibration;
using Galmevo.SPReporting;
using Galmevo.SPReporting.Classes;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Forms;
using Galmevo.SPTunnels.Properties;
using QuateLio;
using Galmevo.SPCommon.CountryResources;

namespace Galmevo.SPTunnels
{
  [XSerializable]
  public partial class SPTBlast : SPBaseBlast, IBlastContext, QuateLio.IBaseBlastContext, IModuleAppSettings, IScalePrint, IReportDataGenerator, ITimingCalculation, IBaseTunnelOwner, IHoleVisibilityOwner, IEdevOwner, ITieOwner, IVoidCalculatorOwner, IPowderFactorOwner, ISurfaceMgr, IPrintManagerTitleSource, IMonitorPointOwner
  {
    private bool MIC_SINGLE_HOLE = true;
    private SPTProject _Project = (SPTProject) null;
    private SPTUserSettings _UserSettings = (SPTUserSettings) null;
    private TunnelProfileObject _Profile = (TunnelProfileObject) null;
    private Guid _CutGuid = Guid.Empty;
    /// <summary>
    /// C5 hashed lists of the round's baselines, harnesses and as-drilled records; the getters
    /// below hand out these same instances, so callers edit the blast's own collections.
    /// </summary>
    protected HashedArrayList<SPTBaseline> _Baselines = new HashedArrayList<SPTBaseline>();
    protected HashedArrayList<SPTHarness> _Harnesses = new HashedArrayList<SPTHarness>();
    protected HashedArrayList<SPTAsDrilled> _AsDrilled = new HashedArrayList<SPTAsDrilled>();
    /// <summary>
    /// The end plane's ZOffset is the round's required advance; RequiredAdvance and
    /// DefaultLoadingLength both read and write it directly.
    /// </summary>
    private SPTEndPlane _EndPlane = new SPTEndPlane(false);
    /// <summary>
    /// Face plane built with the true flag; the second constructor pins its ZOffset to 0 when it
    /// adds the planes.
    /// </summary>
    private SPTEndPlane _FacePlane = new SPTEndPlane(true);
    private SPTTunnelScan _TunnelScan = (SPTTunnelScan) null;
    private SPTCommonDelayMgr _CommonDelayMgr = new SPTCommonDelayMgr();
    private double _DefaultDrillDiameter;
    protected List<string> _SPTHoleTypeNames = new List<string>();
    /// <summary>
    /// Indexed by hole type number, 0 to NUM_HOLE_TYPES - 1; IsVoidHole reads it with hole.HoleType
    /// as the index.
    /// </summary>
    protected bool[] _SPTHoleTypeVoid = new bool[ucSPTHoleTypesPrefs.NUM_HOLE_TYPES];
    protected Color[] _SPTHoleTypeColor = new Color[ucSPTHoleTypesPrefs.NUM_HOLE_TYPES];
    private int _HoleInfoFontSizeLeft = 8;
    private int _HoleInfoFontSizeRight = 8;
    /// <summary>
    /// Planning figures with fixed starting values that stand until a caller sets them: 90 percent
    /// advance, 1000 project metres and 3 rounds per day.
    /// </summary>
    private double _TunnelDirection = 0.0;
    private double _PercentAdvance = 90.0;
    private double _TotalProjectMetres = 1000.0;
    private double _RoundsPerDay = 3.0;
    private SPTWorldCoordinates _WorldCoordinates = new SPTWorldCoordinates();
    private SPTBlastCoordinates _BlastCoordinates = new SPTBlastCoordinates();
    private List<TypeOfHole> _IredesHoleTypeNames = new List<TypeOfHole>();
    private int _HolesFailedToMove = 0;
    private bool _ReverseView = false;
    private SPTEdevManager _EdevManager = new SPTEdevManager();
    private SPTBreakoutCalculation _BreakoutCalculation = new SPTBreakoutCalculation();
    private SPTBurdenCalculation _BurdenCalculation = new SPTBurdenCalculation();
    private SPTPowderFactorCalculation _PowderFactorCalculation = new SPTPowderFactorCalculation();
    private SPTCommonDelayCalculation _CommonDelayCalculation = new SPTCommonDelayCalculation();
    private string _RoundType = "";
    private string _RoundNotes = "";
    private T3DTransform _LastSpuTransform = (T3DTransform) null;
    private RPTHeader _ReportData;
    private ReportDataCollection _ConsumptionData;
    private ReportDataCollection _BlastSummaryData;
    private ReportDataCollection _HoleSummaryData;
    private ReportDataCollection _TunnelScanData;
    private SPMSWModel _MSWModel = (SPMSWModel) null;

    public Guid? SiteId
    {
      get
      {
        // Yields null when there is no project or the project has no CosmosSettings.
        SPTProject project = this._Project;
        return project == null ? new Guid?() : project.CosmosSettings?.SiteID;
      }
    }

    public string SiteName
    {
      get
      {
        return this._Project?.CosmosSettings?.SiteName;
      }
    }

    public CheckForSiteResourceHandler CheckForSiteResources { get; set; }

    public BlastCosmosSettings CosmosSettings
    {
      get
      {
        return this._Project?.CosmosSettings;
      }
      set
      {
        // Writes straight into the project, so Project must be set before this setter is used.
        this._Project.CosmosSettings = value;
      }
    }

    /// <summary>
    /// Default constructor for the active blast: it always becomes BlastContext.Context and
    /// registers its settings modules, but it does not add the end or face plane as entities.
    /// </summary>
    public SPTBlast()
    {
      this._TimingCalc = new SPTISTimingCalc();
      BlastContext.Context = (IBlastContext) this;
      this._RMSelectorMgr = new RMSelectorMgr();
      this._PickListMgr = new RMPickListMgr((RMResourceMgr) this._RMSelectorMgr);
      // Site-resource checks go to the selector manager created just above; the second constructor
      // does not assign this handler.
      this.CheckForSiteResources = new CheckForSiteResourceHandler(this._RMSelectorMgr.ContainsSiteProductGRID);
      this._DataFileMgr = new DataFileMgr(AppUtils.MainForm);
      this._FileHeader = new FileHeader();
      this._FileAttachments = new Attachments();
      this._BlastHeader = new BlastHeader();
      this._Defaults = new DefaultValues();
      this._UserSettings = new SPTUserSettings();
      // Copies the end plane's ZOffset as it stands now; later changes to the end plane do not
      // flow back into ScanCalcEnd.
      this._UserSettings.ScanCalcEnd = this._EndPlane.ZOffset;
      this._EBSUtils = new SPEBSUtils((BaseEntityOwner) this);
      this._UIDefaults = new UIDefaultValues();
      this._DesignData = new DesignData();
      AppSettingsMgr.RegisterModule((IModuleAppSettings) this._Defaults);
      AppSettingsMgr.RegisterModule((IModuleAppSettings) this._DesignData);
      AppSettingsMgr.RegisterModule((IModuleAppSettings) (this._DesignData.LoadingRules as OldHoleLoadingRules));
      AppSettingsMgr.RegisterModule((IModuleAppSettings) this._UserSettings);
      AppSettingsMgr.RegisterModule((IModuleAppSettings) this);
      // Attaches eight calculations in this order; the timing, Delaunay and consumption objects
      // are inherited fields, the other four are created by this class.
      this.AttachCalculation((ICalculation) this._EBSTimingCalc);
      this.AttachCalculation((ICalculation) this._TimingCalc);
      this.AttachCalculation((ICalculation) this._ISDelaunayCalc);
      this.AttachCalculation((ICalculation) this._ConsumptionCalc);
      this.AttachCalculation((ICalculation) this._BreakoutCalculation);
      this.AttachCalculation((ICalculation) this._BurdenCalculation);
      this.AttachCalculation((ICalculation) this._PowderFactorCalculation);
      this.AttachCalculation((ICalculation) this._CommonDelayCalculation);
      // New entities go to layer ID 1 by default.
      this.LayerManager.DefaultLayer = this.LayerManager.LayerByID(1);
      // One pass per hole type: list index i holds type i's name and IREDES name, and array slot i
      // holds its void flag and colour, so all four tables stay aligned.
      for (int holeType = 0; holeType < ucSPTHoleTypesPrefs.NUM_HOLE_TYPES; ++holeType)
      {
        this._SPTHoleTypeNames.Add(ucSPTHoleTypesPrefs.PreferenceHoleTypeName(holeType));
        this._SPTHoleTypeVoid[holeType] = ucSPTHoleTypesPrefs.PreferenceHoleTypeVoid(holeType);
        this._SPTHoleTypeColor[holeType] = ucSPTHoleTypesPrefs.PreferenceHoleTypeColor(holeType);
        this._IredesHoleTypeNames.Add(ucSPTIREDESHoleTypesPrefs.PreferenceIredesHoleTypeName(holeType));
      }
      // Falls back to DEFAULT_DRILL_DIAMETER when the machine data has no "DefaultDrillDiameter"
      // entry.
      this._DefaultDrillDiameter = PreferenceMgr.MachineData.asDouble("DefaultDrillDiameter", SPTBlast.DEFAULT_DRILL_DIAMETER);
      this._EdevManager.BlastPtr = (SPTBlast) this;
      this._HoleInfoFontSizeLeft = AppUtils.UserData.asInteger("HoleInfoFontSizeLeft", 8);
      this._HoleInfoFontSizeRight = AppUtils.UserData.asInteger("HoleInfoFontSizeRight", 8);
      // Sets the data file manager to keep zero backup copies.
      this._DataFileMgr.MaxBackupCopies = 0;
      this._Defaults.HolesAreVertical = false;
      this._CommonDelayMgr.BlastPtr = (SPTBlast) this;
    }

    /// <summary>
    /// With attach false the blast does not replace the global BlastContext or register settings
    /// modules. With createEndPlane true the end and face planes are added as entities.
    /// </summary>
    public SPTBlast(bool attach, bool createEndPlane, double requiredAdvance = 0.0)
    {
      this._TimingCalc = new SPTISTimingCalc();
      if (attach)
        BlastContext.Context = (IBlastContext) this;
      this._RMSelectorMgr = new RMSelectorMgr();
      this._PickListMgr = new RMPickListMgr((RMResourceMgr) this._RMSelectorMgr);
      this._DataFileMgr = new DataFileMgr(AppUtils.MainForm);
      this._FileHeader = new FileHeader();
      this._FileAttachments = new Attachments();
      this._BlastHeader = new BlastHeader();
      this._Defaults = new DefaultValues();
      this._UserSettings = new SPTUserSettings();
      // ScanCalcEnd is taken before requiredAdvance is applied below, so it holds the end plane's
      // initial ZOffset rather than the requested advance.
      this._UserSettings.ScanCalcEnd = this._EndPlane.ZOffset;
      this._EBSUtils = new SPEBSUtils((BaseEntityOwner) this);
      this._UIDefaults = new UIDefaultValues();
      this._DesignData = new DesignData();
      if (attach)
      {
        AppSettingsMgr.RegisterModule((IModuleAppSettings) this._Defaults);
        AppSettingsMgr.RegisterModule((IModuleAppSettings) this._DesignData);
        AppSettingsMgr.RegisterModule((IModuleAppSettings) (this._DesignData.LoadingRules as OldHoleLoadingRules));
        AppSettingsMgr.RegisterModule((IModuleAppSettings) this._UserSettings);
        AppSettingsMgr.RegisterModule((IModuleAppSettings) this);
      }
      this.AttachCalculation((ICalculation) this._EBSTimingCalc);
      this.AttachCalculation((ICalculation) this._TimingCalc);
      this.AttachCalculation((ICalculation) this._ISDelaunayCalc);
      this.AttachCalculation((ICalculation) this._ConsumptionCalc);
      this.AttachCalculation((ICalculation) this._BreakoutCalculation);
      this.AttachCalculation((ICalculation) this._BurdenCalculation);
      this.AttachCalculation((ICalculation) this._PowderFactorCalculation);
      this.AttachCalculation((ICalculation) this._CommonDelayCalculation);
      this.LayerManager.DefaultLayer = this.LayerManager.LayerByID(1);
      for (int holeType = 0; holeType < ucSPTHoleTypesPrefs.NUM_HOLE_TYPES; ++holeType)
      {
        this._SPTHoleTypeNames.Add(ucSPTHoleTypesPrefs.PreferenceHoleTypeName(holeType));
        this._SPTHoleTypeVoid[holeType] = ucSPTHoleTypesPrefs.PreferenceHoleTypeVoid(holeType);
        this._SPTHoleTypeColor[holeType] = ucSPTHoleTypesPrefs.PreferenceHoleTypeColor(holeType);
        this._IredesHoleTypeNames.Add(ucSPTIREDESHoleTypesPrefs.PreferenceIredesHoleTypeName(holeType));
      }
      this._DefaultDrillDiameter = PreferenceMgr.MachineData.asDouble("DefaultDrillDiameter", SPTBlast.DEFAULT_DRILL_DIAMETER);
      this._EdevManager.BlastPtr = (SPTBlast) this;
      this._HoleInfoFontSizeLeft = AppUtils.UserData.asInteger("HoleInfoFontSizeLeft", 8);
      this._HoleInfoFontSizeRight = AppUtils.UserData.asInteger("HoleInfoFontSizeRight", 8);
      this._DataFileMgr.MaxBackupCopies = 0;
      this._Defaults.HolesAreVertical = false;
      if (createEndPlane)
      {
        // Zero means "not given": the machine preference "RequiredAdvance", or
        // DEFAULT_REQUIRED_ADVANCE, is used instead, so this constructor cannot set an advance of
        // exactly 0.
        if (requiredAdvance == 0.0)
          requiredAdvance = PreferenceMgr.MachineData.asDouble("RequiredAdvance", SPTBlast.DEFAULT_REQUIRED_ADVANCE);
        this._EndPlane.ZOffset = requiredAdvance;
        // The end and face planes sit on fixed layer IDs 44 and 45 and are added through AddEntity
        // with false as its second argument.
        this._EndPlane.Layer = this.LayerManager.LayerByID(44);
        this.AddEntity((BaseEntity) this._EndPlane, false);
        this._FacePlane.ZOffset = 0.0;
        this._FacePlane.Layer = this.LayerManager.LayerByID(45);
        this.AddEntity((BaseEntity) this._FacePlane, false);
      }
      this._CommonDelayMgr.BlastPtr = (SPTBlast) this;
    }

    public SPTProject Project
    {
      get
      {
        return this._Project;
      }
      set
      {
        this._Project = value;
      }
    }

    public IProjectContext ProjectContext
    {
      get
      {
        return (IProjectContext) this._Project;
      }
    }

    public double PercentAdvance
    {
      get
      {
        return this._PercentAdvance;
      }
      set
      {
        this._PercentAdvance = value;
      }
    }

    public double TotalProjectMetres
    {
      get
      {
        return this._TotalProjectMetres;
      }
      set
      {
        this._TotalProjectMetres = value;
      }
    }

    public double RoundsPerDay
    {
      get
      {
        return this._RoundsPerDay;
      }
      set
      {
        this._RoundsPerDay = value;
      }
    }

    public TunnelProfileObject Profile
    {
      get
      {
        return this._Profile;
      }
      set
      {
        this._Profile = value;
      }
    }

    public HashedArrayList<SPTBaseline> Baselines
    {
      get
      {
        return this._Baselines;
      }
    }

    public HashedArrayList<SPTHarness> Harnesses
    {
      get
      {
        return this._Harnesses;
      }
    }

    public HashedArrayList<SPTAsDrilled> AsDrilled
    {
      get
      {
        return this._AsDrilled;
      }
    }

    public SPTUserSettings UserSettings
    {
      get
      {
        return this._UserSettings;
      }
    }

    public SPTBlastCoordinates BlastCoordinates
    {
      get
      {
        return this._BlastCoordinates;
      }
    }

    public SPTEdevManager EdevManager
    {
      get
      {
        return this._EdevManager;
      }
    }

    public SPTBreakoutCalculation BreakoutCalculation
    {
      get
      {
        return this._BreakoutCalculation;
      }
    }

    public SPTBurdenCalculation BurdenCalculation
    {
      get
      {
        return this._BurdenCalculation;
      }
    }

    public SPTPowderFactorCalculation PowderFactorCalculation
    {
      get
      {
        return this._PowderFactorCalculation;
      }
    }

    public SPTCommonDelayCalculation CommonDelayCalculation
    {
      get
      {
        return this._CommonDelayCalculation;
      }
    }

    public int HoleInfoFontSizeLeft
    {
      get
      {
        return this._HoleInfoFontSizeLeft;
      }
      set
      {
        this._HoleInfoFontSizeLeft = value;
      }
    }

    public int HoleInfoFontSizeRight
    {
      get
      {
        return this._HoleInfoFontSizeRight;
      }
      set
      {
        this._HoleInfoFontSizeRight = value;
      }
    }

    public List<TypeOfHole> IredesHoleTypeNames
    {
      get
      {
        return this._IredesHoleTypeNames;
      }
    }

    public string RoundType
    {
      get
      {
        return this._RoundType;
      }
      set
      {
        this._RoundType = value;
      }
    }

    public string RoundNotes
    {
      get
      {
        return this._RoundNotes;
      }
      set
      {
        this._RoundNotes = value;
      }
    }

    public SPTEndPlane EndPlane
    {
      get
      {
        return this._EndPlane;
      }
    }

    public SPTEndPlane FacePlane
    {
      get
      {
        return this._FacePlane;
      }
    }

    public SPTTunnelScan OldTunnelScan
    {
      get
      {
        return this._TunnelScan;
      }
    }

    /// <summary>
    /// Asks the project for the scan entity tied to this blast and returns null when there is none;
    /// the setter hands the scan to the project and does not touch the _TunnelScan field behind
    /// OldTunnelScan.
    /// </summary>
    public SPTTunnelScan TunnelScan
    {
      get
      {
        // Requires Project to be set, since it is dereferenced without a check.
        SPTTunnelScanEntity scan = this._Project.GetScan(this);
        return scan == null ? (SPTTunnelScan) null : scan.Scan;
      }
      set
      {
        this._Project.AddScan(value);
      }
    }

    public SPTCommonDelayMgr CommonDelayMgr
    {
      get
      {
        return this._CommonDelayMgr;
      }
    }

    public SPMSWModel MSWModel
    {
      get
      {
        return this._MSWModel;
      }
      set
      {
        this._MSWModel = value;
        // Replacing the model marks the blast dirty; ClearInstanceData clears the field directly
        // and does not set IsDirty.
        this.IsDirty = true;
      }
    }

    public T3DTransform LastSpuTransform
    {
      get
      {
        return this._LastSpuTransform;
      }
      set
      {
        this._LastSpuTransform = value;
      }
    }

    /// <summary>
    /// Averages the first six non-void holes, not all of them: the break fires once count reaches
    /// 6. With five 45 mm holes and then a 102 mm hole, the result is (225 + 102) / 6 = 54.5.
    /// Returns 0 when there are no non-void holes.
    /// </summary>
    public override double AverageDiameter
    {
      get
      {
        int count = 0;
        double diameterSum = 0.0;
        foreach (SPTHole sptHole in this._Nodes.OfType<SPTHole>().Where<SPTHole>((Func<SPTHole, bool>) (x => !x.IsVoidHole())))
        {
          ++count;
          diameterSum += sptHole.Diameter;
          if (count > 5)
            break;
        }
        return count == 0 ? 0.0 : diameterSum / count;
      }
    }

    /// <summary>
    /// Loading diameter comes from the default drill diameter, and loading length (next) comes from
    /// the end plane's ZOffset, the same value as RequiredAdvance.
    /// </summary>
    public double DefaultLoadingDiameter
    {
      get
      {
        return this._DefaultDrillDiameter;
      }
    }

    public double DefaultLoadingLength
    {
      get
      {
        return this._EndPlane.ZOffset;
      }
    }

    public bool ViewHolesReversed
    {
      get
      {
        return this._ReverseView;
      }
      set
      {
        this._ReverseView = value;
      }
    }

    public double DefaultDrillDiameter
    {
      get
      {
        return this._DefaultDrillDiameter;
      }
      set
      {
        this._DefaultDrillDiameter = value;
      }
    }

    /// <summary>
    /// Refreshes product lengths on every tie and hole before each hole recomputes its loading;
    /// LoadCountryResources calls this after importing products.
    /// </summary>
    public void UpdateAfterLoadingResources()
    {
      this.UpdateProductLengths();
      foreach (SPTHole sptHole in this.Holes())
        sptHole.UpdateLoading();
    }

    public void UpdateProductLengths()
    {
      foreach (BaseTie baseTie in this._Ties)
        baseTie.UpdateProductLength();
      foreach (SPTHole node in this.Holes())
        ((BaseNode) node).UpdateProductLength();
    }

    /// <summary>
    /// The two branches exclude each other on UseCountryResources. When country resources are
    /// selected but no country code is set, neither import runs, yet exclusions and UpdateResources
    /// below still do.
    /// </summary>
    public void LoadSiteOrCountryResources(IWin32Window parent, bool showResults = false)
    {
      if (this._Project.UseCountryResources && !string.IsNullOrEmpty(CountrySupport.CountryCode))
        this.LoadCountryResources(parent, showResults);
      if (!this._Project.UseCountryResources && this._Project.CosmosSettings != null)
      {
        List<string> messages = new List<string>();
        int count = 0;
        string addedNames;
        // The site path discards its messages, count and added names and does not call
        // UpdateAfterLoadingResources.
        CosmosProductMgr.UpdateSiteProductsFromCache(this, this._Project.CosmosSettings.SiteID, messages, ref count, out string _, out string _, out addedNames);
      }
      ((RMResourceMgr) this.Resources).SetExclusions(this.Project.ExclusionList);
      this.Resources.UpdateResources();
    }

    /// <summary>
    /// Returns without doing anything unless country resources are in use and a country code is
    /// set. Dialogs appear only when showResults is true and a parent window is given.
    /// </summary>
    public void LoadCountryResources(IWin32Window parent, bool showResults = false)
    {
      if (!this._Project.UseCountryResources || string.IsNullOrEmpty(CountrySupport.CountryCode))
        return;
      List<string> messages = new List<string>();
      int count = 0;
      string addedNames;
      CosmosProductMgr.UpdateCountryProductsFromCache(CountrySupport.CountryCode, this, messages, ref count, out addedNames);
      if (showResults && parent != null)
      {
        if (messages.Count > 0)
        {
          StringBuilder stringBuilder = new StringBuilder();
          // Shows at most the first 20 validation messages. With 35 messages, messages 0 to 19
          // appear in the error box.
          for (int index = 0; index < Math.Min(messages.Count, 20); ++index)
            stringBuilder.AppendLine(messages[index]);
          XtraMessageBox.Show(parent, stringBuilder.ToString(), Galmevo.SPTunnels.Properties.strResources.stCosmosProductValidation, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        // The summary text picks the Imported4 format when there were no messages and Imported3
        // otherwise; both get the imported count, the message count and the country name.
        if (messages.Count == 0)
          XtraMessageBox.Show(parent, string.Format(Galmevo.SPTunnels.Properties.strResources.stCosmosProductImported4, (object) count, (object) messages.Count, (object) CountrySupport.CountryName), Galmevo.SPTunnels.Properties.strResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        else
          XtraMessageBox.Show(parent, string.Format(Galmevo.SPTunnels.Properties.strResources.stCosmosProductImported3, (object) count, (object) messages.Count, (object) CountrySupport.CountryName), Galmevo.SPTunnels.Properties.strResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      }
      // Runs whether or not any dialog was shown.
      this.UpdateAfterLoadingResources();
    }

    /// <summary>
    /// An empty stored name falls back to the preference name for that index. After
    /// SetHoleTypeName(3, ""), SPTHoleTypeNames(3) returns PreferenceHoleTypeName(3).
    /// </summary>
    public string SPTHoleTypeNames(int i)
    {
      string holeTypeName = this._SPTHoleTypeNames[i];
      return holeTypeName != "" ? holeTypeName : ucSPTHoleTypesPrefs.PreferenceHoleTypeName(i);
    }

    public void SetHoleTypeName(int i, string s)
    {
      this._SPTHoleTypeNames[i] = s;
    }

    /// <summary>
    /// Returns a new array of the raw stored names, empty strings included, so it skips the
    /// fallback that SPTHoleTypeNames(i) applies.
    /// </summary>
    public override string[] HoleTypeNames
    {
      get
      {
        return this._SPTHoleTypeNames.ToArray();
      }
    }

    /// <summary>
    /// Unlike HoleTypeNames, this getter and HoleTypeColor return the live arrays, so writes
    /// through them change the blast's tables.
    /// </summary>
    public bool[] HoleTypeVoid
    {
      get
      {
        return this._SPTHoleTypeVoid;
      }
    }

    public Color[] HoleTypeColor
    {
      get
      {
        return this._SPTHoleTypeColor;
      }
    }

    /// <summary>
    /// hole.HoleType must be in the range 0 to NUM_HOLE_TYPES - 1, or the array index throws.
    /// </summary>
    public bool IsVoidHole(SPTHole hole)
    {
      return this._SPTHoleTypeVoid[hole.HoleType];
    }

    public double RequiredAdvance
    {
      get
      {
        return this._EndPlane.ZOffset;
      }
      set
      {
        this._EndPlane.ZOffset = value;
      }
    }

    /// <summary>
    /// Always reports horizon 0, and its setter discards the value.
    /// </summary>
    public int ActiveHorizon
    {
      get
      {
        return 0;
      }
      set
      {
      }
    }

    /// <summary>
    /// Recognises the same three page names that GetSettingPageNames lists and returns null for any
    /// other name.
    /// </summary>
    public IModuleAppSettingsPage CreateSettingsPage(string name)
    {
      if (name == SPTBlast.OPTION_PAGE_HEADER)
        return (IModuleAppSettingsPage) new ucBlastHeader();
      if (name == SPTBlast.OPTION_PAGE_IREDES_HOLE_TYPES)
        return (IModuleAppSettingsPage) new ucSPTIREDESHoleTypesPrefs();
      return name == SPTBlast.OPTION_PAGE_ROUND_NOTES ? (IModuleAppSettingsPage) new ucProjectRoundNotes() : (IModuleAppSettingsPage) null;
    }

    public ModuleAppSettingsItem[] GetSettingPageNames()
    {
      List<ModuleAppSettingsItem> moduleAppSettingsItemList = new List<ModuleAppSettingsItem>();
      // Each page uses this blast as its data container.
      moduleAppSettingsItemList.Add(new ModuleAppSettingsItem() { PageName = SPTBlast.OPTION_PAGE_HEADER, DataContainer = (object) this });
      moduleAppSettingsItemList.Add(new ModuleAppSettingsItem() { PageName = SPTBlast.OPTION_PAGE_IREDES_HOLE_TYPES, DataContainer = (object) this });
      moduleAppSettingsItemList.Add(new ModuleAppSettingsItem() { PageName = SPTBlast.OPTION_PAGE_ROUND_NOTES, DataContainer = (object) this });
      return moduleAppSettingsItemList.ToArray();
    }

    /// <summary>
    /// Only entities on visible layers print. Text entities on layer 35 are held back and printed
    /// after all others, so they are drawn over the rest of the plan.
    /// </summary>
    public override void PrintRender(
      Graphics gr,
      Rectangle rect,
      IScalePrintViewport viewport,
      float screenPrint)
    {
      ILayer layer = this.LayerManager.LayerByID(35);
      List<BaseEntity> baseEntityList = new List<BaseEntity>();
      foreach (BaseEntity entity in this.Entities().Where<BaseEntity>((Func<BaseEntity, bool>) (x => x.Layer.Visible)))
      {
        if (entity is TextClass && entity.Layer == layer)
          baseEntityList.Add(entity);
        else
          entity.PrintRender(gr, rect, viewport, screenPrint);
      }
      foreach (BaseEntity baseEntity in baseEntityList)
        baseEntity.PrintRender(gr, rect, viewport, screenPrint);
    }

    public void SelectAllHoles()
    {
      foreach (BaseHole hole in this.Holes())
        hole.Selected = true;
    }

    /// <summary>
    /// Re-registers three of the five modules the parameterless constructor registers; _Defaults
    /// and _UserSettings are not registered here.
    /// </summary>
    public void AttachAppSettings()
    {
      AppSettingsMgr.RegisterModule((IModuleAppSettings) this._DesignData);
      AppSettingsMgr.RegisterModule((IModuleAppSettings) (this._DesignData.LoadingRules as OldHoleLoadingRules));
      AppSettingsMgr.RegisterModule((IModuleAppSettings) this);
    }

    public void ClearInstanceData()
    {
      this._TunnelScan = (SPTTunnelScan) null;
      this._MSWModel = (SPMSWModel) null;
      this._VibrationData = new SPTVibrationDataArray();
      // Always deletes the first entry and rechecks the count, so each Delete call must remove its
      // record from _AsDrilled for this loop to end.
      while (this._AsDrilled.Count > 0)
        this._AsDrilled[0].Delete(false, true);
      // Only SPTHole instances clear their own per-instance data; other hole types are left as
      // they are.
      foreach (BaseHole hole in this.Holes())
      {
        if (hole is SPTHole)
          (hole as SPTHole).ClearInstanceData();
      }
    }
  }
}
