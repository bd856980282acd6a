using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Galmevo.CommonDesign;
using static Galmevo.CommonDesign.CDDefinitions;
using Galmevo.CommonDesign.Classes;
using Galmevo.SPCommon.Properties;
using QuateLio;
using static QuateLio.UndoManager;
using static QuateLio.UndoOperation;

namespace Galmevo.SPCommon
{
    /// <summary>Encoder data structure</summary>
    [XSerializable]
    public class EncoderData : IEBSDataHolder, IUndoDataObject, IXmlSerializable, ICloneable
    {
        /// <summary>Web generator test result type</summary>
        public enum WebGenTestResultType
        {
            OK,
            NoReply,
            Faulty,
            NotTested,
            DataError,
            LowVolt,
            Programmed,
            Undefined,
            Fusehead,
            CommWarning,
        }

        /// <summary>Result of web generator test result type</summary>
        /// <param name="detData">Detonator documentations data</param>
        /// <returns>type caption</returns>
        public static string WebGenTestResult(IkonDetUpData detData)
        {
            switch (detData.WgTestResult)
            {
                case WebGenTestResultType.OK: return "detonator tested ok – no error";
                case WebGenTestResultType.NoReply: return "detonator does not reply";
                case WebGenTestResultType.Faulty: return "selftest failure (faulty detonator)";
                case WebGenTestResultType.NotTested: return "not tested";
                case WebGenTestResultType.DataError: return "data error(crc mismatch)";
                case WebGenTestResultType.LowVolt: return "cap voltage low";
                case WebGenTestResultType.Programmed: return "detonator programmed";
                case WebGenTestResultType.Undefined: return "undefined error";
                case WebGenTestResultType.Fusehead: return "faulty fusehead test";
                case WebGenTestResultType.CommWarning: return "Communication warning";
            }

            // A result outside the known values falls back to the text for a good test.
            return "detonator tested ok – no error";
        }

        /// <summary>Get web generation status caption</summary>
        /// <param name="detData">Detonator documentations data</param>
        /// <returns>caption</returns>
        public static string WebGenStatus(IkonDetUpData detData)
        {
            if (detData.DetStatus == 39)
            {
                return StrResources.stWebGenStatusDetonatorTestOk;
            }
            else if (detData.DetStatus == 103)
            {
                return StrResources.stWebGenStatusFaultyFuseheadTest;
            }
            else if (detData.DetStatus == 167)
            {
                return StrResources.stWebGenStatusSelfTestFailure;
            }
            else if (detData.DetStatus == 23)
            {
                return StrResources.stWebGenStatusDataError;
            }
            else if (detData.DetStatus == 0)
            {
                return StrResources.stWebGenStatusUndefinedError;
            }
            else
            {
                // Status codes other than the listed ones give an empty caption.
                return "";
            }
        }
        /// <summary>Exception type caption using web genrator exception type</summary>
        /// <param name="exceptionType">exception type</param>
        /// <returns>exception type caption</returns>
        public static string WebGenExceptionType(string exceptionType)
        {
            if (exceptionType == "MISSING_DET")
            {
                return "Primer will not be used";
            }
            else if (exceptionType == "MISSING_HOLE")
            {
                return "Hole will not be loaded";
            }
            // Exception types without a mapping are shown as the raw code.
            return exceptionType;
        }
        /// <summary>Exception type reason using web generator exception reason</summary>
        /// <param name="exceptionReason">exception reason</param>
        /// <returns>exception reason caption</returns>
        public static string WebGenExceptionReason(string exceptionReason)
        {
            if (exceptionReason == "BLOCKED_HOLE")
            {
                return "blocked hole";
            }
            else if (exceptionReason == "NOT_DRILLED")
            {
                return "hole not drilled";
            }
            else if (exceptionReason == "DELETED")
            {
                return "user deleted the hole/primer";
            }
            else if (exceptionReason == "CANNOT_LOG")
            {
                return "Primer issue";
            }
            // Unmapped reasons are returned unchanged.
            return exceptionReason;
        }

