/*
 * Describes the XML layout of the blast data file as plain classes for XmlSerializer. Each
 * property becomes a child element of the same name unless an attribute renames it, turns it into
 * an XML attribute or drops it. IkonDigitalBlastData is the root and holds one section object per
 * part of the blast. Most sections wrap a single array whose items are written as repeated
 * elements directly inside the section. Positions appear in local X/Y/Z and in latitude/longitude
 * form side by side, and FromXYZ builds one local coordinate.
 */
using System.Xml.Serialization;

namespace Galmevo.CommonDesign.IkonDigitalData
{
    // The Ikon digital blast data file: the whole blast (holes, loading, initiators, ties,
    // lead-ins, logging paths, bounds and georeferencing) as the XML the cloud and the file
    // export carry.

    /// <summary>The root of an Ikon digital blast data file.</summary>
    [System.Serializable]
    [XmlRoot("IkonDigitalBlastData")]
    public class IkonDigitalBlastData
    {
        /// <summary>
        /// Written as an attribute of the root element. XmlSerializer writes it only while
        /// VersionSpecified is true and sets that flag when it reads the attribute, so Version = 2
        /// with VersionSpecified false leaves the attribute out.
        /// </summary>
        [XmlAttribute]
        public int Version { get; set; }
        [XmlIgnore]
        public bool VersionSpecified { get; set; }

        /// <summary>
        /// XmlSerializer leaves null sections out of the file, so code reading a file must expect
        /// any of these properties to be null.
        /// </summary>
        public IkonDigitalBlastIdentification BlastIdentification { get; set; }
        public IkonDigitalBlastHeader BlastHeader { get; set; }
        public IkonDigitalBlastDataHoles Holes { get; set; }
        public IkonDigitalBlastDataTieTypes TieTypes { get; set; }
        public IkonDigitalBlastDataTieTable TieTable { get; set; }
        public IkonDigitalBlastDataLoggedData LoggedData { get; set; }
        public IkonDigitalBlastDataLeadins Leadins { get; set; }
        public IkonDigitalBlastDataInactiveMiningZones InactiveMiningZones { get; set; }
        public IkonDigitalBlastDataExplosivesTypes ExplosivesTypes { get; set; }
        public IkonDigitalBlastDataBlastBounds BlastBounds { get; set; }
        public IkonDigitalTransform GeoTransform { get; set; }
        public IkonDigitalBlastDataLoggingPaths LoggingPaths { get; set; }
    }

    [System.Serializable]
    public class IkonDigitalBlastIdentification
    {
        public string Filename { get; set; }
        public string SPGuid { get; set; }
        public string BlastTrackId { get; set; }
        public string Author { get; set; }
        public string Shotfirer { get; set; }
        public string Boretracker { get; set; }
        public string Surveyor { get; set; }
        public string BlastDescription { get; set; }
        public string Application { get; set; }
        public string Version { get; set; }
        public string Thumbnail { get; set; }
    }

    [System.Serializable]
    public class IkonDigitalBlastHeader
    {
        public string BlastGuid { get; set; }
        public string Location { get; set; }
        public string Mine { get; set; }
        public string PlanName { get; set; }
    }

    [System.Serializable]
    public class IkonDigitalBlastDataHoles
    {
        /// <summary>
        /// XmlElement on the array removes the extra wrapper, so each item becomes a Hole element
        /// directly inside Holes.
        /// </summary>
        [XmlElement("Hole")]
        public IkonDigitalHoleData[] Hole { get; set; }
    }

    [System.Serializable]
    public class IkonDigitalHoleData
    {
        /// <summary>
        /// Each Hole element carries its own Index, and nothing here ties it to the item's position
        /// in the array.
        /// </summary>
        public int Index { get; set; }
        public string Guid { get; set; }
        public string HoleId { get; set; }
        public IkonDigitalCoordinates DesignCoordinatesNorthingEasting { get; set; }
        public IkonDigitalCoordinates ActualCoordinatesNorthingEasting { get; set; }
        public IkonDigitalGeoCoordinate DesignCoordinatesLatitudeLongitude { get; set; }
        public IkonDigitalGeoCoordinate ActualCoordinatesLatitudeLongitude { get; set; }
        public string Sequence { get; set; }
        public IkonDigitalLoadingData DesignLoading { get; set; }
        public IkonDigitalInitSysLoadingData Initiators { get; set; }
    }

