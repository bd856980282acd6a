/*
 * Stores a blast field report: a list of per-logger readings plus two free-text fields, the
 * blaster status and field comments. Each class writes its fields as named XML values through the
 * project's extended XML writer and reads them back in the same order. A report holds at least
 * CDDefinitions.MAX_LOGGERS logger entries both after construction and after loading. For undo,
 * Clone builds a fresh object and fills it through AssignData, and the report passes its logger
 * list to a library copy helper.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Galmevo.CommonDesign;
using QuateLio;
using static QuateLio.UndoManager;
using static QuateLio.UndoOperation;

namespace Galmevo.SPCommon
{
	[XSerializable]
	public class SPEBSFieldReport : IXmlSerializable, ICloneable, IUndoDataObject
	{
		private string _BlasterStatus;
		private string _FieldComments;

		/// <summary>
		/// The setter is private and only the initializer assigns it, so the list object stays the
		/// same for the report's lifetime; loading and undo refill it rather than replacing it.
		/// </summary>
		public List<SPEBSFieldReportData> LoggerData { get; private set; } = new List<SPEBSFieldReportData>();
		public string BlasterStatus { get => _BlasterStatus; set => _BlasterStatus = value; }
		public string FieldComments { get => _FieldComments; set => _FieldComments = value; }

		public SPEBSFieldReport()
		{
			// Pre-filling blank entries gives the UI and the serializer one slot per possible
			// logger before any data exists.
			for (int i = 0; i < CDDefinitions.MAX_LOGGERS; i++)
				LoggerData.Add(new SPEBSFieldReportData());
		}

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			// The reader must be an XmlExtendedReader; any other reader makes this null, and the
			// next call then fails.
			XmlExtendedReader xreader = reader as XmlExtendedReader;

			xreader.ReadList("LoggerData", LoggerData);
			// If the stored list is shorter than MAX_LOGGERS, for example a file saved with 4 of 8
			// loggers, blank entries are appended until the count is reached.
			while (LoggerData.Count < CDDefinitions.MAX_LOGGERS)
				LoggerData.Add(new SPEBSFieldReportData());

			// These names and this order must match WriteXml, which writes the list first and then
			// the two strings.
			_BlasterStatus = xreader.ReadString("BlasterStatus");
			_FieldComments = xreader.ReadString("FieldComments");
		}

		/// <summary>
		/// Save the field report in XML format
		/// </summary>
		/// <param name="writer"></param>
		public void WriteXml(XmlWriter writer)
		{
			XmlExtendedWriter xwriter = writer as XmlExtendedWriter;

			xwriter.WriteList("LoggerData", LoggerData);

			xwriter.WriteValue("BlasterStatus", _BlasterStatus);
			xwriter.WriteValue("FieldComments", _FieldComments);

		}

		
		#region IUndoObject methods

		// Clone this instance
		public object Clone()
		{
			SPEBSFieldReport newObject = new SPEBSFieldReport();
			// The new report already holds MAX_LOGGERS blank entries from its constructor, and
			// AssignData then copies this report's values over them.
			newObject.AssignData(this, AssignDataType.Undo);
			return newObject;
		}
		public System.Collections.IList Collection => null;

		public void AssignData(object anObj, AssignDataType assignType)
		{
			// A null argument also fails this test, so it raises the same ArgumentException.
			if (!(anObj is SPEBSFieldReport))
			{
				throw (new ArgumentException("SPEBSFieldReport.AssignData() argument is not a SPEBSFieldReport object"));
			}

			SPEBSFieldReport src = anObj as SPEBSFieldReport;

			// The strings below can be assigned directly because .NET strings are immutable; the
			// list goes through the helper instead.
			CalnozaUtils.DeepCopyList(LoggerData, src.LoggerData);
			_BlasterStatus = src._BlasterStatus;
			_FieldComments = src._FieldComments;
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
			// Each report counts as one unit for the undo manager, whatever the number of logger
			// entries.
			return 1;
		}

		#endregion

	}

	/// <summary>
	/// Holds one logger's figures: the detonator count, leakage, error and time texts at the
	/// logging and final stages, current, and blast errors.
	/// </summary>
	[XSerializable]
	public class SPEBSFieldReportData : IXmlSerializable, ICloneable, IUndoDataObject
	{
		private int _ActualDets;
		private double _LeakageLogging;
		private string _ErrorsLogging;
		private string _TimeLogging;
		private double _LeakageFinal;
		private string _ErrorsFinal;
		private string _TimeFinal;
		private double _Current;
		private string _ErrorsBlast;

		public int ActualDets { get => _ActualDets; set => _ActualDets = value; }
		public double LeakageLogging { get => _LeakageLogging; set => _LeakageLogging = value; }
		public string ErrorsLogging { get => _ErrorsLogging; set => _ErrorsLogging = value; }
		public string TimeLogging { get => _TimeLogging; set => _TimeLogging = value; }
		public double LeakageFinal { get => _LeakageFinal; set => _LeakageFinal = value; }
		public string ErrorsFinal { get => _ErrorsFinal; set => _ErrorsFinal = value; }
		public string TimeFinal { get => _TimeFinal; set => _TimeFinal = value; }
		public double Current { get => _Current; set => _Current = value; }
		public string ErrorsBlast { get => _ErrorsBlast; set => _ErrorsBlast = value; }

		public SPEBSFieldReportData()
		{
			// Numbers start at zero and strings at empty rather than null; padding entries added
			// to a report carry these values.
			_ActualDets = 0;
			_LeakageLogging = 0;
			_ErrorsLogging = "";
			_TimeLogging = "";
			_LeakageFinal = 0;
			_ErrorsFinal = "";
			_TimeFinal = "";
			_Current = 0.0;
			_ErrorsBlast = "";
		}

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			XmlExtendedReader xreader = reader as XmlExtendedReader;

			// Element names and order mirror WriteXml below; a field added to one method must be
			// added to the other at the same position.
			_ActualDets = xreader.ReadInt("ActualDets");
			_LeakageLogging = xreader.ReadDouble("LeakageLogging");
			_ErrorsLogging = xreader.ReadString("ErrorsLogging");
			_TimeLogging = xreader.ReadString("TimeLogging");
			_LeakageFinal = xreader.ReadDouble("LeakageFinal");
			_ErrorsFinal = xreader.ReadString("ErrorsFinal");
			_TimeFinal = xreader.ReadString("TimeFinal");
			_Current = xreader.ReadDouble("Current");
			_ErrorsBlast = xreader.ReadString("ErrorsBlast");
		}

		/// <summary>
		/// Save the logger data in XML format
		/// </summary>
		/// <param name="writer"></param>
		public void WriteXml(XmlWriter writer)
		{
			XmlExtendedWriter xwriter = writer as XmlExtendedWriter;

			xwriter.WriteValue("ActualDets", _ActualDets);
			xwriter.WriteValue("LeakageLogging", _LeakageLogging);
			xwriter.WriteValue("ErrorsLogging", _ErrorsLogging);
			xwriter.WriteValue("TimeLogging", _TimeLogging);
			xwriter.WriteValue("LeakageFinal", _LeakageFinal);
			xwriter.WriteValue("ErrorsFinal", _ErrorsFinal);
			xwriter.WriteValue("TimeFinal", _TimeFinal);
			xwriter.WriteValue("Current", _Current);
			xwriter.WriteValue("ErrorsBlast",_ErrorsBlast);
		}

		#region IUndoObject methods

		// Clone this instance
		public object Clone()
		{
			SPEBSFieldReportData newObject = new SPEBSFieldReportData();
			newObject.AssignData(this, AssignDataType.Undo);
			return newObject;
		}
		public System.Collections.IList Collection => null;

		public void AssignData(object anObj, AssignDataType assignType)
		{
			if (!(anObj is SPEBSFieldReportData))
			{
				throw (new ArgumentException("SPEBSFieldReportData.AssignData() argument is not a SPEBSFieldReportData object"));
			}

			SPEBSFieldReportData src = anObj as SPEBSFieldReportData;

			// Every field is a number or a string, so plain assignment copies the full state with
			// nothing left shared that can change.
			_ActualDets = src._ActualDets;
			_LeakageLogging = src._LeakageLogging;
			_ErrorsLogging = src._ErrorsLogging;
			_TimeLogging = src._TimeLogging;
			_LeakageFinal = src._LeakageFinal;
			_ErrorsFinal = src._ErrorsFinal;
			_TimeFinal = src._TimeFinal;
			_Current = src._Current;
			_ErrorsBlast=src._ErrorsBlast;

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
			return 1;
		}

		#endregion
	}
}
