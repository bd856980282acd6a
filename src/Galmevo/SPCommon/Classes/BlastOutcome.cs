/*
 * Holds the recorded outcome of a blast (weather, fume rating, fragment dimensions, muckpile
 * profile, overbreak, KPI scores with comments, planned and actual drill and charge figures,
 * vibration readings and resource usage) and round-trips it through XML. SPBlastOutcomes is a
 * property bag whose IXmlSerializable members write each backing field as a named element and read
 * them back in the same sequence, handing its two lists to ReadList and WriteList. VibrationRecord
 * keeps its measurements in internal units and converts them through UnitsMgr only in its public
 * properties, so its XML and Clone carry the stored values unchanged.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using QuateLio;
using Calnoza.Utils.IO;
using Calnoza.Utils;
using static QuateLio.UndoManager;

namespace Galmevo.SPCommon.Classes
{
	/// <summary>
	/// The public properties read and write their backing fields directly, with no validation or
	/// conversion. The non-zero starting values come from the field initializers at the bottom of
	/// the class (FumeLevel -1, FumeExtent 'A', constraints 1 and 2, empty strings, empty lists),
	/// and ReadXml passes the current field values as its fallbacks.
	/// </summary>
	[XSerializable]
	public class SPBlastOutcomes : IXmlSerializable
	{
		/// <summary>
		/// Does nothing itself; every default comes from a field initializer, so a new instance is
		/// already complete enough to serialize.
		/// </summary>
		public SPBlastOutcomes()
		{
		}

		public int BlastClass
		{
			get { return this._BlastClass; }
			set { this._BlastClass = value; }
		}

		public double CloudCover
		{
			get { return this._CloudCover; }
			set { this._CloudCover = value; }
		}

		public double WindSpeed
		{
			get { return this._WindSpeed; }
			set { this._WindSpeed = value; }
		}

		public string Direction
		{
			get { return this._Direction; }
			set { this._Direction = value; }
		}

		/// <summary>
		/// Starts at -1 until it is set or read from XML.
		/// </summary>
		public int FumeLevel
		{
			get { return this._FumeLevel; }
			set { this._FumeLevel = value; } 
		}

		/// <summary>
		/// Only one character is kept. WriteXml stores it as a one-character string, and ReadXml
		/// takes back just the first character.
		/// </summary>
		public char FumeExtent
		{
			get { return this._FumeExtent; }
			set { this._FumeExtent = value; }
		}

		public double MaxDimLT
		{
			get { return this._MaxDimLT; }
			set { this._MaxDimLT = value; }
		}

		public double MaxDimBetween
		{
			get { return this._MaxDimBetween; }
			set { this._MaxDimBetween = value; }
		}

		public double MaxDimGT
		{
			get { return this._MaxDimGT; }
			set { this._MaxDimGT = value; }
		}

		public string CustomerComment
		{
			get { return this._CustomerComment; }
			set { this._CustomerComment = value; }
		}

		public string IntComment
		{
			get { return this._IntComment; }
			set { this._IntComment = value; }
		}

		/// <summary>
		/// Starts at 1 from its field initializer, unlike most numeric fields, which start at 0.
		/// </summary>
		public double MaxDimLTConstraint
		{
			get { return this._MaxDimLTConstraint; }
			set { this._MaxDimLTConstraint = value; }
		}

		/// <summary>
		/// Starts at 2 from its field initializer.
		/// </summary>
		public double MaxDimGTConstraint
		{
			get { return this._MaxDimGTConstraint; }
			set { this._MaxDimGTConstraint = value; }
		}

		public double Throw
		{
			get { return this._Throw; }
			set { this._Throw = value; }
		}

		public double RockPileHeight
		{
			get { return this._RockPileHeight; }
			set { this._RockPileHeight = value; }
		}

		public double PowerTroughWidth
		{
			get { return this._PowerTroughWidth; }
			set { this._PowerTroughWidth = value; }
		}

		public double PowerTroughHeight
		{
			get { return this._PowerTroughHeight; }
			set { this._PowerTroughHeight = value; }
		}

		public string ProfileComment
		{
			get { return this._ProfileComment; }
			set { this._ProfileComment = value; }
		}

		public double SideBreak
		{
			get { return this._SideBreak; }
			set { this._SideBreak = value; }
		}

		public double BackBreak
		{
			get { return this._BackBreak; }
			set { this._BackBreak = value; }
		}

		public string OverBreakComment
		{
			get { return this._OverBreakComment; }
			set { this._OverBreakComment = value; }
		}

		public double KPIThrow
		{
			get { return this._KPIThrow; }
			set { this._KPIThrow = value; }
		}

		public double KPIFragmentation
		{
			get { return this._KPIFragmentation; }
			set { this._KPIFragmentation = value; }
		}

		public double KPIDigability
		{
			get { return this._KPIDigability; }
			set { this._KPIDigability = value; }
		}

		public double KPIEnviromentals
		{
			get { return this._KPIEnviromentals; }
			set { this._KPIEnviromentals = value; }
		}

		public double KPIScheduleFiring
		{
			get { return this._KPIScheduleFiring; }
			set { this._KPIScheduleFiring = value; }
		}

		public string KPIThrowComment
		{
			get { return this._KPIThrowComment; }
			set { this._KPIThrowComment = value; }
		}

		public string KPIFragmentationComment
		{
			get { return this._KPIFragmentationComment; }
			set { this._KPIFragmentationComment = value; }
		}

		public string KPIDigabilityComment
		{
			get { return this._KPIDigabilityComment; }
			set { this._KPIDigabilityComment = value; }
		}

		public string KPIEnviromentalsComment
		{
			get { return this._KPIEnviromentalsComment; }
			set { this._KPIEnviromentalsComment = value; }
		}

		public string KPIScheduleFiringComment
		{
			get { return this._KPIScheduleFiringComment; }
			set { this._KPIScheduleFiringComment = value; }
		}

		public int NoBlastholes
		{
			get { return this._NoBlastholes; }
			set { this._NoBlastholes = value; }
		}

		public double Diameter
		{
			get { return this._Diameter; }
			set { this._Diameter = value; }
		}

		public double BenchHeight
		{
			get { return this._BenchHeight; }
			set { this._BenchHeight = value; }
		}

		public double Burden
		{
			get { return this._Burden; }
			set { this._Burden = value; }
		}

		public double Spacing
		{
			get { return this._Spacing; }
			set { this._Spacing = value; }
		}

		public double Stemming
		{
			get { return this._Stemming; }
			set { this._Stemming = value; }
		}

		public double Subdrill
		{
			get { return this._Subdrill; }
			set { this._Subdrill = value; }
		}

		public double MIC
		{
			get { return this._MIC; }
			set { this._MIC = value; }
		}

		public double PowderFactor
		{
			get { return this._PowderFactor; }
			set { this._PowderFactor = value; }
		}

		public double BlastVolume
		{
			get { return this._BlastVolume; }
			set { this._BlastVolume = value; }
		}

		public double DrillMetres
		{
			get { return this._DrillMetres; }
			set { this._DrillMetres = value; }
		}

		public double HoleAngle
		{
			get { return this._HoleAngle; }
			set { this._HoleAngle = value; }
		}

		public int NoBlastholesAct
		{
			get { return this._NoBlastholesAct; }
			set { this._NoBlastholesAct = value; }
		}

		public double DiameterAct
		{
			get { return this._DiameterAct; }
			set { this._DiameterAct = value; }
		}

		public double BenchHeightAct
		{
			get { return this._BenchHeightAct; }
			set { this._BenchHeightAct = value; }
		}

		public double BurdenAct
		{
			get { return this._BurdenAct; }
			set { this._BurdenAct = value; }
		}

		public double SpacingAct
		{
			get { return this._SpacingAct; }
			set { this._SpacingAct = value; }
		}

		public double StemmingAct
		{
			get { return this._StemmingAct; }
			set { this._StemmingAct = value; }
		}

		public double SubdrillAct
		{
			get { return this._SubdrillAct; }
			set { this._SubdrillAct = value; }
		}

		public double MICAct
		{
			get { return this._MICAct; }
			set { this._MICAct = value; }
		}

		public double PowderFactorAct
		{
			get { return this._PowderFactorAct; }
			set { this._PowderFactorAct = value; }
		}

		public double BlastVolumeAct
		{
			get { return this._BlastVolumeAct; }
			set { this._BlastVolumeAct = value; }
		}

		public double DrillMetresAct
		{
			get { return this._DrillMetresAct; }
			set { this._DrillMetresAct = value; }
		}

		public double HoleAngleAct
		{
			get { return this._HoleAngleAct; }
			set { this._HoleAngleAct = value; }
		}

		/// <summary>
		/// The field starts as an empty list. ReadXml fills whatever list is held at the time it
		/// runs, so a list assigned here before reading is the one that receives the readings.
		/// </summary>
		public List<VibrationRecord> EnvironmentReadings
		{
			get { return this._EnvironmentReadings; }
			set { this._EnvironmentReadings = value; }
		}

		/// <summary>
		/// Like EnvironmentReadings, ReadXml fills the list held when it runs rather than replacing
		/// it.
		/// </summary>
		public List<ResourceUsage> Resources
		{
			get { return this._Resources; }
			set { this._Resources = value; }
		}

		/// <summary>
		/// Backed by _ProductReconcile and stored in XML under the element name "ProductReconcile".
		/// The bool is passed through as is.
		/// </summary>
		public bool ProductNotReconcile
		{
			get { return this._ProductReconcile; }
			set { this._ProductReconcile = value; }
		}

		/// <summary>
		/// Backed by _ProductReconcileReason, stored under "ProductReconcileReason", and starts as
		/// an empty string.
		/// </summary>
		public string ProductNotReconcileReason
		{
			get { return this._ProductReconcileReason; }
			set { this._ProductReconcileReason = value; }
		}
		
		public string EvaluationComment
		{
			get { return _EvaluationComment; }
			set { _EvaluationComment = value; }
		}

		public string CustomerEvaluationComment
		{
			get { return _CustomerEvaluationComment; }
			set { _CustomerEvaluationComment = value; }
		}

		#region IXmlSerializable Members

		/// <summary>
		/// Implemented explicitly, so this and the two methods below are reachable only through an
		/// IXmlSerializable reference.
		/// </summary>
		XmlSchema IXmlSerializable.GetSchema()
		{
			// In order to correctly serialize we do not return any schema.
			return null;
		}

		/// <summary>
		/// Requires the reader to be an XmlExtendedReader. Any other reader leaves xr null, and the
		/// first call throws. Each value read passes the field's current value as its fallback
		/// argument, and the elements are taken in the same sequence WriteXml emits them.
		/// </summary>
		void IXmlSerializable.ReadXml(XmlReader reader)
		{
			XmlExtendedReader xr = reader as XmlExtendedReader;

			this._CloudCover = xr.ReadDouble("CloudCover",  this._CloudCover);
			this._WindSpeed = xr.ReadDouble("WindSpeed",  this._WindSpeed);
			this._MIC = xr.ReadDouble("MIC",  this._MIC);
			this._Direction = xr.ReadString("Direction",  this._Direction);
			this._MaxDimLT = xr.ReadDouble("MaxDimLT",  this._MaxDimLT);
			this._MaxDimBetween = xr.ReadDouble("MaxDimBetween",  this._MaxDimBetween);
			this._MaxDimGT = xr.ReadDouble("MaxDimGT",  this._MaxDimGT);
			this._CustomerComment = xr.ReadString("CustomerComment",  this._CustomerComment);
			this._IntComment = xr.ReadString("IntComment",  this._IntComment);
			this._Throw = xr.ReadDouble("Throw",  this._Throw);
			this._RockPileHeight = xr.ReadDouble("RockPileHeight",  this._RockPileHeight);
			this._PowerTroughWidth = xr.ReadDouble("PowerTroughWidth",  this._PowerTroughWidth);
			this._PowerTroughHeight = xr.ReadDouble("PowerTroughHeight",  this._PowerTroughHeight);
			this._ProfileComment = xr.ReadString("ProfileComment",  this._ProfileComment);
			this._SideBreak = xr.ReadDouble("SideBreak",  this._SideBreak);
			this._BackBreak = xr.ReadDouble("BackBreak",  this._BackBreak);
			this._OverBreakComment = xr.ReadString("OverBreakComment",  this._OverBreakComment);
			this._KPIThrow = xr.ReadDouble("KPIThrow",  this._KPIThrow);
			this._KPIFragmentation = xr.ReadDouble("KPIFragmentation",  this._KPIFragmentation);
			this._KPIDigability = xr.ReadDouble("KPIDigability",  this._KPIDigability);
			this._KPIEnviromentals = xr.ReadDouble("KPIEnviromentals",  this._KPIEnviromentals);
			this._KPIScheduleFiring = xr.ReadDouble("KPIScheduleFiring",  this._KPIScheduleFiring);
			this._KPIThrowComment = xr.ReadString("KPIThrowComment",  this._KPIThrowComment);
			this._KPIFragmentationComment = xr.ReadString("KPIFragmentationComment",  this._KPIFragmentationComment);
			this._KPIDigabilityComment = xr.ReadString("KPIDigabilityComment",  this._KPIDigabilityComment);
			this._KPIEnviromentalsComment = xr.ReadString("KPIEnviromentalsComment",  this._KPIEnviromentalsComment);
			this._KPIScheduleFiringComment = xr.ReadString("KPIScheduleFiringComment",  this._KPIScheduleFiringComment);
			this._NoBlastholes = xr.ReadInt("NoBlastholes",  this._NoBlastholes);
			this._Diameter = xr.ReadDouble("Diameter",  this._Diameter);
			this._BenchHeight = xr.ReadDouble("BenchHeight",  this._BenchHeight);
			this._Burden = xr.ReadDouble("Burden",  this._Burden);
			this._Spacing = xr.ReadDouble("Spacing",  this._Spacing);
			this._Stemming = xr.ReadDouble("Stemming",  this._Stemming);
			this._Subdrill = xr.ReadDouble("Subdrill",  this._Subdrill);
			// ReadList fills the existing list instance instead of returning a new one, so the
			// field keeps its reference.
			xr.ReadList("EnvironmentReadings", this._EnvironmentReadings);
			this._MaxDimGTConstraint = xr.ReadDouble("MaxDimGTConstraint",  this._MaxDimGTConstraint);
			this._MaxDimLTConstraint = xr.ReadDouble("MaxDimLTConstraint",  this._MaxDimLTConstraint);
			xr.ReadList("Resources", this._Resources);
			this._PowderFactor = xr.ReadDouble("PowderFactor",  this._PowderFactor);
			this._BlastVolume = xr.ReadDouble("BlastVolume",  this._BlastVolume);
			this._NoBlastholesAct = xr.ReadInt("NoBlastholesAct",  this._NoBlastholesAct);
			this._DiameterAct = xr.ReadDouble("DiameterAct",  this._DiameterAct);
			this._BenchHeightAct = xr.ReadDouble("BenchHeightAct",  this._BenchHeightAct);
			this._BurdenAct = xr.ReadDouble("BurdenAct",  this._BurdenAct);
			this._SpacingAct = xr.ReadDouble("SpacingAct",  this._SpacingAct);
			this._StemmingAct = xr.ReadDouble("StemmingAct",  this._StemmingAct);
			this._SubdrillAct = xr.ReadDouble("SubdrillAct",  this._SubdrillAct);
			this._PowderFactorAct = xr.ReadDouble("PowderFactorAct",  this._PowderFactorAct);
			this._BlastVolumeAct = xr.ReadDouble("BlastVolumeAct",  this._BlastVolumeAct);
			this._MICAct = xr.ReadDouble("MICAct",  this._MICAct);
			// This element fills the field exposed as ProductNotReconcile.
			this._ProductReconcile = xr.ReadBool("ProductReconcile",  this._ProductReconcile);
			this._ProductReconcileReason = xr.ReadString("ProductReconcileReason",  this._ProductReconcileReason);
			this._BlastClass = xr.ReadInt("BlastClass",  this._BlastClass);
			this._FumeLevel = xr.ReadInt("FumeLevel",  this._FumeLevel);
			// FumeExtent comes back as a string with "A" as its fallback. A null or empty result
			// gives 'A'; otherwise only the first character is kept, so "B" gives 'B' and "BC"
			// also gives 'B'.
			string fe = xr.ReadString("FumeExtent",  "A");
			if (string.IsNullOrEmpty(fe))
			{
				this._FumeExtent = 'A';
			}
			else
			{ 
				this._FumeExtent = fe[0];
			}
			this._EvaluationComment = xr.ReadString("EvaluationComment", this._EvaluationComment);
			this._CustomerEvaluationComment = xr.ReadString("CustomerEvaluationComment", this._CustomerEvaluationComment);
			this._DrillMetres = xr.ReadDouble("DrillMetres",  this._DrillMetres);
			this._DrillMetresAct = xr.ReadDouble("DrillMetresAct",  this._DrillMetresAct);
			this._HoleAngle = xr.ReadDouble("HoleAngle",  this._HoleAngle);
			this._HoleAngleAct = xr.ReadDouble("HoleAngleAct",  this._HoleAngleAct);
		}

		/// <summary>
		/// Requires the writer to be an XmlExtendedWriter; any other writer makes the first call
		/// throw. Fields are written in exactly the order ReadXml consumes them, so a new field
		/// must be added at matching positions in both methods.
		/// </summary>
		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			XmlExtendedWriter xw = writer as XmlExtendedWriter;

			xw.WriteValue("CloudCover",  this._CloudCover);
			xw.WriteValue("WindSpeed",  this._WindSpeed);
			xw.WriteValue("MIC",  this._MIC);
			xw.WriteValue("Direction",  this._Direction);
			xw.WriteValue("MaxDimLT",  this._MaxDimLT);
			xw.WriteValue("MaxDimBetween",  this._MaxDimBetween);
			xw.WriteValue("MaxDimGT",  this._MaxDimGT);
			xw.WriteValue("CustomerComment",  this._CustomerComment);
			xw.WriteValue("IntComment",  this._IntComment);
			xw.WriteValue("Throw",  this._Throw);
			xw.WriteValue("RockPileHeight",  this._RockPileHeight);
			xw.WriteValue("PowerTroughWidth",  this._PowerTroughWidth);
			xw.WriteValue("PowerTroughHeight",  this._PowerTroughHeight);
			xw.WriteValue("ProfileComment",  this._ProfileComment);
			xw.WriteValue("SideBreak",  this._SideBreak);
			xw.WriteValue("BackBreak",  this._BackBreak);
			xw.WriteValue("OverBreakComment",  this._OverBreakComment);
			xw.WriteValue("KPIThrow",  this._KPIThrow);
			xw.WriteValue("KPIFragmentation",  this._KPIFragmentation);
			xw.WriteValue("KPIDigability",  this._KPIDigability);
			xw.WriteValue("KPIEnviromentals",  this._KPIEnviromentals);
			xw.WriteValue("KPIScheduleFiring",  this._KPIScheduleFiring);
			xw.WriteValue("KPIThrowComment",  this._KPIThrowComment);
			xw.WriteValue("KPIFragmentationComment",  this._KPIFragmentationComment);
			xw.WriteValue("KPIDigabilityComment",  this._KPIDigabilityComment);
			xw.WriteValue("KPIEnviromentalsComment",  this._KPIEnviromentalsComment);
			xw.WriteValue("KPIScheduleFiringComment",  this._KPIScheduleFiringComment);

			xw.WriteValue("NoBlastholes",  this._NoBlastholes);
			xw.WriteValue("Diameter",  this._Diameter);
			xw.WriteValue("BenchHeight",  this._BenchHeight);
			xw.WriteValue("Burden",  this._Burden);
			xw.WriteValue("Spacing",  this._Spacing);
			xw.WriteValue("Stemming",  this._Stemming);
			xw.WriteValue("Subdrill",  this._Subdrill);

			// Written between Subdrill and MaxDimGTConstraint, the same place ReadXml reads it.
			xw.WriteList("EnvironmentReadings", this._EnvironmentReadings);

			xw.WriteValue("MaxDimGTConstraint",  this._MaxDimGTConstraint);
			xw.WriteValue("MaxDimLTConstraint",  this._MaxDimLTConstraint);

			xw.WriteList("Resources", this._Resources);
			xw.WriteValue("PowderFactor",  this._PowderFactor);
			xw.WriteValue("BlastVolume",  this._BlastVolume);

			xw.WriteValue("NoBlastholesAct", this._NoBlastholesAct);
			xw.WriteValue("DiameterAct",  this._DiameterAct);
			xw.WriteValue("BenchHeightAct",  this._BenchHeightAct);
			xw.WriteValue("BurdenAct",  this._BurdenAct);
			xw.WriteValue("SpacingAct",  this._SpacingAct);
			xw.WriteValue("StemmingAct",  this._StemmingAct);
			xw.WriteValue("SubdrillAct",  this._SubdrillAct);
			xw.WriteValue("PowderFactorAct",  this._PowderFactorAct);
			xw.WriteValue("BlastVolumeAct",  this._BlastVolumeAct);
			xw.WriteValue("MICAct",  this._MICAct);

			xw.WriteValue("ProductReconcile",  this._ProductReconcile);
			xw.WriteValue("ProductReconcileReason",  this._ProductReconcileReason);

			xw.WriteValue("BlastClass",  this._BlastClass);
			xw.WriteValue("FumeLevel",  this._FumeLevel);
			// The char goes out as a one-character string, which ReadXml turns back into a char
			// through fe[0].
			xw.WriteValue("FumeExtent",  this._FumeExtent.ToString());

			xw.WriteValue("EvaluationComment", this._EvaluationComment);
			xw.WriteValue("CustomerEvaluationComment", this._CustomerEvaluationComment);

			xw.WriteValue("DrillMetres",  this._DrillMetres);
			xw.WriteValue("DrillMetresAct",  this._DrillMetresAct);
			xw.WriteValue("HoleAngle",  this._HoleAngle);
			xw.WriteValue("HoleAngleAct",  this._HoleAngleAct);
		}
		#endregion

		private int _BlastClass;
		private double _CloudCover;
		private double _WindSpeed;
		private string _Direction;
		/// <summary>
		/// -1 is the starting fume level, used until a value is set or read.
		/// </summary>
		private int _FumeLevel = -1;
		/// <summary>
		/// 'A' matches the fallback ReadXml uses when FumeExtent is missing or empty.
		/// </summary>
		private char _FumeExtent = 'A';
		private double _MaxDimLT;
		private double _MaxDimBetween;
		private double _MaxDimGT;
		private double _MaxDimLTConstraint = 1;
		private double _MaxDimGTConstraint = 2;
		private string _CustomerComment;
		private string _IntComment;
		private double _Throw;
		private double _RockPileHeight;
		private double _PowerTroughWidth;
		private double _PowerTroughHeight;
		private string _ProfileComment;
		private double _SideBreak;
		private double _BackBreak;
		private string _OverBreakComment;

		private double _KPIThrow;
		private double _KPIFragmentation;
		private double _KPIDigability;
		private double _KPIEnviromentals;
		private double _KPIScheduleFiring;

		private string _KPIThrowComment;
		private string _KPIFragmentationComment;
		private string _KPIDigabilityComment;
		private string _KPIEnviromentalsComment;
		private string _KPIScheduleFiringComment;

		private int _NoBlastholes;
		private double _Diameter;
		private double _BenchHeight;
		private double _Burden;
		private double _Spacing;
		private double _Stemming;
		private double _Subdrill;
		private double _MIC;
		private double _PowderFactor;
		private double _BlastVolume;
		private double _DrillMetres;
		private double _HoleAngle;
		/// <summary>
		/// Created up front so ReadXml can fill it and callers can add to it without a null check.
		/// </summary>
		private List<VibrationRecord> _EnvironmentReadings = new List<VibrationRecord> ();

		private int _NoBlastholesAct;
		private double _DiameterAct;
		private double _BenchHeightAct;
		private double _BurdenAct;
		private double _SpacingAct;
		private double _StemmingAct;
		private double _SubdrillAct;
		private double _MICAct;
		private double _PowderFactorAct;
		private double _BlastVolumeAct;
		/// <summary>
		/// Created up front for the same reason as _EnvironmentReadings.
		/// </summary>
		private List<ResourceUsage> _Resources = new List<ResourceUsage> ();
		private double _DrillMetresAct;
		private double _HoleAngleAct;

		private bool _ProductReconcile;
		/// <summary>
		/// These strings start empty rather than null, unlike the other comment strings above.
		/// </summary>
		private string _ProductReconcileReason = "";
		private string _EvaluationComment = "";
		private string _CustomerEvaluationComment = "";
	}

	/// <summary>
	/// One vibration and airblast reading at a named location. PPV, Airblast and Distance are
	/// stored in internal units; only their properties convert through UnitsMgr, while the
	/// constructor, XML and Clone use the stored values directly.
	/// </summary>
	[XSerializable]
	public class VibrationRecord : IXmlSerializable, ICloneable
	{
		public VibrationRecord()
		{
		}

		/// <summary>
		/// Assigns the fields directly and skips the unit conversion the properties do, so the
		/// three measurements must already be in internal units. Clone relies on this to copy
		/// values without converting them.
		/// </summary>
		public VibrationRecord(string location, double ppv, double airblast, double distance, bool noTrigger)
		{
			this._Location = location;
			this._PPV = ppv;
			this._Airblast = airblast;
			this._Distance = distance;
			this._NoTrigger = noTrigger;
		}

		private string _Location;
		private double _PPV;
		private double _Airblast;
		private double _Distance;
		private bool _NoTrigger;

		public string Location 
		{ 
			set { this._Location = value; }
			get { return this._Location; } 
		}

		public double PPV
		{
			// The setter converts an external value into internal PPV units with ConvertExternal,
			// and the getter converts the stored value back with Convert. Setting and then getting
			// returns the value in external units, apart from any rounding in the conversion.
			set { this._PPV = UnitsMgr.ConvertExternal(value, UnitType.PPV); }
			get { return UnitsMgr.Convert(_PPV, UnitType.PPV); }
		}

		public double Airblast
		{
			// Same conversion pair as PPV, using the Airblast unit type.
			set { this._Airblast = UnitsMgr.ConvertExternal(value, UnitType.Airblast); }
			get { return UnitsMgr.Convert(_Airblast, UnitType.Airblast); }
		}

		public double Distance
		{
			// Same conversion pair as PPV, using the Length unit type.
			set { this._Distance = UnitsMgr.ConvertExternal(value, UnitType.Length); }
			get { return UnitsMgr.Convert(_Distance, UnitType.Length); }
		}

		public bool NoTrigger
		{
			set { this._NoTrigger = value; }
			get { return this._NoTrigger; } 
		}

		#region IXmlSerializable Members

		public XmlSchema GetSchema()
		{
			// In order to correctly serialize we do not return any schema.
			return null;
		}

		/// <summary>
		/// Requires an XmlExtendedReader. Values go straight into the fields with no UnitsMgr
		/// conversion, because the XML already holds internal units. Each read falls back on the
		/// field's current value.
		/// </summary>
		public void ReadXml(XmlReader reader)
		{
			XmlExtendedReader xr = reader as XmlExtendedReader;
			this._Location = xr.ReadString("Location",  this._Location);
			this._PPV = xr.ReadDouble("PPV", _PPV);
			this._Airblast = xr.ReadDouble("Airblast", _Airblast);
			this._Distance = xr.ReadDouble("Distance", _Distance);
			this._NoTrigger = xr.ReadBool("NoTrigger",  this._NoTrigger);
		}

		/// <summary>
		/// Writes the fields rather than the properties, so the XML holds internal units whatever
		/// the current unit setting.
		/// </summary>
		public void WriteXml(XmlWriter writer)
		{
			XmlExtendedWriter xw = writer as XmlExtendedWriter;
			
			xw.WriteValue("Location",  this._Location);
			xw.WriteValue("PPV", _PPV);
			xw.WriteValue("Airblast", _Airblast);
			xw.WriteValue("Distance", _Distance);
			xw.WriteValue("NoTrigger",  this._NoTrigger);

		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// Builds the copy through the field-assigning constructor, so the clone holds the same
		/// internal values without going out to external units and back.
		/// </summary>
		public object Clone()
		{
			VibrationRecord vibrationRecord = new VibrationRecord(this._Location,
																this._PPV,
																this._Airblast,
																this._Distance,
																this._NoTrigger);
			return vibrationRecord;
		}

		#endregion
	}

}