    [System.Serializable]
    public class IkonDigitalLoadingData
    {
        /// <summary>
        /// Renamed so each deck is written as a Deck element, although the property is called
        /// Decks.
        /// </summary>
        [XmlElement("Deck")]
        public IkonDigitalDeckData[] Decks { get; set; }
    }

    [System.Serializable]
    public class IkonDigitalDeckData
    {
        public int DeckIndex { get; set; }
        public int HoleIndex { get; set; }
        public string Explosive { get; set; }
        public string Abbreviation { get; set; }
        public int HorizonIndex { get; set; }
        public double Length { get; set; }
        public double ChargeWeight { get; set; }
        public string DeckType { get; set; }
    }

    [System.Serializable]
    public class IkonDigitalInitSysLoadingData
    {
        /// <summary>
        /// The element name is lower case, initiator, like the property, unlike the capitalised
        /// names elsewhere. Changing the case of either changes the file.
        /// </summary>
        [XmlElement("initiator")]
        public IkonDigitalInitSysLoadingDataInitiator[] initiator { get; set; }
    }

    [System.Serializable]
    public class IkonDigitalInitSysLoadingDataInitiator
    {
        public int DeckIndex { get; set; }
        public int ExDeckIndex { get; set; }
        public double Depth { get; set; }
        public double FiringTime { get; set; }
        public int HoleIndex { get; set; }
        public int InitiatorIndex { get; set; }
        public bool IsEBS { get; set; }
        public string Product { get; set; }
        public string PrimerName { get; set; }
        public double PrimerWeight { get; set; }
    }

    [System.Serializable]
    public class IkonDigitalBlastDataTieTypes
    {
        [XmlElement("Tie")]
        public IkonDigitalTieType[] Ties { get; set; }
    }

    [System.Serializable]
    public class IkonDigitalTieType
    {
        public int Index { get; set; }
        public string Name { get; set; }
        public int DelayNumber { get; set; }
        public double Delay { get; set; }
        public double MeanDelay { get; set; }
        public double StdDev { get; set; }
        public double PropDelay { get; set; }
        public string Color { get; set; }
        public bool IsEBS { get; set; }
        public int SelectorIndex { get; set; }
        public int SelectorType { get; set; }
        public string RID { get; set; }
        public double CustomTime { get; set; }
        /// <summary>
        /// Follows the same pattern as VersionSpecified: CustomTime is written only while this flag
        /// is true, so a CustomTime of 0 with the flag off does not appear.
        /// </summary>
        [XmlIgnore]
        public bool CustomTimeSpecified { get; set; }
    }

    [System.Serializable]
    public class IkonDigitalBlastDataTieTable
    {
        /// <summary>
        /// These Tie elements carry IkonDigitalTieTableType, a different type from the Tie elements
        /// of TieTypes, even though the element name is the same. The enclosing section's class
        /// decides how each one is read.
        /// </summary>
        [XmlElement("Tie")]
        public IkonDigitalTieTableType[] Tie { get; set; }
    }

    [System.Serializable]
    public class IkonDigitalTieTableType
    {
        public int Hole1Index { get; set; }
        public int Hole2Index { get; set; }
        public int TieTypeIndex { get; set; }
        public string RID { get; set; }
    }

    /// <summary>Logged detonator data; the export writes none.</summary>
    [System.Serializable]
    public class IkonDigitalBlastDataLoggedData
    {
    }

    [System.Serializable]
    public class IkonDigitalBlastDataLeadins
    {
        [XmlElement("Leadin")]
        public IkonDigitalLeadin[] Leadin { get; set; }
    }

    [System.Serializable]
    public enum IkonDigitalLeadinLeadinType
    {
        /// <summary>
        /// XmlSerializer writes the member name as the element text. nonelControlled is therefore
        /// the only value a file can hold, and renaming it changes both what is written and what is
        /// accepted.
        /// </summary>
        nonelControlled,
    }

    [System.Serializable]
    public class IkonDigitalLeadin
    {
        public IkonDigitalLeadinLeadinType LeadinType { get; set; }
        public int Index { get; set; }
        /// <summary>
        /// Index is written only while IndexSpecified is true. HoleIndex has no such flag and is
        /// always written, 0 included.
        /// </summary>
        [XmlIgnore]
        public bool IndexSpecified { get; set; }
        public string EbsType { get; set; }
        public string LoggerType { get; set; }
        public string Identifier { get; set; }
        public int HoleIndex { get; set; }
    }

