/*
 * Holds the descriptive record of one blast (identifiers, site and customer text, staff names,
 * survey, boretrack and loading times, blast and rock type, drill length and settings) and moves
 * it in and out of XML and the undo system. ReadXml and WriteXml use the same element names in the
 * same sequence, and both need the project's extended reader and writer rather than plain
 * XmlReader/XmlWriter. Clone and the undo interface both copy through AssignData, which copies
 * every field and deep-copies CosmosSettings. The remaining undo hooks do nothing, so the header
 * behaves as one flat value.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using QuateLio;
using static QuateLio.UndoManager;
using Calnoza.Utils.IO;

namespace Galmevo.CommonDesign
{
	[XSerializable]
	public class BlastHeader : IXmlSerializable, ICloneable, IUndoDataObject, IBlastHeaderContext
	{
		/// <summary>
		/// Identity of the header: the constructor makes a new one, but AssignData copies it over,
		/// so a clone carries the same Guid as its source.
		/// </summary>
		private Guid _Guid;
		public System.Guid Guid
		{
			get { return _Guid; }
			set { _Guid = value; }
		}

		private string _BlastId;
		public string BlastId
		{
			get { return _BlastId; }
			set { _BlastId = value; }
		}

		private string _SiteId;
		public string SiteId
		{
			get { return _SiteId; }
			set { _SiteId = value; }
		}

		private string _Mine;
		public string Mine
		{
			get{return _Mine;}
			set{_Mine = value;}
		}
		
		private string _Location;
		public string Location
		{
			get{return _Location;}
			set{_Location = value;}
		}

		private string _Customer;
		public string Customer
		{
			get { return _Customer; }
			set { _Customer = value; }
		}

		private string _Comment;
		public string Comment
		{
			get { return _Comment; }
			set { _Comment = value; }
		}

		private string _ProfileComment;
		public string ProfileComment
		{
			get { return _ProfileComment; }
			set { _ProfileComment = value; }
		}
		
		private string _ShotFirer;
		public string ShotFirer
		{
			get{return _ShotFirer;}
			set{_ShotFirer = value;}
		}
		
		/// <summary>
		/// The nullable time fields mean "not recorded" when null; they start null and travel
		/// through ReadNullableDateTime and WriteValue as nullable values.
		/// </summary>
		private DateTime? _FiringTime;
		public System.DateTime? FiringTime
		{
			get{return _FiringTime;}
			set{_FiringTime = value;}
		}
		
		private string _Surveyer;
		public string Surveyer
		{
			get{return _Surveyer;}
			set{_Surveyer = value;}
		}
		
		private DateTime? _SurveyTime;
		public DateTime? SurveyTime
		{
			get{return _SurveyTime;}
			set{_SurveyTime = value;}
		}
		
		private string _Boretracker;
		public string Boretracker
		{
			get{return _Boretracker;}
			set{_Boretracker = value;}
		}
		
		private DateTime? _BoretrackTime;
		public DateTime? BoretrackTime
		{
			get{return _BoretrackTime;}
			set{_BoretrackTime = value;}
		}

		private DateTime? _StartLoadingTime;
		public DateTime? StartLoadingTime
		{
			get { return _StartLoadingTime; }
			set { _StartLoadingTime = value; }
		}
		
		private DateTime? _FinishLoadingTime;
		public DateTime? FinishLoadingTime
		{
			get { return _FinishLoadingTime; }
			set { _FinishLoadingTime = value; }
		}

		private string _Engineer;
		public string Engineer
		{
			get{return _Engineer;}
			set{_Engineer = value;}
		}
		
		private string _BlastType;
		public string BlastType
		{
			get{return _BlastType;}
			set{_BlastType = value;}
		}
		
		private string _RockType;
		public string RockType
		{
			get{return _RockType;}
			set{_RockType = value;}
		}
		
		private string _OrderNo;
		public string OrderNo
		{
			get{return _OrderNo;}
			set{_OrderNo = value;}
		}
		
		/// <summary>
		/// The constructor does not set this, so it stays Guid.Empty until ReadXml or AssignData
		/// fills it; in XML it is stored under the element name "VibTemplateID".
		/// </summary>
		private Guid _VibTemplateGuid;
		public Guid VibTemplateGuid
		{
			get{return _VibTemplateGuid;}
			set{_VibTemplateGuid = value;}
		}

		private double _MaxDrillLength;
		public double MaxDrillLength
		{
			get{return _MaxDrillLength;}
			set{_MaxDrillLength = value;}
		}

		private string _Descriptor1;
		public string Descriptor1
		{
			get { return _Descriptor1; }
			set { _Descriptor1 = value; }
		}

		private string _Descriptor2;
		public string Descriptor2
		{
			get { return _Descriptor2; }
			set { _Descriptor2 = value; }
		}

		/// <summary>
		/// The constructor sets this back to null, so a new header has no settings until ReadXml or
		/// AssignData supplies them.
		/// </summary>
		private BlastCosmosSettings _CosmosSettings = new BlastCosmosSettings();
		public BlastCosmosSettings CosmosSettings
		{
			get { return _CosmosSettings; }
			set { _CosmosSettings = value; }
		}
		#region Constructor 
		
		// ctor
		public BlastHeader()
		{
			// Most text fields start as "" so callers can use them without null checks; SiteId,
			// Descriptor1 and Descriptor2 are not set and start null. MaxDrillLength 5.0 matches
			// the fallback ReadXml uses.
			_Guid = Guid.NewGuid();
			_Mine = "";
			_Location = "";
			_Customer = "";
			_Comment = "";
			_ProfileComment = "";
			_ShotFirer = "";
			_FiringTime = null;
			_BlastType = "";
			_RockType = "";
			_OrderNo = "";
			_MaxDrillLength = 5.0;
			_Engineer = "";
			_Surveyer = "";
			_Boretracker = "";
			_BlastId = "";
			_CosmosSettings = null;
		}
		
		#endregion Constructor
		
		#region Serialization Methods

		/// <summary>
		/// IXmlSerializable allows null here because the layout is handled entirely by ReadXml and
		/// WriteXml.
		/// </summary>
		public XmlSchema GetSchema(){return null;}

		public void ReadXml(XmlReader reader)
		{
			// The reader must be an XmlExtendedReader; with any other reader the cast gives null
			// and the first read throws NullReferenceException.
			XmlExtendedReader xmlReader = reader as XmlExtendedReader;
			_Guid = xmlReader.ReadGuid("BlastGuid");
			// Absent text elements fall back to "", and an absent MaxDrillLength falls back to
			// 5.0.
			_Mine = xmlReader.ReadString("Mine", "");
			_Location = xmlReader.ReadString("Location", "");
			_Comment = xmlReader.ReadString("Comment", "");
			_ProfileComment = xmlReader.ReadString("ProfileComment", "");
			_ShotFirer = xmlReader.ReadString("ShotFirer", "");
			_FiringTime = xmlReader.ReadNullableDateTime("FiringTime");
			_BlastType = xmlReader.ReadString("BlastType", "");
			_RockType = xmlReader.ReadString("RockType", "");
			_OrderNo = xmlReader.ReadString("OrderNo", "");
			_VibTemplateGuid = xmlReader.ReadGuid("VibTemplateID");
			_MaxDrillLength = xmlReader.ReadDouble("MaxDrillLength", 5.0);
			_Surveyer = xmlReader.ReadString("Surveyer");
			_SurveyTime = xmlReader.ReadNullableDateTime("SurveyTime");
			_Boretracker = xmlReader.ReadString("Boretracker");
			_BoretrackTime = xmlReader.ReadNullableDateTime("BoretrackTime");
			_Engineer = xmlReader.ReadString("Engineer");
			_StartLoadingTime = xmlReader.ReadNullableDateTime("StartLoadingTime");
			_FinishLoadingTime = xmlReader.ReadNullableDateTime("FinishLoadingTime");
			// These fall back to the current field values, so on a new header a missing Customer
			// stays "" and missing descriptors stay null.
			_Customer = xmlReader.ReadString("Customer", _Customer);
			_BlastId = xmlReader.ReadString("BlastId", _BlastId);
			// SiteId falls back to the BlastId just read; for example, BlastId "B12" with no
			// SiteId element gives SiteId "B12". This line must stay after the BlastId read for
			// that to work.
			_SiteId = xmlReader.ReadString("SiteId", _BlastId);
			_Descriptor1 = xmlReader.ReadString("Descriptor1", _Descriptor1);
			_Descriptor2 = xmlReader.ReadString("Descriptor2", _Descriptor2);
			// ReadObjectValue returns an object, and the cast throws InvalidCastException if the
			// stored value is not a BlastCosmosSettings.
			_CosmosSettings = (BlastCosmosSettings)xmlReader.ReadObjectValue("CosmosSettings");
		}

		public void WriteXml(XmlWriter writer)
		{
			// As in ReadXml, a writer that is not an XmlExtendedWriter makes xmlWriter null and
			// the first write throws.
			XmlExtendedWriter xmlWriter = writer as XmlExtendedWriter;
			
			xmlWriter.WriteValue("BlastGuid", _Guid);
			xmlWriter.WriteValue("Mine", _Mine);
			xmlWriter.WriteValue("Location", _Location);
			xmlWriter.WriteValue("Comment", _Comment);
			xmlWriter.WriteValue("ProfileComment", _ProfileComment);
			xmlWriter.WriteValue("ShotFirer", _ShotFirer);
			xmlWriter.WriteValue("FiringTime", _FiringTime);
			xmlWriter.WriteValue("BlastType", _BlastType);
			xmlWriter.WriteValue("RockType", _RockType);
			xmlWriter.WriteValue("OrderNo", _OrderNo);
			xmlWriter.WriteValue("VibTemplateID", _VibTemplateGuid);
			xmlWriter.WriteValue("MaxDrillLength", _MaxDrillLength);
			xmlWriter.WriteValue("Surveyer", _Surveyer);
			xmlWriter.WriteValue("SurveyTime", _SurveyTime);
			xmlWriter.WriteValue("Boretracker", _Boretracker);
			xmlWriter.WriteValue("BoretrackTime", _BoretrackTime);
			xmlWriter.WriteValue("Engineer", _Engineer);
			xmlWriter.WriteValue("StartLoadingTime", _StartLoadingTime);
			xmlWriter.WriteValue("FinishLoadingTime", _FinishLoadingTime);
			xmlWriter.WriteValue("Customer", _Customer);
			xmlWriter.WriteValue("BlastId", _BlastId);
			xmlWriter.WriteValue("SiteId", _SiteId);
			xmlWriter.WriteValue("Descriptor1", _Descriptor1);
			xmlWriter.WriteValue("Descriptor2", _Descriptor2);
			// CosmosSettings can be null here, as it is on any header built by the constructor and
			// never filled.
			xmlWriter.WriteValue("CosmosSettings", _CosmosSettings);
		}
		#endregion Serialization Methods
		
		#region ICloneable Methods

		public object Clone()
		{
			// The constructor's new Guid and defaults are all overwritten by AssignData, so the
			// result equals the source field for field.
			BlastHeader clone = new BlastHeader();
			clone.AssignData(this, AssignDataType.Clone);
			return clone;
		}
	
		#endregion ICloneable Methods
		
		#region IUndoDataObject Methods
		/// <summary>
		/// Returns null, so the header offers no list of child objects to IUndoDataObject callers.
		/// </summary>
		public IList Collection {get{return null;}}

		public void AssignData(Object anObj, AssignDataType assignType)
		{
			// A null argument also fails this type test and throws ArgumentException.
			if (!(anObj is BlastHeader))
			{
				throw new ArgumentException("BlastHeader.AssignData() argument is not a BlastHeader object");
			}
			BlastHeader newHeader = anObj as BlastHeader;
			// assignType is not used, so every kind of assignment copies the same way. Strings are
			// shared as immutable references, and Guid, double and DateTime? values are copied.
			_Guid = newHeader.Guid;
			_Mine = newHeader.Mine;
			_Location = newHeader.Location;
			_Comment = newHeader.Comment;
			_ProfileComment = newHeader.ProfileComment;
			_ShotFirer = newHeader._ShotFirer;
			_FiringTime = newHeader.FiringTime;
			_BlastType = newHeader.BlastType;
			_RockType = newHeader.RockType;
			_OrderNo = newHeader.OrderNo;
			_VibTemplateGuid = newHeader._VibTemplateGuid;
			_MaxDrillLength = newHeader._MaxDrillLength;
			_Boretracker = newHeader._Boretracker;
			_BoretrackTime = newHeader._BoretrackTime;
			_StartLoadingTime = newHeader._StartLoadingTime;
			_FinishLoadingTime = newHeader._FinishLoadingTime;
			_Surveyer = newHeader._Surveyer;
			_SurveyTime = newHeader._SurveyTime;
			_Engineer = newHeader._Engineer;
			_Customer = newHeader._Customer;
			_BlastId = newHeader._BlastId;
			_SiteId = newHeader._SiteId;
			_Descriptor1 = newHeader._Descriptor1;
			_Descriptor2 = newHeader._Descriptor2;
			// CosmosSettings is the only field cloned, so the two headers do not share settings; a
			// null source stays null because of the null-conditional.
			_CosmosSettings = (BlastCosmosSettings)newHeader._CosmosSettings?.Clone();
		}
		
		/// <summary>
		/// The link, edit and invalidation hooks do nothing, and UndoSize reports a fixed size of 1
		/// for every header.
		/// </summary>
		public void Link() {}
		public void Unlink() {}
		public void MarkEdit() {}
		public void Invalidate(UndoOperation.UndoOperationType utype) {}
		public int UndoSize() {return 1;}
		#endregion IUndoDataObject Methods
	}
}
