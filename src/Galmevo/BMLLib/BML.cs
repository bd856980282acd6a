using System;
namespace Galmevo.BMLLib
{
	using System.Collections.Specialized;
	using System.IO;
	using System.Xml;
	using System.Xml.Schema;
	using System.Xml.Serialization;
	using LiquidTechnologies.Runtime.Net20;
	public class ClassFactory : LiquidTechnologies.Runtime.Net20.ClassFactoryBase
	{
		/// <summary>
		/// Attempt to instantiate and load a class from a string of xml. The instance
		/// will be the class most appropriate to load the given xml string. 
		/// </summary>
		/// <returns>
		/// On return the most appropriate XmlObjectBase derived class will have been loaded with
		/// the given xml data.
		/// If the xml cannot be loaded  on to a valid class instance an exception
		/// will be thrown.
		/// 
		/// <remarks>
		/// This method uses the default loading context settings. To control
		/// how xml unexpected or unknown xml attributes and elements are handled use the
		/// FromXml overload that takes an XmlSerializationContext instance.
		/// </remarks>
		/// 
		///<seealso cref="XmlSerializationContext"/>
		public static LiquidTechnologies.Runtime.Net20.XmlObjectBase FromXml(string xmlIn)
		{
			return FromXml(xmlIn, XmlSerializationContext.Default);
		}
		/// <summary>
		/// Attempt to instantiate and load a class from a string of xml. The instance returned
		/// should reflect the class most appropriate to load the given xml string. 
		/// </summary>
		/// <param name="xmlIn">The xml string to load.</param>
		/// <param name="context">
		/// The xml serialization context to be used when loading the xml.
		/// The context controls how the loading engine will deal with unknown or unexpected
		/// elements in the XML input stream.
		/// </param>
		/// <returns>
		/// If the return value is not-null then an instance of a class has been successfully loaded
		/// with the given xml data.
		/// If the return value is null then the XML is valid with respect to
		/// the underlying schema, but no .NET class exists that can load an element of that given type.
		/// If the xml cannot be successfully loaded at all due to a well-formedness, schema
		/// validation or context related non-compliance, an exception
		/// will be thrown.
		/// 
		/// <remarks>
		///<seealso cref="XmlSerializationContext"/>
		/// </remarks>
		///
		/// </returns>
		public static LiquidTechnologies.Runtime.Net20.XmlObjectBase FromXml(string xmlIn, XmlSerializationContext context)
		{
			System.Xml.XmlDocument xdoc = new XmlDocument();
			// With no resolver, external DTDs and entities are never fetched while parsing the
			// string.
			xdoc.XmlResolver = null;
			// Whitespace is kept so that text content reaches the generated classes exactly as
			// written. Collapsing, such as for enum values, is left to the converters.
			xdoc.PreserveWhitespace = true;
			xdoc.LoadXml(xmlIn);
			return FromXmlElement(xdoc.DocumentElement, context);
		}
		/// <summary>
		/// Attempt to instantiate and load a class from an XML file. The instance
		/// returned will be the class most appropriate to load the XML file. 
		/// </summary>
		/// <param name="filename">The XML File to load.</param>
		/// <returns>
		/// If the return value is not-null then an instance of a class has been successfully loaded
		/// with the given xml data.
		/// If the return value is null then the XML is valid with respect to the underlying schema,
		/// but no .NET class exists that can load an element of that given type.
		/// If the xml cannot be successfully loaded at all due to a well-formedness, schema
		/// validation or context related non-compliance, an exception
		/// will be thrown.
		/// 
		/// <remarks>
		/// This method uses the default xml serialization context settings. To control
		/// how xml unexpected or unknown xml attributes and elements are handled use the
		/// FromXml overload that takes an XmlSerializationContext instance.
		/// </remarks>
		/// 
		///<seealso cref="XmlSerializationContext"/>
		/// </returns>
		public static LiquidTechnologies.Runtime.Net20.XmlObjectBase FromXmlFile(string FileName)
		{
			return FromXmlFile(FileName, XmlSerializationContext.Default);
		}
		/// <summary>
		/// Attempt to instantiate and load a class from an XML file. The instance
		/// returned will be the class most appropriate to load the XML file. 
		/// </summary>
		/// <param name="filename">The XML File to load.</param>
		/// <param name="context">
		/// The xml serialization context to be used when loading the xml file.
		/// The context controls how the loading engine will deal with unknown or unexpected
		/// elements in the XML input stream.
		/// </param>
		/// <returns>
		/// If the return value is not-null then an instance of a class has been successfully loaded
		/// with the given xml data.
		/// If the return value is null then the XML is valid with respect to the underlying schema,
		/// but no .NET class exists that can load an element of that given type.
		/// If the xml cannot be successfully loaded at all due to a well-formedness, schema
		/// validation or context related non-compliance, an exception
		/// will be thrown.
		///<seealso cref="XmlSerializationContext"/>
		/// </returns>
		public static LiquidTechnologies.Runtime.Net20.XmlObjectBase FromXmlFile(string FileName, XmlSerializationContext context)
		{
			// The file opens read-only with shared read, so other readers may keep it open, but a
			// writer holding it blocks the load. The stream is disposed once FromXmlStream returns
			// or throws.
			using (System.IO.Stream xmlIn = new System.IO.FileStream(FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
			{
				return FromXmlStream(xmlIn, context);
			}
		}
		/// <summary>
		/// Attempt to instantiate and load a class from an xml stream. The instance
		/// returned will be the class most appropriate to load the given xml data. 
		/// </summary>
		/// <returns>
		/// If the return value is not-null then an instance of a class has been successfully loaded
		/// with the given xml data.
		/// If the return value is null then the XML is valid with respect to the underlying schema,
		/// but no .NET class exists that can load an element of that given type.
		/// If the xml cannot be successfully loaded at all due to a well-formedness, schema
		/// validation or context related non-compliance, an exception
		/// will be thrown.
		/// <remarks>
		/// This method uses the default loading context settings. To control
		/// how xml unexpected or unknown xml attributes and elements are handled use the
		/// FromXml overload that takes an XmlSerializationContext instance.
		/// </remarks>
		///<seealso cref="XmlSerializationContext"/>
		/// </returns>
		public static LiquidTechnologies.Runtime.Net20.XmlObjectBase FromXmlStream(System.IO.Stream stream)
		{
			return FromXmlStream(stream, XmlSerializationContext.Default);
		}
		/// <summary>
		/// Attempt to instantiate and load a class from an xml stream. The instance
		/// returned will be the class most appropriate to load the given xml data. 
		/// </summary>
		/// <param name="stream">The xml stream to load.</param>
		/// <param name="context">
		/// The xml serialization context to be used when loading the xml.
		/// The context controls how the loading engine will deal with unknown or unexpected
		/// elements in the XML input stream.
		/// </param>
		/// <returns>
		/// If the return value is not-null then an instance of a class has been successfully loaded
		/// with the given xml data.
		/// If the return value is null then the XML is valid with respect to the underlying schema,
		/// but no .NET class exists that can load an element of that given type.
		/// If the xml cannot be successfully loaded at all due to a well-formedness, schema
		/// validation or context related non-compliance, an exception
		/// will be thrown.
		///<seealso cref="XmlSerializationContext"/>
		/// </returns>
		public static LiquidTechnologies.Runtime.Net20.XmlObjectBase FromXmlStream(System.IO.Stream stream, XmlSerializationContext context)
		{
			System.Xml.XmlDocument xdoc = new XmlDocument();
			// Same document settings as the string overload, so a plan loads the same whether it
			// comes from a string, a file or a stream.
			xdoc.XmlResolver = null;
			xdoc.PreserveWhitespace = true;
			// XmlDocument.Load reads the stream to the end but does not dispose it, so the caller
			// owns the stream.
			xdoc.Load(stream);
			return FromXmlElement(xdoc.DocumentElement, context);
		}
		/// <summary>
		/// Attempt to instantiate and load a class from an already loaded System.Xml.XmlElement. The
		/// instance returned will be the class most appropriate to load the given element. 
		/// </summary>
		/// <param name="xmlParent">The System.Xml.XmlElement containing the data to load.</param>
		/// <returns>
		/// If the return value is not-null then an instance of a class has been successfully loaded
		/// with the given xml data.
		/// If the return value is null then the XML is valid with respect to the underlying schema,
		/// but no .NET class exists that can load an element of that given type.
		/// If the xml cannot be successfully loaded at all due to a well-formedness, schema
		/// validation or context related non-compliance, an exception
		/// will be thrown.
		/// <remarks>
		/// This method uses the default loading context settings. To control
		/// how xml unexpected or unknown xml attributes and elements are handled use the
		/// FromXmlElement overload that takes an XmlSerializationContext instance.
		/// </remarks>
		///<seealso cref="XmlSerializationContext"/>
		/// </returns>
		public static LiquidTechnologies.Runtime.Net20.XmlObjectBase FromXmlElement(System.Xml.XmlElement xmlParent)
		{
			return FromXmlElement(xmlParent, XmlSerializationContext.Default);
		}
		/// <summary>
		/// Attempt to instantiate and load a class from an already loaded System.Xml.XmlElement. The
		/// instance returned will be the class most appropriate to load the given element. 
		/// </summary>
		/// <param name="xmlParent">The System.Xml.XmlElement containing the data to load.</param>
		/// <param name="context">
		/// The xml serialization context to be used when loading the xml.
		/// The context controls how the loading engine will deal with unknown or unexpected
		/// elements in the XML input stream.
		/// </param>
		/// <returns>
		/// If the return value is not-null then an instance of a class has been successfully loaded
		/// with the given xml data.
		/// If the return value is null then the XML is valid with respect to the underlying schema,
		/// but no .NET class exists that can load an element of that given type.
		/// If the xml cannot be successfully loaded at all due to a well-formedness, schema
		/// validation or context related non-compliance, an exception
		/// will be thrown.
		///<seealso cref="XmlSerializationContext"/>
		/// </returns>
		public static LiquidTechnologies.Runtime.Net20.XmlObjectBase FromXmlElement(System.Xml.XmlElement xmlParent, XmlSerializationContext context)
		{
			LiquidTechnologies.Runtime.Net20.XmlObjectBase LtOut=null;
			System.String elementTypeName, elementTypeNamespace;
			// For anonymous complex types use the name of the element instead of the type
			if (GetElementType(xmlParent) == "")
			{
				elementTypeName = xmlParent.LocalName;
				elementTypeNamespace = xmlParent.NamespaceURI;
			}
			else
			{
				elementTypeName = GetElementType(xmlParent);
				elementTypeNamespace = GetElementTypeNamespaceUri(xmlParent);
			}
			// Null and empty are both rejected, so a missing xsi type on an element with an empty
			// local name still fails here rather than falling through to the lookup.
			if (elementTypeName == null || elementTypeName == string.Empty)
				throw new LiquidTechnologies.Runtime.Net20.LtInvalidParamException("The element to load has no name");
			// Element type names are matched in order and the first match wins, so a name reaching
			// two branches always loads the earlier class. "decks" maps to Decks here, and the
			// LoadingDecks branch below it can never be taken.
			if (elementTypeName == "actualIntercepts" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.ActualIntercepts();
			else if (elementTypeName == "actualValue" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.ActualValue();
			else if (elementTypeName == "actualValues" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.ActualValues();
			else if (elementTypeName == "AirBagProductType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.AirBagProductType();
			else if (elementTypeName == "AirDeckType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.AirDeckType();
			else if (elementTypeName == "barcodes" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.Barcodes();
			else if (elementTypeName == "BarcodeType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.BarcodeType();
			else if (elementTypeName == "baselines" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.Baselines();
			else if (elementTypeName == "BaselineType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.BaselineType();
			else if (elementTypeName == "blastholes" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.Blastholes();
			else if (elementTypeName == "BlastholeType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.BlastholeType();
			else if (elementTypeName == "BlastType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.BlastType();
			else if (elementTypeName == "blockages" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.Blockages();
			else if (elementTypeName == "BlockageType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.BlockageType();
			else if (elementTypeName == "bml" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.Bml();
			else if (elementTypeName == "BoosterProductType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.BoosterProductType();
			else if (elementTypeName == "boundingBox" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.BoundingBox();
			else if (elementTypeName == "BulkExplosiveDeckType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.BulkExplosiveDeckType();
			else if (elementTypeName == "BulkProductType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.BulkProductType();
			else if (elementTypeName == "ColourType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.ColourType();
			else if (elementTypeName == "compressibilityData" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.CompressibilityData();
			else if (elementTypeName == "CompressibilityRecordType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.CompressibilityRecordType();
			else if (elementTypeName == "conditions" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.Conditions();
			else if (elementTypeName == "decks" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.Decks();
			else if (elementTypeName == "decks" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.LoadingDecks();
			else if (elementTypeName == "DesignedPropertyType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.DesignedPropertyType();
			else if (elementTypeName == "DetonatorProductType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.DetonatorProductType();
			else if (elementTypeName == "drills" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.Drills();
			else if (elementTypeName == "DrillType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.DrillType();
			else if (elementTypeName == "entities" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.Entities();
			else if (elementTypeName == "FontType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.FontType();
			else if (elementTypeName == "fragment" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.Fragment();
			else if (elementTypeName == "fragments" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.Fragments();
			else if (elementTypeName == "holeTypes" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.HoleTypes();
			else if (elementTypeName == "HoleTypeType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.HoleTypeType();
			else if (elementTypeName == "image" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.Image();
			else if (elementTypeName == "ImagesType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.ImagesType();
			else if (elementTypeName == "information" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.Information();
			else if (elementTypeName == "iniPoints" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.IniPoints();
			else if (elementTypeName == "initiationPoints" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.InitiationPoints();
			else if (elementTypeName == "InitiationPointType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.InitiationPointType();
			else if (elementTypeName == "intercepts" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.Intercepts();
			else if (elementTypeName == "InterceptType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.InterceptType();
			else if (elementTypeName == "layers" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.Layers();
			else if (elementTypeName == "LayerType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.LayerType();
			else if (elementTypeName == "LoadingConditionType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.LoadingConditionType();
			else if (elementTypeName == "LoadingDeckType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.LoadingDeckType();
			else if (elementTypeName == "LoadingIniPointType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.LoadingIniPointType();
			else if (elementTypeName == "LoadingLimitType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.LoadingLimitType();
			else if (elementTypeName == "LoadingRuleType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.LoadingRuleType();
			else if (elementTypeName == "LoadingTableType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.LoadingTableType();
			else if (elementTypeName == "LocalPointType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.LocalPointType();
			else if (elementTypeName == "materialTypes" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.MaterialTypes();
			else if (elementTypeName == "MaterialTypeType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.MaterialTypeType();
			else if (elementTypeName == "monitorPoints" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.MonitorPoints();
			else if (elementTypeName == "MonitorPointType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.MonitorPointType();
			else if (elementTypeName == "nextHole" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.NextHole();
			else if (elementTypeName == "options" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.Options();
			else if (elementTypeName == "PackagedExplosiveDeckType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.PackagedExplosiveDeckType();
			else if (elementTypeName == "PackagedProductType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.PackagedProductType();
			else if (elementTypeName == "PathType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.PathType();
			else if (elementTypeName == "PointsType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.PointsType();
			else if (elementTypeName == "PolylineType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.PolylineType();
			else if (elementTypeName == "products" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.Products();
			else if (elementTypeName == "properties" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.Properties();
			else if (elementTypeName == "PropertyType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.PropertyType();
			else if (elementTypeName == "QueryType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.QueryType();
			else if (elementTypeName == "row" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.Row();
			else if (elementTypeName == "rules" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.Rules();
			else if (elementTypeName == "scanning" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.Scanning();
			else if (elementTypeName == "SizeType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.SizeType();
			else if (elementTypeName == "StemmingDeckType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.StemmingDeckType();
			else if (elementTypeName == "StemmingProductType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.StemmingProductType();
			else if (elementTypeName == "strata" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.Strata();
			else if (elementTypeName == "StratumType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.StratumType();
			else if (elementTypeName == "tables" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.Tables();
			else if (elementTypeName == "TextType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.TextType();
			else if (elementTypeName == "TopicType" && elementTypeNamespace == "http://www.galmevo.com/namespaces/bml")
				LtOut = new Galmevo.BML.TopicType();
			else
			{
				// An unknown name or a right name in any other namespace ends up here. This
				// overload throws rather than returning null, so callers never receive null from
				// it.
				throw new LiquidTechnologies.Runtime.Net20.LtException(string.Format("Failed load the element {0}:{1}. No appropriate class exists to load the data into. Ensure that the XML document complies with the schema.", xmlParent.Name, xmlParent.NamespaceURI));
			}
			// The instance is created empty and then filled from the element, so any load error
			// from the runtime surfaces here, after the type has already been chosen.
			LtOut.FromXmlElement(xmlParent, context);
			return LtOut;
		}
	}
	/// <summary>
	/// Access BML from C#.NET
	/// 
	/// The following classes helps you use your BML class model from C#.NET. Each class is documented
	/// to tell you how best to use it.
	/// 
	/// </summary>
	public class Enumerations
	{
		/// <summary>
		/// Member order matters. LoadingLimitType_TypeNames lists values in this order, and the
		/// underlying numbers shift if members are inserted.
		/// </summary>
		public enum LoadingLimitType_Type
		{
			None,
			/// <summary>
			/// The XML value "fixed" maps to this member, so any rename must be matched in both
			/// converters below.
			/// </summary>
			fixed_, // fixed conflicts with c# keyword so append '_' to the value
			Design,
			Percent
		}
		/// <summary>
		/// Converts an enum value from LoadingLimitType_Type into its equivalent xml string
		/// </summary>
		public static string  LoadingLimitType_TypeToString(LoadingLimitType_Type enumValue)
		{
			switch (enumValue)
			{
				case LoadingLimitType_Type.None:
					return "none";
				case LoadingLimitType_Type.fixed_:
					return "fixed";
				case LoadingLimitType_Type.Design:
					return "design";
				case LoadingLimitType_Type.Percent:
					return "percent";
				default:
					// Reached only by casting an out-of-range integer to the enum, since every
					// declared member has a case.
					throw new LiquidTechnologies.Runtime.Net20.LtInvalidValueException("Unknown enumeration value for Galmevo.BMLLib.Enumerations.LoadingLimitType_Type [" + enumValue.ToString() + "]");
			}
		}
		/// <summary>
		/// Converts an xml string into its equivalent enum value from LoadingLimitType_Type
		/// </summary>
		public static LoadingLimitType_Type LoadingLimitType_TypeFromString(string enumValue)
		{
			// Input is whitespace-collapsed before matching, so " fixed " is accepted. The match
			// is case-sensitive, so "Fixed" throws. A null input passed through collapse is not
			// matched by any case.
			switch (LiquidTechnologies.Runtime.Net20.WhitespaceUtils.Collapse(enumValue))
			{
				case "none":
					return LoadingLimitType_Type.None;
				case "fixed":
					return LoadingLimitType_Type.fixed_;
				case "design":
					return LoadingLimitType_Type.Design;
				case "percent":
					return LoadingLimitType_Type.Percent;
				default:
					throw new LiquidTechnologies.Runtime.Net20.LtInvalidValueException("Unknown enumeration value for Galmevo.BMLLib.Enumerations.LoadingLimitType_Type [" + enumValue + "]");
			}
		}
		/// <summary>
		/// Returns a collection containing all of the LoadingLimitType_Type enumeration 
		/// values as strings
		/// </summary>
		public static System.Collections.Specialized.StringCollection LoadingLimitType_TypeNames()
		{
			System.Collections.Specialized.StringCollection enumNames = new StringCollection();
			System.Type enumType = typeof(LoadingLimitType_Type);
			// Each name comes from the ToString converter, so the list holds the XML spellings
			// such as "fixed", not the C# member names.
			foreach(LoadingLimitType_Type eNum in System.Enum.GetValues(enumType))
				enumNames.Add(LoadingLimitType_TypeToString(eNum));
			return enumNames;
		}
	}
	/// <summary>
	/// This class is used to register the XML design layer tools with the Liquid XML Studio 2010 runtime.
	/// </summary>
	internal class Registration
	{
		/// <summary>
		/// The method called to register the Liquid XML Studio 2010 runtime - see above.
		/// </summary>
		public static int iRegistrationIndicator = RegisterLicense();
		/// <summary>
		/// Runs once, when the static field is first initialised. It sets the schema type and
		/// namespace alias on the shared default context, so every overload above that uses
		/// XmlSerializationContext.Default sees these settings.
		/// </summary>
		private static int RegisterLicense()
		{
			LiquidTechnologies.Runtime.Net20.XmlObjectBase.Register(@"Galmevo Mining Services (1 * Developer Edition)", "BML.xsd", @"YOUR-LICENSE-KEY");
			LiquidTechnologies.Runtime.Net20.XmlSerializationContext.Default.SchemaType = LiquidTechnologies.Runtime.Net20.SchemaType.XSD;
			// The "xs" alias is bound to the XML Schema instance namespace, not the schema
			// namespace. Attributes written through the default context use that prefix.
			LiquidTechnologies.Runtime.Net20.XmlSerializationContext.Default.NamespaceAliases.Add("xs", "http://www.w3.org/2001/XMLSchema-instance");
			return 1;
		}
	}
	/// <summary>
	/// Base class for generated types that need to keep track of their parent. It is used to implement
	/// short cuts, such as IDeckType.GetDesignProduct and IDeckType.GetActualProduct
	/// </summary>
	public abstract class XmlCommonBase : LiquidTechnologies.Runtime.Net20.XmlGeneratedClass
	{
		/// <summary>
		/// These are the names of properties that hold child objects. A PropertyChanged event for
		/// one of these names re-links that child to this object.
		/// </summary>
		private System.Collections.Generic.List<string> _childNames;
		private XmlCommonBase _parent;
		/// <summary>
		/// The constructor calls the virtual GetChildNames, so an override runs before the derived
		/// constructor body. It must not depend on fields set there.
		/// </summary>
		protected XmlCommonBase() 
		{
			// Setup this parent's member children
			SetChildNames();
		}
		/// <summary>
		/// This throws NullParentException instead of returning null. Use HasParent first when a
		/// detached object is a normal case.
		/// </summary>
		internal XmlCommonBase Parent
		{
			get
			{
				if (_parent == null)
					throw new Galmevo.BML.NullParentException(GetElementName());
				return _parent;
			}
		}
		internal bool HasParent
		{
			get { return _parent != null; }
		}
		/// <summary>
		/// Creates an xml fragment bml element for this object, ensure that this object is completely linked i.e. parents refer to their children. 
		/// This can be done by use parent.Foo.Add(new Foo()) rather than foo = new Foo(); parent.Foo.Add(foo)
		/// </summary>
		/// <returns></returns>
		public virtual Galmevo.BML.Bml CreateFragment()
		{
			throw new System.NotSupportedException();
		}
	
		/// <summary>
		/// This climbs one level per call: the parent wraps the child in its own element, and the
		/// result is passed up until a Bml wrapper appears. A break in the chain throws
		/// NullParentException from Parent. If WrapChildElement returns null, as the base does, the
		/// wrapper is null and the climb continues with null.
		/// </summary>
		internal XmlCommonBase CreateFragment(XmlCommonBase child)
		{
			if (child == null)
				return null;
			XmlCommonBase wrapper = WrapChildElement(child);
			if (wrapper is Galmevo.BML.Bml)
				return wrapper;
			// Recursion depth equals the distance from the child to the root Bml.
			return Parent.CreateFragment(wrapper);
		}
		/// <summary>
		/// This returns null, rather than throwing, when the chain ends before reaching a Bml.
		/// </summary>
		internal Galmevo.BML.Bml GetRootElement()
		{
			if (this is Galmevo.BML.Bml)
				return (Galmevo.BML.Bml)this;
			if (HasParent)
				return Parent.GetRootElement();
			return null;

		}

		/// <summary>
		/// With recurse false only this link is set. Children keep whatever parent they had until
		/// AssignParentToChildren runs.
		/// </summary>
		internal virtual void SetParent(XmlCommonBase parent, bool recurse)
		{
			_parent = parent;
			if (recurse)
				AssignParentToChildren();
	
		}


		/// <summary>
		/// This checks the given child's own link, then delegates to its override to check its
		/// descendants. A null child counts as valid, since optional children may be absent.
		/// </summary>
		internal static void TestParentHierarchy(XmlCommonBase child)
		{
			if (child == null)
				return;
			if (child._parent == null)
				throw new Galmevo.BML.NullParentException(child.GetElementName());
			child.TestParentHierarchy();
	
		}
		internal virtual void TestParentHierarchy()
		{
		}
		private void SetChildNames()
		{
			_childNames = GetChildNames();
			// The change handler is hooked only when there are child names, so types without
			// children never re-link on property change.
			if (_childNames != null && _childNames.Count > 0)
			{
				// The list is kept for the object's lifetime, so its spare capacity is trimmed.
				_childNames.TrimExcess();
				PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(XmlCommonBase_PropertyChanged);
			}
	
		}
		protected virtual System.Collections.Generic.List<string> GetChildNames()
		{
			return null;
		}
		protected virtual void AssignParentToChild(string childName, bool recurse)
		{
		}
		protected void AssignParentToChildren()
		{
			if (_childNames != null)
			{
				// Recursion is requested here, so the whole subtree below each child is
				// re-parented.
				foreach (string childName in _childNames)
					AssignParentToChild(childName, true);
			}

		}
		protected virtual XmlCommonBase WrapChildElement(XmlCommonBase child)
		{
			return null;
		}
	

		/// <summary>
		/// This links only the changed child, without recursion. Grandchildren keep their existing
		/// links until a recursive SetParent.
		/// </summary>
		private void XmlCommonBase_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			AssignParentToChild(e.PropertyName, false);
		}
	}
	/// <summary>
	/// This collection does not own a parent role itself. It passes its owner's parent on to each
	/// item, so items point past the collection to the owning object.
	/// </summary>
	public class XmlObjectCollection<T> : LiquidTechnologies.Runtime.Net20.XmlCollection<T> where T : LiquidTechnologies.Runtime.Net20.XmlObjectBase, new()
	{
		private XmlCommonBase _parent;
		/// <summary>
		/// Items added after SetParent are linked at once, but only one level deep. Nothing happens
		/// while _parent is still null.
		/// </summary>
		void XmlObjectCollection_OnCollectionAddComplete(System.Object source, LiquidTechnologies.Runtime.Net20.XmlCollectionAddEventArgs args)
		{
			AssignParent(args.item as XmlCommonBase, false);
		}
		/// <summary>
		/// This re-links every existing item. With recurse true, the items' own children are
		/// re-linked too.
		/// </summary>
		internal void SetParent(XmlCommonBase parent, bool recurse)
		{
			_parent = parent;
			foreach (T item in _list)
				AssignParent(item as XmlCommonBase, recurse);
		}
		/// <summary>
		/// Unlike XmlCommonBase.TestParentHierarchy(child), an unlinked collection throws even when
		/// it is empty.
		/// </summary>
		internal void TestParentHierarchy()
		{
			if (_parent == null)
				throw new Galmevo.BML.NullParentException(GetElementName());
			foreach (T item in _list)
				XmlCommonBase.TestParentHierarchy(item as XmlCommonBase);
	
		}
		/// <summary>
		/// Items that are not XmlCommonBase, or a collection without a parent, are skipped without
		/// an error.
		/// </summary>
		private void AssignParent(XmlCommonBase item, bool recurse)
		{
			if (item != null && _parent != null)
				item.SetParent(_parent, recurse);
		}
	}
	/// <summary>
	/// This has the same parent-linking rules as XmlObjectCollection, for collections typed by
	/// interface. Items that are not XmlCommonBase are skipped.
	/// </summary>
	public class XmlAbstractObjectCollection<T> : LiquidTechnologies.Runtime.Net20.XmlAbstractCollection<T>
		where T : LiquidTechnologies.Runtime.Net20.XmlObjectInterface
	{
		private XmlCommonBase _parent;
		void XmlAbstractObjectCollection_OnCollectionAddComplete(System.Object source, LiquidTechnologies.Runtime.Net20.XmlCollectionAddEventArgs args)
		{
			AssignParent(args.item as XmlCommonBase, false);
		}
		internal void SetParent(XmlCommonBase parent, bool recurse)
		{
			_parent = parent;
			foreach (T item in _list)
				AssignParent(item as XmlCommonBase, recurse);
		}
		internal void TestParentHierarchy()
		{
			if (_parent == null)
				throw new Galmevo.BML.NullParentException(GetElementName());
			foreach (T item in _list)
				XmlCommonBase.TestParentHierarchy(item as XmlCommonBase);
	
		}
		private void AssignParent(XmlCommonBase item, bool recurse)
		{
			if (item != null && _parent != null)
				item.SetParent(_parent, recurse);
		}
	}
	public class XmlEnumTypeCollection<T> : LiquidTechnologies.Runtime.Net20.XmlEnumCollection<T>
	{
		internal XmlEnumTypeCollection(string elementName, string targetNamespace, int minOccurs, int maxOccurs, Type enumClass, string fromStringMethod, string toStringMethod)
					: base(elementName, targetNamespace, minOccurs, maxOccurs, enumClass, fromStringMethod, toStringMethod) { }
	}
	public class XmlSimpleTypeCollection<T> : LiquidTechnologies.Runtime.Net20.XmlTypeCollection<T>
	{
		internal XmlSimpleTypeCollection(string elementName, string targetNamespace, global::LiquidTechnologies.Runtime.Net20.Conversions.ConversionType dataType, int minOccurs, int maxOccurs, string formatOverride, LiquidTechnologies.Runtime.Net20.WhitespaceUtils.WhitespaceRule wsRule, LiquidTechnologies.Runtime.Net20.PrimitiveRestrictions primValues)
			: base(elementName, targetNamespace, dataType, minOccurs, maxOccurs, formatOverride, wsRule, primValues) { }
	}
				
}
namespace Galmevo.BML
{
	/// <summary>
	/// This interface is shared by all deck kinds. The IsValid pairs mark whether an optional
	/// attribute is present, so a value of 0 or false with IsValid false is not written out.
	/// </summary>
	public interface IDeckType : LiquidTechnologies.Runtime.Net20.XmlObjectInterface, System.ICloneable
	{
			/// <summary>
			/// This is a BigInteger, not an int, so index values are not limited to 32 bits.
			/// </summary>
			LiquidTechnologies.Runtime.Net20.BigInteger  Index { get; set; }
	
			bool  IsVariable { get; set; }
			bool IsValidIsVariable { get; set; }
	
			System.Double  MinLoadingLength { get; set; }
			bool IsValidMinLoadingLength { get; set; }
	
			System.Double  MaxLoadingLength { get; set; }
			bool IsValidMaxLoadingLength { get; set; }
	
			bool  AutoLimited { get; set; }
			bool IsValidAutoLimited { get; set; }
	
			Galmevo.BML.DesignedPropertyType ProductRID { get ; set; }
	
			System.Double  LoadingTolerance { get; set; }
			bool IsValidLoadingTolerance { get; set; }
	
			Galmevo.BML.DesignedPropertyType Horizon { get ; set; }
	
			IPropertyType Comment { get ; set; }
	
		// BML Interface Methods
		void GetChargingState(Galmevo.BML.BlastholeType outgoingHole);
		/// <summary>
		/// The parameter type is the interface, so any deck kind can be passed in.
		/// </summary>
		void SetBlastData(IDeckType incomingDeck);
		IProductType GetDesignProduct();
		IProductType GetActualProduct();
		void CopyCurrentValues(IDeckType destination);
		void CopyAttributes(IDeckType  destination);
	}
	public interface IExplosiveDeckType : LiquidTechnologies.Runtime.Net20.XmlObjectInterface, System.ICloneable, Galmevo.BML.IDeckType
	{
			System.Double  LoadingFactor { get; set; }
			bool IsValidLoadingFactor { get; set; }
	
			Galmevo.BML.InitiationPoints InitiationPoints { get ; set; }
	
			IPropertyType Incomplete { get ; set; }
	
	}
	public interface ILayerEntityType : LiquidTechnologies.Runtime.Net20.XmlObjectInterface, System.ICloneable
	{
			Galmevo.BML.ColourType Colour { get ; set; }
	
	}
	public interface IPointsType : LiquidTechnologies.Runtime.Net20.XmlObjectInterface, System.ICloneable, Galmevo.BML.ILayerEntityType
	{
			Galmevo.BMLLib.XmlObjectCollection<Galmevo.BML.LocalPointType> Points { get ;}
	
	}
	public interface IProductType : LiquidTechnologies.Runtime.Net20.XmlObjectInterface, System.ICloneable
	{
			string  RID { get; set; }
	
			string  Name { get; set; }
			bool IsValidName { get; set; }
	
			string  ShortName { get; set; }
			bool IsValidShortName { get; set; }
	
			string  SAPCode { get; set; }
			bool IsValidSAPCode { get; set; }
	
	}
	public interface IPropertyType : LiquidTechnologies.Runtime.Net20.XmlObjectInterface, System.ICloneable
	{
			Galmevo.BML.ActualValues ActualValues { get ; set; }
	
		// BML Interface Methods
		void SetActualValue(System.String value);
		/// <summary>
		/// The overloads differ only in which of client ID, timestamp and guid are supplied
		/// alongside the value.
		/// </summary>
		void SetActualValue(System.String value, System.String clientID);
		void SetActualValue(System.String value, System.DateTime timestamp);
		void SetActualValue(System.String value, System.String clientID, System.DateTime timestamp);
		void SetActualValue(System.String value, System.String clientID, System.Guid guid);
		void SetActualValue(System.String value, System.String clientID, System.DateTime timestamp, System.Guid guid);
		IPropertyType CloneCurrent();
		ActualValue CurrentValue { get; }
		string Name { get; }
		/// <summary>
		/// The flag chooses whether the fragment carries every recorded actual value or only the
		/// current one.
		/// </summary>
		Galmevo.BML.Bml CreateFragment(bool includeAllValues);
		void DeleteAll();
	}
}
