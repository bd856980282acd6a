using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using QuateLio;
using static QuateLio.UndoManager;
using Galmevo.RMLibrary;
using Galmevo.RMLibrary.Classes;

namespace Galmevo.CommonDesign.Initiation
{
	/// <summary>
	/// Used to store the data for each row in the Initiation Rules
	/// </summary>
	[Calnoza.Utils.IO.XSerializable]
	public class HoleInitiationRule : IXmlSerializable, ICloneable, IUndoDataObject, IComparable
	{
		/// <summary>
		/// Ordered by SortRanges; ChargeInx values should stay below NumberCharges, see
		/// ConsolidateRanges.
		/// </summary>
		List<DesignInitiationRange>		_Ranges;
		int								_Horizon;
		int								_NumberCharges;
		int								_HoleType;

		double? 						_MaxDiameter;
		double?							_MinDiameter;
		double?							_Temperature;

		CollarTieMethod					_CollarTieUp;
		ISResource						_CordTracing;

		int								_RulesType;

		/// <summary>
		/// Rule number
		/// </summary>
		public int RuleNumber{ get; set; }

		/// <summary>
		/// Reference to the parent rules
		/// </summary>
		public List<HoleInitiationRule> Rules { get { return _Rules; } set { _Rules = value; } }
		List<HoleInitiationRule> _Rules;

		/// <summary>
		/// The rule type of the rules this rule belongs to
		/// </summary>
		public int RulesType { get { return _RulesType; } set { _RulesType = value; } }

		/// <summary>
		/// Constructor
		/// </summary>
		public HoleInitiationRule()
		{
			_Ranges = new List<DesignInitiationRange>();
			// 999 means any horizon and hole type; 99 for the horizon means no horizon check, see
			// GetHorizonStr.
			_Horizon = 999;
			_HoleType = 999;
			_Temperature = null;
			_NumberCharges = 1;
		}

		/// <summary>
		/// The range of intiation points
		/// </summary>
		public List<DesignInitiationRange> Ranges { get { return _Ranges; } }

		/// <summary>
		/// Horizon ID
		/// </summary>
		public int Horizon { get { return _Horizon; } set { _Horizon = value; } }
		/// <summary>
		/// HoleType ID
		/// </summary>
		public int HoleType { get { return _HoleType; } set { _HoleType = value; } }

		/// <summary>
		/// Minimum diameter for match
		/// </summary>
		public double? MinDiameter { get { return _MinDiameter; } set { _MinDiameter = value; } }
		/// <summary>
		/// Maximum diameter for match
		/// </summary>
		public double? MaxDiameter { get { return _MaxDiameter; } set { _MaxDiameter = value; } }

		/// <summary>
		/// Deck temperature minimum
		/// </summary>
		public double? Temperature { get { return _Temperature; } set { _Temperature = value; } }

		/// <summary>
		/// Number of charges
		/// </summary>
		public int NumberCharges { get { return _NumberCharges; } set { _NumberCharges = value; } }

		/// <summary>
		/// The Horizon Display
		/// </summary>
		public string DisplayHorizon { get { return GetHorizonStr(); } }
		/// <summary>
		/// The Hole Type Display
		/// </summary>
		public string DisplayHoleType { get { return GetHoleTypeStr(); } }
		/// <summary>
		/// The Diameter Display
		/// </summary>
		public string DisplayDiameter { get { return GetDiameterStr(); } }
		/// <summary>
		/// The Temperature Display
		/// </summary>
		public string DisplayTemperature { get { return GetTemperatureStr(); } }

		/// <summary>
		/// The Cord Tracing product for the Gold Det option. 
		/// Set to null if gold det not supported.
		/// </summary>
		public ISResource CordTracing { get { return _CordTracing; } set { _CordTracing = value; } }

		/// <summary>
		/// NEMTIS GLIDER: Gets or sets CollarTieMethod
		/// </summary>
		public CollarTieMethod CollarTieUp { get { return _CollarTieUp; } set { _CollarTieUp = value; } }

		/// <summary>
		/// Override ToString for dumping
		/// </summary>
		/// <returns>Default ToString with additional data</returns>
		public override string ToString()
		{
			// Placeholder {8} is Horizon, listed last among the arguments but shown first in the
			// text.
			return string.Format("{0} Horizon {8}, #Charges {1}, HoleType {2}, Dia {3}-{4}, Temp {5}, {6} points, order {7}",
				GetType().Name, _NumberCharges, _HoleType, _MinDiameter, _MaxDiameter, _Temperature, _Ranges.Count, Order, Horizon);
		}

