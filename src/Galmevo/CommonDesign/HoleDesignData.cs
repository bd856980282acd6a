/*
 * Holds the full design of one hole type and moves it between four places. It goes to and from the
 * user's preference store through LoadDefaults and SaveDefaults, under a node numbered from
 * HoleType. It goes to and from XML through ReadXml and WriteXml with the extended reader and
 * writer, and it is copied for cloning and undo by AssignData. Every path works on the backing
 * fields directly. The loading is the only reference-typed member: it is built lazily from the
 * current Length, and other objects' loadings are only ever copied into it, never shared. The
 * default numbers (21.2, 4.0, 89.0, one row) appear in the field initializers, LoadDefaults and
 * ReadXml, and must be kept equal.
 */
namespace Galmevo.CommonDesign
{
	using System;
	using System.Collections;
	using System.Xml;
	using System.Xml.Schema;
	using System.Xml.Serialization;

	using Calnoza.Utils.IO;

	using QuateLio;
	using static QuateLio.UndoOperation;

	using Galmevo.CommonDesign.Interfaces;
	using Galmevo.RMLibrary;

	/// <summary>
	/// The design values of one hole type: the pattern (burden, spacing, rows), the hole geometry,
	/// its default loading and the tolerances the as-drilled and as-loaded holes are checked
	/// against. HoleDesignDefaults holds one per hole type, with HoleType equal to its index.
	/// </summary>
	[XSerializable]
	public partial class HoleDesignData : IXmlSerializable, ICloneable, IUndoDataObject, IHoleDesignData
	{
		/// <summary>
		/// Suffixes appended to the PrefNode path. LoadDefaults and SaveDefaults share them, so
		/// renaming one leaves values saved under the old key unread.
		/// </summary>
		const string PREF_DEFLENGTH = "DefLength";
		const string PREF_DEFANGLE = "DefAngle";
		const string PREF_DEFSTEMMING = "DefStemming";
		const string PREF_DEFSUBDRILL = "DefSubdrill";
		const string PREF_DEFBURDEN = "DefBurden";
		const string PREF_DEFSPACING = "DefSpacing";
		const string PREF_DEFNROWS = "DefNRows";
		const string PREF_DEFDIAMETER = "DefDrillDiameter";

		/// <summary>
		/// Neither written by WriteXml nor read by ReadXml. The owner sets it, or AssignData copies
		/// it, and PrefNode uses it to pick the preference node.
		/// </summary>
		int _HoleType;
		string _Name = "New hole";
		bool _Primary;

		/// <summary>
		/// The initial values equal the fallbacks passed in LoadDefaults and ReadXml, so a new
		/// object, an unsaved preference node and a file without these elements all give the same
		/// hole.
		/// </summary>
		double _Length = 21.2;
		double _Angle;
		double _Bearing;
		double _Stemming = 4.0;
		double _Subdrill;
		double _DrillDiameter = 89.0;
		double _Burden = 4.0;
		double _Spacing = 4.0;
		int _NRows = 1;
		double? _BenchHeight;
		bool _DrillFromBench;
		DrillingMethodType _DrillMethod = DrillingMethodType.DrillToLength;
		bool _UseBackfill;

		/// <summary>
		/// These limits travel only through XML and AssignData. The user defaults neither load nor
		/// save them, nor Bearing, BenchHeight, DrillFromBench, DrillMethod or UseBackfill.
		/// </summary>
		double _MinBurden;
		double _MaxBurden;
		double _MinSpacing;
		double _MaxSpacing;

		double? _BackfillTolerance;
		double? _RedrillTolerance;
		double? _CollarXYTolerance;
		double? _OverdrillTolerance;
		double? _UnderdrillTolerance;
		/// <summary>
		/// The only tolerance that is not nullable, so null cannot switch it off. Its preference
		/// and XML fallback is 0.
		/// </summary>
		double _WetStateTolerance;
		double? _OverweightKgTolerance;
		double? _UnderweightKgTolerance;
		double? _OverweightPCTolerance;
		double? _UnderweightPCTolerance;
		double? _UnderstemmedTolerance;
		double? _OverstemmedTolerance;

