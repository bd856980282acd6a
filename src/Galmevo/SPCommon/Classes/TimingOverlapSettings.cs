/*
 * Holds the options of a timing overlap view: graph mode, time envelope, optional monitor point,
 * air velocity use, design state and a name. The options are saved and loaded through the extended
 * XML reader and writer, and Clone copies them field by field.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using Calnoza.Utils.IO;

namespace Galmevo.SPCommon.Classes
{
	[XSerializable]
	public class TimingOverlapSettings : System.Xml.Serialization.IXmlSerializable, ICloneable
	{
        public enum GraphModeType {Charges, Weight, PPV}
        public enum DesignStateType { Design, UpdatedDesign, DesignAndActuals, ActualsOnly }

        private string _Name = String.Empty;
        /// <summary>
        /// With no initializer, GraphMode starts as Charges, the enum's first value.
        /// </summary>
        private GraphModeType _GraphMode;
        private double _TimeEnvelope = 8.0;
        /// <summary>
        /// Null means no monitor point is set; it is written and read as a nullable Guid.
        /// </summary>
        private Guid? _MonitorPoint = null;
        private bool _UseAirVelocity = false;
        private DesignStateType _DesignState=DesignStateType.UpdatedDesign;

		public TimingOverlapSettings()
		{

		}

		public string Name
		{
			get { return _Name; }
			set{ _Name = value;}
		}

		public GraphModeType GraphMode
		{
			get { return _GraphMode; }
			set { _GraphMode = value; }
		}

		public double TimeEnvelope
		{
			get { return _TimeEnvelope; }
			set { _TimeEnvelope = value; }
		}

		public Guid? MonitorPoint
		{
			get { return _MonitorPoint; }
			set { _MonitorPoint = value; }
		}

		public bool UseAirVelocity
		{
			get { return _UseAirVelocity; }
			set { _UseAirVelocity = value; }
		}

		public DesignStateType DesignState
		{
			get { return _DesignState; }
			set{_DesignState = value;}
		}

		#region IXmlSerializable Members

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			// Reads in the same order WriteXml writes; TimeEnvelope, UseAirVelocity and Name keep
			// their current values when their elements are absent.
			XmlExtendedReader extReader = reader as XmlExtendedReader;

			_GraphMode = (GraphModeType)extReader.ReadEnum("GraphMode", typeof(GraphModeType));
			_TimeEnvelope = extReader.ReadDouble("TimeEnvelope", _TimeEnvelope);
			_MonitorPoint = extReader.ReadNullableGuid("MonitorPoint");
			_UseAirVelocity = extReader.ReadBool("UseAirVelocity", _UseAirVelocity);
			_DesignState = (DesignStateType)extReader.ReadEnum("DesignState", typeof(DesignStateType));
			// When DesignState is missing, as Found reports, it falls back to UpdatedDesign, the
			// same default a new instance has.
			if (!extReader.Found)
				_DesignState = DesignStateType.UpdatedDesign;
			_Name = extReader.ReadString("Name", _Name);
		}

		public void WriteXml(XmlWriter writer)
		{
			XmlExtendedWriter extWriter = writer as XmlExtendedWriter;

			extWriter.WriteValue("GraphMode", _GraphMode);
			extWriter.WriteValue("TimeEnvelope", _TimeEnvelope);
			extWriter.WriteValue("MonitorPoint", _MonitorPoint);
			extWriter.WriteValue("UseAirVelocity", _UseAirVelocity);
			extWriter.WriteValue("DesignState", _DesignState);
			extWriter.WriteValue("Name", _Name);
		}

		#endregion

		#region ICloneable Members

		public object Clone()
		{
			// Every field is a value type or a string, so the copy shares nothing mutable with the
			// source.
			return new TimingOverlapSettings
			{
				_Name = _Name, 
				_GraphMode = _GraphMode, 
				_TimeEnvelope = _TimeEnvelope,
				_MonitorPoint = _MonitorPoint, 
				_UseAirVelocity = _UseAirVelocity, 
				_DesignState = _DesignState
			};
		}

		#endregion
	}
}