		/// <summary>
		/// Order in whch the rules are checked
		/// </summary>
		public int Order { get; set; }

		/// <summary>
		/// Call at start of product removal changes. For every product replace fromGRID with new resource and selector
		/// </summary>
		/// <param name="fromRID">Existing RID to match and replace</param>
		/// <param name="toResource">New resource</param>
		/// <param name="toSelector">New selector</param>
		public void SwapProducts(string fromRID, BaseResource toResource, RMISSelector toSelector)
		{
			foreach (var rg in _Ranges)
			{
				foreach (var pt in rg.Points)
				{
					// A point can match on several members at once, so each test is independent;
					// toResource must suit both the ISResource and ExplResource casts for
					// whichever members match, or the cast throws.
					if (pt.Selector.XRID == fromRID)
						pt.Selector = toSelector;
					if (pt.DrxRID == fromRID)
						pt.Drx = (ISResource)toResource;
					if (pt.Primer?.GetGRID() == fromRID)
						pt.Primer = (ExplResource)toResource;
				}
			}

			if (_CordTracing?.GetGRID() == fromRID)
				_CordTracing = (ISResource)toResource;
		}

		/// <summary>
		/// Add any invalid products in this rule to product substitution manager
		/// </summary>
		/// <param name="substitutionMgr">Manager who handles the substitutions</param>
		public void FindProductSubstitutions(RMProductSubstitutions substitutionMgr)
		{
			foreach (var rg in _Ranges)
			{
				foreach (var pt in rg.Points)
				{
					if (pt.Drx != null && !pt.Drx.IsValidCosmos)
						substitutionMgr.AddResource(pt.Drx);
					if (pt.Primer != null && !pt.Primer.IsValidCosmos)
						substitutionMgr.AddResource(pt.Primer);
				}
			}

			if (_CordTracing != null && !_CordTracing.IsValidCosmos)
				substitutionMgr.AddResource(_CordTracing);
		}

		/// <summary>
		/// Replace invalid products with substitutions
		/// </summary>
		/// <param name="substitutionMgr">Substitution lookup</param>
		public void ApplyProductSubstitutions(RMProductSubstitutions substitutionMgr)
		{
			string v;
			foreach (var rg in _Ranges)
			{
				foreach (var pt in rg.Points)
				{
					// v is the substitute GRID; the GetResource result is cast, so a substitute of
					// the wrong resource kind throws here.
					if (pt.Drx != null && substitutionMgr.ContainsKey(pt.Drx.GetGRID(), out v))
						pt.Drx = (ISResource)BlastContext.Context.Resources.GetResource(v);
					if (pt.Primer != null && substitutionMgr.ContainsKey(pt.Primer.GetGRID(), out v))
						pt.Primer = (ExplResource)BlastContext.Context.Resources.GetResource(v);
				}
			}

			if (_CordTracing != null && substitutionMgr.ContainsKey(_CordTracing.GetGRID(), out v))
				_CordTracing = (ISResource)BlastContext.Context.Resources.GetResource(v);
		}

		/// <summary>
		/// Replace the manager associate with the selectors
		/// </summary>
		/// <param name="mgr">New manager, a layer behind the current project</param>
		public void SetNewManager(RMSelectorMgr mgr)
		{
			foreach (var rg in _Ranges)
			{
				foreach (var pt in rg.Points)
				{
					pt.SetNewManager(mgr);
				}
			}

			// Runs even when CordTracing is null, so mgr.GetResource must accept null.
			_CordTracing = (ISResource)mgr.GetResource(_CordTracing);
		}

		/// <summary>
		/// Return a null schema, interface method
		/// </summary>
		/// <returns>Null </returns>
		public XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// Return true if any of the range points use an EBS timer
		/// </summary>
		/// <returns>True if any range using an EBS Timer</returns>
		public bool HasEBS()
		{
			foreach (var rg in _Ranges)
				if (rg.Points.Count > 0 && rg.Points[0].Selector.IsEBS())
					return true;
			return false;
		}
		/// <summary>
		/// Return true if any of the range points use a Detonator
		/// </summary>
		/// <returns>True if any range using an Detonator</returns>
		public bool HasGoldet()
		{
			foreach (var rg in _Ranges)
				if (rg.Points.Any(p => p.Selector.IsGoldDet()))
					return true;
			return false;
		}