		/// <summary>
		/// Stays null until GetLoading first runs or ReadXml or AssignData sets it. WriteXml,
		/// SetNewManager and AssignData use the field as it stands, null included.
		/// </summary>
		HoleLoading _Loading;

		#region Properties

		public string Name { get { return _Name; } set { _Name = value; } }

		/// <summary>
		/// Index of this type in HoleDesignDefaults.HoleTypes.
		/// </summary>
		public int HoleType { get { return _HoleType; } set { _HoleType = value; } }

		/// <summary>
		/// The hole type new holes get; HoleDesignDefaults keeps one type primary.
		/// </summary>
		public bool Primary { get { return _Primary; } set { _Primary = value; } }

		public double Length { get { return _Length; } set { _Length = value; } }
		public double Angle { get { return _Angle; } set { _Angle = value; } }
		public double Bearing { get { return _Bearing; } set { _Bearing = value; } }
		public double Stemming { get { return _Stemming; } set { _Stemming = value; } }
		public double Subdrill { get { return _Subdrill; } set { _Subdrill = value; } }
		public double DrillDiameter { get { return _DrillDiameter; } set { _DrillDiameter = value; } }
		public double Burden { get { return _Burden; } set { _Burden = value; } }
		public double Spacing { get { return _Spacing; } set { _Spacing = value; } }
		public int NRows { get { return _NRows; } set { _NRows = value; } }

		/// <summary>
		/// Null when the bench height follows the sloped floor of the design.
		/// </summary>
		public double? BenchHeight { get { return _BenchHeight; } set { _BenchHeight = value; } }

		public bool DrillFromBench { get { return _DrillFromBench; } set { _DrillFromBench = value; } }
		public DrillingMethodType DrillMethod { get { return _DrillMethod; } set { _DrillMethod = value; } }
		public bool UseBackfill { get { return _UseBackfill; } set { _UseBackfill = value; } }

		public double MinBurden { get { return _MinBurden; } set { _MinBurden = value; } }
		public double MaxBurden { get { return _MaxBurden; } set { _MaxBurden = value; } }
		public double MinSpacing { get { return _MinSpacing; } set { _MinSpacing = value; } }
		public double MaxSpacing { get { return _MaxSpacing; } set { _MaxSpacing = value; } }

		// Tolerances: a null tolerance is switched off. Lengths in metres, weights in kg,
		// percentages as entered.
		public double? BackfillTolerance { get { return _BackfillTolerance; } set { _BackfillTolerance = value; } }
		public double? RedrillTolerance { get { return _RedrillTolerance; } set { _RedrillTolerance = value; } }
		public double? CollarXYTolerance { get { return _CollarXYTolerance; } set { _CollarXYTolerance = value; } }
		public double? OverdrillTolerance { get { return _OverdrillTolerance; } set { _OverdrillTolerance = value; } }
		public double? UnderdrillTolerance { get { return _UnderdrillTolerance; } set { _UnderdrillTolerance = value; } }
		public double WetStateTolerance { get { return _WetStateTolerance; } set { _WetStateTolerance = value; } }
		public double? OverweightKgTolerance { get { return _OverweightKgTolerance; } set { _OverweightKgTolerance = value; } }
		public double? UnderweightKgTolerance { get { return _UnderweightKgTolerance; } set { _UnderweightKgTolerance = value; } }
		public double? OverweightPCTolerance { get { return _OverweightPCTolerance; } set { _OverweightPCTolerance = value; } }
		public double? UnderweightPCTolerance { get { return _UnderweightPCTolerance; } set { _UnderweightPCTolerance = value; } }
		public double? UnderstemmedTolerance { get { return _UnderstemmedTolerance; } set { _UnderstemmedTolerance = value; } }
		public double? OverstemmedTolerance { get { return _OverstemmedTolerance; } set { _OverstemmedTolerance = value; } }

		/// <summary>
		/// The default loading of this hole type; created on first use, so never null.
		/// </summary>
		public HoleLoading Loading
		{
			get { return GetLoading(); }
			// Copies the given loading into this object's own loading, so the caller keeps its
			// instance and later edits to it do not reach this hole type.
			set { GetLoading().AssignData(value); }
		}

		/// <summary>
		/// A hole type has no design surface of its own.
		/// </summary>
		public double RL { get { return 0.0; } }