        /// <summary>Encoder id</summary>
        public int EncoderId { get; set; }
        /// <summary>Blast owner </summary>
        public SPBaseBlast Owner { get; set; }
        /// <summary>Detonator uploaded data from the web generator</summary>
        public List<IkonDetUpData> UploadedData { get; set; } = new List<IkonDetUpData>();
        /// <summary>Firmware version</summary>
        public string Firmware { get; set; }
        /// <summary>Detonator data</summary>
        public List<IkonDetUpData> DetData
        {
            get
            {
                // Rebuilt from the blast on every get; changes to the returned list are not kept.
                return GetDetData();
            }
        }
        /// <summary>Logger type</summary>
        public EBSLoggerType LoggerType { get; set; }
        /// <summary>Count of programmed primer in the encoder</summary>
        public int Programmed { get; set; }
        /// <summary>Count of primers in the encoder</summary>
        public int Format { get; set; }
        /// <summary>IsSubMSMode indicates that this an encoder for taking over a primer, it's like the encoder is sub ms mode without taking into consideration of primer and detonator props</summary>
        public bool IsSubMSMode { get; set; }
        /// <summary>List of report error</summary>
        public IList Collection
        {
            get
            {
                return null;
            }
        }
        /// <summary>Blasterlogger interface</summary>
        public rootPatternBlasterLogger BlasterLogger
        {
            get { return null; }
        }