		/// <summary>
		/// Interface method, set properies from XML data
		/// </summary>
		/// <param name="reader">XML reader to retrieve from</param>
		public void ReadXml(XmlReader reader)
		{
			var r = reader as Calnoza.Utils.IO.XmlExtendedReader;

			// Reads must follow the same order as WriteXml, since the reader takes values in
			// sequence by name.
			_NumberCharges = r.ReadInt("NumCharges");
			_CollarTieUp = (CollarTieMethod)r.ReadEnum("TieUp", typeof(CollarTieMethod));
			_CordTracing = (ISResource)r.ReadObjectValue("CordTracing");
			// The stored object is replaced by the matching entry in the context resources, added
			// there if absent, then reference counted.
			_CordTracing = (ISResource)BlastContext.Context.Resources.EnsureFromResources(_CordTracing);			// add if missing from resources
			BaseResource.AddRef(_CordTracing);

			_HoleType = r.ReadInt("HoleType");
			_MinDiameter = r.ReadNullableDouble("MinDiameter");
			_MaxDiameter = r.ReadNullableDouble("MaxDiameter");
			_Temperature = r.ReadNullableDouble("Temperature");
			// Kept so older files that still hold a Points list stay readable; WriteXml writes an
			// empty placeholder for the same order.
			r.SkipValue("Points");			// no longer written

			_Horizon = r.ReadInt("Horizon", 999);

			// Read only to keep the sequence; the value is not used.
			var direction = (HoleInitRuleDirection)r.ReadEnum("EBSDir", typeof(HoleInitRuleDirection));
			r.ReadList("Ranges", _Ranges);

			// Files without RuleType default to the EBS rules type.
			_RulesType = r.ReadInt("RuleType", InitiationRules.RULE_TYPE_EBS);
		}

		/// <summary>
		/// Interface method, write properties as XML
		/// </summary>
		/// <param name="writer">XML writer to output to</param>
		public void WriteXml(XmlWriter writer)
		{
			var w = writer as Calnoza.Utils.IO.XmlExtendedWriter;

			w.WriteValue("NumCharges", _NumberCharges);
			w.WriteValue("TieUp", _CollarTieUp);
			w.WriteObjectRef("CordTracing", _CordTracing);

			w.WriteValue("HoleType", _HoleType);
			w.WriteValue("MinDiameter", _MinDiameter);
			w.WriteValue("MaxDiameter", _MaxDiameter);
			w.WriteValue("Temperature", _Temperature);
			// Empty placeholders keep the element order that ReadXml expects.
			w.WriteList("Points", null);
			w.WriteValue("Horizon", _Horizon);
			w.WriteValue("EBSDir", HoleInitRuleDirection.BottomUp);

			w.WriteList("Ranges", _Ranges);

			w.WriteValue("RuleType", _RulesType);
		}

		/// <summary>
		/// Interface method, create a deep copy of this
		/// </summary>
		/// <returns>Deep copy object</returns>
		public object Clone()
		{
			var rule = new HoleInitiationRule();
			rule.AssignData(this, AssignDataType.Clone);
			return rule;
		}

		/// <summary>
		/// Interface IUndoDataObject
		/// </summary>
		public IList Collection { get { return null; } set { } }

		/// <summary>
		/// Interface IUndoDataObject
		/// </summary>
		/// <param name="anObj"></param>
		/// <param name="assignType"></param>
		public void AssignData(object anObj, AssignDataType assignType)
		{
			var r = anObj as HoleInitiationRule;
			if (r == null)
				throw new ArgumentException("Attempted AssignData from non HoleInitiationRule object");

			_NumberCharges = r._NumberCharges;
			_CollarTieUp = r._CollarTieUp;
			// CordTracing is shared by reference while Ranges are deep copied, so Clone gives
			// independent ranges but the same cord product.
			_CordTracing = r._CordTracing;

			_HoleType = r._HoleType;
			_MinDiameter = r._MinDiameter;
			_MaxDiameter = r._MaxDiameter;
			_Temperature = r._Temperature;
			_Ranges = Calnoza.Utils.CalnozaUtils.DeepCloneList(r._Ranges);
			_Horizon = r._Horizon;
			_RulesType = r._RulesType;
		}

		private string GetHorizonStr()
		{
			string str = Properties.StrResources.stAllHorizons;
			// 99 shows the no horizon label; 999 or an out of range index falls back to All
			// Horizons.
			if (_Horizon == 99)		// no horizon check?
				str = Properties.StrResources.stNoHorizonsItem;
			else if (_Horizon != 999 && _Horizon > -1 && _Horizon < BlastContext.Context.SPDefaultValues.HorizonNames.Count)
				str = BlastContext.Context.SPDefaultValues.HorizonNames[_Horizon];

			// check if already displayed in earlier one - show only if first for this type
			if (_Rules != null)
			{
				var inx = _Rules.IndexOf(this);
				if (inx > 0)
				{
					if (_HoleType == _Rules[inx - 1]._HoleType && _MinDiameter == _Rules[inx-1]._MinDiameter && _MaxDiameter==_Rules[inx-1]._MaxDiameter 
								&& _Temperature == _Rules[inx-1]._Temperature && _Horizon== _Rules[inx-1]._Horizon)
						str = "";
				}
			}			

			return str;
		}