		HoleLoading GetLoading()
		{
			// A loading built here starts with the hole's current Length, e.g. 21.2 for a new
			// object. Changing Length afterwards does not change the loading's length.
			if (_Loading == null) {
				_Loading = new HoleLoading();
				_Loading.Length = _Length;
			}
			return _Loading;
		}

		public override string ToString()
		{
			return _Name;
		}

		#endregion

		#region Resources

		/// <summary>
		/// Rebinds the loading's products to the resources of mgr.
		/// </summary>
		public void SetNewManager(RMSelectorMgr mgr)
		{
			// Nothing to rebind while the loading has not been created.
			if (_Loading != null)
				_Loading.SetNewManager(mgr);
		}

		#endregion

		#region User defaults

		string PrefNode()
		{
			// Example: HoleType 0 gives DesignData.PREF_NODENAME + "/" +
			// DesignData.PREF_HOLETYPEDEFS + "1/". Each key suffix is appended after the trailing
			// slash.
			return DesignData.PREF_NODENAME + "/" + DesignData.PREF_HOLETYPEDEFS + (_HoleType + 1).ToString() + "/";
		}

		/// <summary>
		/// Empty or missing means the tolerance is off, as the tolerance page stores it.
		/// </summary>
		static double? AsNullableDouble(string nodeName)
		{
			string v = PreferenceMgr.UserData.asString(nodeName, "");
			return !string.IsNullOrEmpty(v) ? (double?)XmlConvert.ToDouble(v) : null;
		}

		static void SetNullableDouble(string nodeName, double? value)
		{
			// Null is written as a null value instead of a number. A tolerance of 0 is stored as
			// the number 0, so it stays distinct from a tolerance that is off.
			if (value.HasValue)
				PreferenceMgr.UserData.SetDouble(nodeName, value.Value);
			else
				PreferenceMgr.UserData.SetValue(nodeName, (object)null);
		}

		/// <summary>
		/// Reads the user's defaults of this hole type; keys are numbered from 1, so HoleType 1
		/// reads under "HoleTypeDefs2".
		/// </summary>
		public void LoadDefaults()
		{
			// Overwrites only the pattern, diameter and tolerances. An already created loading
			// keeps the length it had, even when the stored length differs.
			string node = PrefNode();
			// Each key falls back to the field initializer's value, so a hole type the user never
			// saved loads length 21.2, stemming 4.0, burden and spacing 4.0 by 4.0, one row and
			// diameter 89.0.
			_Length = PreferenceMgr.UserData.asDouble(node + PREF_DEFLENGTH, 21.2);
			_Angle = PreferenceMgr.UserData.asDouble(node + PREF_DEFANGLE, 0.0);
			_Stemming = PreferenceMgr.UserData.asDouble(node + PREF_DEFSTEMMING, 4.0);
			_Subdrill = PreferenceMgr.UserData.asDouble(node + PREF_DEFSUBDRILL, 0.0);
			_Burden = PreferenceMgr.UserData.asDouble(node + PREF_DEFBURDEN, 4.0);
			_Spacing = PreferenceMgr.UserData.asDouble(node + PREF_DEFSPACING, 4.0);
			_NRows = PreferenceMgr.UserData.asInteger(node + PREF_DEFNROWS, 1);
			_DrillDiameter = PreferenceMgr.UserData.asDouble(node + PREF_DEFDIAMETER, 89.0);

			_BackfillTolerance = AsNullableDouble(node + DesignData.PREF_BACKFILLTOL);
			_RedrillTolerance = AsNullableDouble(node + DesignData.PREF_REDRILLTOL);
			// Read with asDouble and fallback 0, unlike its neighbours, because the field cannot
			// hold null.
			_WetStateTolerance = PreferenceMgr.UserData.asDouble(node + DesignData.PREF_WETSTATETOL, 0);
			_CollarXYTolerance = AsNullableDouble(node + DesignData.PREF_COLLARXYTOL);
			_OverdrillTolerance = AsNullableDouble(node + DesignData.PREF_OVERDRILLTOL);
			_UnderdrillTolerance = AsNullableDouble(node + DesignData.PREF_UNDERDRILLTOL);
			_OverweightKgTolerance = AsNullableDouble(node + DesignData.PREF_OVERWEIGHTKGTOL);
			_UnderweightKgTolerance = AsNullableDouble(node + DesignData.PREF_UNDERWEIGHTKGTOL);
			_OverweightPCTolerance = AsNullableDouble(node + DesignData.PREF_OVERWEIGHTPCTOL);
			_UnderweightPCTolerance = AsNullableDouble(node + DesignData.PREF_UNDERWEIGHTPCTOL);
			_UnderstemmedTolerance = AsNullableDouble(node + DesignData.PREF_UNDERSTEMMEDTOL);
			_OverstemmedTolerance = AsNullableDouble(node + DesignData.PREF_OVERSTEMMEDTOL);
		}

