/*
 * Represents one condition of a hole loading rule as a hole parameter, a comparison and a value
 * kept as text, and turns it into a localized, unit-converted display string. GetDisplayStr builds
 * that string for both DisplayCondition and ToString, reading names and unit settings from
 * BlastContext and UnitsMgr at the time of the call. The three fields are the whole state: XML
 * reading and writing, Clone and AssignData each copy or persist exactly these three, so a new
 * field must be added to all of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Galmevo.CommonDesign.Properties;
using Galmevo.RMLibrary;
using QuateLio;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Galmevo.CommonDesign.Classes
{
    /// <summary>
    /// A class to represent a single rule test eg. Hole diameter >= 100.0
    /// consists of 3 properties Paramter, Operator, Value
    /// </summary>
    [XSerializable]
    public class HoleLoadingRuleTest : IXmlSerializable, ICloneable, IUndoDataObject
    {
        #region Data
        RuleDataValue _DataValueType;
        RuleCondition _ConditionType;
        string _Value;
        #endregion

        #region Constructors
        /// <summary>
        /// Defaults to a hole-length, greater-than test with the text value "10", so a new instance
        /// already displays and serializes as a complete condition.
        /// </summary>
        public HoleLoadingRuleTest()
        {
            _DataValueType = RuleDataValue.HoleLength;
            _ConditionType = RuleCondition.rcGreaterThan;
            _Value = "10";
        }

        public HoleLoadingRuleTest(RuleDataValue dataParam, RuleCondition condition, string dataValue)
        {
            _DataValueType = dataParam;
            _ConditionType = condition;
            _Value = dataValue;
        }
        #endregion

        #region Public Properties
        public RuleDataValue DataValueType
        {
            get { return _DataValueType; }
            set { _DataValueType = value; }
        }

        public RuleCondition ConditionType
        {
            get { return _ConditionType; }
            set { _ConditionType = value; }
        }

        /// <summary>
        /// Kept as text for every parameter type; GetDisplayStr parses it as a number only for the
        /// types that need conversion, so IsDry, IsWet and HoleID tests never need a numeric value.
        /// </summary>
        public string Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        /// <summary>
        /// Recomputed on each read, so it follows later changes to the fields, the context name
        /// lists and the current units.
        /// </summary>
        public string DisplayCondition
        {
            get
            {
                return GetDisplayStr();
            }
        }

        #endregion

        #region Private Methods

        private string GetDisplayStr()
        {
            string valDisp = _Value;
            string paramDisp = _DataValueType.GetLocalizedName();
            string condDisp = _ConditionType.GetLocalizedName();
            // Wet and dry tests are flags, so only the parameter name is shown and the condition
            // and value are left out even when set.
            if (_DataValueType == RuleDataValue.IsDry || _DataValueType == RuleDataValue.IsWet)
            {
                return paramDisp;
            }

            // Hole IDs are shown as typed, with no parsing or unit conversion.
            if (_DataValueType == RuleDataValue.HoleID)
            {
                return (paramDisp + @" " + condDisp + @" " + valDisp).Trim();
            }

            double dataValue;
            // The parse result is not checked; the numeric value is used only by the branches
            // below that convert units or map indexes.
            CalnozaUtils.TryParseDoubleAU(_Value, out dataValue);

            switch (_DataValueType)
            {
                case RuleDataValue.MaterialType:
                    // The value is a zero-based index into the context's material list; with no
                    // context the index is shown one-based instead, so "0" displays as "1".
                    if (BlastContext.Context != null && BlastContext.Context.SPDefaultValues != null)
                        valDisp = BlastContext.Context.SPDefaultValues.MaterialTypes[Convert.ToInt32(_Value)];
                    else
                        valDisp = (Convert.ToInt32(dataValue) + 1).ToString();
                    break;

                // Same index lookup as material types, using the context's hole type names, with
                // the same one-based fallback.
                case RuleDataValue.HoleType:
                    if (BlastContext.Context != null && BlastContext.Context.SPDesignData != null && BlastContext.Context.SPDesignData != null)
                        valDisp = BlastContext.Context.HoleTypeNames[Convert.ToInt32(_Value)];
                    else
                        valDisp = (Convert.ToInt32(dataValue) + 1).ToString();
                    break;

                // 0 shows the none text and 1 to 12 become the letters A to L by adding 64 to the
                // character code, so "3" gives 65 + 3 - 1 = 67, which is 'C'; any other number
                // shows an empty value, which the final Trim removes together with the trailing
                // space.
                case RuleDataValue.FirstIntercept:
                    int value = Convert.ToInt32(dataValue);
                    switch (value)
                    {
                        case 0:
                            valDisp = StrResources.stNone;
                            break;
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 10:
                        case 11:
                        case 12:
                            valDisp = Convert.ToString((char)(65 + dataValue - 1));
                            break;
                        default:
                            valDisp = "";
                            break;
                    }
                    break;
                case RuleDataValue.RowNumber:
                case RuleDataValue.RevRowNumber:
                    valDisp = _Value;
                    break;
                // The stored value is scaled by π/180, from degrees to radians, before UnitsMgr
                // converts it to the display angle unit; for less-than and greater-than the
                // comparison text is replaced by the inclination wording, while other conditions
                // keep their normal text.
                case RuleDataValue.HoleAngle:
                    dataValue = UnitsMgr.Convert(dataValue / 180 * Math.PI, UnitType.Angle);
                    valDisp = dataValue.ToString("F1");
                    switch (_ConditionType)
                    {
                        case RuleCondition.rcLessThan:
                            condDisp = StrResources.stInclindedLess;
                            break;
                        case RuleCondition.rcGreaterThan:
                            condDisp = StrResources.stInclindedMore;
                            break;
                        default:
                            //do nothing
                            break;
                    }
                    break;
                case RuleDataValue.HoleArea:
                    dataValue = UnitsMgr.Convert(dataValue, UnitType.Area);
                    valDisp = dataValue.ToString("F1");
                    break;
                case RuleDataValue.HoleDiameter:
                    dataValue = UnitsMgr.Convert(dataValue, UnitType.Diameter);
                    valDisp = dataValue.ToString("F1");
                    break;
                case RuleDataValue.Temperature:
                    dataValue = UnitsMgr.Convert(dataValue, UnitType.Temperature);
                    valDisp = dataValue.ToString("F1");
                    break;
                // Profile and specific energy values share the rock index unit.
                case RuleDataValue.MaxProfile:
                case RuleDataValue.MinProfile:
                case RuleDataValue.AverageProfile:
                case RuleDataValue.SpecificEnergy:
                    dataValue = UnitsMgr.Convert(dataValue, UnitType.RockIndex);
                    valDisp = dataValue.ToString("F1");
                    break;
                // Every parameter not handled above, including the default hole length, is treated
                // as a depth and shown to one decimal place.
                default:
                    dataValue = UnitsMgr.Convert(dataValue, UnitType.Depth);
                    valDisp = dataValue.ToString("F1");
                    break;
            }

            // Trim removes the separating spaces when the condition or value text is empty.
            return (paramDisp + @" " + condDisp + @" " + valDisp).Trim();
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Prefixes the runtime type name to the same text DisplayCondition gives.
        /// </summary>
        public override string ToString()
        {
            return (GetType().Name + @" " + GetDisplayStr()).Trim();
        }

        #endregion

        #region IXmlSerializable Members

        /// <summary>
        /// Property representing the data for an item 
        /// Schema isn't required for serialisation
        /// </summary>
        /// <returns></returns>
        public XmlSchema GetSchema()
        {
            return (null);
        }

        /// <summary>
        /// Deserialise the object from XML using ExtendedReader
        /// </summary>
        /// <param name="reader"></param>
        public void ReadXml(XmlReader reader)
        {
            // The reader must be an XmlExtendedReader; any other reader leaves exReader null and
            // the first call throws. Element names must match those written by WriteXml.
            XmlExtendedReader exReader = reader as XmlExtendedReader;
            _DataValueType = (RuleDataValue)exReader.ReadEnum("DataType", typeof(RuleDataValue));
            _ConditionType = (RuleCondition)exReader.ReadEnum("TestType", typeof(RuleCondition));
            _Value = exReader.ReadString("ValueStr");
        }

        /// <summary>
        /// Serialise the object to XML using ExtendedWriter
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(XmlWriter writer)
        {
            // Same precondition as ReadXml: the writer must be an XmlExtendedWriter.
            XmlExtendedWriter exWriter = writer as XmlExtendedWriter;
            exWriter.WriteValue("DataType", _DataValueType);
            exWriter.WriteValue("TestType", _ConditionType);
            exWriter.WriteValue("ValueStr", _Value);
        }

        #endregion

        #region ICloneable Members

        public Object Clone()
        {
            // Builds a default instance and then overwrites all three fields through AssignData,
            // so the copy shares no mutable state with this one; the string value is immutable.
            HoleLoadingRuleTest clonedObj = new HoleLoadingRuleTest();
            clonedObj.AssignData(this, QuateLio.UndoManager.AssignDataType.Clone);
            return (clonedObj);
        }

        #endregion

        #region IUndoDataObject Members

        /// <summary>
        /// Always null, and the setter ignores its input; this test holds no reference to a
        /// containing collection.
        /// </summary>
        public System.Collections.IList Collection
        {
            get { return null; }
            set { /* cant set  */ }
        }

        /// <summary>
        /// This is the key copy/undo/assign method. An object must assign all data from <c>anObj</c> to 
        /// produce a copy or revert to a state prior to some operation.
        /// </summary>
        /// <param name="anObj"></param>
        /// <param name="assignType">Indicates whether data assignment is due to copying,
        /// undo/redo , deep undo copying or moving.</param>
        public void AssignData(object anObj, QuateLio.UndoManager.AssignDataType assignType)
        {
            // Throws ArgumentException for null or any other type; assignType is not used, and all
            // three fields are copied the same way in every case.
            HoleLoadingRuleTest source = anObj as HoleLoadingRuleTest;
            if (source == null)
            {
                throw new ArgumentException("Attempted AssignData from non HoleLoadingRuleTest object");
            }

            _Value = source._Value;
            _ConditionType = source._ConditionType;
            _DataValueType = source._DataValueType;
        }

        /// <summary>
        /// Perform any operations needed to link this object into a collection, such as adding 
        /// backward parent references.
        /// </summary>
        public void Link()
        {

        }

        /// <summary>
        /// Perform any operations needed to unlink this object from a collection, such as removing
        /// backward parent references.
        /// </summary>
        public void Unlink()
        {
        }

        /// <summary>
        /// Notify the containing collection (and its parents) that this item has been edited 
        /// independently of the collection.
        /// </summary>
        public void MarkEdit()
        {
        }

        /// <summary>
        /// Inform an object of what happened in an undo operation of type uType.
        /// </summary>
        /// <param name="uType"></param>
        public void Invalidate(QuateLio.UndoOperation.UndoOperationType uType)
        {}

        /// <summary>
        /// Counts as one unit for the undo manager, whatever the length of the value text.
        /// </summary>
        public int UndoSize()
        {
            var singleUnit = 1;
            return singleUnit;
        }
        #endregion
    }
}
