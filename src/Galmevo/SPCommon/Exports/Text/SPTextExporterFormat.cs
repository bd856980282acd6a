/*
 * Holds the settings for a delimited text export (header, ordered column field list, delimiter,
 * euro format, and the selected-only and include-headers flags) and reads and writes them as XML
 * through XmlSerializer. Load deserializes from a stream and then runs AfterLoad. AfterLoad turns
 * an older list of column names into the enum array, and for version 1 data it swaps legacy actual
 * and dip field types for drilled ones, reporting each swap to an optional caller list. Save
 * writes the current version number only while serializing, then puts back the version the object
 * already had. DisplayField, FindField and HasField all read the enum column array that the
 * constructor or AfterLoad fills.
 */
namespace Galmevo.SPCommon.Exports.Text
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    ///     Export Format File
    /// </summary>
    public class SPTextExporterFormat
    {
        #region Private Fields
        /// <summary>
        ///     Current file format version
        /// </summary>
        private const int CurrentVersion = 3;

        /// <summary>
        ///     Format header string
        /// </summary>
        private string _header;

        /// <summary>
        ///     Used to display names of columns and file save dialogs
        /// </summary>
        private SPTextExporterFieldConverter _FieldConverter;

        /// <summary>
        ///     Array of fields per column. Found in v2 file format.
        /// </summary>
        private string[] _fields;

        /// <summary>
        ///     Array of fields per column in v3 and above file format
        /// </summary>
        private SPTextExporterFieldType[] _newFields;

        /// <summary>
        ///     Field delimiter string
        /// </summary>
        private string _delimiter;

        /// <summary>
        ///     Euro format in export
        /// </summary>
        private SPTextExporterEuroFormat _euroFormat;

        /// <summary>
        ///     Flag that whether headers will be included in export file or not
        /// </summary>
        private bool _IncludeHeaders;

        /// <summary>
        ///     Flag that whether only selected rows will be exported or not
        /// </summary>
        private bool _SelectedOnly;

        /// <summary>
        ///     field used to processor the serialization of the file later on...
        /// </summary>
        private int _Version = 1;

        #endregion

        /// <summary>
        ///     Constructor of export format
        /// </summary>
        /// <param name="header">Header</param>
        /// <param name="fields">Fields</param>
        /// <param name="delimiter">Delimiter</param>
        /// <param name="euroFormat">Euro for format</param>
        /// <param name="selectedOnly">true to export selected rows only</param>
        /// <param name="includeHeaders">true to include headers</param>
        public SPTextExporterFormat(
            string header,
            SPTextExporterFieldType[] fields,
            string delimiter,
            SPTextExporterEuroFormat euroFormat,
            bool selectedOnly,
            bool includeHeaders)
        {
            // The converter is created in both constructors, so DisplayField works for instances
            // built in code and for ones XmlSerializer creates during Load.
            _FieldConverter = new SPTextExporterFieldConverter();

            _delimiter = delimiter;
            _header = header;
            _euroFormat = euroFormat;
            // The caller's array is kept by reference, so later changes the caller makes to its
            // elements show up in this format's columns.
            _newFields = fields;
            _SelectedOnly = selectedOnly;
            _IncludeHeaders = includeHeaders;
        }

        /// <summary>
        /// XmlSerializer builds instances through this constructor, so every field starts at its
        /// default and _Version stays 1 unless the XML supplies a Version value.
        /// </summary>
        public SPTextExporterFormat()
        {
            _FieldConverter = new SPTextExporterFieldConverter();
        }

        /// <summary>
        ///     Header
        /// </summary>
        public string header
        {
            get => _header;
            set => _header = value;
        }

        /// <summary>
        ///     Fields per column
        /// </summary>
        public string[] fields
        {
            // This holds the legacy column names read from XML; after Load it is always null,
            // because AfterLoad converts it into newFields and clears it.
            get => _fields;
            set => _fields = value;
        }

        /// <summary>
        ///     Fields per column
        /// </summary>
        public SPTextExporterFieldType[] newFields
        {
            // This is null on an instance made with the parameterless constructor until it is set
            // or filled by Load; FindField allows null, but DisplayField needs an array.
            get => _newFields;
            set => _newFields = value;
        }

        /// <summary>
        ///     Delimiter
        /// </summary>
        public string delimiter
        {
            get => _delimiter;
            set => _delimiter = value;
        }

        /// <summary>
        ///     Euro format
        /// </summary>
        public SPTextExporterEuroFormat EuroFormat
        {
            get => _euroFormat;
            set => _euroFormat = value;
        }

        /// <summary>
        ///     Flag that whether headers will be included in export file or not
        /// </summary>
        public bool IncludeHeaders
        {
            get => _IncludeHeaders;
            set => _IncludeHeaders = value;
        }

        /// <summary>
        ///     Flag that whether only selected rows will be exported or not
        /// </summary>
        public bool SelectedOnly
        {
            get => _SelectedOnly;
            set => _SelectedOnly = value;
        }

        /// <summary>
        /// Version is serialized with the other properties; XML without it loads as 1, which makes
        /// AfterLoad apply the legacy field remapping.
        /// </summary>
        public int Version
        {
            get => _Version;
            set => _Version = value;
        }

        /// <summary>
        ///     Load export format from stream
        /// </summary>
        /// <param name="src">Stream</param>
        public static SPTextExporterFormat Load(
            Stream src,
            List<Tuple<SPTextExporterFieldType, SPTextExporterFieldType>> reassigned = null)
        {
            //Strings are not allowed to normalize unicode chars. In particular degree texts "ﬁ" will be 
            //normalized to three chars.
            //https://stackoverflow.com/questions/33214562/xmlserializer-removed-character-with-accent
            var xmlSerializer = new XmlSerializer(typeof(SPTextExporterFormat));
            var xmlTextReader = new XmlTextReader(src);
            xmlTextReader.Normalization = false;
            // With DTD processing prohibited, a document that contains a DOCTYPE raises an
            // XmlException instead of being parsed.
            xmlTextReader.DtdProcessing = DtdProcessing.Prohibit;
            // A null resolver stops the reader from resolving any external resources the XML
            // refers to.
            xmlTextReader.XmlResolver = null;
            // If the XML is malformed or has the wrong root element, Deserialize throws, so
            // AfterLoad never runs and nothing is returned.
            var vendorFormat = (SPTextExporterFormat)xmlSerializer.Deserialize(xmlTextReader);
            // This runs before the caller gets the object, so newFields is populated and version 1
            // field types are already replaced.
            vendorFormat.AfterLoad(reassigned);

            return vendorFormat;
        }

        /// <summary>
        ///     Save export format to stream
        /// </summary>
        /// <param name="target">Stream</param>
        public void Save(Stream target)
        {
            // Whatever version was loaded, the file is written as version 3. A version 1 format
            // that AfterLoad already remapped therefore is not remapped a second time when the
            // saved file is loaded again.
            var oldVersion = _Version;
            _Version = CurrentVersion;
            var xmlSerializer = new XmlSerializer(typeof(SPTextExporterFormat));
            xmlSerializer.Serialize(target, this);
            // Restoring the old value keeps the in-memory Version as it was loaded, so saving does
            // not change the object's state.
            _Version = oldVersion;
        }

        /// <summary>
        ///     Save export format to file
        /// </summary>
        /// <param name="target">Target file</param>
        public void Save(string target)
        {
            // FileMode.Create replaces an existing file and truncates it, and the using block
            // closes the stream even if serialization throws.
            using (var fs = new FileStream(target, FileMode.Create))
            {
                Save(fs);
            }
        }

        /// <summary>
        /// i is a zero-based column position in newFields; an index outside the array throws. The
        /// text comes from the field converter, not from the enum name.
        /// </summary>
        public string DisplayField(int i)
        {
            return _FieldConverter.Display(_newFields[i]);
        }

        /// <summary>
        /// Array.IndexOf returns the first match, so a field that appears twice gives its earliest
        /// column; -1 means the field is absent or there is no column list.
        /// </summary>
        public int FindField(SPTextExporterFieldType field)
        {
            if (_newFields != null)
                return Array.IndexOf(_newFields, field);

            return -1;
        }

        public bool HasField(SPTextExporterFieldType displayField)
        {
            return FindField(displayField) != -1;
        }

        private void AfterLoad(List<Tuple<SPTextExporterFieldType, SPTextExporterFieldType>> reassigned)
        {
            // Data that has only column names (no newFields element) is converted name by name, so
            // the new array has the same length and order. In that case fields must be present,
            // because Select is called on it directly.
            if (_newFields == null)
            {
                _newFields = _fields.Select((x => NewFieldFromString(x))).ToArray();
                // Clearing the legacy list leaves newFields as the single column source for the
                // rest of the object's life.
                _fields = null;
            }

            // Only version 1 data is remapped; a Version of 2 or more skips this block even when
            // the columns came from legacy names.
            if(_Version == 1)
            {
                ReassignField(
                    SPTextExporterFieldType.ActualX,
                    SPTextExporterFieldType.DrilledCollarX);
                ReassignField(
                    SPTextExporterFieldType.ActualY,
                    SPTextExporterFieldType.DrilledCollarY);
                ReassignField(
                    SPTextExporterFieldType.ActualZ,
                    SPTextExporterFieldType.DrilledCollarZ);

                ReassignField(
                    SPTextExporterFieldType.ActualToeX, 
                    SPTextExporterFieldType.DrilledToeX);
                ReassignField(
                    SPTextExporterFieldType.ActualToeY, 
                    SPTextExporterFieldType.DrilledToeY);
                ReassignField(
                    SPTextExporterFieldType.ActualToeZ,
                    SPTextExporterFieldType.DrilledToeZ);

                ReassignField(
                    SPTextExporterFieldType.ActualAngle,
                    SPTextExporterFieldType.DrilledAngle);
                 ReassignField(
                    SPTextExporterFieldType.ActualBearing,
                    SPTextExporterFieldType.DrilledBearing);
                 ReassignField(
                    SPTextExporterFieldType.ActualDiameter,
                    SPTextExporterFieldType.DrilledDiameter);

                 // Unlike the pairs above, this maps DipLength to DrilledLength. For example, a
                 // legacy name "DipLength" in version 1 data first becomes DipLength through
                 // NewFieldFromString and then DrilledLength here.
                 ReassignField(
                    SPTextExporterFieldType.DipLength,
                    SPTextExporterFieldType.DrilledLength);

                // Only the first occurrence of old is replaced. For example, columns [ActualX, ID,
                // ActualX] become [DrilledCollarX, ID, ActualX] and one tuple is recorded, so a
                // repeated legacy column keeps its old type.
                void ReassignField(
                    SPTextExporterFieldType old,
                    SPTextExporterFieldType newField)
                {
                    var i = Array.IndexOf(_newFields, old);
                    if (i > -1)
                    {
                        _newFields[i] = newField;
                        // Passing no list skips the reporting; entries are added in the order of
                        // the calls above, one per replaced column.
                        reassigned?.Add(new Tuple<SPTextExporterFieldType, SPTextExporterFieldType>(old, newField));
                    }
                }

            }

        }

        private SPTextExporterFieldType NewFieldFromString(string s)
        {
            // Matching is exact and case-sensitive, so "x" or " X" falls through to None. "EBS
            // initiation points" is the only stored spelling that differs from its enum name.
            switch (s)
            {
                case "Title_HoleID":
                    return SPTextExporterFieldType.Title_HoleID;
                case "X":
                    return SPTextExporterFieldType.X;
                case "Y":
                    return SPTextExporterFieldType.Y;
                case "Z":
                    return SPTextExporterFieldType.Z;
                case "ToeX":
                    return SPTextExporterFieldType.ToeX;
                case "ToeY":
                    return SPTextExporterFieldType.ToeY;
                case "ToeZ":
                    return SPTextExporterFieldType.ToeZ;
                case "ID":
                    return SPTextExporterFieldType.ID;
                case "Length":
                    return SPTextExporterFieldType.Length;
                case "Angle":
                    return SPTextExporterFieldType.Angle;
                case "Diameter":
                    return SPTextExporterFieldType.Diameter;
                case "Bearing":
                    return SPTextExporterFieldType.Bearing;
                case "HoleWeight":
                    return SPTextExporterFieldType.HoleWeight;
                case "HoleTime":
                    return SPTextExporterFieldType.HoleTime;
                case "Depth":
                    return SPTextExporterFieldType.Depth;
                case "Delay":
                    return SPTextExporterFieldType.Delay;
                case "Serial":
                    return SPTextExporterFieldType.Serial;
                case "DeckLength":
                    return SPTextExporterFieldType.DeckLength;
                case "DeckWeight":
                    return SPTextExporterFieldType.DeckWeight;
                case "DeckContents":
                    return SPTextExporterFieldType.DeckContents;
                case "Layer":
                    return SPTextExporterFieldType.Layer;
                case "Comment":
                    return SPTextExporterFieldType.Comment;
                case "Decks":
                    return SPTextExporterFieldType.Decks;
                case "EBS initiation points":
                    return SPTextExporterFieldType.EbsInitiationPoints;
                case "WetDry":
                    return SPTextExporterFieldType.WetDry;
                case "DepthToWater":
                    return SPTextExporterFieldType.DepthToWater;
                case "AmountOfWater":
                    return SPTextExporterFieldType.AmountOfWater;
                case "WetSides":
                    return SPTextExporterFieldType.WetSides;
                case "HoleType":
                    return SPTextExporterFieldType.HoleType;
                case "MaterialType":
                    return SPTextExporterFieldType.MaterialType;
                case "HoleTypeText":
                    return SPTextExporterFieldType.HoleTypeText;
                case "MaterialTypeText":
                    return SPTextExporterFieldType.MaterialTypeText;
                case "Temperature":
                    return SPTextExporterFieldType.Temperature;
                case "DesignLength":
                    return SPTextExporterFieldType.DesignLength;
                case "DipLength":
                    return SPTextExporterFieldType.DipLength;
                case "FirstLength":
                    return SPTextExporterFieldType.FirstLength;
                case "AsLoaded":
                    return SPTextExporterFieldType.AsLoaded;
                case "Backfill":
                    return SPTextExporterFieldType.Backfill;
                case "Redrill":
                    return SPTextExporterFieldType.Redrill;
                case "HorizontalAngle":
                    return SPTextExporterFieldType.HorizontalAngle;
                case "VerticalAngle":
                    return SPTextExporterFieldType.VerticalAngle;
                case "GradeRL":
                    return SPTextExporterFieldType.GradeRL;
                default:
                    // Unrecognised names still take a column slot as None, so the positions of the
                    // columns after them do not shift.
                    return SPTextExporterFieldType.None;
            }
        }
    }
}