		public void SaveDefaults()
		{
			// Writes exactly the keys LoadDefaults reads, through the same PrefNode, so both must
			// run under the same HoleType to meet.
			string node = PrefNode();
			PreferenceMgr.UserData.SetDouble(node + PREF_DEFLENGTH, _Length);
			PreferenceMgr.UserData.SetDouble(node + PREF_DEFANGLE, _Angle);
			PreferenceMgr.UserData.SetDouble(node + PREF_DEFSTEMMING, _Stemming);
			PreferenceMgr.UserData.SetDouble(node + PREF_DEFSUBDRILL, _Subdrill);
			PreferenceMgr.UserData.SetDouble(node + PREF_DEFBURDEN, _Burden);
			PreferenceMgr.UserData.SetDouble(node + PREF_DEFSPACING, _Spacing);
			PreferenceMgr.UserData.SetInteger(node + PREF_DEFNROWS, _NRows);
			PreferenceMgr.UserData.SetDouble(node + PREF_DEFDIAMETER, _DrillDiameter);

			SetNullableDouble(node + DesignData.PREF_BACKFILLTOL, _BackfillTolerance);
			SetNullableDouble(node + DesignData.PREF_REDRILLTOL, _RedrillTolerance);
			PreferenceMgr.UserData.SetDouble(node + DesignData.PREF_WETSTATETOL, _WetStateTolerance);
			SetNullableDouble(node + DesignData.PREF_COLLARXYTOL, _CollarXYTolerance);
			SetNullableDouble(node + DesignData.PREF_OVERDRILLTOL, _OverdrillTolerance);
			SetNullableDouble(node + DesignData.PREF_UNDERDRILLTOL, _UnderdrillTolerance);
			SetNullableDouble(node + DesignData.PREF_OVERWEIGHTKGTOL, _OverweightKgTolerance);
			SetNullableDouble(node + DesignData.PREF_UNDERWEIGHTKGTOL, _UnderweightKgTolerance);
			SetNullableDouble(node + DesignData.PREF_OVERWEIGHTPCTOL, _OverweightPCTolerance);
			SetNullableDouble(node + DesignData.PREF_UNDERWEIGHTPCTOL, _UnderweightPCTolerance);
			SetNullableDouble(node + DesignData.PREF_UNDERSTEMMEDTOL, _UnderstemmedTolerance);
			SetNullableDouble(node + DesignData.PREF_OVERSTEMMEDTOL, _OverstemmedTolerance);
		}

		#endregion

		#region IXmlSerializable Members

		/// <summary>
		/// IXmlSerializable allows null here, and no schema is produced.
		/// </summary>
		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			// Needs an XmlExtendedReader. With any other XmlReader the as-cast gives null, and the
			// first read throws NullReferenceException.
			XmlExtendedReader r = reader as XmlExtendedReader;

