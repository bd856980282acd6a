/*
 * Loads a blast design template from XML into a tree: the template holds its title, description,
 * author, resource selector manager and scenarios. Each scenario holds ordered domains of rows, a
 * bench with a baseline, loading rules and initiation choices. Every ReadXml reads named values in
 * a fixed sequence through XmlExtendedReader, skipping stored values it does not keep and getting
 * nested objects from ReadObjectValue and ReadList. All six classes throw from WriteXml, so the
 * types are filled only by reading. GetBaselineOffset is the one computation; it needs a
 * scenario's Bench and Domains to be loaded first.
 */
using System;
using System.Collections.Generic;
using Calnoza.Utils.IO;
using Galmevo.CommonDesign;
using Galmevo.RMLibrary;
using System.Xml.Schema;
using System.Xml;
using System.Xml.Serialization;

 
namespace Galmevo.SPCommon
{
    [XSerializable]
    [XmlRoot("ProjectClass")]
    public class BDATemplate : IXmlSerializable
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public string Author { get; set; }

        /// <summary>
        /// Created up front because ReadXml hands this list to ReadList to be filled rather than
        /// assigning a new one.
        /// </summary>
        public List<BDAScenario> Scenarios = new List<BDAScenario>();

        /// <summary>
        /// ReadXml replaces this default with the object stored under ResourceMgr.
        /// </summary>
        public RMSelectorMgr RMSelectorMgr = new RMSelectorMgr();

        public BDATemplate()
        {
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Every read below goes through XmlExtendedReader's named-value helpers, so the method
            // expects to be given that reader type.
            XmlExtendedReader er = reader as XmlExtendedReader;
            // The stored GUID is passed over; the template keeps no identity of its own.
            er.SkipValue("GUID");
            Title = er.ReadString("Title", "");
            // Each text field is normalised after reading so that callers get an empty string
            // instead of null.
            if (Title == null)
                Title = "";
            Description = er.ReadString("Description", "");
            if (Description == null)
                Description = "";
            Author = er.ReadString("Author", "");
            if (Author == null)
                Author = "";
            RMSelectorMgr = (RMSelectorMgr)er.ReadObjectValue("ResourceMgr");
            er.ReadList("Scenarios", Scenarios);
        }

