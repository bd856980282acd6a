/*
 * Holds one loading rule: the criteria a hole must match (hole type, material type, diameter and
 * temperature bounds, water state, intercept range and the first scheme's minimum height), plus a
 * list of loading schemes indexed by horizon, each holding alternates whose ranges carry a
 * HoleLoading. The bulk operations (product swap, substitution search, manager rebinding, diameter
 * and depth changes) all walk scheme, then alternate, then range, then loading. ReadXml and
 * WriteXml persist the rule, and AssignData copies one rule into another for Clone and undo.
 * Equals, GetHashCode and CompareTo use only the matching criteria. The Display properties build
 * grid text and blank any cell whose value repeats the previous rule in the Rules list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Galmevo.RMLibrary;
using Galmevo.RMLibrary.Classes;
using QuateLio;
using static QuateLio.UndoManager;

namespace Galmevo.CommonDesign.Classes
{
	/// <summary>
	/// Serialized through IXmlSerializable, copied through AssignData, and ordered by CompareTo so
	/// rules can be listed by their matching criteria.
	/// </summary>
	[XSerializable]
	public class HoleLoadingRule2 : IXmlSerializable, ICloneable, IComparable, IUndoDataObject
	{
		/// <summary>
		/// Default for hole type, material type and water state. The display methods only look up
		/// names for indexes inside their tables, and water states other than 0 to 2, so this
		/// sentinel normally shows as the "all" text.
		/// </summary>
		public const int NO_HORIZONS = 999;
		public const int EVEN_HORIZONS = 998;
		public const int ODD_HORIZONS = 997;
		private int _MaterialType;		// hole material type
		private int _HoleType;			// hole type
		/// <summary>
		/// A null bound means unbounded. GetDiameterStr shows "=min" when only the minimum is set,
		/// and falls back to the all-diameters text when only the maximum is set.
		/// </summary>
		private double? _MaxDiameter;
		private double? _MinDiameter;
		/// <summary>
		/// Null temperature bounds are open-ended and sort after set values in CompareTo.
		/// </summary>
		private double? _MinTemp = null;
		private double? _MaxTemp = null;
		/// <summary>
		/// The list this rule is shown in, used only by the Get*Str methods to blank values that
		/// repeat the previous entry; while it is null no blanking happens.
		/// </summary>
		private List<HoleLoadingRule2> _Rules = null;
		/// <summary>
		/// After ReadXml, index i holds horizon i, with the collar scheme at 0 and the toe scheme
		/// last.
		/// </summary>
		private List<LoadingScheme> _Schemes = null;  // Holds the LoadingScheme as a list
		// moved from HoleLoadingScheme
		private int _WaterState;    // 0 - wet, 1 - dry, 2 - wet side
		/// <summary>
		/// Intercepts are 1-based and shown as letters (1 is "A"); 0 means no seams in
		/// GetInterceptStr.
		/// </summary>
		private int _FirstIntercept = 0;
		private int _LastIntercept = 0;
		private string _RuleName;

		// moved from HoleLoadingScheme 20/8 from mining to construction
		private double _TargetTopSDOB;		// Smooth drilling off of top hole (meters from top of rock to top decoupled product)
		private double _TargetBotSDOB;		// Smooth drilling off of bottom hole (meters from top of rock to bottom decoupled product)
		private SDOBModeType _SDOBMode = SDOBModeType.Off;				// Off/Both/Top/Bottom
		private bool _StrataLoading;		// Strata type loading rather than multilevel
		private double _DryBufferDistance = 2;       // the dry length of dry holes with dry buffer on
		private ExplResource _WetProduct;		// product to use beneath the water table in dry holes with buffer on and initial designs,
		private bool _UseWetSideLoading;	// if you have set a dry hole with wet sides on were the resin may leak through to the collar.
		private MwdProfileAlternative _ProfileLoading;	// the method where the profile rule is implemented separately for a collar region
	/// <summary>
	/// AssignData copies this value, so a clone keeps the id of its source.
	/// </summary>
	private Guid _RuleID;

		/// <summary>
		/// Must be set to the containing list for the grid blanking in the Display properties to
		/// work.
		/// </summary>
		public List<HoleLoadingRule2> Rules
		{
			get { return _Rules; }
			set { _Rules = value; }
		}

		public MwdProfileAlternative ProfileAlternative
		{
			get { return _ProfileLoading; }
			set { _ProfileLoading = value; }
		}

		/// <summary>
		/// Default constructor - invoked by the XSerializer
		/// </summary>
		public HoleLoadingRule2()
		{
			// Sentinels make a new rule display as matching all hole and material types.
			_HoleType = NO_HORIZONS;
			_MaterialType = NO_HORIZONS;
			_Schemes = new List<LoadingScheme>();

			// Create a default loading scheme with standard collar/strata/toe sections
			_Schemes.Add(new LoadingScheme(LoadingSchemeType.CollarRegion, 0, 50, 0, 0));
			// Together with the collar and toe entries this produces CDDefinitions.MAX_HORIZONS
			// schemes; for example, with 5 you get collar, strata 1 to 3, then toe.
			for (int i = 1; i < CDDefinitions.MAX_HORIZONS - 1; i++)
				_Schemes.Add(new LoadingScheme(LoadingSchemeType.Strata, 0, 50, i, 0));
			_Schemes.Add(new LoadingScheme(LoadingSchemeType.ToeRegion, 0, 50, CDDefinitions.MAX_HORIZONS, 0));
			// moved from HoleLoadingScheme
			_WaterState = NO_HORIZONS;
			_FirstIntercept = 0;
			_LastIntercept = 0;

			_SDOBMode = SDOBModeType.Off;
			_TargetTopSDOB = 1.5;
			_TargetBotSDOB = 1.5;
			_DryBufferDistance = 2;
			// Every constructed rule, including the temporary one inside Clone, starts with a
			// fresh id.
			_RuleID = Guid.NewGuid() ;
		}

		public Guid RuleID
		{
			get { return _RuleID; }
			set { _RuleID = value; }
		}

		public int HoleType
		{
			get { return _HoleType; }
			set { _HoleType = value; }
		}

		public int WaterState
		{
			get { return _WaterState; }
			set { _WaterState = value; }
		}

		public int MaterialType
		{
			get { return _MaterialType; }
			set { _MaterialType = value; }
		}



		public double? MinDiameter
		{
			get { return _MinDiameter; }
			set { _MinDiameter = value; }
		}

		public double? MaxDiameter
		{
			get { return _MaxDiameter; }
			set { _MaxDiameter = value; }
		}

		public double? MinTemperature
		{
			get { return _MinTemp; }
			set { _MinTemp = value; }
		}
		public double? MaxTemperature
		{
			get { return _MaxTemp; }
			set { _MaxTemp = value; }
		}

		/// <summary>
		/// Ported from old version the name associated with this rule
		/// </summary>
		public string RuleName
		{
			get { return _RuleName; }
			set { _RuleName = value; }
		}

		public SDOBModeType SDOBMode
		{
			get { return _SDOBMode; }
			set { _SDOBMode = value; }
		}
		public double TargetTopSDOB
		{
			get { return _TargetTopSDOB; }
			set { _TargetTopSDOB = value; }
		}
		public double TargetBotSDOB
		{
			get { return _TargetBotSDOB; }
			set { _TargetBotSDOB = value; }
		}
		public bool StrataLoading
		{
			get { return _StrataLoading; }
			set { _StrataLoading = value; }
		}
		public double DryBufferDistance
		{
			get { return _DryBufferDistance; }
			set { _DryBufferDistance = value; }
		}
		public ExplResource WetProduct
		{
			get { return _WetProduct; }
			set { _WetProduct = value; }
		}
		public bool UseWetSideLoading
		{
			get { return _UseWetSideLoading; }
			set { _UseWetSideLoading = value; }
		}
		/// <summary>
		/// A named multiple string that can be displayed with sort behaviour
		/// </summary>
		public string DisplayHoleType
		{
			get { return GetHoleTypeStr(); }
		}

		/// <summary>
		/// A named multiple string that can be displayed with sort behaviour
		/// </summary>
		public string DisplayMatType
		{
			get { return GetMatTypeStr(); }
		}

		/// <summary>
		/// A named multiple string that can be displayed with sort behaviour
		/// </summary>
		public string DisplayDiameter
		{
			get { return GetDiameterStr(); }
		}

		/// <summary>
		/// A named multiple string that can be displayed with sort behaviour
		/// </summary>
		public string DisplayTemp
		{
			get { return GetTemperatureStr(); }
		}

		/// <summary>
		/// A named multiple string that can be displayed with sort behaviour
		/// </summary>
		public string DisplayWaterState
		{
			get { return GetWaterStateStr(); }
		}

		/// <summary>
		/// A named multiple string that can be displayed with sort behaviour
		/// </summary>
		public string DisplayIntercepts
		{
			get { return GetInterceptStr(); }
		}

		/// <summary>
		/// A named multiple string that can be displayed with sort behaviour
		/// </summary>
		public string DisplayHorizon
		{
			get { return GetHorizonStr(); }
		}

		/// <summary>
		/// A named multiple string that can be displayed with sort behaviour
		/// </summary>
		public string DisplaySDOB
		{
			get { return GetSDOBStr(); }
		}

		/// <summary>
		/// A named multiple string that can be displayed with sort behaviour
		/// </summary>
		public string LengthRange
		{
			get { return GetLengthRangeStr(); }
		}

		/// <summary>
		/// A named multiple string that can be displayed with sort behaviour
		/// </summary>
		public string ProfileLoadingRuleName
		{
			get { return GetProfileLoadingRuleName(); }
		}

		/// <summary>
		/// Only ToString reads it, and it is not part of equality, hashing, ordering or AssignData.
		/// </summary>
		public int Order { get; set; }

		public int FirstIntercept
		{
			get { return _FirstIntercept; }
			set { this._FirstIntercept = value; }
		}

		public int LastIntercept
		{
			get { return _LastIntercept; }
			set { _LastIntercept = value; }
		}

		/// <summary>
		/// There is no setter, but AssignData replaces the list, so a reference taken earlier no
		/// longer belongs to the rule afterwards.
		/// </summary>
		public List<LoadingScheme> Schemes
		{
			get { return _Schemes; }
		}

		/// <summary>
		/// Taken from the collar scheme and used in equality, hashing and ordering; an empty list
		/// gives 0.
		/// </summary>
		public double MinHeight
		{
			get {
				if (_Schemes.Count > 0)
					return _Schemes[0].MinHeight;
				return 0;
			}
		}

		public override string ToString()
		{
			// Placeholders are out of argument order: {7} is Order and {8} is WaterState.
			string str =  string.Format("{0} HoleType {1}, MatType {2}, Dia {3}-{4}, temp {5}-{6} water {8}, order {7}, first {9}, last {10}",
				GetType().Name,
				_HoleType,
				_MaterialType,
				_MinDiameter, _MaxDiameter,
				_MinTemp, _MaxTemp,
				Order, _WaterState,
				_FirstIntercept, _LastIntercept);
			return str;
		}

		// check fromResource against the unique grid not the rid in case the user has changed the resin type
		public void SwapProducts(string fromRID, BaseResource toResource, RMISSelector toSelector)
		{
			// Each range's loading does its own swap; the wet product is checked separately
			// because it lives outside the schemes.
			foreach (LoadingScheme scheme in _Schemes) {
				foreach (SchemeAlternative alt in scheme.Alternates) {
					foreach (LoadingSchemeRange range in alt.Ranges) {
						range.Loading.SwapProducts(fromRID, toResource, toSelector);
					}
				}
			}
			if (_WetProduct != null && _WetProduct.GetGRID() == fromRID) {
				// The replacement resource must be an ExplResource, or this cast throws
				// InvalidCastException.
				_WetProduct = (ExplResource)toResource;
			}
		}

		public void FindProductSubstitutions(RMProductSubstitutions substitutionMgr)
		{
			foreach (LoadingScheme scheme in _Schemes) {
				foreach (SchemeAlternative alt in scheme.Alternates) {
					foreach (LoadingSchemeRange range in alt.Ranges) {
						range.Loading.FindProductSubstitutions(substitutionMgr);
					}
				}
			}
			// Only a wet product that fails IsValidCosmos is added to the substitution manager.
			if (_WetProduct != null && !_WetProduct.IsValidCosmos) {
				substitutionMgr.AddResource(_WetProduct);
			}
		}

		public void SetNewManager(RMSelectorMgr mgr)
		{
			foreach (LoadingScheme scheme in _Schemes) {
				foreach (SchemeAlternative alt in scheme.Alternates) {
					foreach (LoadingSchemeRange range in alt.Ranges) {
						range.Loading.SetNewManager(mgr);
					}
				}
			}
			// Rebinds the wet product through the new manager so it refers to that manager's
			// resource.
			_WetProduct = (ExplResource)mgr.GetResource(_WetProduct);
		}

		/// <summary>
		/// Provide a heirarchy check for loading adjustment
		/// </summary>
		/// <returns></returns>
		public int RuleAdjusted()
		{
			// Returns the first non-zero scheme adjustment in horizon order, so collar beats
			// strata and toe; SchemeAdjusted is called again to fetch the value. Returns 0 when no
			// scheme is adjusted.
			foreach (LoadingScheme scheme in _Schemes) {
				if (scheme.SchemeAdjusted() != 0)
					return scheme.SchemeAdjusted();
			}
			return 0;
		}

		#region IXmlSerializable Members

		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(System.Xml.XmlReader reader)
		{
			// The reader must be an XmlExtendedReader; any other reader leaves xReader null and
			// the first read throws.
			XmlExtendedReader xReader = reader as XmlExtendedReader;

			_HoleType = xReader.ReadInt("HoleType");
			_MaterialType = xReader.ReadInt("MatType");
			_MinDiameter = xReader.ReadNullableDouble("MinDiameter");
			_MaxDiameter = xReader.ReadNullableDouble("MaxDiameter");
			// Drops the constructor's default schemes so the stored list replaces them rather than
			// appending.
			_Schemes.Clear();
			xReader.ReadList("Schemes", _Schemes);

			// moved from HoleLoadingScheme
			_WaterState = xReader.ReadInt("WaterState");
			// Read before padding because the inserted schemes and the renumbering both use it.
			_FirstIntercept = xReader.ReadInt("FirstIntercept", 0);
			// in case we loaded an old scheme
			while (_Schemes.Count < CDDefinitions.MAX_HORIZONS)
				_Schemes.Insert(Math.Max(0, _Schemes.Count - 1), new LoadingScheme(LoadingSchemeType.Strata, 0, 50, 0, _FirstIntercept));

			// Horizon numbers are rewritten to match list positions, overriding whatever was
			// stored.
			for (int i = 0; i < _Schemes.Count; i++) {
				_Schemes[i].Horizon = i;
				_Schemes[i].FirstIntercept = _FirstIntercept;

			}
			// The following reads follow the element order that WriteXml writes.
			_LastIntercept = xReader.ReadInt("LastIntercept", 0);
			_RuleName = xReader.ReadString("RuleName");
			_SDOBMode = (SDOBModeType)xReader.ReadEnum("SDOBMode", typeof(SDOBModeType));
			_TargetBotSDOB = xReader.ReadDouble("SDOBBot");
			_TargetTopSDOB = xReader.ReadDouble("SDOBTop");
			_StrataLoading = xReader.ReadBool("StrataType", false);
			_MinTemp = xReader.ReadNullableDouble("MinTemperature");
			_MaxTemp = xReader.ReadNullableDouble("MaxTemperature");

			// The current value, 2 from the constructor, is passed as the fallback for this
			// element.
			_DryBufferDistance = xReader.ReadDouble("DryBufferDistance", _DryBufferDistance);
			_WetProduct = (ExplResource)xReader.ReadObjectValue("WetProduct");
			_UseWetSideLoading = xReader.ReadBool("UseWetSides", _UseWetSideLoading);
			_ProfileLoading = (MwdProfileAlternative)xReader.ReadObjectValue("ProfileLoading");
			_RuleID = xReader.ReadGuid("RuleID");
			// An empty id is replaced so every loaded rule has a distinct id.
			if (_RuleID == Guid.Empty) {
				_RuleID = Guid.NewGuid();
			}
		}

		public void WriteXml(System.Xml.XmlWriter writer)
		{
			// As with ReadXml, the writer must be an XmlExtendedWriter.
			XmlExtendedWriter xWriter = writer as XmlExtendedWriter;

			xWriter.WriteValue("HoleType", _HoleType);
			xWriter.WriteValue("MatType", _MaterialType);
			xWriter.WriteValue("MinDiameter", _MinDiameter);
			xWriter.WriteValue("MaxDiameter", _MaxDiameter);
			xWriter.WriteList("Schemes", _Schemes);
			// moved from HoleLoadingScheme
			xWriter.WriteValue("WaterState", _WaterState);
			xWriter.WriteValue("FirstIntercept", _FirstIntercept);
			xWriter.WriteValue("LastIntercept", _LastIntercept);
			xWriter.WriteValue("RuleName", _RuleName);
			xWriter.WriteValue("SDOBMode", _SDOBMode);
			xWriter.WriteValue("SDOBBot", _TargetBotSDOB);
			xWriter.WriteValue("SDOBTop", _TargetTopSDOB);
			xWriter.WriteValue("StrataType", _StrataLoading);
			xWriter.WriteValue("MinTemperature", _MinTemp);
			xWriter.WriteValue("MaxTemperature", _MaxTemp);

			xWriter.WriteValue("DryBufferDistance", _DryBufferDistance);
			// Written as an object reference; ReadXml restores it through ReadObjectValue.
			xWriter.WriteObjectRef("WetProduct", _WetProduct);
			xWriter.WriteValue("UseWetSides", _UseWetSideLoading);
			xWriter.WriteValue("ProfileLoading", _ProfileLoading);
			xWriter.WriteValue("RuleID", _RuleID);
		}

		#endregion

		#region ICloneable Members

		public object Clone()
		{
			// The new instance's fresh id and default schemes are overwritten by AssignData. Rules
			// and Order are not copied, so the clone has no list and Order 0.
			HoleLoadingRule2 copy = new HoleLoadingRule2();
			copy.AssignData(this, AssignDataType.Clone);
			return copy; // no need to link
		}

		#endregion

		#region IUndoDataObject Members

		public System.Collections.IList Collection
		{
			// The rule reports no owning collection to the undo manager.
			get { return null; }
			set { }
		}

        public void AssignData(object anObj, AssignDataType assignType)
		{
			// The assignType argument is not consulted; every assignment copies the same fields.
			HoleLoadingRule2 obj = anObj as HoleLoadingRule2;
			if (obj == null)
				throw new ArgumentException("Attempted AssignData from non HoleLoadingRule2 object");
			_HoleType = obj._HoleType;
			_MaterialType = obj._MaterialType;
			_MinDiameter = obj._MinDiameter;
			_MaxDiameter = obj._MaxDiameter;
			_MinTemp = obj._MinTemp;
			_MaxTemp = obj._MaxTemp;
			_WaterState = obj._WaterState;
			// Schemes come from CalnozaUtils.DeepCloneList, while WetProduct and ProfileLoading
			// below are assigned by reference and so are shared with the source.
			_Schemes = CalnozaUtils.DeepCloneList<LoadingScheme>(obj.Schemes);
			_FirstIntercept = obj._FirstIntercept;
			_LastIntercept = obj._LastIntercept;
			_RuleName = obj._RuleName;
			_StrataLoading = obj._StrataLoading;
			_SDOBMode = obj._SDOBMode;
			_TargetBotSDOB = obj._TargetBotSDOB;
			_TargetTopSDOB = obj._TargetTopSDOB;
			_DryBufferDistance = obj._DryBufferDistance;
			_WetProduct = obj._WetProduct;
			_UseWetSideLoading = obj._UseWetSideLoading;
			_ProfileLoading = obj._ProfileLoading;
			_RuleID = obj._RuleID;
		}

		/// <summary>
		/// Uses the name table entry when the index is in range, otherwise the "all" text. IndexOf
		/// uses the overridden Equals, so it finds the first rule with the same criteria; for rules
		/// of types [2, 2, 3] the second shows blank.
		/// </summary>
		private string GetHoleTypeStr() {
			string strHoleType = _HoleType.ToString();
			strHoleType = Properties.StrResources.stAllnotMtached;
			if (_HoleType > -1 && _HoleType < BlastContext.Context.HoleTypeNames.Length) {
				strHoleType = BlastContext.Context.HoleTypeNames[_HoleType];
			}
			if (_Rules != null) {
				int index = _Rules.IndexOf(this);
				if (index > 0) {
					if (_HoleType == _Rules[index - 1]._HoleType) {
						strHoleType = "";
					}
				}
			}
			return strHoleType;
		}

		/// <summary>
		/// Works like GetHoleTypeStr, using the default material type list as the name table.
		/// </summary>
		private string GetMatTypeStr() {
			string strMatType = _MaterialType.ToString();
			strMatType = Properties.StrResources.stAllnotMtached;
			if (_MaterialType > -1 && _MaterialType < BlastContext.Context.SPDefaultValues.MaterialTypes.Count) {
				strMatType = BlastContext.Context.SPDefaultValues.MaterialTypes[_MaterialType];
			}
			if (_Rules != null) {
				int index = _Rules.IndexOf(this);
				if (index > 0) {
					if (_MaterialType == _Rules[index - 1]._MaterialType) {
						strMatType = "";
					}
				}
			}
			return strMatType;
		}


		/// <summary>
		/// Blank when the previous rule in Rules has the same water state.
		/// </summary>
		private string GetWaterStateStr() {
			string str = Properties.StrResources.stAllHoles;
			if (WaterState == 0)
				str = Properties.StrResources.stWetHoles;
			else if (WaterState == 1)
				str = Properties.StrResources.stDryHoles;
			else if (WaterState == 2)
				str = Properties.StrResources.stWetSide;

			if (_Rules != null) {
				int index = _Rules.IndexOf(this);
				if (index > 0) {
					if (_WaterState == _Rules[index - 1]._WaterState) {
						str = "";
					}
				}
			}
			return str;
		}

		/// <summary>
		/// Converts intercept numbers to letters by offset from 'A'; for example, first 1 and last
		/// 3 give " A to C" after the prefix.
		/// </summary>
		private string GetInterceptStr() {
			if (FirstIntercept == 0) {
				return Properties.StrResources.stNoSeams;
			} else {
				return Properties.StrResources.stForIntercepts + string.Format(" {0} to {1}",
					(char)(65 + FirstIntercept - 1), (char)(65 + LastIntercept - 1));
			}
		}


		/// <summary>
		/// Both bounds must equal the previous rule's bounds for the cell to blank; null equals
		/// null here.
		/// </summary>
		private string GetDiameterStr() {
			string str = Properties.StrResources.stForAllDiameters;
			if (_MinDiameter.HasValue && !_MaxDiameter.HasValue)
				str = "=" + UnitsMgr.DisplayStr(_MinDiameter.Value, UnitType.Diameter, "F0");
			else if (_MinDiameter.HasValue && _MaxDiameter.HasValue)
				str = UnitsMgr.DisplayStr(_MinDiameter.Value, UnitType.Diameter, "F0") + "-" +
				UnitsMgr.DisplayStr(_MaxDiameter.Value, UnitType.Diameter, "F0");

			if (_Rules != null) {
				int index = _Rules.IndexOf(this);
				if (index > 0) {
					if (_MinDiameter == _Rules[index - 1]._MinDiameter && _MaxDiameter == _Rules[index - 1]._MaxDiameter) {
						str = "";
					}
				}
			}
			return str;
		}

		/// <summary>
		/// Shows "&gt;min" or "&lt;max" for a single bound and "min-max" for both, each with no
		/// decimals in display units.
		/// </summary>
		private string GetTemperatureStr() {
			string str = Properties.StrResources.stAllTemperatures;
			if (_MinTemp.HasValue && !_MaxTemp.HasValue)
				str = ">" + UnitsMgr.DisplayStr(_MinTemp.Value, UnitType.Temperature, "F0");
			else if (!_MinTemp.HasValue && _MaxTemp.HasValue)
				str = "<" + UnitsMgr.DisplayStr(_MaxTemp.Value, UnitType.Temperature, "F0");
			else if (_MinTemp.HasValue && _MaxTemp.HasValue)
				str = UnitsMgr.DisplayStr(_MinTemp.Value, UnitType.Temperature, "F0") + "-" +
				UnitsMgr.DisplayStr(_MaxTemp.Value, UnitType.Temperature, "F0");

			if (_Rules != null) {
				int index = _Rules.IndexOf(this);
				if (index > 0) {
					if (_MinTemp == _Rules[index - 1]._MinTemp && _MaxTemp == _Rules[index - 1]._MaxTemp) {
						str = "";
					}
				}
			}
			return str;
		}

		/// <summary>
		/// Has no zero-intercept case, unlike GetInterceptStr; for example, intercepts 2 and 4 give
		/// letters B and D.
		/// </summary>
		private string GetHorizonStr() {
			string str;

			string IntToIntercept(int i) {
				return string.Format("{0}", (char)(65 + i - 1));
			};

			str = Properties.StrResources.stInterceptS + " " + IntToIntercept(_FirstIntercept) + " " + Properties.StrResources.stTo + " " + IntToIntercept(_LastIntercept);

			return str;
		}

		/// <summary>
		/// SDOB distances are shown to one decimal, and Off shows nothing.
		/// </summary>
		private string GetSDOBStr() {
			switch (_SDOBMode) {
				case SDOBModeType.Off:
					return "";
				case SDOBModeType.Top:
					return string.Format("{0} {1:F1}", Properties.StrResources.stTopOnly, _TargetTopSDOB);
				case SDOBModeType.Bottom:
					return string.Format("{0} {1:F1}", Properties.StrResources.stBottomOnly, _TargetBotSDOB);
				case SDOBModeType.Both:
					return string.Format("{0} {1:F1} {2:F1}", Properties.StrResources.stBoth, _TargetTopSDOB, _TargetBotSDOB);
				default:
					return "";
			}
		}

		/// <summary>
		/// Both ends come from the collar scheme, for example "&gt;1.0 m - 12.0 m" in the current
		/// length units.
		/// </summary>
		private string GetLengthRangeStr() {
			if (_Schemes.Count > 0)
				return ">" + UnitsMgr.DisplayStrWithUnits(_Schemes[0].MinHeight, UnitType.Length, "F1") +
					" - " + UnitsMgr.DisplayStrWithUnits(_Schemes[0].Height, UnitType.Length, "F1");
			return Properties.StrResources.stUnknown;
		}

		private string GetProfileLoadingRuleName() {
			if (_ProfileLoading != null) {
				return _ProfileLoading.Name;
			}
			return Properties.StrResources.stNone;
		}


		/// <summary>
		/// The undo hooks below do nothing, and UndoSize counts the rule as a single unit.
		/// </summary>
		public void Link()
		{
		}

		public void Unlink()
		{
		}

		public void MarkEdit()
		{
		}

		public void Invalidate(UndoOperation.UndoOperationType uType)
		{
		}

		public int UndoSize()
		{
			return 1;
		}

		#endregion

		#region IComparable Members

		/// <summary>
		/// Compares only the matching criteria; name, id, schemes, SDOB settings and wet product
		/// are ignored, so two rules with different loadings but the same criteria are equal. The
		/// Display methods' IndexOf depends on this.
		/// </summary>
		public override bool Equals(object obj)
		{
			HoleLoadingRule2 other = obj as HoleLoadingRule2;
			if (other == null)
				return false;

			if (other._MinDiameter == _MinDiameter &&
				other._MaxDiameter == _MaxDiameter &&
				other._MinTemp == _MinTemp &&
				other._MaxTemp == _MaxTemp &&
				other._MaterialType == _MaterialType &&
				other._HoleType == _HoleType &&
				this.WaterState == other.WaterState &&
				this._StrataLoading == other.StrataLoading &&
				this.FirstIntercept == other.FirstIntercept &&
				this.LastIntercept == other.LastIntercept &&
				this.MinHeight == other.MinHeight)
				return true;

			return false;
		}

		/// <summary>
		/// Hashes the same fields as Equals, so equal rules hash alike; a null bound only
		/// multiplies, which keeps it distinct from a bound of 0.
		/// </summary>
		public override int GetHashCode()
		{
			unchecked {
				int hash = 17;

				if (_MinDiameter == null)
					hash *= 23;
				else
					hash = hash * 23 + _MinDiameter.GetHashCode();

				if (_MaxDiameter == null)
					hash *= 23;
				else
					hash = hash * 23 + _MaxDiameter.GetHashCode();

				if (_MinTemp == null)
					hash *= 23;
				else
					hash = hash * 23 + _MinTemp.GetHashCode();

				if (_MaxTemp == null)
					hash *= 23;
				else
					hash = hash * 23 + _MaxTemp.GetHashCode();

				hash = hash * 23 + _MaterialType.GetHashCode();
				hash = hash * 23 + _HoleType.GetHashCode();
				hash = hash * 23 + WaterState.GetHashCode();
				hash = hash * 23 + _StrataLoading.GetHashCode();
				hash = hash * 23 + FirstIntercept.GetHashCode();
				hash = hash * 23 + LastIntercept.GetHashCode();

				hash = hash * 23 + MinHeight.GetHashCode();
				return hash;
			}

		}

		/// <summary>
		/// obj must be a HoleLoadingRule2; null or another type throws. Keys run from hole type to
		/// intercepts and water state, then MinHeight descending (operands swapped), then strata
		/// loading with false first.
		/// </summary>
		public int CompareTo(object obj)
		{
			HoleLoadingRule2 other = obj as HoleLoadingRule2;

			int result = HoleType.CompareTo(other.HoleType);
			if (result != 0)
				return result;
			result = MaterialType.CompareTo(other.MaterialType);
			if (result != 0)
				return result;
			// Passing -1 makes a null bound sort after any set value: null against 5 gives -1
			// times -1, which is 1.
			result = CompareNullableDouble(MinDiameter, other.MinDiameter, -1);
			if (result != 0)
				return result;
			result = CompareNullableDouble(MaxDiameter, other.MaxDiameter, -1);
			if (result != 0)
				return result;
			result = CompareNullableDouble(MinTemperature, other.MinTemperature, -1);
			if (result != 0)
				return result;
			result = CompareNullableDouble(MaxTemperature, other.MaxTemperature, -1);
			if (result != 0)
				return result;
			result = FirstIntercept.CompareTo(other.FirstIntercept);
			if (result != 0)
				return result;
			result = LastIntercept.CompareTo(other.LastIntercept);
			if (result != 0)
				return result;
			result = WaterState.CompareTo(other.WaterState);
			if (result != 0)
				return result;
			result = other.MinHeight.CompareTo(MinHeight);
			if (result != 0)
				return result;
			result = _StrataLoading.CompareTo(other._StrataLoading);
			return result;
		}

		/// <summary>
		/// With the default 1, null sorts first; a caller passes -1 to put nulls last.
		/// </summary>
		private int CompareNullableDouble(double? a, double? b, int nullvalue = 1)
		{
			if (a == null && b == null)
				return 0;
			if (a == null && b != null)
				return -1 * nullvalue;
			if (a != null && b == null)
				return 1 * nullvalue;

			return a.Value.CompareTo(b.Value);
		}

		/// <summary>
		/// Get a representative HoleLoading object
		/// </summary>
		/// <returns></returns>
		public HoleLoading GetLoadingExample()
		{
			// Needs at least one range in the first alternate of the collar scheme for the
			// diameter, which GetDiameter guards against and this does not.
			HoleLoading result = new HoleLoading();
			result.LoadingType = HoleLoadingType.Template;
			result.Diameter = Schemes[0].Alternates[0].Ranges[0].Loading.Diameter;
			result.Clear();
			// Order is reverse, so last is the first order
			void CopyLoading(HoleLoading loading, int istrata)
			{
				// Only the first copied deck of each loading is tagged with the strata number.
				bool first = true;
				foreach (HoleLoadingDeck deck in loading.Decks) {
					HoleLoadingDeck copydeck = (HoleLoadingDeck)deck.Clone();
					if (first) {
						copydeck.Strata = istrata;
						first = false;
					}
					result.Decks.Add(copydeck);
				}
				result.UpdateLoading();
			}

			// The collar loading always comes first and is tagged strata 0.
			CopyLoading(Schemes[0].Alternates[Schemes[0].Alternates.Count - 1].Ranges.Last().Loading, 0);

			// With intercepts 1 to 3, the loop copies Schemes[1] and Schemes[2] tagged 1 and 2,
			// then the toe scheme tagged 3.
			int iStrata = FirstIntercept;
			if (_StrataLoading) {
				for (int i = 0; i < LastIntercept - FirstIntercept; i++) {
					CopyLoading(Schemes[iStrata].Alternates[Schemes[iStrata].Alternates.Count - 1].Ranges.Last().Loading, iStrata);
					iStrata++;
				}
				CopyLoading(Schemes[Schemes.Count - 1].Alternates[Schemes[Schemes.Count - 1].Alternates.Count - 1].Ranges.Last().Loading, iStrata);
				iStrata++;
			}

			return result;
		}

		public void SetDiameter(double dia)
		{
			// Every range loading in every scheme gets the same diameter.
			foreach (LoadingScheme scheme in _Schemes) {
				foreach (SchemeAlternative alt in scheme.Alternates) {
					foreach (LoadingSchemeRange range in alt.Ranges) {
						range.Loading.Diameter = dia;
					}
				}
			}
		}

		public bool CheckAllWetProducts()
		{
			if (_StrataLoading) {
				// Checks list positions i minus FirstIntercept; for example, intercepts 2 to 4
				// check Schemes[0] to [2]. The first failing range returns false.
				for (int i = FirstIntercept; i <= LastIntercept; i++) {
					foreach (SchemeAlternative alt in _Schemes[i - FirstIntercept].Alternates) {
						foreach (LoadingSchemeRange range in alt.Ranges) {
							if (!range.Loading.CheckAllWetProducts()) {
								return false;
							}
						}
					}
				}
			} else { // Collar loading
				// Without strata loading only the collar scheme is checked.
				foreach (SchemeAlternative alt in _Schemes[0].Alternates) {
					foreach (LoadingSchemeRange range in alt.Ranges) {
						if (!range.Loading.CheckAllWetProducts()) {
							return false;
						}
					}
				}
			}
			return true;
		}

		public double GetDiameter()
		{
			// Returns the fixed value 127 when the collar scheme has no range to read.
			if (_Schemes.Count == 0 || _Schemes[0].Alternates.Count == 0 || _Schemes[0].Alternates[0].Ranges.Count == 0)
				return 127;
			return _Schemes[0].Alternates[0].Ranges[0].Loading.Diameter;
		}

		public void SetMaxDepth(double depth)
		{
			foreach (LoadingScheme scheme in _Schemes) {
				// The maximum is pushed to every scheme, including strata and toe.
				scheme.SetMaxHeight(depth);
			}
		}

		public void SetMinDepth(double depth)
		{
			// Ignored for strata loading; otherwise only the collar scheme gets the minimum.
			if (StrataLoading)
				return;
			_Schemes[0].SetMinHeight(depth);
		}

		// change the first intercept and last intercept and shift the loading scheme to suit
		public void SetFirstIntercept(int first, int last)
		{
			int diff = first - _FirstIntercept;
			// When both old and new are non-zero, schemes are shifted by the difference;
			// otherwise, or when first is unchanged, only the numbers change. Moving 1 to 3 with
			// last 4 copies Schemes[2] and [3] into [0] and [1] in ascending order, so each source
			// is read before it is overwritten.
			if (_FirstIntercept > 0 && first > _FirstIntercept) {
				// in this case we are replacing the upper strata with lower ones so shift the collar region loading to the start
				for (int i = 0; i < last - first + 1; i++) {
					this._Schemes[i].AssignData(this._Schemes[i + diff], AssignDataType.Clone);
				}
				_Schemes[0].SchemeType = LoadingSchemeType.CollarRegion;
			} else if (_FirstIntercept > 0 && first < _FirstIntercept) {
				// in this case we need to replace the bottom strata with the top ones
				diff = -diff;
				// Runs downward so sources below are read before being overwritten; moving 3 to 1
				// copies [i-2] into [i] for i from MAX_HORIZONS-1 down to 3.
				for (int i = CDDefinitions.MAX_HORIZONS - 1; i >= _FirstIntercept; i--) {
					this._Schemes[i].AssignData(this._Schemes[i - diff], AssignDataType.Clone);
				}
				_Schemes[CDDefinitions.MAX_HORIZONS - 1].SchemeType = LoadingSchemeType.ToeRegion;
			}
			_FirstIntercept = first;
			_LastIntercept = last;
		   // Keeps every scheme's intercept in step with the rule, as ReadXml does.
		   Schemes.ForEach(s => { s.FirstIntercept = first; });
		}
		#endregion
	}
}