		private string GetHoleTypeStr()
		{
			string str = _HoleType.ToString();
			// The numeric string is overwritten at once, so unknown types always show the not
			// matched label.
			str = Properties.StrResources.stAllnotMtached;
			if (_HoleType > -1 && _HoleType < BlastContext.Context.HoleTypeNames.Length)
				str = BlastContext.Context.HoleTypeNames[_HoleType];

			// check if already displayed in earlier one - show only if first for this type
			if (_Rules != null)
			{
				var inx = _Rules.IndexOf(this);
				if (inx > 0)
				{
					if (_HoleType == _Rules[inx - 1]._HoleType)
						str = "";
				}
			}	
			return str;
		}

		private string GetDiameterStr()
		{
			string str = Properties.StrResources.stAllDiameters;

			// Both bounds are needed; a rule with only one bound still shows All Diameters.
			if (_MinDiameter.HasValue && _MaxDiameter.HasValue)
				str = UnitsMgr.DisplayStr(_MinDiameter.Value, UnitType.Diameter, "F1") + " - " + UnitsMgr.DisplayStrWithUnits(_MaxDiameter.Value, UnitType.Diameter, "F1");

			// check if already displayed in earlier one - show only if first for this type
			if (_Rules != null)
			{
				var inx = _Rules.IndexOf(this);
				if (inx > 0)
				{
					// Only the minimum diameter is compared, so a row differing only in maximum is
					// also blanked.
					if (_HoleType == _Rules[inx - 1]._HoleType && _MinDiameter == _Rules[inx-1]._MinDiameter)
						str = "";
				}
			}	
			return str;
		}

		private string GetTemperatureStr()
		{
			string str = Properties.StrResources.stAll;
			if (_Temperature.HasValue)
			{
				// Format reads as label > value unit, for example a stored 80 shown as
				// "Temperatures > 80" plus the unit.
				str = string.Format("{2} > {0:F0}{1}", 
					UnitsMgr.Convert(_Temperature.Value, UnitType.Temperature), UnitsMgr.UnitStr(UnitType.Temperature), Galmevo.CommonDesign.Properties.StrResources.stTemperatures);
			}

			// check if already displayed in earlier one - show only if first for this type
			if (_Rules != null)
			{
				var inx = _Rules.IndexOf(this);
				if (inx > 0)
				{
					if (_HoleType == _Rules[inx - 1]._HoleType && _MinDiameter == _Rules[inx-1]._MinDiameter && _MaxDiameter==_Rules[inx-1]._MaxDiameter 
								&& _Temperature == _Rules[inx-1]._Temperature)
						str = "";
				}
			}	
			return str;
		}

		/// <summary>
		/// Sort the ranges by their type order. Initiation points are left unsorted
		/// </summary>
		public void SortRanges()
		{
			// Sorting relies on DesignInitiationRange's own ordering.
			Ranges.Sort();

			//hide the ChargeNo labels if the InitChargeInx is the same
			for(int i=0; i < Ranges.Count; i++)
			{
				Ranges[i].ChargeLabel = "";
				if(i == 0 || (Ranges[i - 1].ChargeInx != Ranges[i].ChargeInx))
					Ranges[i].ChargeLabel = (NumberCharges - Ranges[i].ChargeInx).ToString();
			}
		}

		/// <summary>
		/// Interface IUndoDataObject
		/// </summary>
		public void Link()
		{
		}

		/// <summary>
		/// Interface IUndoDataObject
		/// </summary>
		public void Unlink()
		{
		}

		/// <summary>
		/// Interface IUndoDataObject
		/// </summary>
		public void MarkEdit()
		{
		}

		/// <summary>
		/// Interface IUndoDataObject
		/// </summary>
		/// <param name="uType"></param>
		public void Invalidate(UndoOperation.UndoOperationType uType)
		{
		}

		/// <summary>
		/// Interface IUndoDataObject
		/// </summary>
		/// <returns></returns>
		public int UndoSize()
		{
			return 1;
		}

