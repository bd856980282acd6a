/*
 * Maps the BML XML schema onto .NET objects using the Liquid Technologies runtime. ClassFactory
 * chooses a concrete class for an element from its schema type name and namespace. It tries the
 * more specific factory methods first and then falls back to direct name checks. Enumerations
 * converts each schema enumeration to and from its exact XML text, and throws
 * LtInvalidValueException for a value it does not know. ActualIntercepts keeps InterceptType
 * children that are looked up by their 1-based Index. It merges, edits, clears and copies them
 * between hole objects, and builds Bml fragments through its parent when asked.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Linq;

using LiquidTechnologies.Runtime.Net20;
using Galmevo.BMLLib;

// implementation for Galmevo/BML
namespace Galmevo.BML
{
    // galmevo.com/namespaces/bml:ClassFactory
    public class ClassFactory : ClassFactoryBase
    {

        // Derived classes should also define:
        // static public IType ITypeCreateObject(XmlElement xmlParent) {...}.
        // These functions test for the element types of classes that derive
        // from IType.



        // galmevo.com/namespaces/bml:DeckType
        static public DeckType DeckTypeCreateObject(XmlElement xmlParent)
        {

            // GetElementType reads the element's schema type name, and an empty name returns null
            // at once. No later step assigns myClass, so every input returns null.
            // IDeckTypeCreateObject then moves on to its next check.
            DeckType myClass = null;

            string type = GetElementType(xmlParent);
            if (type == "") return null;



            return myClass;
        }

        // galmevo.com/namespaces/bml:ExplosiveDeckType
        static public ExplosiveDeckType ExplosiveDeckTypeCreateObject(XmlElement xmlParent)
        {

            // Same shape as DeckTypeCreateObject: the result is null whether or not the element
            // has a type name, so the interface factories that call it continue with their own
            // checks.
            ExplosiveDeckType myClass = null;

            string type = GetElementType(xmlParent);
            if (type == "") return null;



            return myClass;
        }

        // galmevo.com/namespaces/bml:IDeckType
        static public IDeckType IDeckTypeCreateObject(XmlElement xmlParent)
        {

            // Order matters here. The delegated factories run first, then the two direct name
            // checks. Each later step is guarded by myClass == null, so the first non-null result
            // wins.
            IDeckType myClass = null;

            string type = GetElementType(xmlParent);
            // An untyped element gives null here, unlike the IPointsType and IPropertyType
            // factories, which fall back to a default object.
            if (type == "") return null;

            if (myClass == null) myClass = DeckTypeCreateObject(xmlParent);

            if (myClass == null) myClass = ExplosiveDeckTypeCreateObject(xmlParent);

            // Explosive decks resolve through this call, so an element typed BulkExplosiveDeckType
            // becomes a BulkExplosiveDeckType.
            if (myClass == null) myClass = IExplosiveDeckTypeCreateObject(xmlParent);

            // The namespace URI must equal the BML namespace exactly. An AirDeckType from any
            // other namespace leaves myClass null, and so does a type name that matches nothing.
            if (myClass == null && type == "AirDeckType" && GetElementTypeNamespaceUri(xmlParent) == "http://www.galmevo.com/namespaces/bml") myClass = new AirDeckType();

            if (myClass == null && type == "StemmingDeckType" && GetElementTypeNamespaceUri(xmlParent) == "http://www.galmevo.com/namespaces/bml") myClass = new StemmingDeckType();

            return myClass;
        }

        // galmevo.com/namespaces/bml:IExplosiveDeckType
        static public IExplosiveDeckType IExplosiveDeckTypeCreateObject(XmlElement xmlParent)
        {

            // Resolves the two explosive deck classes by type name within the BML namespace. A
            // match on neither name returns null.
            IExplosiveDeckType myClass = null;

            string type = GetElementType(xmlParent);
            if (type == "") return null;

            if (myClass == null) myClass = ExplosiveDeckTypeCreateObject(xmlParent);

            if (myClass == null && type == "BulkExplosiveDeckType" && GetElementTypeNamespaceUri(xmlParent) == "http://www.galmevo.com/namespaces/bml") myClass = new BulkExplosiveDeckType();

            if (myClass == null && type == "PackagedExplosiveDeckType" && GetElementTypeNamespaceUri(xmlParent) == "http://www.galmevo.com/namespaces/bml") myClass = new PackagedExplosiveDeckType();

            return myClass;
        }

        // galmevo.com/namespaces/bml:ILayerEntityType
        static public ILayerEntityType ILayerEntityTypeCreateObject(XmlElement xmlParent)
        {

            // Layer entities are resolved as text, points or polyline. The first non-null result
            // stops the chain.
            ILayerEntityType myClass = null;

            string type = GetElementType(xmlParent);
            // Because an empty type name returns here, the PointsType default in
            // IPointsTypeCreateObject is never reached through this method.
            if (type == "") return null;

            if (myClass == null) myClass = LayerEntityTypeCreateObject(xmlParent);

            if (myClass == null && type == "TextType" && GetElementTypeNamespaceUri(xmlParent) == "http://www.galmevo.com/namespaces/bml") myClass = new TextType();

            if (myClass == null && type == "PointsType" && GetElementTypeNamespaceUri(xmlParent) == "http://www.galmevo.com/namespaces/bml") myClass = new PointsType();

            // Only PolylineType can newly match at this point, since a PointsType element was
            // already handled two lines above.
            if (myClass == null) myClass = IPointsTypeCreateObject(xmlParent);

            return myClass;
        }

        // galmevo.com/namespaces/bml:IPointsType
        static public IPointsType IPointsTypeCreateObject(XmlElement xmlParent)
        {

            IPointsType myClass = null;

            string type = GetElementType(xmlParent);
            // An element with no type name still gets a PointsType, so callers always receive an
            // object for untyped elements. A type name that is set but unknown gives null.
            if (type == "") return new PointsType();

            if (myClass == null && type == "PointsType" && GetElementTypeNamespaceUri(xmlParent) == "http://www.galmevo.com/namespaces/bml") myClass = new PointsType();

            if (myClass == null && type == "PolylineType" && GetElementTypeNamespaceUri(xmlParent) == "http://www.galmevo.com/namespaces/bml") myClass = new PolylineType();

            return myClass;
        }

        // galmevo.com/namespaces/bml:IProductType
        static public IProductType IProductTypeCreateObject(XmlElement xmlParent)
        {

            // Tries the delegated ProductType factory, then six concrete product classes by name
            // within the BML namespace. Anything else returns null.
            IProductType myClass = null;

            string type = GetElementType(xmlParent);
            if (type == "") return null;

            if (myClass == null) myClass = ProductTypeCreateObject(xmlParent);

            if (myClass == null && type == "BulkProductType" && GetElementTypeNamespaceUri(xmlParent) == "http://www.galmevo.com/namespaces/bml") myClass = new BulkProductType();

            if (myClass == null && type == "AirBagProductType" && GetElementTypeNamespaceUri(xmlParent) == "http://www.galmevo.com/namespaces/bml") myClass = new AirBagProductType();

            if (myClass == null && type == "BoosterProductType" && GetElementTypeNamespaceUri(xmlParent) == "http://www.galmevo.com/namespaces/bml") myClass = new BoosterProductType();

            if (myClass == null && type == "PackagedProductType" && GetElementTypeNamespaceUri(xmlParent) == "http://www.galmevo.com/namespaces/bml") myClass = new PackagedProductType();

            if (myClass == null && type == "StemmingProductType" && GetElementTypeNamespaceUri(xmlParent) == "http://www.galmevo.com/namespaces/bml") myClass = new StemmingProductType();

            if (myClass == null && type == "DetonatorProductType" && GetElementTypeNamespaceUri(xmlParent) == "http://www.galmevo.com/namespaces/bml") myClass = new DetonatorProductType();

            return myClass;
        }

        // galmevo.com/namespaces/bml:IPropertyType
        static public IPropertyType IPropertyTypeCreateObject(XmlElement xmlParent)
        {

            IPropertyType myClass = null;

            string type = GetElementType(xmlParent);
            // As with points, an untyped element defaults to the base PropertyType. Only
            // PropertyType and DesignedPropertyType are recognised by name.
            if (type == "") return new PropertyType();

            if (myClass == null && type == "PropertyType" && GetElementTypeNamespaceUri(xmlParent) == "http://www.galmevo.com/namespaces/bml") myClass = new PropertyType();

            if (myClass == null && type == "DesignedPropertyType" && GetElementTypeNamespaceUri(xmlParent) == "http://www.galmevo.com/namespaces/bml") myClass = new DesignedPropertyType();

            return myClass;
        }

        // galmevo.com/namespaces/bml:LayerEntityType
        static public LayerEntityType LayerEntityTypeCreateObject(XmlElement xmlParent)
        {

            // Same shape as DeckTypeCreateObject, returning null for every element, so
            // ILayerEntityTypeCreateObject falls through to its name checks.
            LayerEntityType myClass = null;

            string type = GetElementType(xmlParent);
            if (type == "") return null;



            return myClass;
        }

        // galmevo.com/namespaces/bml:ProductType
        static public ProductType ProductTypeCreateObject(XmlElement xmlParent)
        {

            // Same shape again, so IProductTypeCreateObject always falls through to its six name
            // checks.
            ProductType myClass = null;

            string type = GetElementType(xmlParent);
            if (type == "") return null;



            return myClass;
        }
    }

    // galmevo.com/namespaces/bml:Enumerations
    public class Enumerations
    {

        // galmevo.com/namespaces/bml:ConditionParameterType.Emumeration
#region galmevo.com/namespaces/bml:ConditionParameterType.Emumeration

        public enum ConditionParameterType
        {
            /// <summary>
            /// Declared first, Unsupported has numeric value 0. A default or unset
            /// ConditionParameterType therefore reads as Unsupported and serialises as
            /// "unsupported".
            /// </summary>
            Unsupported, //Needed for BML, so it works with 0 version 
            Length,
            Diameter,
            Angle,
            HoleType,
            MaterialType,
            WaterLength,
            WetSides,
            Temperature,
            SpecificEnergy
        }

        /// <summary>
        /// Maps each member to its schema text. The switch covers every declared member, so the
        /// throw only fires for a value cast from an integer outside 0 to 9, such as
        /// (ConditionParameterType)42.
        /// </summary>
        public static string ConditionParameterTypeToString(Enumerations.ConditionParameterType enumValue)
        {

            switch (enumValue)
            {

                case ConditionParameterType.Unsupported: return "unsupported";

                case ConditionParameterType.Length: return "length";

                case ConditionParameterType.Diameter: return "diameter";

                case ConditionParameterType.Angle: return "angle";

                case ConditionParameterType.HoleType: return "holeType";

                case ConditionParameterType.MaterialType: return "materialType";

                case ConditionParameterType.WaterLength: return "waterLength";

                case ConditionParameterType.WetSides: return "wetSides";

                case ConditionParameterType.Temperature: return "temperature";

                case ConditionParameterType.SpecificEnergy: return "specificEnergy";

            }



            throw new LiquidTechnologies.Runtime.Net20.LtInvalidValueException("Unknown enumeration value for Galmevo.BML.Enumerations.ConditionParameterType [" + enumValue.ToString() + "]");

        }

        public static Enumerations.ConditionParameterType ConditionParameterTypeFromString(string enumValue)
        {

            // The input is whitespace-collapsed before matching. The match itself is an ordinal,
            // case-sensitive string switch, so "Length" throws while "length" returns Length.
            switch (WhitespaceUtils.Collapse(enumValue))
            {

                case "unsupported": return ConditionParameterType.Unsupported;

                case "length": return ConditionParameterType.Length;

                case "diameter": return ConditionParameterType.Diameter;

                case "angle": return ConditionParameterType.Angle;

                case "holeType": return ConditionParameterType.HoleType;

                case "materialType": return ConditionParameterType.MaterialType;

                case "waterLength": return ConditionParameterType.WaterLength;

                case "wetSides": return ConditionParameterType.WetSides;

                case "temperature": return ConditionParameterType.Temperature;

                case "specificEnergy": return ConditionParameterType.SpecificEnergy;

            }



            // The message quotes enumValue as received, before collapsing, which helps when the
            // cause is stray whitespace.
            throw new LiquidTechnologies.Runtime.Net20.LtInvalidValueException("Unknown enumeration value for Galmevo.BML.Enumerations.ConditionParameterType [" + enumValue + "]");

        }

        /// <summary>
        /// Strings come out in Enum.GetValues order, which is ascending numeric value, so
        /// "unsupported" is first. Each one is produced by ConditionParameterTypeToString, so this
        /// list always matches what serialisation writes.
        /// </summary>
        public static System.Collections.Specialized.StringCollection ConditionParameterTypeNames()
        {

            System.Collections.Specialized.StringCollection strings = new System.Collections.Specialized.StringCollection();

            Type enumType = typeof(Enumerations.ConditionParameterType);

            foreach (Enumerations.ConditionParameterType value in Enum.GetValues(enumType))
                strings.Add(ConditionParameterTypeToString(value));

            return strings;
        }


#endregion

        // galmevo.com/namespaces/bml:DownAngleType.Emumeration
#region galmevo.com/namespaces/bml:DownAngleType.Emumeration

        public enum DownAngleType
        {

            /// <summary>
            /// The numeric values are 0 and 1, not the angles. Ninety cast to int gives 1, but it
            /// serialises as "90", so never write the enum's integer value as the angle.
            /// </summary>
            Zero, Ninety
        }

        public static string DownAngleTypeToString(Enumerations.DownAngleType enumValue)
        {

            switch (enumValue)
            {

                case DownAngleType.Zero: return "0";

                case DownAngleType.Ninety: return "90";

            }



            throw new LiquidTechnologies.Runtime.Net20.LtInvalidValueException("Unknown enumeration value for Galmevo.BML.Enumerations.DownAngleType [" + enumValue.ToString() + "]");

        }

        public static Enumerations.DownAngleType DownAngleTypeFromString(string enumValue)
        {

            // Only the exact texts "0" and "90" are accepted after collapsing. Values such as
            // "90.0" or "45" throw.
            switch (WhitespaceUtils.Collapse(enumValue))
            {

                case "0": return DownAngleType.Zero;

                case "90": return DownAngleType.Ninety;

            }



            throw new LiquidTechnologies.Runtime.Net20.LtInvalidValueException("Unknown enumeration value for Galmevo.BML.Enumerations.DownAngleType [" + enumValue + "]");

        }

        public static System.Collections.Specialized.StringCollection DownAngleTypeNames()
        {

            System.Collections.Specialized.StringCollection strings = new System.Collections.Specialized.StringCollection();

            Type enumType = typeof(Enumerations.DownAngleType);

            foreach (Enumerations.DownAngleType value in Enum.GetValues(enumType))
                strings.Add(DownAngleTypeToString(value));

            return strings;
        }


#endregion

        // galmevo.com/namespaces/bml:IPAnchorType.Emumeration
#region galmevo.com/namespaces/bml:IPAnchorType.Emumeration

        public enum IPAnchorType: int
        {
            /// <summary>
            /// Explicit int base with implicit numbering: Absolute is 0, Top 1, Middle 2, Bottom 3
            /// and Grade 4.
            /// </summary>
            Absolute,
            Top,
            Middle,
            Bottom,
            Grade
        }

        public static string IPAnchorTypeToString(Enumerations.IPAnchorType enumValue)
        {

            switch (enumValue)
            {

                case IPAnchorType.Absolute: return "absolute";

                case IPAnchorType.Top: return "top";

                case IPAnchorType.Middle: return "middle";

                case IPAnchorType.Bottom: return "bottom";

                case IPAnchorType.Grade: return "grade";

            }



            throw new LiquidTechnologies.Runtime.Net20.LtInvalidValueException("Unknown enumeration value for Galmevo.BML.Enumerations.IPAnchorType [" + enumValue.ToString() + "]");

        }

        public static Enumerations.IPAnchorType IPAnchorTypeFromString(string enumValue)
        {

            // Accepts only the lower-case forms written by IPAnchorTypeToString. For example,
            // "Top" is rejected.
            switch (WhitespaceUtils.Collapse(enumValue))
            {

                case "absolute": return IPAnchorType.Absolute;

                case "top": return IPAnchorType.Top;

                case "middle": return IPAnchorType.Middle;

                case "bottom": return IPAnchorType.Bottom;

                case "grade": return IPAnchorType.Grade;

            }

            throw new LiquidTechnologies.Runtime.Net20.LtInvalidValueException("Unknown enumeration value for Galmevo.BML.Enumerations.IPAnchorType [" + enumValue + "]");

        }

        public static System.Collections.Specialized.StringCollection IPAnchorTypeNames()
        {

            System.Collections.Specialized.StringCollection strings = new System.Collections.Specialized.StringCollection();

            Type enumType = typeof(Enumerations.IPAnchorType);

            foreach (Enumerations.IPAnchorType value in Enum.GetValues(enumType))
                strings.Add(IPAnchorTypeToString(value));

            return strings;
        }


#endregion

        // galmevo.com/namespaces/bml:LineStyleType.Emumeration
#region galmevo.com/namespaces/bml:LineStyleType.Emumeration

        public enum LineStyleType
        {
            /// <summary>
            /// Unlike most enumerations here, the XML text is capitalised and equals the member
            /// name, so "solid" fails to parse.
            /// </summary>
            Solid,
            Dot,
            Dash
        }

        public static string LineStyleTypeToString(Enumerations.LineStyleType enumValue)
        {

            switch (enumValue)
            {

                case LineStyleType.Solid: return "Solid";

                case LineStyleType.Dot: return "Dot";

                case LineStyleType.Dash: return "Dash";

            }

            throw new LiquidTechnologies.Runtime.Net20.LtInvalidValueException("Unknown enumeration value for Galmevo.BML.Enumerations.LineStyleType [" + enumValue.ToString() + "]");

        }

        public static Enumerations.LineStyleType LineStyleTypeFromString(string enumValue)
        {

            switch (WhitespaceUtils.Collapse(enumValue))
            {

                case "Solid": return LineStyleType.Solid;

                case "Dot": return LineStyleType.Dot;

                case "Dash": return LineStyleType.Dash;

            }



            throw new LiquidTechnologies.Runtime.Net20.LtInvalidValueException("Unknown enumeration value for Galmevo.BML.Enumerations.LineStyleType [" + enumValue + "]");

        }

        public static System.Collections.Specialized.StringCollection LineStyleTypeNames()
        {

            System.Collections.Specialized.StringCollection strings = new System.Collections.Specialized.StringCollection();

            Type enumType = typeof(Enumerations.LineStyleType);

            foreach (Enumerations.LineStyleType value in Enum.GetValues(enumType))
                strings.Add(LineStyleTypeToString(value));

            return strings;
        }


#endregion


        // galmevo.com/namespaces/bml:ConditionTestType.Emumeration
#region galmevo.com/namespaces/bml:ConditionTestType.Emumeration


        public enum ConditionTestType
        {
            /// <summary>
            /// The text uses mixed case. LE, EQ and GT serialise in upper case, while Includes and
            /// Matches serialise in lower case. So "le" or "Includes" throws in
            /// ConditionTestTypeFromString.
            /// </summary>
            LE,
            EQ,
            GT,
            Includes,
            Matches
        }

        public static string ConditionTestTypeToString(Enumerations.ConditionTestType enumValue)
        {

            switch (enumValue)
            {

                case ConditionTestType.LE: return "LE";

                case ConditionTestType.EQ: return "EQ";

                case ConditionTestType.GT: return "GT";

                case ConditionTestType.Includes: return "includes";

                case ConditionTestType.Matches: return "matches";

            }



            throw new LiquidTechnologies.Runtime.Net20.LtInvalidValueException("Unknown enumeration value for Galmevo.BML.Enumerations.ConditionTestType [" + enumValue.ToString() + "]");

        }

        public static Enumerations.ConditionTestType ConditionTestTypeFromString(string enumValue)
        {

            switch (WhitespaceUtils.Collapse(enumValue))
            {

                case "LE": return ConditionTestType.LE;

                case "EQ": return ConditionTestType.EQ;

                case "GT": return ConditionTestType.GT;

                case "includes": return ConditionTestType.Includes;

                case "matches": return ConditionTestType.Matches;

            }



            throw new LiquidTechnologies.Runtime.Net20.LtInvalidValueException("Unknown enumeration value for Galmevo.BML.Enumerations.ConditionTestType [" + enumValue + "]");

        }

        public static System.Collections.Specialized.StringCollection ConditionTestTypeNames()
        {

            System.Collections.Specialized.StringCollection strings = new System.Collections.Specialized.StringCollection();

            Type enumType = typeof(Enumerations.ConditionTestType);

            foreach (Enumerations.ConditionTestType value in Enum.GetValues(enumType))
                strings.Add(ConditionTestTypeToString(value));

            return strings;
        }


#endregion

        // galmevo.com/namespaces/bml:TopicNamesType.Emumeration
#region galmevo.com/namespaces/bml:TopicNamesType.Emumeration


        public enum TopicNamesType
        {
            DrillingState,
            DippingPath,
            ChargingState,
            LoadingPath,
            MonitorPoints,
            Layers,
            Rules
        }

        public static string TopicNamesTypeToString(Enumerations.TopicNamesType enumValue)
        {

            switch (enumValue)
            {

                // The text comes from the member's own name via ToString. Renaming a member
                // silently changes its XML text here, while TopicNamesTypeFromString still
                // compares against fixed literals and would reject the new text.
                case TopicNamesType.DrillingState: return TopicNamesType.DrillingState.ToString();

                case TopicNamesType.DippingPath: return TopicNamesType.DippingPath.ToString();

                case TopicNamesType.ChargingState: return TopicNamesType.ChargingState.ToString();

                case TopicNamesType.LoadingPath: return TopicNamesType.LoadingPath.ToString();

                case TopicNamesType.MonitorPoints: return TopicNamesType.MonitorPoints.ToString();

                case TopicNamesType.Layers: return TopicNamesType.Layers.ToString();

                case TopicNamesType.Rules: return TopicNamesType.Rules.ToString();

            }



            throw new LiquidTechnologies.Runtime.Net20.LtInvalidValueException("Unknown enumeration value for Galmevo.BML.Enumerations.TopicNamesType [" + enumValue.ToString() + "]");

        }

        public static Enumerations.TopicNamesType TopicNamesTypeFromString(string enumValue)
        {

            switch (WhitespaceUtils.Collapse(enumValue))
            {

                // These literals must stay identical to the member names used by
                // TopicNamesTypeToString, or a round trip through XML stops working.
                case "DrillingState": return TopicNamesType.DrillingState;

                case "DippingPath": return TopicNamesType.DippingPath;

                case "ChargingState": return TopicNamesType.ChargingState;

                case "LoadingPath": return TopicNamesType.LoadingPath;

                case "MonitorPoints": return TopicNamesType.MonitorPoints;
                
                case "Layers": return TopicNamesType.Layers;
                
                case "Rules": return TopicNamesType.Rules;

            }



            throw new LiquidTechnologies.Runtime.Net20.LtInvalidValueException("Unknown enumeration value for Galmevo.BML.Enumerations.TopicNamesType [" + enumValue + "]");

        }

        public static System.Collections.Specialized.StringCollection TopicNamesTypeNames()
        {

            System.Collections.Specialized.StringCollection strings = new System.Collections.Specialized.StringCollection();

            Type enumType = typeof(Enumerations.TopicNamesType);

            foreach (Enumerations.TopicNamesType value in Enum.GetValues(enumType))
                strings.Add(TopicNamesTypeToString(value));

            return strings;
        }


#endregion

        // galmevo.com/namespaces/bml:WetStateType.Emumeration
#region galmevo.com/namespaces/bml:WetStateType.Emumeration

        public enum WetStateType
        {
            /// <summary>
            /// Numeric values run from Dry at 0 to Dewatered at 3. The XML text is lowerCamel, for
            /// example "unknownWater".
            /// </summary>
            Dry, UnknownWater, KnownWater, Dewatered
        }

        public static string WetStateTypeToString(Enumerations.WetStateType enumValue)
        {

            switch (enumValue)
            {

                case WetStateType.Dry: return "dry";

                case WetStateType.UnknownWater: return "unknownWater";

                case WetStateType.KnownWater: return "knownWater";

                case WetStateType.Dewatered: return "dewatered";

            }



            throw new LiquidTechnologies.Runtime.Net20.LtInvalidValueException("Unknown enumeration value for Galmevo.BML.Enumerations.WetStateType [" + enumValue.ToString() + "]");

        }

        public static Enumerations.WetStateType WetStateTypeFromString(string enumValue)
        {

            // Matching is case-sensitive after whitespace collapsing, so "UnknownWater" throws
            // while "unknownWater" parses.
            switch (WhitespaceUtils.Collapse(enumValue))
            {

                case "dry": return WetStateType.Dry;

                case "unknownWater": return WetStateType.UnknownWater;

                case "knownWater": return WetStateType.KnownWater;

                case "dewatered": return WetStateType.Dewatered;

            }



            throw new LiquidTechnologies.Runtime.Net20.LtInvalidValueException("Unknown enumeration value for Galmevo.BML.Enumerations.WetStateType [" + enumValue + "]");

        }

        public static System.Collections.Specialized.StringCollection WetStateTypeNames()
        {

            System.Collections.Specialized.StringCollection strings = new System.Collections.Specialized.StringCollection();

            Type enumType = typeof(Enumerations.WetStateType);

            foreach (Enumerations.WetStateType value in Enum.GetValues(enumType))
                strings.Add(WetStateTypeToString(value));

            return strings;
        }


#endregion

    }
}

namespace Galmevo.BML
{


    // galmevo.com/namespaces/bml:ActualIntercepts
    [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence,
                    XmlObjectBase.XmlElementType.Mandatory,
                    "actualIntercepts",
                    "http://www.galmevo.com/namespaces/bml",
                    true, // multiple values/instances of this element are valid in the current context
                    false)] // hidden (for internal use only)
    public class ActualIntercepts : XmlCommonBase
    {

        /// <summary>
        /// Backing store for the actualIntercept children. Each item is found by its own Index
        /// property, not by its position in this collection.
        /// </summary>
        protected XmlObjectCollection<InterceptType> m_ActualIntercepts;

        public ActualIntercepts()
        {
            // The default constructor fixes the element name to "actualIntercepts". The other
            // constructor lets the same class serve under another name, and Clone keeps that name.
            _elementName = "actualIntercepts";
            Init();
        }

        public ActualIntercepts(string elementName)
        {
            _elementName = elementName;
            Init();
        }

        /// <summary>
        /// Standardised initialisation.
        /// </summary>
        protected override void Init()
        {
            Registration.iRegistrationIndicator = 0;

            // Init replaces the collection, so calling it on a populated object drops all its
            // intercepts. Child elements are named "actualIntercept".
            m_ActualIntercepts = new XmlObjectCollection<InterceptType>("actualIntercept", "", 1, -1, false);
        }

        public override System.Object Clone()
        {
            // Each intercept is cloned into a new container with the same element name, so the
            // copy shares no InterceptType objects with this one.
            ActualIntercepts xn = new ActualIntercepts(_elementName);

            foreach (InterceptType item in this.m_ActualIntercepts)
                xn.m_ActualIntercepts.Add((InterceptType)item.Clone());

            return xn;
        }

        // Schema attributes.
        protected override System.String TargetNamespace
        {
            get
            {
                // This is the same URI that Namespace returns and that ClassFactory checks
                // against.
                return "http://www.galmevo.com/namespaces/bml";
            }
        }

        // Attributes.
        // galmevo.com/namespaces/bml:ActualInterceptsA
        [ElementInfoSeqClsCol("actualIntercept",
            "",
            LiquidTechnologies.Runtime.Net20.XmlObjectBase.XmlElementType.Mandatory)]
        public XmlObjectCollection<InterceptType> ActualInterceptsA
        {
            // Exposes the live collection. Adding to it directly skips the Index lookup, so two
            // items with the same Index can coexist, and the indexer then returns the first.
            get { return m_ActualIntercepts; }
        }

        public override string Namespace
        {
            get
            {
                return "http://www.galmevo.com/namespaces/bml";
            }
        }

        internal InterceptType this[BigInteger i]
        {
            get
            {
                // Narrows the BigInteger with IntValue and reuses the 1-based int indexer, so the
                // same range check applies.
                return this[i.IntValue()];
            }
        }

        public override LiquidTechnologies.Runtime.Net20.XmlObjectBase GetBase()
        {
            return this;
        }

        //parse v3.3 actual intercepts: index is 1-based
        public InterceptType this[int i]
        {
            get
            {
                // An index of 0 or below throws ArgumentOutOfRangeException rather than returning
                // null. For intercepts with Index 1 and 3, this[2] is null and this[0] throws.
                if (i < 1) throw new ArgumentOutOfRangeException("i");
                // A linear scan comparing each item's Index. Cost grows with the collection size,
                // and FirstOrDefault gives null when nothing matches.
                return m_ActualIntercepts.FirstOrDefault(actInt => actInt.Index == i);
            }
        }

        public void SetBlastData(ActualIntercepts incomingIntercepts)
        {


            // Merges an incoming set into this one by Index. Unknown indexes are added as clones,
            // so the incoming objects stay unshared. Known ones update in place through
            // InterceptType.SetBlastData. Intercepts absent from the incoming set are left
            // unchanged.
            foreach (var aintercept in incomingIntercepts.ActualInterceptsA)
            {
                // An incoming Index below 1 throws here through the indexer's range check.
                InterceptType ii = this[aintercept.Index];

                if (ii == null)
                    ActualInterceptsA.Add((InterceptType)aintercept.Clone());
                else
                    ii.SetBlastData(aintercept);
            }
        }

        public void SetIntercept(int i, double depth, string clientID)
        {
            // Delegates with createFragment false and discards the null result.
            SetIntercept(i, depth, clientID, false);
        }
        
        public Bml SetIntercept(int i, double depth, string clientID, bool createFragment)
        {
            // Creates the intercept when absent. For i = 4 on a set holding indexes 1 and 2, one
            // entry with Index 4 is appended and index 3 stays absent.
            InterceptType intr = GetOrCreateIntercept(i);

            // A freshly created intercept has no Depth, so a PropertyType is attached before the
            // first value is written.
            if (intr.Depth == null)
                intr.Depth = new PropertyType();


            // Depth is stored as text with two decimals and the invariant culture. For example,
            // 3.5 becomes "3.50" with a dot separator whatever the machine locale. clientID
            // travels with the value into SetActualValue.
            intr.Depth.SetActualValue(depth.ToString("F2", System.Globalization.CultureInfo.InvariantCulture), clientID);

            // Only when createFragment is true does the intercept build and return its own Bml
            // fragment. Otherwise the caller gets null.
            if (createFragment)
                return intr.CreateFragment();
            return null;
        }

        public void DeleteAll(int i)
        {
            // Clears the values of one intercept's Depth but keeps the intercept itself. A missing
            // intercept or Depth is a silent no-op, while i below 1 throws from the indexer.
            InterceptType intr = this[i];

            if ((intr != null) && (intr.Depth != null))
            {
                intr.Depth.DeleteAll();
            }
        }


        public Bml DeleteAll()
        {

            // An empty collection returns null and builds no fragment, so callers must handle a
            // null result.
            if (m_ActualIntercepts.Count == 0)
                return null;


            // Every Depth is cleared but the intercepts remain, so the fragment built afterwards
            // still lists each of them.
            foreach (InterceptType intr in m_ActualIntercepts)
            {
                if (intr.Depth != null)
                {
                    intr.Depth.DeleteAll();
                }
            }

            return CreateFragment();
        }


        // From BML.BlastholeType: Sets incoming blast with my data
        internal void GetBlastData(BlastholeType outgoingHole)
        {

            // With no intercepts the outgoing hole is left untouched, so its ActualIntercepts
            // stays null if it was null.
            if (this.m_ActualIntercepts.Count == 0) return;

            // The target container is created lazily, just before the intercepts write into it.
            if (outgoingHole.ActualIntercepts == null)
                outgoingHole.ActualIntercepts = new ActualIntercepts();

            // Each intercept writes its own data into the hole's container, so matching by index
            // on that side is left to InterceptType.GetBlastData.
            foreach (InterceptType intr in this.m_ActualIntercepts)
                intr.GetBlastData(outgoingHole.ActualIntercepts);
        }



        internal InterceptType GetOrCreateIntercept(BigInteger index)
        {
            // The lookup uses the BigInteger indexer. A new intercept receives only its Index
            // before being appended, so Depth and other data stay unset until the caller fills
            // them.
            InterceptType intr = this[index];

            if (intr == null)
            {
                intr = new InterceptType { Index = index };
                ActualInterceptsA.Add(intr);
            }
            return intr;
        }

        public override Bml CreateFragment()
        {
            // Builds a detached container from copies of each intercept's data, then asks the
            // parent to wrap it into a Bml fragment. This requires Parent to be set, and the as
            // cast yields null if the parent returns something other than Bml.
            ActualIntercepts fragment = new ActualIntercepts();

            foreach (InterceptType intr in m_ActualIntercepts)
                intr.GetBlastData(fragment);

            return Parent.CreateFragment(fragment) as Bml;
        }

        protected override XmlCommonBase WrapChildElement(XmlCommonBase child)
        {
            // A null child is rejected before any wrapper is built.
            if (child == null)
                throw new ArgumentNullException("child");

            ActualIntercepts wrapper = new ActualIntercepts();

            // The child is added as is, not cloned, so it becomes a member of the wrapper's
            // collection. Any type other than InterceptType throws an ArgumentException naming
            // that type.
            if (child is InterceptType)
                wrapper.ActualInterceptsA.Add(child as InterceptType);
            else
                throw new ArgumentException(string.Format("Cannot wrap a child element of type {0} in ActualIntercepts.", child.GetType().Name));

            return wrapper;
        }

        protected override List<string> GetChildNames()
        {
            // Returns one static list shared by every instance, not a per-object copy.
            return ChildNames;
        }

        protected override void AssignParentToChild(string childName, bool recurse)
        {
            // The name matched is "ActualIntercepts", the entry in ChildNames, not the XML element
            // name "actualIntercept". Any other name is ignored, and recurse is passed straight to
            // the collection's SetParent.
            switch (childName)
            {
                case "ActualIntercepts":
                    m_ActualIntercepts.SetParent(this, recurse);
                    break;
            }
        }

        internal override void TestParentHierarchy()
        {
            // Parent checks are delegated to the collection, which holds every child of this
            // element.
            m_ActualIntercepts.TestParentHierarchy();
        }

        /// <summary>
        /// The sole entry must stay spelled exactly as the case label in AssignParentToChild, since
        /// that match is case-sensitive.
        /// </summary>
        private static readonly List<string> ChildNames = new List<string> { "ActualIntercepts" };
    }
}
