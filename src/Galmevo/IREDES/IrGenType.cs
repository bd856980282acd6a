/*
 * Builds the plan header and the top-level IREDES document. IRplanGenType writes the shared
 * header: the general and site heads, then the plan id, name, comment, project and work order. Its
 * PopulateFrom reads only the two version values. DrillPosPlan wraps that header in a DrillPosPlan
 * element with version attributes and can add position data. IREDESType reads the document version
 * first, turns it into a DocumentVersion and passes it to the readers that take one. Generate
 * writes the header, the optional GUID, reference and position data, DrillPosPlan, DrillPlan, and
 * a trailer, in that order.
 */
using System.Xml;
using System.IO;
using Calnoza.Utils.IO;

namespace Galmevo.IREDES
{
    /// <summary>
    /// IRplanGenType --- page 47 PlanHeaderType  of the XML documentation for Measurement Services
    /// </summary>
    public class IRplanGenType : IBaseIredesClass
    {
        public IRGenHead _GenHead = new IRGenHead();
        public IRSiteHead _SiteHead = new IRSiteHead();
        public IRText _PlanId = new IRText();
        public IRText _PlanName = new IRText();
        public IRTextLong _Comment = new IRTextLong();
        public IRText _Project = new IRText();
        public IRText _Workorder = new IRText();

        IRVersion _IRVersion;
        IRVersion _DownwCompat;

        public IRplanGenType()
        {
        }

        /// <summary>
        /// Only the two version values are read here. The heads, ids, names, project and work order
        /// keep their defaults after a Create.
        /// </summary>
        protected void PopulateFrom(XmlElement parent)
        {
            _IRVersion = IRVersion.Create(parent, "IRVersion");
            _DownwCompat = IRVersion.Create(parent, "DownwCompat");
        }

        public virtual void Generate(XmlDocument doc, XmlNode target, DocumentVersion version)
        {
            _GenHead.Generate(doc, target, version);
            _SiteHead.Generate(doc, target, version);
            // These header values go in the IR namespace, unlike the hole and plan children, which
            // use no namespace.
            target.AppendChild(IredesHelpers.CreateElementWithText(doc, "PlanId", Namespaces.IR, _PlanId.Value));
            target.AppendChild(IredesHelpers.CreateElementWithText(doc, "PlanName", Namespaces.IR, _PlanName.Value));
            target.AppendChild(IredesHelpers.CreateElementWithText(doc, "Comment", Namespaces.IR, _Comment.Value));
            target.AppendChild(IredesHelpers.CreateElementWithText(doc, "Project", Namespaces.IR, _Project.Value));
            target.AppendChild(IredesHelpers.CreateElementWithText(doc, "WorkOrder", Namespaces.IR, _Workorder.Value));
        }
    }

    /// <summary>
    /// DrillPosPlan --- page 104 of the IRIFD Documentationv 1.0.3
    /// changed to PositionDataType pg 276 measurement Services
    /// </summary>
    public class DrillPosPlan : IRplanGenType
    {
        public DRPositionType _PositionData = new DRPositionType();

        public DrillPosPlan()
        {
        }

        public static DrillPosPlan Create(XmlElement parent, DocumentVersion version)
        {
            DrillPosPlan d = new DrillPosPlan();
            d.PopulateFrom(parent);
            d._PositionData = DRPositionType.Create(parent, "PositionData", version);
            return d;
        }

        public override void Generate(XmlDocument doc, XmlNode target, DocumentVersion version)
        {
            XmlElement me = IredesHelpers.CreateElement(doc, "DrillPosPlan", Namespaces.NONE);
            // Both attributes take the version being written, not the _IRVersion and _DownwCompat
            // values read by PopulateFrom.
            me.SetAttribute("IRVersion", version.Name);
            me.SetAttribute("IRDownwCompat", version.Name);
            base.Generate(doc, me, version);
            // Position data goes inside DrillPosPlan only for 1.0. For other versions,
            // IREDESType.Generate writes PositionData directly under its own target instead.
            if (Versions.IsVersion1_0().OK(version))
                _PositionData.Generate(doc, me, version);
            target.AppendChild(me);
        }
    }

    /// <summary>
    /// IREDESType --- page 483 of the IRIFD Documentationv 1.0.4
    /// </summary>
    public class IREDESType : IRplanGenType
    {
        /// <summary>
        /// This is a separate field from the private _IRVersion in IRplanGenType. It is filled by
        /// IRVersion.Create(parent) in Create, which does not call PopulateFrom.
        /// </summary>
        public IRVersion _IRVersion = new IRVersion(); 
        DRPLrefData _DRPLrefData = new DRPLrefData();
        public DRPositionType _PositionData = new DRPositionType();
        public DrillPosPlan _DrillPosPlan = new DrillPosPlan();
        public DrillPlan _DrillPlan = new DrillPlan();
        /// <summary>
        /// Null unless a caller assigns it, since Create does not read it; the GUID element is
        /// written only when it is set.
        /// </summary>
        public IRText _MDC_Export_GUID;

        public IREDESType()
        {
        }

        public static IREDESType Create(XmlElement parent)
        {
            IREDESType i = new IREDESType();
            i._IRVersion = IRVersion.Create(parent);
            // The document version is built from the text form of the version just read, so every
            // later reader uses the file's own version.
            DocumentVersion version = new DocumentVersion(i._IRVersion.ToString());
            i._DRPLrefData = DRPLrefData.Create(parent);
            i._PositionData = DRPositionType.Create(parent, "PositionData", version);
            i._DrillPosPlan = DrillPosPlan.Create(parent, version);
            // DrillPlan.Create takes no version, unlike the readers above.
            i._DrillPlan = DrillPlan.Create(parent);
            return i;
        }

        public override void Generate(XmlDocument doc, XmlNode target, DocumentVersion version)
        {
            base.Generate(doc, target, version);
            if (_MDC_Export_GUID != null)
                target.AppendChild(IredesHelpers.CreateElementWithText(doc, "MDC_Export_GUID", Namespaces.IR, _MDC_Export_GUID.Value));
            // Both checks compare the version with Version_1_0 directly, rather than through the
            // IsVersion1_0 test used elsewhere in this file.
            if (version != Versions.Version_1_0)
                _DRPLrefData.Generate(doc, target, version);
            if (version != Versions.Version_1_0)
                _PositionData.Generate(doc, target, version);
            _DrillPosPlan.Generate(doc, target, version);
            _DrillPlan.Generate(doc, target, version);
            // A new trailer is built on each call and is always the last element written.
            GenTrailer gt = new GenTrailer();
            gt.Generate(doc, target, version);
        }
    }
}