		/// <summary>
		/// Compares on parameters important for the balancing
		/// </summary>
		/// <param name="obj">Object to compare to</param>
		/// <returns>True if equal on key properties</returns>
		public override bool Equals(Object obj)
		{
			// Leaves out RuleNumber, Order, ranges and products, so two rules with different
			// points can still be equal.
			var r = obj as HoleInitiationRule;
			if (r == null)
				return false;

			return _MinDiameter == r._MinDiameter && _MaxDiameter == r._MaxDiameter && _Temperature == r._Temperature && r._HoleType == _HoleType
				&& r._NumberCharges == _NumberCharges && _Horizon == r._Horizon; 
		}

		/// <summary>
		/// Get the hash code, implemented with Equals above
		/// </summary>
		/// <returns>Hash of diameter columns</returns>
		public override int GetHashCode()
		{
			int hash = 17;
			// Null still multiplies, so a null in one field and a value in the next hash
			// differently from the reverse.
			if (_MinDiameter == null)
				hash *= 23;
			else
				hash = hash * 23 + _MinDiameter.GetHashCode();

			if (_MaxDiameter == null)
				hash *= 23;
			else
				hash = hash * 23 + _MaxDiameter.GetHashCode();

			if (_Temperature == null)
				hash *= 23;
			else
				hash = hash * 23 + _Temperature.GetHashCode();

			hash = hash * 23 + _HoleType.GetHashCode();
			hash = hash * 23 + _NumberCharges.GetHashCode();
			hash = hash * 23 + _Horizon.GetHashCode();

			return hash;
		}

		/// <summary>
		/// For sorting, order by HoleType first, then min diameter, then max diameter 
		/// and finally by Temperature
		/// </summary>
		/// <param name="obj">The object to compare against</param>
		/// <returns>-1 if lower than, 0 is equal, 1 is greater than</returns>
		public int CompareTo(object obj)
		{
			// Null or non-rule arguments throw on the next line, since r is used without a check.
			var r = obj as HoleInitiationRule;

			int n = HoleType.CompareTo(r.HoleType);
			if (n != 0)
				return n;
			// A null diameter sorts before any value, so open-range rules come first within a hole
			// type.
			n = CompareNullableDouble(MinDiameter, r.MinDiameter, -1);
			if (n != 0)
				return n;
			n = CompareNullableDouble(MaxDiameter, r.MaxDiameter, -1);
			if (n != 0)
				return n;

			// Arguments are swapped so higher temperatures sort first, and a null temperature,
			// meaning cold holes, sorts last.
			n = CompareNullableDouble(r.Temperature, Temperature, 1);
			if (n != 0)
				return n;

			n = Horizon.CompareTo(r.Horizon);
			if (n != 0)
				return n;

			// Reversed as well, so rules with more charges come first.
			n = r.NumberCharges.CompareTo(NumberCharges);
			return n;
		}

		/// <summary>
		/// Nullable doubles dont CompareTo() correctly
		/// </summary>
		/// <param name="a">Object to compare</param>
		/// <param name="b">Object to compare</param>
		/// <param name="nullvalue">1 if null are greater than all values, -1 is null is lower than all others</param>
		/// <returns></returns>
		private int CompareNullableDouble(double? a, double? b, int nullvalue = 1)
		{
			if (!a.HasValue && !b.HasValue)
				return 0;
			// if one is null account for nullvalue direction - nullvalue 1 is null are greater values
			if (!a.HasValue && b.HasValue)
				return -1 * nullvalue;
			if (a.HasValue && !b.HasValue)
				return nullvalue;
			// neither are null, just compare base value
			return a.Value.CompareTo(b.Value);
		}

		/// <summary>
		/// Remove no-charge initiation charges, adjust indexes to remove blanks
		/// </summary>
		public void ConsolidateRanges()
		{
			int maxInx = 0;
			// Walks backwards so RemoveAt does not skip the next item, dropping ranges whose
			// charge index is no longer valid.
			for(int ndx = Ranges.Count-1; ndx >= 0; ndx--)
			{
				if (Ranges[ndx].ChargeInx >= NumberCharges)
					Ranges.RemoveAt(ndx);
				else if (Ranges[ndx].ChargeInx > maxInx)
					maxInx = Ranges[ndx].ChargeInx;
			}

			// Shifts every index so the highest used index becomes NumberCharges - 1; with 3
			// charges and a highest index of 0, each index gains 2. When every range is removed,
			// maxInx stays 0.
			if (maxInx != NumberCharges - 1)
			{
				// re-align rules with actual number of charges
				for (int ndx = 0; ndx < Ranges.Count; ndx++)
					Ranges[ndx].ChargeInx += (NumberCharges - 1 - maxInx);
			}
		}
	}
}