    [System.Serializable]
    public class IkonDigitalBlastDataInactiveMiningZonesZones
    {
        /// <summary>
        /// Each zone outline is kept in both coordinate forms. The elements follow the declaration
        /// order, so here the geographic outline comes first.
        /// </summary>
        public IkonDigitalGeoPolygon GeoCoordinates { get; set; }
        public IkonDigitalPolygon LocalCoordinates { get; set; }
    }

    [System.Serializable]
    public class IkonDigitalBlastDataBlastBoundsBounds
    {
        /// <summary>
        /// Here the local outline comes first, the reverse of the zone class, so swapping these two
        /// properties changes the element order in the file.
        /// </summary>
        public IkonDigitalPolygon LocalCoordinates { get; set; }
        public IkonDigitalGeoPolygon GeoCoordinates { get; set; }
    }

    [System.Serializable]
    public class IkonDigitalPolygon
    {
        /// <summary>
        /// IsClosed is an attribute on the polygon element, and the points follow as repeated
        /// Coordinate children with no wrapper.
        /// </summary>
        [XmlAttribute]
        public bool IsClosed { get; set; }
        [XmlElement("Coordinate")]
        public IkonDigitalCoordinates[] Coordinate { get; set; }
    }

    [System.Serializable]
    public class IkonDigitalGeoPolygon
    {
        [XmlAttribute]
        public bool IsClosed { get; set; }
        [XmlElement("Coordinate")]
        public IkonDigitalGeoCoordinate[] Coordinate { get; set; }
    }

    [System.Serializable]
    public class IkonDigitalCoordinates
    {
        /// <summary>
        /// All three values are attributes, so each point is an element with no content, named
        /// after the property that holds it. Z is always written, 0 included.
        /// </summary>
        [XmlAttribute]
        public double X { get; set; }
        [XmlAttribute]
        public double Y { get; set; }
        [XmlAttribute]
        public double Z { get; set; }
    }

    [System.Serializable]
    public class IkonDigitalGeoCoordinate
    {
        /// <summary>
        /// The lower-case attribute names are the names used in the file. IkonDigitalKnownPoint
        /// instead writes Latitude and Longitude as capitalised elements.
        /// </summary>
        [XmlAttribute]
        public double latitude { get; set; }
        [XmlAttribute]
        public double longitude { get; set; }
        [XmlAttribute]
        public double hmsl { get; set; }
    }

    [System.Serializable]
    public class IkonDigitalKnownPoint
    {
        public double Easting { get; set; }
        public double Northing { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    [System.Serializable]
    public class IkonDigitalBlastDataExplosivesTypes
    {
        /// <summary>
        /// Repeated Explosive elements with no wrapper, and the flags are written as the text true
        /// or false.
        /// </summary>
        [XmlElement("Explosive")]
        public IkonDigitalExplosive[] Explosive { get; set; }
    }

    [System.Serializable]
    public class IkonDigitalExplosive
    {
        public string Name { get; set; }
        public string Abbreviation { get; set; }
        public bool IsBooster { get; set; }
        public bool IsStemming { get; set; }
        public bool IsDecoupled { get; set; }
        public bool IsPackaged { get; set; }
    }

    [System.Serializable]
    public class IkonDigitalBlastDataLoggingPaths
    {
        [XmlElement("Path")]
        public IkonDigitalLoggerPath[] Paths { get; set; }
    }

    [System.Serializable]
    public class IkonDigitalLoggerPath
    {
        public string LoggerName { get; set; }
        /// <summary>
        /// Plain ints written as repeated HoleIndex elements under the path, one per entry, in
        /// array order.
        /// </summary>
        [XmlElement("HoleIndex")]
        public int[] HoleIndex { get; set; }
    }

    /// <summary>Builders for the data file's values.</summary>
    public static class IkonDigitalDataHelpers
    {
        public static IkonDigitalCoordinates FromXYZ(double x, double y, double z)
        {
            // Example: FromXYZ(100.0, 200.0, 5.0) gives X 100.0, Y 200.0 and Z 5.0. The arguments
            // are stored as given, with no rounding or axis swap.
            return new IkonDigitalCoordinates { X = x, Y = y, Z = z };
        }
    }
}
