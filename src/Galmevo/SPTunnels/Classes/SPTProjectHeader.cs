/*
 * Holds a project's descriptive header: free-text fields such as Mine, Location, ShotFirer,
 * BlastType, RockType and OrderNo, an optional firing time, a VibTemplateGuid, and the numeric
 * RequiredAdvance, MaxDrillLength and RockDensity. The header is saved and loaded through the
 * extended XML reader and writer. It takes part in undo through IUndoDataObject, where AssignData
 * copies every instance field from another header. Clone builds a new header and then calls
 * AssignData. Because of this, a clone carries the source's Guid rather than the fresh one its
 * constructor generated.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Calnoza.Utils.IO;
using QuateLio;

namespace Galmevo.SPTunnels.Classes
{
    [XSerializable]
    public class SPTProjectHeader : IXmlSerializable, ICloneable, IUndoDataObject
    {
        /// <summary>
        /// Identifies the header; it is stored in XML under BlastGuid, not Guid.
        /// </summary>
        private Guid _Guid;

        private string _Mine = "";

        private string _Location = "";

        private string _Comment = "";

        private string _ProfileComment = "";

        private string _ShotFirer = "";

        /// <summary>
        /// Null means no firing time is set; the nullable value is written as is and read back with
        /// ReadNullableDateTime.
        /// </summary>
        private DateTime? _FiringTime;

        private string _BlastType = "";

        private string _RockType = "";

        private string _OrderNo = "";

        /// <summary>
        /// Stored in XML under VibTemplateID; renaming either the element or the property changes
        /// nothing about the other.
        /// </summary>
        private Guid _VibTemplateGuid;

        /// <summary>
        /// Starts at 5, the same value ReadXml passes for RequiredAdvance.
        /// </summary>
        private double _RequiredAdvance = 5;

        /// <summary>
        /// Starts at 5, the same value ReadXml passes for MaxDrillLength.
        /// </summary>
        private double _MaxDrillLength = 5;

        /// <summary>
        /// Static and writable: each new header copies the current value into _RockDensity when it
        /// is constructed, so changing this later does not alter existing headers.
        /// </summary>
        public static double DEF_RockDensity = 4.0;

        /// <summary>
        /// Has no initializer, so it stays null until it is set or read.
        /// </summary>
        private string _NcvibProjectId;

        private double _RockDensity = DEF_RockDensity;

        public Guid Guid
        {
            get
            {
                return _Guid;
            }
            set
            {
                _Guid = value;
            }
        }
        public string Mine
        {
            get
            {
                return _Mine;
            }
            set
            {
                _Mine = value;
            }
        }

        public string Location
        {
            get
            {
                return _Location;
            }
            set
            {
                _Location = value;
            }
        }

        public string Comment
        {
            get
            {
                return _Comment;
            }
            set
            {
                _Comment = value;
            }
        }

        public string ProfileComment
        {
            get
            {
                return _ProfileComment;
            }
            set
            {
                _ProfileComment = value;
            }
        }

        public string ShotFirer
        {
            get
            {
                return _ShotFirer;
            }
            set
            {
                _ShotFirer = value;
            }
        }

        public DateTime? FiringTime
        {
            get
            {
                return _FiringTime;
            }
            set
            {
                _FiringTime = value;
            }
        }

        public string BlastType
        {
            get
            {
                return _BlastType;
            }
            set
            {
                _BlastType = value;
            }
        }

        public string RockType
        {
            get
            {
                return _RockType;
            }
            set
            {
                _RockType = value;
            }
        }

        public string OrderNo
        {
            get
            {
                return _OrderNo;
            }
            set
            {
                _OrderNo = value;
            }
        }

        public Guid VibTemplateGuid
        {
            get
            {
                return _VibTemplateGuid;
            }
            set
            {
                _VibTemplateGuid = value;
            }
        }

        public double RequiredAdvance
        {
            get
            {
                return _RequiredAdvance;
            }
            set
            {
                _RequiredAdvance = value;
            }
        }

        public double MaxDrillLength
        {
            get
            {
                return _MaxDrillLength;
            }
            set
            {
                _MaxDrillLength = value;
            }
        }

        public string NcvibProjectId
        {
            get
            {
                return _NcvibProjectId;
            }
            set
            {
                _NcvibProjectId = value;
            }
        }

        public double RockDensity
        {
            get
            {
                return _RockDensity;
            }
            set
            {
                _RockDensity = value;
            }
        }

        /// <summary>
        /// Every new header gets a fresh Guid; ReadXml and AssignData overwrite it.
        /// </summary>
        public SPTProjectHeader()
        {
            _Guid = Guid.NewGuid();
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xReader = reader as XmlExtendedReader;

            // The element names here must stay in step with WriteXml, since renaming one side
            // loses the value on load.
            _Guid = xReader.ReadGuid("BlastGuid");

            _Mine = xReader.ReadString("Mine", "");
            _Location = xReader.ReadString("Location", "");
            _Comment = xReader.ReadString("Comment", "");
            
            _ProfileComment = xReader.ReadString("ProfileComment", "");
            
            _ShotFirer = xReader.ReadString("ShotFirer", "");
            _FiringTime = xReader.ReadNullableDateTime("FiringTime");
            _BlastType = xReader.ReadString("BlastType", "");
            _RockType = xReader.ReadString("RockType", "");
            _OrderNo = xReader.ReadString("OrderNo", "");
            _VibTemplateGuid = xReader.ReadGuid("VibTemplateID");
            // 5 is passed for RequiredAdvance and MaxDrillLength, matching the field initializers.
            _RequiredAdvance = xReader.ReadDouble("RequiredAdvance", 5);
            _MaxDrillLength = xReader.ReadDouble("MaxDrillLength", 5);
            // The current values are passed for these two. On a freshly built header that is null
            // for NcvibProjectId and the DEF_RockDensity in force at construction for RockDensity.
            _NcvibProjectId = xReader.ReadString("NcvibProjectId", _NcvibProjectId);
            _RockDensity = xReader.ReadDouble("RockDensity", _RockDensity);
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xWriter = writer as XmlExtendedWriter;

            xWriter.WriteValue("BlastGuid", _Guid);

            xWriter.WriteValue("Mine", _Mine);
            xWriter.WriteValue("Location", _Location);
            xWriter.WriteValue("Comment", _Comment);
            
            xWriter.WriteValue("ProfileComment", _ProfileComment);

            xWriter.WriteValue("ShotFirer", _ShotFirer);
            xWriter.WriteValue("FiringTime", _FiringTime);
            xWriter.WriteValue("BlastType", _BlastType);
            xWriter.WriteValue("RockType", _RockType);
            xWriter.WriteValue("OrderNo", _OrderNo);
            xWriter.WriteValue("VibTemplateID", _VibTemplateGuid);
            xWriter.WriteValue("RequiredAdvance", _RequiredAdvance);
            xWriter.WriteValue("MaxDrillLength", _MaxDrillLength);
            xWriter.WriteValue("NcvibProjectId", _NcvibProjectId);
            xWriter.WriteValue("RockDensity", _RockDensity);
        }

        public object Clone()
        {
            // The constructor gives this object a new Guid, and AssignData then replaces it with
            // this header's Guid, so the copy keeps the same Guid.
            SPTProjectHeader obj = new SPTProjectHeader();
            obj.AssignData(this, UndoManager.AssignDataType.Clone);
            return obj;
        }

        public System.Collections.IList Collection => null;

        /// <summary>
        /// Throws ArgumentException for null or for any object that is not an SPTProjectHeader.
        /// Otherwise it copies all fifteen instance fields. Every field is a value type or a
        /// string, so the copy shares no mutable object with the source.
        /// </summary>
        public void AssignData(object anObj, UndoManager.AssignDataType assignType)
        {
            if (!(anObj is SPTProjectHeader))
            {
                throw new ArgumentException("SPTProjectHeader.AssignData() argument is not a SPTProjectHeader object");
            }
            SPTProjectHeader obj = anObj as SPTProjectHeader;
            _Guid = obj._Guid;
            _Mine = obj._Mine;
            _Location = obj._Location;
            _Comment = obj._Comment;
            _ProfileComment = obj._ProfileComment;
            _ShotFirer = obj._ShotFirer;
            _FiringTime = obj._FiringTime;
            _BlastType = obj._BlastType;
            _RockType = obj._RockType;
            _OrderNo = obj._OrderNo;
            _VibTemplateGuid = obj._VibTemplateGuid;
            _RequiredAdvance = obj._RequiredAdvance;
            _MaxDrillLength = obj._MaxDrillLength;
            _NcvibProjectId = obj._NcvibProjectId;
            _RockDensity = obj._RockDensity;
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

        public void Invalidate(UndoOperation.UndoOperationType utype)
        {
        }

        /// <summary>
        /// Reports a fixed size of 1.
        /// </summary>
        public int UndoSize()
        {
            return 1;
        }
    }
}