			// Reads in the order WriteXml writes. It overwrites every field except _HoleType,
			// which the caller must set afterwards.
			_Name = r.ReadString("Name", "New hole");
			_Primary = r.ReadBool("Primary", false);
			_Length = r.ReadDouble("Length", 21.2);
			_Angle = r.ReadDouble("Angle", 0.0);
			_Bearing = r.ReadDouble("Bearing", 0.0);
			_Stemming = r.ReadDouble("Stemming", 4.0);
			_Subdrill = r.ReadDouble("Subdrill", 0.0);
			_DrillDiameter = r.ReadDouble("Diameter", 89.0);
			_Burden = r.ReadDouble("Burden", 4.0);
			_Spacing = r.ReadDouble("Spacing", 4.0);
			_NRows = r.ReadInt("NRows", 1);
			_BenchHeight = r.ReadNullableDouble("BenchHeight");
			_DrillFromBench = r.ReadBool("DrillFromBench", false);
			// No fallback is passed for DrillMethod; the result is cast straight to
			// DrillingMethodType.
			_DrillMethod = (DrillingMethodType)r.ReadEnum("DrillMethod", typeof(DrillingMethodType));
			_UseBackfill = r.ReadBool("UseBackfill", false);

			_MinBurden = r.ReadDouble("MinBurden", 0.0);
			_MaxBurden = r.ReadDouble("MaxBurden", 0.0);
			_MinSpacing = r.ReadDouble("MinSpacing", 0.0);
			_MaxSpacing = r.ReadDouble("MaxSpacing", 0.0);

			_BackfillTolerance = r.ReadNullableDouble("BackfillTolerance");
			_RedrillTolerance = r.ReadNullableDouble("RedrillTolerance");
			_CollarXYTolerance = r.ReadNullableDouble("CollarXYTolerance");
			_OverdrillTolerance = r.ReadNullableDouble("OverdrillTolerance");
			_UnderdrillTolerance = r.ReadNullableDouble("UnderdrillTolerance");
			_WetStateTolerance = r.ReadDouble("WetStateTolerance", 0.0);
			_OverweightKgTolerance = r.ReadNullableDouble("OverweightKgTolerance");
			_UnderweightKgTolerance = r.ReadNullableDouble("UnderweightKgTolerance");
			_OverweightPCTolerance = r.ReadNullableDouble("OverweightPCTolerance");
			_UnderweightPCTolerance = r.ReadNullableDouble("UnderweightPCTolerance");
			_UnderstemmedTolerance = r.ReadNullableDouble("UnderstemmedTolerance");
			_OverstemmedTolerance = r.ReadNullableDouble("OverstemmedTolerance");

			// Replaces the loading outright instead of assigning into it, so references to the old
			// loading no longer belong to this object. If the value is null, the Loading property
			// later rebuilds one from the Length read above.
			_Loading = (HoleLoading)r.ReadObjectValue("Loading");
			// Pattern data comes last, after the loading, matching WritePatternData at the end of
			// WriteXml.
			ReadPatternData(r);
		}

		public void WriteXml(XmlWriter writer)
		{
			// Needs an XmlExtendedWriter, for the same reason ReadXml needs the extended reader.
			XmlExtendedWriter w = writer as XmlExtendedWriter;

			// The names and their order must match ReadXml.
			w.WriteValue("Name", _Name);
			w.WriteValue("Primary", _Primary);
			w.WriteValue("Length", _Length);
			w.WriteValue("Angle", _Angle);
			w.WriteValue("Bearing", _Bearing);
			w.WriteValue("Stemming", _Stemming);
			w.WriteValue("Subdrill", _Subdrill);
			// The element is named Diameter, not DrillDiameter, and ReadXml looks for that name.
			w.WriteValue("Diameter", _DrillDiameter);
			w.WriteValue("Burden", _Burden);
			w.WriteValue("Spacing", _Spacing);
			w.WriteValue("NRows", _NRows);
			w.WriteValue("BenchHeight", _BenchHeight);
			w.WriteValue("DrillFromBench", _DrillFromBench);
			w.WriteValue("DrillMethod", _DrillMethod);
			w.WriteValue("UseBackfill", _UseBackfill);

			w.WriteValue("MinBurden", _MinBurden);
			w.WriteValue("MaxBurden", _MaxBurden);
			w.WriteValue("MinSpacing", _MinSpacing);
			w.WriteValue("MaxSpacing", _MaxSpacing);

			w.WriteValue("BackfillTolerance", _BackfillTolerance);
			w.WriteValue("RedrillTolerance", _RedrillTolerance);
			w.WriteValue("CollarXYTolerance", _CollarXYTolerance);
			w.WriteValue("OverdrillTolerance", _OverdrillTolerance);
			w.WriteValue("UnderdrillTolerance", _UnderdrillTolerance);
			w.WriteValue("WetStateTolerance", _WetStateTolerance);
			w.WriteValue("OverweightKgTolerance", _OverweightKgTolerance);
			w.WriteValue("UnderweightKgTolerance", _UnderweightKgTolerance);
			w.WriteValue("OverweightPCTolerance", _OverweightPCTolerance);
			w.WriteValue("UnderweightPCTolerance", _UnderweightPCTolerance);
			w.WriteValue("UnderstemmedTolerance", _UnderstemmedTolerance);
			w.WriteValue("OverstemmedTolerance", _OverstemmedTolerance);

			// Writes the field, not the property, so a loading never created is written as null
			// rather than built here.
			w.WriteValue("Loading", _Loading);
			WritePatternData(w);
		}

