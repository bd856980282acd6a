/*
 * Records one consumption entry for a blast: an explosive or initiation-system resource, or, when
 * no resource is held, a drilling length at a given diameter. Each entry carries a quantity,
 * consumption type, error flag, pack weight, hole count and optional payload selector. Read-only
 * properties branch on the runtime kind of the resource and its flags to produce the display
 * label, GUI and XML unit strings, a two-letter category code, a unit type and a display factor,
 * and each of them treats a null resource as drilling. Cloning and undo both go through
 * AssignData, and WriteXml and ReadXml exchange the same eight named values.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

using QuateLio;
using Calnoza.Utils.IO;

namespace Galmevo.RMLibrary
{
    /// <summary>
    /// Class representing the consumption of a resource (explosive, initiation system item or drilling).
    /// </summary>
    [XSerializable()]
    public class ConsumptionItem : ICloneable, IUndoDataObject, IXmlSerializable
    {
        /// <summary>
        /// Optional selector. It is written as an object reference and passed to
        /// RMISSelector.AddRef when read back.
        /// </summary>
        private RMISSelector _Payload = null;
        /// <summary>
        /// A null value marks a drilling item, and the properties below branch on that case.
        /// </summary>
        private BaseResource _Resource = null;
        private Double _Quantity = 0;
        private Boolean _Error = false;
        private RMConsumptionType _Type;
        /// <summary>
        /// Set only by the pack-weight constructor, AssignData or ReadXml, and otherwise left at 0.
        /// </summary>
        private double _PackWeight = 0;
        /// <summary>
        /// Set only by the two constructors that take numHoles, AssignData or ReadXml.
        /// </summary>
        private int _NumHoles = 0;
        /// <summary>
        /// Non-zero only for drilling items, or after ReadXml takes a diameter from a DrillResource
        /// or from the stored value.
        /// </summary>
        private double _DrillDiameter = 0;

        /// <summary>
        /// Empty constructor for serialization support.
        /// </summary>
        public ConsumptionItem()
        {
        }

        /// <summary>
        /// Leaves pack weight, hole count and drill diameter at 0.
        /// </summary>
        public ConsumptionItem(BaseResource aResource, Double aQuantity, RMConsumptionType atype, Boolean error, RMISSelector payload = null)
        {
            _Resource = aResource;
            _Quantity = aQuantity;
            _Error = error;
            _Type = atype;
            _Payload = payload;
        }

        /// <summary>
        /// Same as the basic constructor, but also records the pack weight.
        /// </summary>
        public ConsumptionItem(BaseResource aResource, Double aQuantity, RMConsumptionType atype, Boolean error, double packWeight, RMISSelector payload = null)
        {
            _Resource = aResource;
            _Quantity = aQuantity;
            _Error = error;
            _Type = atype;
            _PackWeight = packWeight;
            _Payload = payload;
        }

        /// <summary>
        /// Same as the basic constructor, but also records the hole count.
        /// </summary>
        public ConsumptionItem(BaseResource aResource, Double aQuantity, RMConsumptionType atype, Boolean error, int numHoles, RMISSelector payload = null)
        {
            _Resource = aResource;
            _Quantity = aQuantity;
            _Error = error;
            _Type = atype;
            _NumHoles = numHoles;
            _Payload = payload;
        }

        /// <summary>
        /// Builds a drilling item, so the resource stays null and the diameter identifies what was
        /// consumed.
        /// </summary>
        public ConsumptionItem(double diameter, Double aQuantity, RMConsumptionType atype, Boolean error, int numHoles)
        {
            _Resource = null;
            _Quantity = aQuantity;
            _Error = error;
            _Type = atype;
            _NumHoles = numHoles;
            _Payload = null;
            _DrillDiameter = diameter;
        }

        /// <summary>
        /// Builds the label by resource kind, checked in order: explosive, then initiation system,
        /// then drilling, then any other resource's Name.
        /// </summary>
        public String ResourceString
        {
            get
            {
                if (_Resource is ExplResource)
                {
                    ExplResource expl = _Resource as ExplResource;
                    return expl.PackName;
                }
                if (_Resource is ISResource)
                {
                    ISResource isres = _Resource as ISResource;
                    // Cord and wire show ItemsPerCase followed by the current length unit string.
                    if (isres.TieType == ISResource.TTCORD || isres.TieType == ISResource.TTWIRE)
                        return String.Format("{0}, {1}{2}", isres.PackName, isres.ItemsPerCase.ToString(), UnitsMgr.UnitStr(UnitType.Length));
                    else if (isres.TieType == ISResource.TTEBS || isres.TieType == ISResource.TTWIRELESS || isres.TieType == ISResource.TTCORDTIE || isres.TieType == ISResource.TTCORDEND)
                        return String.Format("{0}", isres.PackName);
                    else if (isres.TieType == ISResource.TTSURFDET || isres.TieType == ISResource.TTSPECIAL)
                    {
                        // Nom1 is formatted with "F0" in the invariant culture, so a Nom1 of 25.4
                        // shows as "25ms" after the delay number.
                        return String.Format("{0}, #{1} {2}ms", isres.PackName, isres.DelayNum, isres.Nom1.ToString("F0", System.Globalization.CultureInfo.InvariantCulture));
                    }
                    else if (isres.TieType == ISResource.TTGOLDDET)
                    {
                        // Gold detonators show a delay range from Nom1 to Nom2, each rounded to a
                        // whole number.
                        return String.Format("{0}, {1}-{2}ms", isres.PackName, isres.Nom1.ToString("F0", System.Globalization.CultureInfo.InvariantCulture), isres.Nom2.ToString("F0", System.Globalization.CultureInfo.InvariantCulture));
                    }
                    else if (isres.TieType == ISResource.TTSIGDET || isres.TieType == ISResource.TTELECT)
                    {
                        return String.Format("{0}, #{1} {2}ms", isres.PackName, isres.DelayNum, isres.Nom1.ToString("F0", System.Globalization.CultureInfo.InvariantCulture));
                    }
                    // Any other tie type shows the pack name only.
                    return String.Format("{0}", isres.PackName);
                }
                if (_Resource == null)
                {
                    // Drilling: the diameter is converted by UnitsMgr into display units and shown
                    // with one decimal and the diameter unit string.
                    return String.Format("{0}, {1}{2}", Properties.StrResources.stDrill, UnitsMgr.Convert(_DrillDiameter, UnitType.Diameter).ToString("f1", System.Globalization.CultureInfo.InvariantCulture), UnitsMgr.UnitStr(UnitType.Diameter));
                }
                return _Resource.Name;
            }
        }

        public Double Quantity
        {
            get { return _Quantity; }
            set { _Quantity = value;  }
        }

        public int IntQuantity
        {
            get
            {
                // Math.Round uses round-half-to-even by default, so 2.5 gives 2 and 3.5 gives 4.
                // Convert.ToInt32 throws OverflowException if the value is outside the int range.
                return Convert.ToInt32(Math.Round(_Quantity));
            }
        }

        public int NumHoles
        {
            get { return _NumHoles; }
            set { _NumHoles = value;}
        }

        public double PackWeight
        {
            get { return _PackWeight; }
            set { _PackWeight = value; }
        }

        public RMISSelector Payload
        {
            get { return _Payload; }
            set { _Payload = value; }
        }
        
        public RMConsumptionType Type
        {
            get { return _Type; }
        }

        public double DrillDiameter
        {
            get { return _DrillDiameter; }
        }

        public string ResourceKey
        {
            get 
            {
                if (_Resource == null)
                {
                    // The key uses the diameter in stored units with no decimals, so 89.4 gives
                    // "DRILL 89".
                    return String.Format("DRILL {0:F0}", _DrillDiameter);
                }
                if (_Resource is ISResource)
                    return (_Resource as ISResource).GetGRID();
                return _Resource.GetGRID(); 
            }
        }

        /// <summary>
        /// The source argument is used only for drilling items, to build a custom drill resource id
        /// from it and the diameter.
        /// </summary>
        public string GetRID(string source)
        {
            if (_Resource == null)
                return DrillResource.GetCustomDrillRid(source, _DrillDiameter);
            return _Resource.GetRID();
        }

        public BaseResource Resource
        {
            get { return _Resource; }
        }

        /// <summary>
        /// Boolean indicating an error condition
        /// </summary>
        public Boolean Error
        {
            get { return _Error; }
        }

        public string RawUnits
        {
            get
            {
                // Bulk explosive (not packaged, primer, stemming or decoupled) reports the deck
                // weight unit. Every other case falls through to Units.
                if (_Resource is ExplResource)
                {
                    ExplResource expl = _Resource as ExplResource;
                    if (!expl.Packaged && !expl.Primer && !expl.Stemming && !expl.Decoupled)
                        return UnitsMgr.UnitStr(UnitType.DeckWeight);
                }
                return this.Units;
            }
        }

        public string Units
        {
            get
            {
                if (_Resource is ExplResource)
                {
                    ExplResource expl = _Resource as ExplResource;
                    // Order matters here: packaged or primer explosives are counted as items
                    // before any other flag is looked at.
                    if (expl.Packaged || expl.Primer)
                        return Properties.StrResources.stItem;
                    else if (expl.Stemming)
                        return UnitsMgr.UnitStr(UnitType.Volume);
                    else if (expl.Decoupled && expl.Packaged)
                        return UnitsMgr.UnitStr(UnitType.Length);
                    else
                        return UnitsMgr.UnitStr(UnitType.BulkWeight);
                }
                else if (_Resource is ISResource)
                {
                    ISResource isres = _Resource as ISResource;
                    // Cord and wire are measured by length. Every other initiation-system tie type
                    // is counted in items.
                    if (isres.TieType == ISResource.TTCORD)
                        return UnitsMgr.UnitStr(UnitType.Length);
                    else if (isres.TieType == ISResource.TTWIRE)
                        return UnitsMgr.UnitStr(UnitType.Length);
                    return Properties.StrResources.stItem;
                }
                else if (_Resource == null)
                    return UnitsMgr.UnitStr(UnitType.Length);
                // A non-null resource that is neither an explosive nor initiation system gets an
                // empty unit string.
                return "";
            }
        }

        /// <summary>
        /// Return Units as understood when they are saved to XML.
        /// </summary>
        public string XmlUnits
        {
            // Returns the same branches as Units, but as fixed metric strings that do not depend
            // on the user's unit settings.
            get
            {
                if (_Resource is ExplResource)
                {
                    ExplResource expl = _Resource as ExplResource;
                    if (expl.Packaged || expl.Primer)
                        return "item";
                    else if (expl.Stemming)
                        return ("m³");
                    else if (expl.Decoupled && expl.Packaged)
                        return ("m");
                    else
                        return "tonne";
                }
                else if (_Resource is ISResource)
                {
                    ISResource isres = _Resource as ISResource;
                    if (isres.TieType == ISResource.TTCORD)
                        return "m";
                    else if (isres.TieType == ISResource.TTWIRE)
                        return "m";
                    return "item";
                }
                else if (_Resource == null)
                    return "m";
                return "";
            }
        }

        public string BlisType
        {
            get
            {
                // The order of checks decides the code. Primer wins first. Stemming that is also
                // packaged and decoupled gives "AB" before the packaged test can give "PK".
                if (_Resource is ExplResource)
                {
                    ExplResource expl = _Resource as ExplResource;
                    if (expl.Primer)
                        return "PR";
                    else if (expl.Stemming && expl.Packaged && expl.Decoupled)
                        return "AB";
                    else if (expl.Packaged)
                        return "PK";
                    else if (expl.Stemming)
                        return "ST";
                    else if (expl.GetRID() == ExplResource.RID_AIR)
                        return "MS";
                    return "EX";
                }
                else if (_Resource is ISResource)
                {
                    return "IS";
                }
                else if (_Resource == null)
                    return "DR";
                // Any other non-null resource kind is coded "MS".
                return "MS";
            }
        }

        /// <summary>
        /// Return the factor by which the stored quantity has to be multiplied to be displayed in the GUI
        /// </summary>
        public double ConversionFactor
        {
            // Only bulk explosive is scaled, so a stored 2500 becomes 2.5 on screen. Every other
            // item uses a factor of 1.
            get
            {
                if (_Resource is ExplResource)
                {
                    ExplResource expl = _Resource as ExplResource;
                    if (!expl.Packaged && !expl.Primer && !expl.Stemming && !expl.Decoupled)
                        return 0.001;
                    else
                        return 1;
                }
                else
                    return 1;
            }
        }

        public UnitType ResourceUnitType
        {
            get
            {
                // Follows the same branches as Units, returning the UnitType itself so that
                // UnitsMgr can do the conversion.
                if (_Resource is ExplResource expl)
                {
                    if (expl.Packaged || expl.Primer)
                        return UnitType.Item;
                    else if (expl.Stemming)
                        return UnitType.Volume;
                    else if (expl.Decoupled && expl.Packaged)
                        return UnitType.Length;
                    else
                        return UnitType.BulkWeight;
                }
                if (_Resource is ISResource isres)
                {
                    if (isres.TieType == ISResource.TTCORD)
                        return UnitType.Length;
                    else if (isres.TieType == ISResource.TTWIRE)
                        return UnitType.Length;
                    return UnitType.Item;
                }
                else if (_Resource == null)
                    return UnitType.Length;
                // A non-null resource of any other kind falls back to Length.
                return UnitType.Length;
            }
        }

        public string DisplayQuantity
        {
            get
            {
                // The "0.#" format shows at most one decimal and drops a trailing zero, with the
                // unit supplied by ResourceUnitType.
                return UnitsMgr.DisplayStrWithUnits(_Quantity, ResourceUnitType, "0.#");
            }
        }

        public override string ToString()
        {
            // Uses the resource's own ToString when there is one, and the drilling label
            // otherwise. The quantity is formatted with one decimal in the current culture.
            return string.Format("{0}: {1}", _Resource != null ? _Resource.ToString() : ResourceString, _Quantity.ToString("f1"));
        }

        /// <summary>
        /// Static comparison that has the shape List.Sort expects. It orders first by the numeric
        /// value of the consumption type, then by diameter or name, then by Nom1.
        /// </summary>
        public static int Compare(ConsumptionItem con1, ConsumptionItem con2)
        {
            // exp first
            if (con1._Type < con2._Type)
                return -1;
            if (con1._Type > con2._Type)
                return 1;
            // Drill items carry no resource, so when either resource is missing the items are
            // ordered by diameter alone.
            if (con1.Resource == null || con2.Resource == null)
                return con1.DrillDiameter.CompareTo(con2.DrillDiameter);
            // then by name
            int res = con1._Resource.Name.CompareTo(con2._Resource.Name);
            // A name difference decides the order before any Nom1 comparison.
            if (res != 0)
                return res;
            // Two initiation-system items with the same name are ordered by Nom1. Every other tie
            // returns 0.
            if (con1._Resource is ISResource && con2._Resource is ISResource)
            {
                if ((con1.Resource as ISResource).Nom1 < (con2.Resource as ISResource).Nom1)
                    return -1;
                if ((con1.Resource as ISResource).Nom1 > (con2.Resource as ISResource).Nom1)
                    return 1;
            }
            return 0;
        }

        /// <summary>
        /// Uses the same branch order as Units, so the type chosen here matches the unit shown for
        /// the same resource.
        /// </summary>
        public static RMConsumptionType ConsumptionTypeFromResource(BaseResource res)
        {
            if (res is ExplResource)
            {
                ExplResource expl = res as ExplResource;
                if (expl.Packaged || expl.Primer)
                    return RMConsumptionType.ExplItems;
                else if (expl.Stemming)
                    return RMConsumptionType.ExplVolume;
                else if (expl.Decoupled && expl.Packaged)
                    return RMConsumptionType.ExplLength;
                else
                    return RMConsumptionType.ExplWeight;
            }
            else if (res is ISResource)
            {
                ISResource isres = res as ISResource;
                // Cord and wire are consumed by length. Every other tie type is consumed as items.
                if (isres.TieType == ISResource.TTCORD)
                    return RMConsumptionType.ISLength;
                else if (isres.TieType == ISResource.TTWIRE)
                    return RMConsumptionType.ISLength;
                return RMConsumptionType.ISItems;
            }
            else if (res == null) // Drill length
            {
                return RMConsumptionType.DrillLength;
            }
            else if (res is ExtraResource)
            {
                return RMConsumptionType.Items;
            }
            return RMConsumptionType.Items;
        }

        #region ICloneable Members

        /// <summary>
        /// Creates an empty item and fills it through AssignData, so cloning and undo copy the same
        /// set of fields.
        /// </summary>
        public Object Clone()
        {
            ConsumptionItem newobj = new ConsumptionItem();
            newobj.AssignData(this, UndoManager.AssignDataType.Clone);
            return newobj;
        }

        #endregion

        #region IUndoDataObject Members

        public IList Collection
        {
            // Returns null, because this object has no child collection for the undo system to
            // walk.
            get { return null; }
        }

        /// <summary>
        /// Private function to assign the given data object to this one, executed by anything that needs to
        /// assign from another data object (undo, redo, copy)
        /// This must perform a "deep assignment" where any sub objects
        /// are also recursively assigned, 
        /// </summary>
        public void AssignData(Object anObj, UndoManager.AssignDataType assignType)
        {
            // A null argument also fails this test, so both null and foreign types throw
            // ArgumentException.
            if (!(anObj is ConsumptionItem))
                throw (new ArgumentException("Attempted AssignData from non ConsumptionItem object"));
            ConsumptionItem obj = anObj as ConsumptionItem;

            // Copies the references to the resource and payload, so the source and this item share
            // those objects. assignType does not change what is copied.
            _Resource = obj._Resource;
            _Quantity = obj._Quantity;
            _Error = obj._Error;
            _Type = obj._Type;
            _PackWeight = obj._PackWeight;
            _NumHoles = obj._NumHoles;
            _Payload = obj._Payload;
            _DrillDiameter = obj._DrillDiameter;
        }

        /// <summary>
        /// Link, Unlink, MarkEdit and Invalidate have no body here, because this item holds no
        /// links or cached state for them to act on.
        /// </summary>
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

        public int UndoSize()
        {
            // Each item counts as one unit of undo size.
            return 1;
        }
        #endregion

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            // Returns null, as IXmlSerializable allows when no schema is supplied.
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Expects the reader to be an XmlExtendedReader. Values are read in the same order
            // WriteXml writes them.
            XmlExtendedReader x = reader as XmlExtendedReader;
            _Resource = (BaseResource)x.ReadObjectValue("Resource");
            _Quantity = x.ReadDouble("Quantity");
            _Error = x.ReadBool("Error");
            _Type = (RMConsumptionType)x.ReadEnum("Type", typeof(RMConsumptionType));
            _PackWeight = x.ReadDouble("PackWeight");
            _NumHoles = x.ReadInt("NumHoles");
            _Payload = (RMISSelector)x.ReadObjectValue("Payload");
            // The payload that was just read is passed to RMISSelector.AddRef.
            RMISSelector.AddRef(_Payload);
            // When the resource is a DrillResource, its Diameter is passed as the fallback value
            // for DrillDiameter. For example, a diameter of 102 with no stored DrillDiameter
            // leaves 102. A stored value takes its place when one is present.
            var drillResource = _Resource as DrillResource;
            if(drillResource != null)
            {
                _DrillDiameter = drillResource.Diameter;
            }
            _DrillDiameter = x.ReadDouble("DrillDiameter", _DrillDiameter);
        }

        public void WriteXml(XmlWriter writer)
        {
            // Expects the writer to be an XmlExtendedWriter. The write order matches the read
            // order in ReadXml.
            XmlExtendedWriter x = writer as XmlExtendedWriter;

            x.WriteValue("Resource", _Resource);
            x.WriteValue("Quantity", _Quantity);
            x.WriteValue("Error", _Error);
            x.WriteValue("Type", _Type);
            x.WriteValue("PackWeight", _PackWeight);
            x.WriteValue("NumHoles", _NumHoles);
            // The payload is written as an object reference rather than by value, which matches
            // ReadObjectValue on the read side.
            x.WriteObjectRef("Payload", _Payload);
            x.WriteValue("DrillDiameter", _DrillDiameter);
        }

        #endregion
    }
}