        public void WriteXml(XmlWriter writer)
        {
            // Writing is not supported; these classes are only loaded from XML.
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// One ScenarioClass element: the domains, bench, loading rules and initiation settings of one
    /// design.
    /// </summary>
    [XSerializable]
    [XmlRoot("ScenarioClass")]
    public class BDAScenario : IXmlSerializable
    {
        public Guid Guid { get; set; }

        public string Name { get; set; }

        public BDABench Bench { get; set; }

        /// <summary>
        /// Returns the backing list itself, so changes made through it are seen by
        /// GetBaselineOffset, which indexes it and treats the last element as the last domain.
        /// </summary>
        public List<BDADomain> Domains
        {
            get
            {
                return this._Domains;
            }
        }

        private List<BDADomain> _Domains = new List<BDADomain>();

        /// <summary>
        /// Replaced in ReadXml; both the constructor and ReadXml then set ZeroDeckTol to the same
        /// minimum, so a new scenario and a loaded one share that tolerance.
        /// </summary>
        public OldHoleLoadingRules Rules = new OldHoleLoadingRules();

        /// <summary>
        /// These defaults hold for a scenario built in code; ReadXml overwrites both from the
        /// stored enums.
        /// </summary>
        public BDAInitiationMethod InitiationMethod = BDAInitiationMethod.NonElectric;
        public BDACordInitiationAngle CordInitiationAngle = BDACordInitiationAngle.V0;

        public BDAScenario()
        {
            this._Domains = new List<BDADomain>();
            Rules.ZeroDeckTol = CDDefinitions.MIN_RULE_DECK_LEN;
        }

        /// <summary>
        /// Distance from the crest to the baseline row: zero for a crest reference, otherwise all
        /// domains but the last at full depth plus the last domain's rows less one. Example:
        /// domains of 3 rows at 4 and 2 rows at 5 give 3*4 + (2-1)*5 = 17.
        /// </summary>
        public double GetBaselineOffset()
        {
            // Needs Bench and Bench.Baseline set; a non-crest reference also needs at least one
            // domain, or the last-domain lookup throws.
            if (this.Bench.Baseline.Reference == BDABaselineReference.Crest)
            {
                return 0;
            }
            else
            {
                double dist = 0;
                for (int i = 0; i < _Domains.Count - 1; i++)
                {
                    dist = dist + _Domains[i].NRows * _Domains[i].Burden;
                }

                // Uses NRows - 1 because the baseline lies on the last row itself, which is NRows
                // - 1 burdens past that domain's first row.
                return dist + (_Domains[_Domains.Count - 1].NRows - 1) * _Domains[_Domains.Count - 1].Burden;
            }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        // backwards compatible half implemented
        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader er = reader as XmlExtendedReader;

            Name = er.ReadString("Name", "");
            // Domains are read first so that their count is known when the rules are relabelled
            // further down.
            er.ReadList("Domains", this._Domains);

            er.SkipValue("Annotations");

            Bench = (BDABench)er.ReadObjectValue("Bench");

            // Layout and dimension values are stored for each scenario but are not kept here.
            er.SkipValue("FormLayout.X");
            er.SkipValue("FormLayout.Y");
            er.SkipValue("FormLayout.W");
            er.SkipValue("FormLayout.H");
            er.SkipValue("Dimensions");

            Guid = er.ReadGuid("Guid");
            // A stored Guid equal to Guid.Empty is replaced with a newly generated one, so a
            // loaded scenario never keeps the empty Guid.
            if (Guid == Guid.Empty)
                Guid = Guid.NewGuid();
            er.SkipValue("LastModified");

            Rules = (OldHoleLoadingRules)er.ReadObjectValue("Rules");
            // When no rules are stored, a fresh default rule set is used, so Rules is never null
            // after reading.
            if (Rules == null)
                Rules = new OldHoleLoadingRules();
            // Passes the number of domains read above to the rules; this call depends on the
            // Domains read having already happened.
            Rules.RelabelDomains(_Domains.Count);
            // Any stored tolerance is overridden with CDDefinitions.MIN_RULE_DECK_LEN.
            Rules.ZeroDeckTol = CDDefinitions.MIN_RULE_DECK_LEN;

            er.SkipValue("AngleDimensions");
            er.SkipValue("InitiationPoint");
            er.SkipValue("SecondaryInitiationPoint");
            er.SkipValue("Geology");

            // ReadEnum returns an object, which is cast to the target enum type.
            InitiationMethod = (BDAInitiationMethod)(er.ReadEnum("InitiationMethod", typeof(BDAInitiationMethod)));
            CordInitiationAngle = (BDACordInitiationAngle)(er.ReadEnum("CordInitiationAngle", typeof(BDACordInitiationAngle)));
        }

        public void WriteXml(XmlWriter writer)
        {
            throw new NotSupportedException();
        }

    }

    /// <summary>
    /// A group of rows sharing burden, spacing, angle, subdrill and drill diameter, together with
    /// the surface initiation products for that group.
    /// </summary>
    [XSerializable]
    [XmlRoot("DomainClass")]
    public class BDADomain : IXmlSerializable
    {
        public string Name { get; set; }


        /// <summary>
        /// Not stored in the XML; ReadXml sets it to the number of rows read.
        /// </summary>
        public int NRows { get; set; }

        public bool IsVariable { get; set; }

        public double Burden { get; set; }

        public double Spacing { get; set; }

        public bool Staggered { get; set; }

        public double Angle { get; set; }

        public double Subdrill { get; set; }

        public double DrillDiameter { get; set; }

        public List<BDARow> Rows
        {
            get
            {
                return _Rows;
            }
        }

        /// <summary>
        /// Optional initiation products and delays; each is read with a default, or as whatever
        /// ReadObjectValue returns.
        /// </summary>
        public RMISSelector EBSSurfaceWire;
        public double EBSInterRowDelay;
        public double EBSIntraRowDelay;
        /// <summary>
        /// Defaults to true both here and when ReadXml finds no stored value.
        /// </summary>
        public bool NonelSurfaceConnectadet = true;
        public RMISSelector NonelIntraRowProduct;
        public RMISSelector NonelInterRowProduct;
        public RMISSelector CordSurfaceTieProduct;

        private List<BDARow> _Rows = new List<BDARow>();

        public BDADomain()
        {
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader er = reader as XmlExtendedReader;
            // These six values are read without defaults, unlike the optional values further down.
            Name = er.ReadString("Name");
            IsVariable = er.ReadBool("IsVariable");
            Burden = er.ReadDouble("Burden");
            Spacing = er.ReadDouble("Spacing");
            Staggered = er.ReadBool("Staggered");
            Angle = er.ReadDouble("Angle");

            er.ReadList("Rows", _Rows);
            // Derived from the list just read: for example, four stored rows give NRows = 4.
            NRows = _Rows.Count;
            Subdrill = er.ReadDouble("Subdrill", 0);

            // The stored Diameter is passed over; the diameter is taken from the drill resource
            // instead.
            er.SkipValue("Diameter");
            er.SkipValue("Rules");
            er.SkipValue("RuleToUse");

            var drillResource = (DrillResource)er.ReadObjectValue("Drill");
            // Falls back to 100 when no drill resource is stored; otherwise the drill's Diameter
            // is used.
            DrillDiameter = drillResource == null ? 100 : drillResource.Diameter;

            EBSSurfaceWire = (RMISSelector)er.ReadObjectValue("EBSSurfaceWire");
            EBSInterRowDelay = er.ReadDouble("EBSInterRowDelay", 0);
            EBSIntraRowDelay = er.ReadDouble("EBSIntraRowDelay", 0);
            NonelSurfaceConnectadet = er.ReadBool("NonelSurfaceConnectadet", true);
            NonelInterRowProduct = (RMISSelector)er.ReadObjectValue("NonelInterRowProduct");
            NonelIntraRowProduct = (RMISSelector)er.ReadObjectValue("NonelIntraRowProduct");
            CordSurfaceTieProduct = (RMISSelector)er.ReadObjectValue("CordSurfaceTieProduct");
        }

        public void WriteXml(XmlWriter writer)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Bench geometry, plus the baseline that GetBaselineOffset consults.
    /// </summary>
    [XSerializable]
    [XmlRoot("BenchClass")]
    public class BDABench : IXmlSerializable
    {
        public double FloorAngle { get; set; }
        public double BenchAngle { get; set; }
        public double BenchWidth { get; set; }
         
        public double FaceHeight { get; set; }

        public double UnBlastedBase { get; set; }

        public BDABaseline Baseline { get; set; }

        public BDABench()
        {
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader er = reader as XmlExtendedReader;

            er.SkipValue("Location");
            BenchAngle = er.ReadDouble("BenchAngle");
            // BenchWidth is filled from the stored BenchLength value.
            BenchWidth = er.ReadDouble("BenchLength");
            er.SkipValue("BermAngle");
            er.SkipValue("BermLength");
            er.SkipValue("BackWallAngle");
            er.SkipValue("BackWallHeight");
            FloorAngle = er.ReadDouble("FloorAngle");
            er.SkipValue("FaceAngle");
            er.SkipValue("PitWidth");
            er.SkipValue("SpoilAngle");
            er.SkipValue("SpoilHeight");
            er.SkipValue("DrawColor");
            er.SkipValue("DrawDashStyle");
            er.SkipValue("DrawThickness");
            // FaceHeight defaults to 10 when no value is stored.
            FaceHeight = er.ReadDouble("FaceHeight", 10);

            Baseline = (BDABaseline)er.ReadObjectValue("Baseline");
            // A missing baseline is replaced with a default one, so Bench.Baseline is never null
            // after reading.
            if (Baseline == null)
            {
                Baseline = new BDABaseline();
            }


            er.SkipValue("NewBackWallOffset");
            er.SkipValue("NewBackWallAngle");
            er.SkipValue("NewBackWallHeight");
            // UnBlastedBase defaults to 0 when no value is stored.
            UnBlastedBase = er.ReadDouble("UnBlastedBase", 0);

        }

        public void WriteXml(XmlWriter writer)
        {
            throw new NotSupportedException();
        }
    }

    [XSerializable]
    [XmlRoot("BaselineClass")]
    public class BDABaseline : IXmlSerializable
    {
        public double Offset { get; set; }
        public BDABaselineReference Reference { get; set; }

        public BDABaseline()
        {
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader er = reader as XmlExtendedReader;
            Offset = er.ReadDouble("Offset", 0);
            // Reference is stored as text and defaults to "Backwall"; Enum.Parse is case-sensitive
            // here and throws ArgumentException for a name the enum does not define.
            Reference = (BDABaselineReference)Enum.Parse(typeof(BDABaselineReference), er.ReadString("Reference", "Backwall"));
        }

        public void WriteXml(XmlWriter writer)
        {
            throw new NotSupportedException();
        }
    }



    [XSerializable]
    [XmlRoot("RowClass")]
    public class BDARow : IXmlSerializable
    {
        public double HoleLength { get; set; }

        public double Grade { get; set; }

        public HoleLoading Loading { get; set; }

        public BDARow()
        {
            // Explicit defaults for a row built in code: zero length and grade, and no loading.
            this.HoleLength = 0;
            this.Grade = 0;
            Loading = null;
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader er = reader as XmlExtendedReader;
            HoleLength = er.ReadDouble("HoleLength");
            Loading = (HoleLoading)er.ReadObjectValue("Loading");
            Grade = er.ReadDouble("Grade");
        }

        public void WriteXml(XmlWriter writer)
        {
            throw new NotSupportedException();
        }
    }
}