        /// <summary>Default Ctor</summary>
        public EncoderData()
        {
        }
        /// <summary>Ctor with id and owner setup</summary>
        /// <param name="encoderid">Encoder id</param>
        /// <param name="owner">Blast owner</param>
        public EncoderData(int encoderid, SPBaseBlast owner)
        {
            EncoderId = encoderid;
            Owner = owner;
            IsSubMSMode = false;
        }
        /// <summary>Iterator of nodes in the input order</summary>
        /// <returns></returns>
        public IEnumerable<BaseNode> HarnessNodes()
        {
            // One stack serves every start location; it is empty again whenever a location's walk
            // finishes, so no hole carries over between paths.
            Stack<SPHole> stack = new Stack<SPHole>();
            var blast = Owner as SPBlast;
            // Encoder ids here start at 1 while the blast's encoder info is indexed from 0, hence
            // the minus one. With a null owner or a non-SPBlast owner, info is null and the loop
            // below throws on first enumeration.
            var info = blast?.GetEncoderInfo(EncoderId - 1);
            foreach (var loc in info.Locations)
            {
                int chargeNum;
                // Only a location whose start hole begins the encoding path for this encoder,
                // horizon and charge number starts a walk; the charge number it outputs is not
                // used.
                if (loc.StartHole.IsEncodingPathStart(info.EncoderId, loc.Horizon, loc.ChargeNum, out chargeNum))
                {
                    SPHole currHole;
                    // Every hole in the blast is cleared before each walk, so a hole reached on an
                    // earlier location can be yielded again on a later one.
                    foreach (SPHole hole in Owner.Holes())
                    {
                        hole.ProcessedFlag = false;
                    }
                    currHole = loc.StartHole;
                    currHole.ProcessedFlag = true;
                    stack.Push(currHole);
                    // The start hole is yielded before any linked hole; the caller sees it first
                    // even if the enumeration stops early.
                    yield return currHole;

                    // Depth-first walk: a hole is yielded when it is pushed, not when it is
                    // popped, so each hole appears once per walk in the order it is discovered.
                    while (stack.Count > 0)
                    {
                        currHole = stack.Pop();
                        foreach (SPEncoderLink link in currHole.NextEncoderLinks)
                        {
                            // A link is followed only when it belongs to the same encoder, horizon
                            // and charge number as the location, so paths of other encoders or
                            // levels sharing a hole are not entered.
                            if (link.Encoder == info.EncoderId
                                && link.Horizon == loc.Horizon
                                && link.ChargeNum == loc.ChargeNum
                                && link.Node2.ProcessedFlag == false)
                            {
                                link.Node2.ProcessedFlag = true;
                                stack.Push(link.Node2);
                                yield return link.Node2;
                            }
                        }
                    }
                }
            }
        }
        // Calculate the Detonator Data, including DetNum, Delay, HoleGuid
        /// <summary>Get detonator data</summary>
        /// <returns>detonator data list</returns>
        private List<IkonDetUpData> GetDetData()
        {
            List<IkonDetUpData> listDetData = new List<IkonDetUpData>();

            SPBlast blt = Owner as SPBlast;

            var Infos = blt.GetEncoderInfo();

            // Same offset as in the walk above: the stored id starts at 1, the info ids start at
            // 0. When no info matches, currInfo is null and is passed on as such.
            EncoderInfo currInfo = Infos.FirstOrDefault(x => { return x.EncoderId == this.EncoderId - 1; });

            foreach (var init in blt.EncoderInitPoints(currInfo))
            {
                IkonDetUpData data = new IkonDetUpData();
                data.DetNum = init.DetNum;
                // The delay comes from the initiation point's program time, not from the hole, so
                // one hole can give one entry per initiation point.
                data.Delay = init.InitPt.ProgramTime;
                data.HoleGuid = init.Hole.Guid;
                listDetData.Add(data);
            }

            return listDetData;
        }
        /// <summary>Get first node in the encoder nodes</summary>
        /// <returns></returns>
        public Galmevo.CommonDesign.BaseNode FirstNode()
        {
            var blast = Owner as SPBlast;
            // As in the walk above, the id is passed here after subtracting one.
            var info = blast?.GetEncoderInfo(EncoderId - 1);
            foreach (var loc in info.Locations)
            {
                int chargeNum;
                if (loc.StartHole.IsEncodingPathStart(info.EncoderId, loc.Horizon, loc.ChargeNum, out chargeNum))
                {
                    return loc.StartHole;
                }
            }

            return null;
        }
        /// <summary>Assign a data to another</summary>
        /// <param name="anObj">assign data from</param>
        /// <param name="assignType">undo manager assign data type</param>
        public void AssignData(object anObj, AssignDataType assignType)
        {
            EncoderData ed = anObj as EncoderData;

            if (ed == null)
            {
                throw new ArgumentException("EncoderData.AssignData anObj is not a EncoderData");
            }

            this.EncoderId = ed.EncoderId;
            this.Firmware = ed.Firmware;
            // The uploaded list is refilled through a deep copy, so the two objects do not share
            // the same detonator entries afterwards.
            CalnozaUtils.DeepCopyList<IkonDetUpData>(this.UploadedData, ed.UploadedData);
            this.LoggerType = ed.LoggerType;
            this.Programmed = ed.Programmed;
            // Owner and the sub ms flag are not taken over; the target keeps its own.
            this.Format = ed.Format;
        }
        /// <summary>Clone this instance</summary>
        /// <returns></returns>
        public object Clone()
        {
            // The owner is given through the constructor because the assign step does not copy it.
            EncoderData ed = new EncoderData(this.EncoderId, this.Owner);
            ed.AssignData(this, AssignDataType.Clone);
            return ed;
        }

        /// <summary>Interface void implementation</summary>
        public void Link()
        {
        }
        /// <summary>Interface void implementation</summary>
        public void Unlink()
        {
        }
        /// <summary>Interface void implementation</summary>
        public void MarkEdit()
        {
        }
        /// <summary>Undo manager interface void implementation</summary>
        public void Invalidate(UndoOperationType utype)
        {
        }
        /// <summary>Undo manager interface value implementation</summary>
        public int UndoSize()
        {
            // Fixed size reported to the undo manager, independent of the list lengths.
            return 100;
        }
        /// <summary>IXmlSerializable interface implementation</summary>
        /// <returns>null</returns>
        public XmlSchema GetSchema()
        {
            return (null);
        }
        /// <summary>Read xml reader value to this object field</summary>
        /// <param name="reader">Xml extended reader</param>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            XmlExtendedReader xread = reader as XmlExtendedReader;