		#endregion

		#region Cloning

		public object Clone()
		{
			// AssignData overwrites all of the new object's initial values, and it copies the
			// source loading into a fresh HoleLoading rather than sharing it.
			HoleDesignData c = new HoleDesignData();
			c.AssignData(this, UndoManager.AssignDataType.Clone);
			return c;
		}

		#endregion

		#region IUndoDataObject Members

		public IList Collection
		{
			get { return null; }
		}

		/// <summary>
		/// Copies every value; the loading is copied into this object's own loading, so the two
		/// never share one.
		/// </summary>
		public void AssignData(object anObj, UndoManager.AssignDataType assignType)
		{
			// assignType is never read, so clone and undo assignments copy in the same way.
			HoleDesignData a = anObj as HoleDesignData;
			if (a == null)
				throw new ArgumentException("HoleDesignData.AssignData() argument is not a HoleDesignData object");

			// The hole type index is copied too, so assigning from another type's data moves this
			// object to that type's preference node until HoleType is set again.
			_HoleType = a._HoleType;
			_Name = a._Name;
			_Primary = a._Primary;
			_Length = a._Length;
			_Angle = a._Angle;
			_Bearing = a._Bearing;
			_Stemming = a._Stemming;
			_Subdrill = a._Subdrill;
			_DrillDiameter = a._DrillDiameter;
			_Burden = a._Burden;
			_Spacing = a._Spacing;
			_NRows = a._NRows;
			_BenchHeight = a._BenchHeight;
			_DrillFromBench = a._DrillFromBench;
			_DrillMethod = a._DrillMethod;
			_UseBackfill = a._UseBackfill;
			_MinBurden = a._MinBurden;
			_MaxBurden = a._MaxBurden;
			_MinSpacing = a._MinSpacing;
			_MaxSpacing = a._MaxSpacing;

			_BackfillTolerance = a._BackfillTolerance;
			_RedrillTolerance = a._RedrillTolerance;
			_CollarXYTolerance = a._CollarXYTolerance;
			_OverdrillTolerance = a._OverdrillTolerance;
			_UnderdrillTolerance = a._UnderdrillTolerance;
			_WetStateTolerance = a._WetStateTolerance;
			_OverweightKgTolerance = a._OverweightKgTolerance;
			_UnderweightKgTolerance = a._UnderweightKgTolerance;
			_OverweightPCTolerance = a._OverweightPCTolerance;
			_UnderweightPCTolerance = a._UnderweightPCTolerance;
			_UnderstemmedTolerance = a._UnderstemmedTolerance;
			_OverstemmedTolerance = a._OverstemmedTolerance;
			// Pattern values are copied before the loading, following the same sequence as ReadXml
			// and WriteXml.
			AssignPatternData(a);

			// A source without a loading clears ours, so this object's loading is null again until
			// its Loading property is read.
			if (a._Loading == null) {
				_Loading = null;
			} else {
				// An existing loading is kept and copied into, so anything holding this object's
				// loading sees the new values.
				if (_Loading == null)
					_Loading = new HoleLoading();
				_Loading.AssignData(a._Loading);
			}
		}

		public void Link()
		{
		}

		public void Unlink()
		{
		}

		public void MarkEdit()
		{
		}

		public void Invalidate(UndoOperationType utype)
		{
		}

		public int UndoSize()
		{
			// Counts as one undo unit whatever its loading holds.
			return 1;
		}

		#endregion
	}
}
