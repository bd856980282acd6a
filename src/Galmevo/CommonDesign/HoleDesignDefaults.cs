/*
 * Keeps one HoleDesignData per hole type, CDDefinitions.MAX_HOLE_TYPES entries in all, together
 * with BDA domain settings, and derives pattern geometry from the first _NDomains entries: row
 * counts, bench and pattern widths, baseline offset, and which entry a given row falls in. One
 * entry is flagged primary, and both the constructor and GetPrimary fall back to index 1. Saving
 * writes an XML document with root "HoleDefaults" that holds a selector manager followed by these
 * defaults. Loading merges the manager it reads into the caller's manager, rebinds the hole data
 * to it, and then copies into this instance through AssignData, which Clone also uses.
 */
namespace Galmevo.CommonDesign
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.IO;
	using System.Text;
	using System.Xml;
	using System.Xml.Schema;
	using System.Xml.Serialization;

	using Calnoza.Utils;
	using Calnoza.Utils.IO;
	using Calnoza.WinForms;

	using Galmevo.RMLibrary;
	using Galmevo.RMLibrary.Classes;

    [XSerializable]
    public class HoleDesignDefaults: IXmlSerializable, ICloneable, QuateLio.IUndoDataObject
	{
		/// <summary>
		/// Each entry's index is kept equal to its HoleType, because ReadXml renumbers them, and
		/// GetPrimary and SetPrimary rely on that match. The list reference never changes: loading
		/// and assignment replace its contents in place.
		/// </summary>
		readonly List<HoleDesignData> _HoleTypes = new List<HoleDesignData>();

		/// <summary>
		/// Domain i is _HoleTypes[i] for i from 0 to _NDomains - 1, so domain 0 is the front row
		/// group. The default of 0 means HasBDADomains is false.
		/// </summary>
		int _NDomains;

		/// <summary>
		/// A value of -1 means no variable domain. Otherwise this is the domain whose row count
		/// absorbs the difference between the total rows and _FixedRows.
		/// </summary>
		int _VariableDomain = -1;
		int _FixedRows = -1;

		bool _UseBDATemplate = false;
		string _BDATemplateName = "";
		string _BDATemplateAuthor = "";
		string _BDATemplateDescription = "";
		
		double _BDABenchSlope;
		double _BDAFloorSlope;

        bool _BDAFrontBaseline = false;

        #region Construction

		/// <summary>
		/// Names come from the user preference "SPDesignData/HoleType{n}" with n one-based. When
		/// that is unset, the resource string plus the number is used, so index 0 falls back to
		/// "&lt;stHoleType&gt; 1".
		/// </summary>
		public HoleDesignDefaults()
		{
			for (int i = 0; i < CDDefinitions.MAX_HOLE_TYPES; i++) {
				HoleDesignData item = new HoleDesignData();
                item.Name = PreferenceMgr.UserData.asString("SPDesignData/HoleType" + (i + 1), Properties.StrResources.stHoleType + " " + (i + 1));
				item.HoleType = i;
				item.LoadDefaults();
				_HoleTypes.Add(item);
			}

            // This requires MAX_HOLE_TYPES to be at least 2, and it makes the second entry
            // primary.
            _HoleTypes[1].Primary = true;
		}
	
		#endregion

		#region Product Substitutions
		
		/// <summary>
		/// These three methods forward unchanged to each entry's Loading, in index order, for every
		/// hole type and not just the active domains.
		/// </summary>
		public void FindProductSubstitutions(RMProductSubstitutions substitutionMgr)
		{
			foreach (HoleDesignData holeData in _HoleTypes) {
				holeData.Loading.FindProductSubstitutions(substitutionMgr);
			}
		}

		public void ApplyProductSubstitutions(RMProductSubstitutions substitutions)
		{
			foreach (HoleDesignData holeData in HoleTypes) {
				holeData.Loading.ApplyProductSubstitutions(substitutions);
			}
		}

		public void SwapProducts(string fromRID, BaseResource toRID, RMISSelector toSelector)
		{
			foreach (HoleDesignData holeData in HoleTypes) {
				holeData.Loading.SwapProducts(fromRID, toRID, toSelector);
			}
		}

		#endregion

		#region Enumeration

		public IEnumerator GetEnumerator()
		{
			foreach (HoleDesignData item in _HoleTypes) {
				yield return item;
			}
		}

		#endregion

		#region BDA Support

		/// <summary>
		/// Here irow is one-based: row 1 gives 0. For example, burden 4, slope 0.1 and row 3 give 2
		/// * 4 * 0.1 = 0.8.
		/// </summary>
		public double GetBDACollarHeightOffsetForRow(int holeType, int irow)
		{
			return (irow - 1) * HoleTypes[holeType].Burden * _BDABenchSlope;
		}

		/// <summary>
		/// A null BenchHeight gives 20 plus a slope term, so burden 4, floor slope 0.5 and row 2
		/// give 22. A set BenchHeight is returned for every row.
		/// </summary>
		public double GetBDABenchHeightForRow(int holeType, int irow)
		{
			double? benchHeight = HoleTypes[holeType].BenchHeight; // Avoid lint warning

			if (benchHeight == null) {
				return 20 + (irow - 1) * HoleTypes[holeType].Burden * _BDAFloorSlope;
			} else {
				return (double)benchHeight;
			}
		}

		/// <summary>
		/// Domains are listed back to front and numbered from 1. With _NDomains = 3, index 2
		/// becomes number 1 and index 0 becomes number 3.
		/// </summary>
		public List<BDADisplayDomain> GetDomainList()
		{
			List<BDADisplayDomain> result = new List<BDADisplayDomain>();

			for (int i = _NDomains - 1; i >= 0; i--) {
				double designDiam = _HoleTypes[i].DrillDiameter;
				result.Add(new BDADisplayDomain(_NDomains - i, _HoleTypes[i].Name,
					_HoleTypes[i].NRows,
					(i == _VariableDomain),
					_HoleTypes[i].Burden, _HoleTypes[i].Spacing,
					_HoleTypes[i].Angle, _HoleTypes[i].Subdrill, _HoleTypes[i].Length,
					designDiam));
			}

			return result;
		}

		/// <summary>
		/// The front domain adds NRows - 1 burdens, the span from its first row to its last, and
		/// later domains add NRows burdens each. For example, 3 rows at burden 4 plus 2 rows at
		/// burden 5 give 8 + 10 = 18. _FixedRows is not applied here.
		/// </summary>
		public double GetBenchWidth()
		{
			double width = 0;

			for (int i = 0; i < _NDomains; i++) {
				if (i == 0) {
					width += _HoleTypes[i].Burden * (_HoleTypes[i].NRows - 1);
				} else {
					width += _HoleTypes[i].Burden * _HoleTypes[i].NRows;
				}
			}

			return width;
		}

		/// <summary>
		/// The sum skips domain 0 and adds the depth of each domain behind it. A variable domain
		/// loses nrows - _FixedRows rows when _FixedRows is not negative: with 10 total rows,
		/// _FixedRows = 8 and 5 rows at burden 4, it adds (5 - 2) * 4 = 12.
		/// </summary>
		public double GetBDABaselineOffset()
		{
            if (_BDAFrontBaseline) { 
                return 0.0;
            }

			double offset = 0;

			int nrows = GetNRows();

			for (int idomain = 1; idomain < _NDomains; idomain++) {
				if (idomain != _VariableDomain || _FixedRows < 0) {
					offset += _HoleTypes[idomain].Burden * _HoleTypes[idomain].NRows;
				} else {
					offset += _HoleTypes[idomain].Burden * (_HoleTypes[idomain].NRows - (nrows - _FixedRows));
				}
			}

			return offset;
		}

		/// <summary>
		/// This is GetBenchWidth with the fixed-row reduction applied to the variable domain. The
		/// reduction can exceed that domain's rows, so the total is clamped at 0.
		/// </summary>
		public double GetPatternWidth()
		{
			double width = 0;

			int nrows = GetNRows();

			for (int idomain = 0; idomain < _NDomains; idomain++) {
				if (idomain != _VariableDomain || _FixedRows < 0) {
					if (idomain == 0) {
						width += _HoleTypes[idomain].Burden * (_HoleTypes[idomain].NRows - 1);
					} else {
						width += _HoleTypes[idomain].Burden * _HoleTypes[idomain].NRows;
					}
				} else {
					if (idomain == 0) {
						width += _HoleTypes[idomain].Burden * (_HoleTypes[idomain].NRows - (nrows - _FixedRows) - 1);
					} else {
						width += _HoleTypes[idomain].Burden * (_HoleTypes[idomain].NRows - (nrows - _FixedRows));
					}
				}
			}

			if (width < 0) {
				width = 0;
			}

			return width;
		}

		/// <summary>
		/// Domain 0 and the variable domain are both excluded, leaving only the fixed depth behind
		/// the front domain.
		/// </summary>
		public double GetMinBenchWidth()
		{
			double width = 0;

			for (int i = 1; i < _NDomains; i++) {
				if (i != _VariableDomain) {
					width += _HoleTypes[i].Burden * _HoleTypes[i].NRows;
				}
			}

			return width;
		}

		/// <summary>
		/// Sums NRows over the active domains and returns 0 when there are none.
		/// </summary>
		public int GetNRows()
		{
			int n = 0;

			for (int i = 0; i < _NDomains; i++) {
				n += _HoleTypes[i].NRows;
			}

			return n;
		}

		public int GetMinNRows()
		{
			int n = 0;

			for (int i = 0; i < _NDomains; i++) {
				if (i != _VariableDomain) {
					n += _HoleTypes[i].NRows;
				}
			}

			// Can't shrink to zero bench height

			if (n == 0) {
				n = 1;
			}

			return n;
		}

		/// <summary>
		/// Here irow is zero-based: irow 0 returns domain 0. With row counts 3 and 2, irow 4 leaves
		/// 1 after domain 0 and so lands in domain 1. The variable domain's count changes by
		/// _FixedRows - GetNRows() only when _FixedRows is positive. Rows past the end return the
		/// last domain, and with no domains that index is -1, so the List indexer throws.
		/// </summary>
		public HoleDesignData GetDomainDataForRow(int irow)
		{
			int row = irow;

			for (int i = 0; i < _NDomains; i++) {
				int rows = _HoleTypes[i].NRows;

				if (i == _VariableDomain && _FixedRows > 0) {
					rows += _FixedRows - GetNRows();
				}

				if (row < rows) {
					return _HoleTypes[i];
				} else {
					row -= rows;
				}
			}

			return _HoleTypes[_NDomains - 1];
		}

		/// <summary>
		/// Entry 0 is returned whatever _NDomains is.
		/// </summary>
		public HoleDesignData FrontRowDesignData()
		{
			return _HoleTypes[0];
		}

		/// <summary>
		/// Returns the first flagged entry, otherwise entry 1. Unlike GetPrimary, this does not set
		/// the flag.
		/// </summary>
		public HoleDesignData PrimaryDesignData()
		{
			foreach (HoleDesignData item in _HoleTypes) {
				if (item.Primary) {
					return item;
				}
			}

			return _HoleTypes[1];
		}

		public bool HasBDADomains()
		{
			return _NDomains > 0;
		}

		#endregion

		#region Save & restore

		/// <summary>
		/// Indexes up to MAX_HOLE_TYPES, a length that the constructor and ReadXml both guarantee.
		/// </summary>
		public void SaveDefaults()
		{
			for (int i = 0; i < CDDefinitions.MAX_HOLE_TYPES; i++) {
				_HoleTypes[i].SaveDefaults();
			}
		}

		#endregion

		#region Import & export

		/// <summary>
		/// FileMode.Create truncates an existing file. Exceptions are passed to
		/// IOExceptionCheck.CheckWritingException together with the file name.
		/// </summary>
		public void SaveToFile(string fileName, RMSelectorMgr mgr)
		{
			try {
				using (Stream s = new FileStream(fileName, FileMode.Create)) {
					SaveToStream(s, mgr);
					s.Close();
				}
			} catch (Exception e) {
				IOExceptionCheck.CheckWritingException(e, fileName);
			}
		}

		/// <summary>
		/// The manager is written before the defaults, and LoadFromStream reads them in that order.
		/// The stream is flushed but left open for the caller.
		/// </summary>
		public void SaveToStream(Stream s, RMSelectorMgr mgr)
		{
			XmlExtendedWriter writer = new XmlExtendedWriter(s, Encoding.UTF8);
			writer.XmlRootName = "HoleDefaults";
			writer.Description = "Hole default values";

            writer.BeginDoc();

			writer.WriteValue("Resources", mgr);
			writer.WriteValue("Defaults", this);

            writer.EndDoc();
            writer.Flush();
		}
		
		/// <summary>
		/// Classes from this assembly and the RMResourceMgr assembly are registered so the reader
		/// can build both objects. Because AssignData runs last, a read that throws earlier leaves
		/// this instance unchanged.
		/// </summary>
		public void LoadFromStream(Stream s, RMSelectorMgr mgr)
		{
			XmlExtendedReader reader = new XmlExtendedReader(s);
			reader.AddDefaultClasses(this.GetType().Assembly);
			reader.AddDefaultClasses(typeof(RMResourceMgr).Assembly);
			reader.XmlRootName = "HoleDefaults";

            reader.BeginDoc();

			RMSelectorMgr newMgr = (RMSelectorMgr)reader.ReadObjectValue("Resources");
			HoleDesignDefaults defaults = (HoleDesignDefaults)reader.ReadObjectValue("Defaults");

            reader.EndDoc();

			// Now pack and merge manager - must be done last

			newMgr.Pack();
			mgr.MergeSelectorsAndResources(newMgr);
			defaults.SetNewManager(mgr);

			AssignData(defaults, default(QuateLio.UndoManager.AssignDataType));
		}
		
		/// <summary>
		/// FileMode.Open requires an existing file. Failures go to
		/// IOExceptionCheck.CheckReadingException.
		/// </summary>
		public void LoadFromFile(string fileName, RMSelectorMgr mgr)
		{
			try {
				using (Stream s = new FileStream(fileName, FileMode.Open)) {
					LoadFromStream(s, mgr);
					s.Close();
				}
			} catch (Exception e) {
				IOExceptionCheck.CheckReadingException(e, fileName);
			}
		}

		/// <summary>
		/// Rebinds every entry to mgr, including entries outside the active domains.
		/// </summary>
		public void SetNewManager(RMSelectorMgr mgr)
		{
			foreach (HoleDesignData holeData in _HoleTypes) {
				holeData.SetNewManager(mgr);
			}
		}

		#endregion

		#region IXmlSerializable Members
		#region Serialisation Support

		/// <summary>
		/// No schema is supplied; reading and writing use ReadXml and WriteXml.
		/// </summary>
		public XmlSchema GetSchema()
		{
			return (null);
		}

		/// <summary>
		/// Works only with an XmlExtendedReader, because the cast yields null for any other reader.
		/// </summary>
		public void ReadXml(XmlReader reader)
		{
			XmlExtendedReader xreader = reader as XmlExtendedReader;

			xreader.ReadList("HoleTypes", _HoleTypes);

			// Note that we need potentially fix up existing collections, as more
			// hole types have been added to the list (make sure this happens before
			// we call GetPrimary() within the list)

			if (_HoleTypes.Count < CDDefinitions.MAX_HOLE_TYPES) {
				// More hole types, common in old files
				for (int i = _HoleTypes.Count;
                     i < CDDefinitions.MAX_HOLE_TYPES;
                     i++) {
					// Padding entries receive only a name here, not LoadDefaults as in the
					// constructor; their HoleType is set in the loop below.
					HoleDesignData item = new HoleDesignData();
                    item.Name = PreferenceMgr.UserData.asString("SPDesignData/HoleType" + (i + 1), Properties.StrResources.stHoleType + " " + (i + 1));
					_HoleTypes.Add(item);
				}
			}

			// Validate the hole types to guard against accidental rearrangement errors!
			for (int i = 0; i < _HoleTypes.Count; i++) {
				_HoleTypes[i].HoleType = i;
			}

			// The return value is discarded; the call flags index 1 when the file marks no entry
			// as primary.
			GetPrimary();

			// The fallbacks 0, -1 and -1 match the field defaults, so files without these elements
			// load with no domains and no fixed rows.
			_NDomains = xreader.ReadInt("NumDomains", 0);
			_VariableDomain = xreader.ReadInt("VariableDomain", -1);
			_FixedRows = xreader.ReadInt("FixedRows", -1);

			_UseBDATemplate = xreader.ReadBool("UseBDATemplate");
			_BDATemplateName = xreader.ReadString("BDATemplate");
			_BDATemplateAuthor = xreader.ReadString("BDAAuthor");
			_BDATemplateDescription = xreader.ReadString("BDADescription");

			_BDABenchSlope = xreader.ReadDouble("BDABenchSlope");
			_BDAFloorSlope = xreader.ReadDouble("BDAFloorSlope");

            _BDAFrontBaseline = xreader.ReadBool("BDAFrontBaseline");
		}

		/// <summary>
		/// Element names must match those in ReadXml. Like ReadXml, this works only with the
		/// extended writer type.
		/// </summary>
		public void WriteXml(XmlWriter writer)
		{
			XmlExtendedWriter xwriter = writer as XmlExtendedWriter;

			xwriter.WriteList("HoleTypes", _HoleTypes);

			xwriter.WriteValue("NumDomains", _NDomains);
			xwriter.WriteValue("VariableDomain", _VariableDomain);
			xwriter.WriteValue("FixedRows", _FixedRows);

			xwriter.WriteValue("UseBDATemplate", _UseBDATemplate);
			xwriter.WriteValue("BDATemplate", _BDATemplateName);
			xwriter.WriteValue("BDAAuthor", _BDATemplateAuthor);
			xwriter.WriteValue("BDADescription", _BDATemplateDescription);

			xwriter.WriteValue("BDABenchSlope", _BDABenchSlope);
			xwriter.WriteValue("BDAFloorSlope", _BDAFloorSlope);
            xwriter.WriteValue("BDAFrontBaseline", _BDAFrontBaseline);
        }

		#endregion
		#endregion

		#region Helpers

		/// <summary>
		/// Returns the HoleType of the first flagged entry, which equals its index after ReadXml.
		/// </summary>
		int GetPrimary()
		{
			foreach (HoleDesignData item in _HoleTypes) {
				if (item.Primary) {
					return item.HoleType;
				}
			}

            // Guard against failed assertion - ensure we always have a primary type
            _HoleTypes[1].Primary = true;
            return 1;
		}

		/// <summary>
		/// Clears the flag on every other entry. A value that matches no HoleType leaves none
		/// flagged, and the next GetPrimary then flags index 1.
		/// </summary>
		void SetPrimary(int value)
		{
			foreach (HoleDesignData item in _HoleTypes) {
				item.Primary = (item.HoleType == value);
			}
		}

		#endregion

		#region IDesignData Members
		#region Properties

		/// <summary>
		/// The fresh instance first gets preference-based names and defaults, which AssignData then
		/// overwrites.
		/// </summary>
		public object Clone()
		{
			HoleDesignDefaults item = new HoleDesignDefaults();

			item.AssignData(this, default(QuateLio.UndoManager.AssignDataType));

			return (item);
		}

		/// <summary>
		/// Returns the live list, so callers change this instance directly.
		/// </summary>
		public List<HoleDesignData> HoleTypes
		{
			get { return (_HoleTypes); }
		}

		public HoleDesignData this[int i]
		{
			get { return (_HoleTypes[i]); }
		}

		public bool UseBDATemplate
		{
			get { return (_UseBDATemplate); }
			set { _UseBDATemplate = value; }
		}

		public int NDomains
		{
			get { return (_NDomains); }
			set { _NDomains = value; }
		}

		public int VariableDomain
		{
			get { return (_VariableDomain); }
			set { _VariableDomain = value; }
		}

		public double BenchWidth
		{
			get { return (GetBenchWidth()); }
		}

		public double MinBenchWidth
		{
			get { return (GetMinBenchWidth()); }
		}

		public int NRows
		{
			get { return (GetNRows()); }
		}

		public int MinNRows
		{
			get { return (GetMinNRows()); }
		}

		public int FixedRows
		{
			get { return (_FixedRows); }
			set { _FixedRows = value; }
		}

		public bool BDAFrontBaseline
		{
			set { _BDAFrontBaseline = value; }
			get { return _BDAFrontBaseline; }
		}

		public string BDATemplateName
		{
			get { return (_BDATemplateName); }
			set { _BDATemplateName = value; }
		}

		public string BDATemplateAuthor
		{
			get { return (_BDATemplateAuthor); }
			set { _BDATemplateAuthor = value; }
		}

		public string BDATemplateDescription
		{
			get { return (_BDATemplateDescription); }
			set { _BDATemplateDescription = value; }
		}

		public double BDABenchSlope
		{
			get { return (_BDABenchSlope); }
			set { _BDABenchSlope = value; }
		}

		public double BDAFloorSlope
		{
			get { return (_BDAFloorSlope); }
			set { _BDAFloorSlope = value; }
		}

		public double BDABaselineOffset
		{
			get { return (GetBDABaselineOffset()); }
		}

		public int PrimaryHoleType
		{
			get { return (GetPrimary()); }
			set { SetPrimary(value); }
		}

        #endregion
        #region Methods

        /// <summary>
        /// Any argument that is not a HoleDesignDefaults, including null, throws ArgumentException.
        /// assignType is not used.
        /// </summary>
        public void AssignData(object anObj, QuateLio.UndoManager.AssignDataType assignType)
        {
            if (!(anObj is HoleDesignDefaults))
                throw new ArgumentException("HoleDesignDefaults.AssignData() argument is not a HoleDesignDefaults object");

            HoleDesignDefaults dd = anObj as HoleDesignDefaults;
            
            CalnozaUtils.DeepCopyList(_HoleTypes, dd._HoleTypes);

            _NDomains = dd._NDomains;
            _VariableDomain = dd._VariableDomain;
            _FixedRows = dd._FixedRows;

            _UseBDATemplate = dd._UseBDATemplate;
            _BDATemplateName = dd._BDATemplateName;
            _BDATemplateAuthor = dd._BDATemplateAuthor;
            _BDATemplateDescription = dd._BDATemplateDescription;

            _BDAFloorSlope = dd._BDAFloorSlope;
            _BDABenchSlope = dd._BDABenchSlope;

            _BDAFrontBaseline = dd._BDAFrontBaseline;
        }
        #endregion
        #region Editing support
        /// <summary>
        /// Empty bodies that satisfy the undo interface; no editing state is tracked.
        /// </summary>
        public void Link() { }
        public void Unlink() { }
        public void MarkEdit() { }
        #endregion
        #region Undo/Redo support methods
        public void Invalidate(QuateLio.UndoOperation.UndoOperationType utype) { }
        /// <summary>
        /// Reports a fixed undo size of 1, and Collection returns null.
        /// </summary>
        public int UndoSize()
        {
            return 1;
        }
        public System.Collections.IList Collection
        {
            get
            {
                return null;
            }
        }
        #endregion
        #endregion
	}
}