            // Read order must match the write order below: list first, then the scalar values.
            xread.ReadList("Uploaded", UploadedData);
            EncoderId = xread.ReadInt("EncoderId");
            Firmware = xread.ReadString("Firmware");
            LoggerType = (EBSLoggerType)xread.ReadEnum("LoggerType", typeof(EBSLoggerType));
            Programmed = (int)xread.ReadInt("Programmed");
            Format = (int)xread.ReadInt("Format");
        }

        /// <summary>Write this object field value to xml writer</summary>
        /// <param name="writer">Xml extended writer</param>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            XmlExtendedWriter xwrite = writer as XmlExtendedWriter;

            xwrite.WriteList("Uploaded", UploadedData);
            xwrite.WriteValue("EncoderId", EncoderId);
            xwrite.WriteValue("Firmware", Firmware);
            xwrite.WriteValue("LoggerType", LoggerType);
            xwrite.WriteValue("Programmed", Programmed);
            xwrite.WriteValue("Format", Format);
        }
    }

    /// <summary>Encoder data manager</summary>
    [XSerializable]
    public class EncoderDataMgr : IXmlSerializable
    {
        private SPBaseBlast _Owner;
        private Dictionary<int, EncoderData> _Encoders;
        /// <summary>Blast owner</summary>
        public SPBaseBlast Owner
        {
            get
            {
                return _Owner;
            }
            set
            {
                SetOwner(value);
            }
        }

        /// <summary>Default Ctor</summary>
        public EncoderDataMgr()
        {
            _Encoders = new Dictionary<int, EncoderData>();
        }
        /// <summary>Ctor with blast owner</summary>
        /// <param name="owner">blast owner</param>
        public EncoderDataMgr(SPBaseBlast owner)
            : this()
        {
            _Owner = owner;
        }

        /// <summary>
        /// Get an encoder data object from this pool, if it does not exists yet, create a new one add to the list and return.
        /// </summary>
        /// <param name="encoderId">
        /// Encoder number (id). This is starting from 1, as a 0 for an encoder is not used.
        /// </param>
        /// <returns></returns>
        public IEBSDataHolder GetEncoderData(int encoderId)
        {
            // Ids start at 1. A missing id creates and keeps a new entry, so a lookup always adds
            // to the pool.
            if (_Encoders.ContainsKey(encoderId))
            {
                return _Encoders[encoderId];
            }
            else
            {
                // The new entry takes the current owner; later owner changes reach it through the
                // owner setter.
                EncoderData ed = new EncoderData(encoderId, _Owner);
                _Encoders.Add(encoderId, ed);
                return ed;
            }
        }
        /// <summary>IXmlSerializable interface implementation</summary>
        public XmlSchema GetSchema()
        {
            return null;
        }
        /// <summary>IXmlSerializable interface implementation</summary>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            XmlExtendedReader xread = reader as XmlExtendedReader;
            List<EncoderData> Read = new List<EncoderData>();

            // The pool is cleared only after the whole list has been read. Two entries with the
            // same encoder id make the add throw.
            xread.ReadList("EncoderData", Read);
            _Encoders.Clear();
            // Loaded entries keep the owner left by their reader; setting the manager owner
            // afterwards is what links them to the blast.
            Read.ForEach(x => _Encoders.Add(x.EncoderId, x));
        }
        /// <summary>IXmlSerializable interface implementation</summary>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            XmlExtendedWriter xwrite = writer as XmlExtendedWriter;

            xwrite.WriteList("EncoderData", _Encoders.Values.ToList<EncoderData>());
        }
		/// <summary>Blast owner setter</summary>
		/// <param name="owner">blast owner</param>
        private void SetOwner(SPBaseBlast owner)
        {
            _Owner = owner;
            // Each held encoder gets the new owner, since their walks and detonator lists go
            // through it.
            _Encoders.Values.ToList().ForEach(x => x.Owner = owner);
        }
    }
}
