/*
 * Handles a quality report header and a per-hole quality record. IRpQualGenType.PopulateFrom reads
 * the version attributes, heads, plan references, comment, operator, report id and log times from
 * one element. Generate writes the heads and then those values in a different order, without the
 * version values. It also uses the element names ReportID, OperatorID and PlanIDRef, while
 * PopulateFrom looks for ReportId, OperatorId and PlanIdRef. HoleQualityData pairs one DRHoleType
 * with a status and writes both inside a HoleQualityData element.
 */
using System;
using System.Xml;
using Calnoza.Utils.IO;

namespace Galmevo.IREDES
{
    /// <summary>
    /// IRpQualGenType	49 of the Measurement Services XML Documentation
    /// </summary>
    public class IRpQualGenType : IBaseIredesClass
    {
        protected IRVersion _IRVersion;
        IRVersion _DownwCompat;
        IRGenHead _GenHead = new IRGenHead();
        IRSiteHead _SiteHead = new IRSiteHead();
        IRText _PlanIdRef = new IRText();
        IRText _PlanNameRef = new IRText();
        IRTextLong _Comment = new IRTextLong();
        /// <summary>
        /// Both log times start at the moment of construction. PopulateFrom replaces them with
        /// GetDate results, passing DateTime.MinValue as its fallback argument.
        /// </summary>
        public DateTime _StartLogTime = DateTime.Now;
        DateTime _EndLogTime = DateTime.Now;
        IRTextShort _OperatorID = new IRTextShort();
        IRText _ReportID = new IRText();

        public IRpQualGenType()
        {
        }

        protected void PopulateFrom(XmlElement parent)
        {
            // Versions are read from attributes here, whereas IRplanGenType reads them with
            // IRVersion.Create(parent, name).
            _IRVersion = IRVersion.CreateFromAttribute(parent,"IRVersion");
            _DownwCompat = IRVersion.CreateFromAttribute(parent,"IRDownwCompat");
            _GenHead = IRGenHead.Create(parent);
            _SiteHead = IRSiteHead.Create(parent);
            _PlanIdRef = new IRText(IredesHelpers.GetValue(parent, "PlanIdRef", IredesStringFormat.MEDIUM_STRING));
            _PlanNameRef = new IRText(IredesHelpers.GetValue(parent, "PlanNameRef", IredesStringFormat.MEDIUM_STRING));
            _Comment = new IRTextLong(IredesHelpers.GetValue(parent, "Comment", IredesStringFormat.LONG_STRING));
            _OperatorID = new IRTextShort(IredesHelpers.GetValue(parent, "OperatorId", IredesStringFormat.SHORT_STRING));
            _ReportID = new IRText(IredesHelpers.GetValue(parent, "ReportId", IredesStringFormat.SHORT_STRING));
            _StartLogTime = IredesHelpers.GetDate(parent, "StartLogTime", DateTime.MinValue);
            _EndLogTime = IredesHelpers.GetDate(parent, "EndLogTime", DateTime.MinValue);
        }

        public virtual void Generate(XmlDocument doc, XmlNode target, DocumentVersion version)
        {
            _GenHead.Generate(doc, target, version);
            _SiteHead.Generate(doc, target, version);
            target.AppendChild(IredesHelpers.CreateElementWithText(doc, "ReportID", Namespaces.IR, _ReportID.Value));
            // The log times are passed as DateTime values, so the helper decides how they are
            // formatted.
            target.AppendChild(IredesHelpers.CreateElementWithText(doc, "StartLogTime", Namespaces.IR, _StartLogTime));
            target.AppendChild(IredesHelpers.CreateElementWithText(doc, "EndLogTime", Namespaces.IR, _EndLogTime));
            target.AppendChild(IredesHelpers.CreateElementWithText(doc, "OperatorID", Namespaces.IR, _OperatorID.Value));
            target.AppendChild(IredesHelpers.CreateElementWithText(doc, "PlanIDRef", Namespaces.IR, _PlanIdRef.Value));
            target.AppendChild(IredesHelpers.CreateElementWithText(doc, "PlanNameRef", Namespaces.IR, _PlanNameRef.Value));
            target.AppendChild(IredesHelpers.CreateElementWithText(doc, "Comment", Namespaces.IR, _Comment.Value));
        }
    }

    public class HoleQualityData
    {
        public QualHStatus _HoleStatus;
        public DRHoleType _Hole = new DRHoleType();

        public HoleQualityData()
        {
        }

        public static HoleQualityData Create(XmlElement parent)
        {
            HoleQualityData t = new HoleQualityData();
            // The hole comes from a child Hole element, while Hstatus below is read from the
            // parent itself.
            XmlElement me = IredesHelpers.Get(parent, "Hole");
            t._Hole = DRHoleType.Create(me);
            QualHStatus r;
            // Enum.TryParse accepts an exact-case member name or any integer text. A missing
            // element or unmatched text falls back to Success, and "5" is stored as the value 5
            // even if no member has it.
            if (Enum.TryParse(IredesHelpers.GetValue(parent, "Hstatus"), out r))
            {
                t._HoleStatus = r;
            }
            else
            {
                t._HoleStatus = QualHStatus.Success;
            }
            return t;
        }
        public void Generate(XmlDocument doc, XmlNode target, DocumentVersion version)
        {
            XmlElement me = IredesHelpers.CreateElement(doc, "HoleQualityData", Namespaces.NONE);
            XmlElement child = IredesHelpers.CreateElement(doc, "Hole", Namespaces.NONE);
            this._Hole.Generate(doc, child, version);
            me.AppendChild(child);
            // The enum's ToString writes the member name, which is the form TryParse in Create
            // reads back.
            me.AppendChild(IredesHelpers.CreateElementWithText(doc, "Hstatus", Namespaces.NONE, this._HoleStatus.ToString()));
            target.AppendChild(me);
        }

    }
}
