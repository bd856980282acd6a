/*
 * Models a drill as a resource with ResType DRLL, numeric limits and a custom flag. The diameter
 * drives its identity: GetRID embeds it with two decimals, CompareTo treats diameters within 0.1
 * as equal, and the static helpers rebuild a custom-drill RID from a diameter, with source AUS and
 * the stUserDrill name, then look it up in an RMResourceMgr. ReadXml and WriteXml handle the
 * fields in the same order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils.IO;
using static QuateLio.UndoManager;
using Galmevo.RMLibrary.Forms;
using Galmevo.RMLibrary.Properties;
using QuateLio;
using Galmevo.WinForms;

namespace Galmevo.RMLibrary
{
	[XSerializable]
	public class DrillResource : BaseResource, IXmlSerializable
	{
		private double _MaxDepth;
		private double _MaxAngle;
		private double _Diameter;
		private double _PenetrationRate;
		private double _EffDiam;
		private bool _Custom;

		public double MaxDepth
		{
			get { return _MaxDepth; }
			set { _MaxDepth = value; }
		}

		public double MaxAngle
		{
			get { return _MaxAngle; }
			set { _MaxAngle = value; }
		}

		public double Diameter
		{
			get { return _Diameter; }
			set { _Diameter = value; }
		}

		public double PenetrationRate
		{
			get { return _PenetrationRate; }
			set { _PenetrationRate = value; }
		}

		public double EffDiam
		{
			get { return _EffDiam; }
			set { _EffDiam = value; }
		}

		public bool Custom
		{
			get { return _Custom; }
			set { _Custom = value; }
		}

		public DrillResource()
		{
			ResType = "DRLL";
			_Custom = false;
		}

		public XmlSchema GetSchema()
		{
			return null;
		}

		public override void ReadXml(XmlReader reader)
		{
			base.ReadXml(reader);

			XmlExtendedReader xr = reader as XmlExtendedReader;

			_MaxDepth = xr.ReadDouble("MaxDepth");
			_MaxAngle = xr.ReadDouble("MaxAngle");
			_Diameter = xr.ReadDouble("Diameter");
			_PenetrationRate = xr.ReadDouble("PenetrationRate");
			_EffDiam = xr.ReadDouble("EffDiam");
			_Custom = xr.ReadBool("Custom", false);
		}

		public override void WriteXml(XmlWriter writer)
		{
			base.WriteXml(writer);

			XmlExtendedWriter xw = writer as XmlExtendedWriter;
			xw.WriteValue("MaxDepth", _MaxDepth);
			xw.WriteValue("MaxAngle", _MaxAngle);
			xw.WriteValue("Diameter", _Diameter);
			xw.WriteValue("PenetrationRate", _PenetrationRate);
			xw.WriteValue("EffDiam", _EffDiam);
			xw.WriteValue("Custom", _Custom);
		}

		public override int CompareTo(object obj)
		{
			int result = base.CompareTo(obj);

			if (result != 0)
				return result;

			// Reached only when the base comparison ties, and obj must then be a DrillResource.
			// Diameters closer than 0.1 count as equal: 89.00 against 89.05 gives 0, while 89.00
			// against 89.20 falls through and gives -1.
			if (Math.Abs(_Diameter - (obj as DrillResource)._Diameter) < 0.1)
				return 0;

			result = _Diameter.CompareTo((obj as DrillResource)._Diameter);

			return result;
		}

		public override string ToString() { return GetRID(); }
		/// <summary>
		/// Calls BaseResource's ToString, not the override above, then appends the formatted
		/// diameter.
		/// </summary>
		public string ToFullString() { return base.ToString() + "," + DiameterStr(); }

		public string DisplayStr()
		{
			return string.Format("{0} {1}{2}", _Name, UnitsMgr.Convert(_Diameter, UnitType.Diameter), UnitsMgr.UnitStr(UnitType.Diameter));
		}

		public override object Clone()
		{
			DrillResource newDrillResource = new DrillResource();
			newDrillResource.AssignData(this, default(AssignDataType));
			return newDrillResource;
		}

		public override void AssignData(object anObj, AssignDataType assignType)
		{
			base.AssignData(anObj, assignType);

			DrillResource v = anObj as DrillResource;
			if (v == null)
			{
				throw new ArgumentException("Attempted AssignData from non DrillResource object");
			}

			_MaxDepth = v._MaxDepth;
			_MaxAngle = v._MaxAngle;
			_Diameter = v._Diameter;
			_PenetrationRate = v._PenetrationRate;
			_EffDiam = v._EffDiam;
			_Custom = v._Custom;
			// Don't do daughter objects here
		}

		public override string GetRID()
		{
			// Invariant culture keeps a dot as the decimal separator, so the diameter never adds a
			// comma-separated field: diameter 89 gives DRLL,S,N,89.00 and 102.456 gives
			// DRLL,S,N,102.46.
			return "DRLL," + Source + "," + Name + "," + Diameter.ToString("#0.00", CultureInfo.InvariantCulture);
		}

		public override string GetGRID()
		{
			// This class never assigns CosmosID or CosmosVariantID, so both must hold values
			// before this is called.
			return CosmosID.Value.ToString() + "," + CosmosVariantID.Value.ToString();
		}

		public override string GetEditStr()
		{
			return string.Format("{0}\t{1}\t{2}\t{3} {4}{5}",
				StrResources.stDrill,
				Source,
				Abbrev,
				StrResources.stDiameter,
				UnitsMgr.DisplayStr(_Diameter, UnitType.Diameter, "F1"),
				UnitsMgr.UnitStr(UnitType.Diameter));
		}

		public override bool Verify(List<string> messages)
		{
			// Every check runs even after one fails, so messages collects all problems; diameter
			// and effective diameter must be at least 1, the other limits at least 0. A drill with
			// Diameter 0.5 and MaxAngle -1 adds two messages and returns false.
			bool result = base.Verify(messages);

			if (ResType != "DRLL")
			{
				messages.Add(string.Format("Invalid resource type {1} in resource {0}", GetEditStr(), ResType));
				result = false;
			}
			if (_MaxDepth < 0)
			{
				messages.Add(string.Format("Invalid max depth {1} in resource {0}", GetEditStr(), _MaxDepth));
				result = false;
			}
			if (_MaxAngle < 0)
			{
				messages.Add(string.Format("Invalid max angle {1} in resource {0}", GetEditStr(), _MaxAngle));
				result = false;
			}
			if (_Diameter < 1)
			{
				messages.Add(string.Format("Invalid diameter {1} in resource {0}", GetEditStr(), _Diameter));
				result = false;
			}
			if (_PenetrationRate < 0)
			{
				messages.Add(string.Format("Invalid penetration rate {1} in resource {0}", GetEditStr(), _PenetrationRate));
				result = false;
			}
			if (_EffDiam < 1)
			{
				messages.Add(string.Format("Invalid effective diameter {1} in resource {0}", GetEditStr(), _EffDiam));
				result = false;
			}

			return result;
		}

		public string DiameterStr()
		{
			return UIEditControlsMgr.DecimalFormatStr("DIAMETER", _Diameter, UnitType.Diameter);
		}

		public static DrillResource CreateCustomDrill(RMResourceMgr mgr)
		{
			double diameter = 0;
			// The form can set diameter through the ref argument; when it returns false, null is
			// returned and no lookup happens.
			if (frmCustomDrill.Execute(null, ref diameter))
				return (DrillResource)mgr.GetResource(GetCustomDrillRid("AUS", diameter));

			return null;
		}

		public static DrillResource GetCustomDrill(RMResourceMgr mgr, double diameter)
		{
			return (DrillResource)mgr.GetResource(GetCustomDrillRid("AUS", diameter));
		}

		public static string GetCustomDrillRid(string source, double diameter)
		{
			// Same layout as GetRID, so a drill whose Source is the given source and whose Name is
			// stUserDrill yields an equal RID; diameter 89 gives DRLL,AUS,<stUserDrill
			// text>,89.00.
			return string.Concat("DRLL", ",", source, ",", StrResources.stUserDrill, ",",
				diameter.ToString("#0.00", CultureInfo.InvariantCulture));
		}

		public static DrillResource GetCustomDrill(RMResourceMgr mgr, string drillRID)
		{
			if (string.IsNullOrEmpty(drillRID))
				return null; // avoid null exception
			// Empty fields are dropped, so an RID with an empty source such as DRLL,,N,89.00
			// yields three fields and returns null below.
			string[] fields = drillRID.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			if (fields.Length < 4)
				return null; // not enough fields

			double diameter;
			// Only the fourth field is used; the source and name inside drillRID are ignored, and
			// the lookup always uses source AUS and the stUserDrill name.
			if (!double.TryParse(fields[3], NumberStyles.Float, CultureInfo.InvariantCulture, out diameter))
				return null; // failed to parse diameter

			return GetCustomDrill(mgr, diameter);
		}
	}
}
