/*
 * Streams an uncompressed BML document with an XmlReader and turns selected parts of it into typed
 * objects, raising ElementDeserialised for each one as it is read instead of building one whole
 * object graph. Deserialise reads the root bml element, then the blast element with its child
 * sections, then query, in that order, because each step moves the single shared reader forward.
 * Collections such as blastholes and fragments are reported first as an empty parent object and
 * then one event per child, so handlers can process large documents piece by piece. Each event
 * carries the merge flag given to the constructor.
 */
using System;
using System.IO;
using System.Xml;
using log4net;
using Galmevo.BMLLib;

namespace Galmevo.BML
{
    public class ManualDeserialiser
    {
        private const string BmlNamespace = "http://www.vendor.example/namespaces/bml";
        private static readonly ILog _log = LogManager.GetLogger(typeof(ManualDeserialiser));
        private Stream _stream;
        private XmlReader _reader;
        /// <summary>
        /// Set once by the constructor and copied into every event, so that handlers can tell a
        /// merge load from a plain load.
        /// </summary>
        private bool _merge;

        /// <summary>
        /// Starts with an empty delegate, so raising the event needs no null check even when no
        /// handler is attached.
        /// </summary>
        internal event EventHandler<ElementDeserialisedEventArgs> ElementDeserialised = delegate { };
        private void OnElementDeserialised(string elementName, XmlCommonBase element)
        {
            ElementDeserialised(this, new ElementDeserialisedEventArgs(elementName, element, _merge));
        }

        public ManualDeserialiser(Stream uncompressedBml)
            : this(uncompressedBml, false)
        {}
        public ManualDeserialiser(Stream uncompressedBml, bool merge)
        {
            _stream = uncompressedBml;
            _merge = merge;
        }

        /// <summary>
        /// Resets the position to 0 first, so the stream must be seekable and can be read again on
        /// a later call. XmlException is wrapped in InvalidDataException, and it is thrown only
        /// after the reader has been closed.
        /// </summary>
        public void Deserialise()
        {
            _stream.Position = 0;
            _reader = XmlReader.Create(_stream, BMLHelper.BMLReaderSettings);
            InvalidDataException invalidDataException = null;
            try {
                DeserialiseBmlElement();
                DeserialiseBlastElement();   // this method must be called before any other DeserialiseXXX method
                DeserialiseQueryElement();
            }
            catch (XmlException xmlException) {
                string msg = String.IsNullOrEmpty(xmlException.Message) ? "" : xmlException.Message;
                invalidDataException = new InvalidDataException(msg, xmlException);
            }
            _reader.Close();
            if (invalidDataException != null)
                throw invalidDataException;
        }

        /// <summary>
        /// Only the version attribute is read here. The bml element's children are handled by the
        /// methods that follow, since the reader stays on the root element.
        /// </summary>
        private void DeserialiseBmlElement()
        {
            _reader.MoveToContent();
            if (_reader.EOF) return;
            _log.Info("Deserialising bml");
            Bml bml = new Bml();
            if (!String.IsNullOrEmpty(_reader["version"]))
                bml.Version = int.Parse(_reader["version"]);
            OnElementDeserialised("bml", bml);
        }

        /// <summary>
        /// If there is no query element, the reader ends at EOF and IsStartElement returns false,
        /// so nothing is raised.
        /// </summary>
        private void DeserialiseQueryElement()
        {
            _reader.ReadToFollowing("query");
            DeserialiseElementAndAllDescendants("query", typeof(QueryType));
        }

        /// <summary>
        /// Reads attributes straight from the blast start tag and raises the blast event before any
        /// child sections are read. The loop then reads forward only while the depth stays below
        /// blast, so it stops at the end of blast. Sections with names not listed in the switch are
        /// passed over by the loop, so their content is never raised as an object.
        /// </summary>
        private void DeserialiseBlastElement()
        {
            _reader.ReadToFollowing("blast");
            if (_reader.EOF) return;
            _log.Info("Deserialising blast");
            BlastType blast = new BlastType()
            {
                Guid = _reader["guid"]
            };
            if (!String.IsNullOrEmpty(_reader["name"]))
                blast.Name = _reader["name"];
            if (!String.IsNullOrEmpty(_reader["fragmentID"]))
                blast.FragmentID = _reader["fragmentID"];
            OnElementDeserialised("blast", blast);
            // after processing the blast element, move to the next element within blast
            int blastDepth = _reader.Depth;
            while (_reader.Read() && _reader.Depth > blastDepth) {
                switch (_reader.Name) {
                case "blastholes":
                    DeserialiseCollection("blastholes", typeof(Blastholes), "blasthole", typeof(BlastholeType));
                    break;
                case "dippingPath":
                    DeserialiseElementAndAllDescendants("dippingPath", typeof(PathType));
                    break;
                case "loadingPath":
                    DeserialiseElementAndAllDescendants("loadingPath", typeof(PathType));
                    break;
                case "monitorPoints":
                    DeserialiseElementAndAllDescendants("monitorPoints", typeof(MonitorPoints));
                    break;
                case "products":
                    DeserialiseElementAndAllDescendants("products", typeof(Products));
                    break;
                case "holeTypes":
                    DeserialiseElementAndAllDescendants("holeTypes", typeof(HoleTypes));
                    break;
                case "images":
                    DeserialiseElementAndAllDescendants("images", typeof(ImagesType));
                    break;
                case "strata":
                    DeserialiseElementAndAllDescendants("strata", typeof(Strata));
                    break;
                case "layers":
                    DeserialiseElementAndAllDescendants("layers", typeof(Layers));
                    break;
                case "fragments":
                    DeserialiseCollection("fragments", typeof(Fragments), "fragment", typeof(Fragment));
                    break;
                case "options":
                    DeserialiseElementAndAllDescendants("options", typeof(Options));
                    break;
                case "drills":
                    DeserialiseElementAndAllDescendants("drills", typeof(Drills));
                    break;
                case "information":
                    DeserialiseElementAndAllDescendants("information", typeof(Information));
                    break;
                case "baselines":
                    DeserialiseElementAndAllDescendants("baselines", typeof(Baselines));
                    break;
                case "materialTypes":
                    DeserialiseElementAndAllDescendants("materialTypes", typeof(MaterialTypes));
                    break;
                case "rules":
                    DeserialiseElementAndAllDescendants("rules", typeof(Rules));
                    break;
                }
            }
        }

        /// <summary>
        /// An empty element such as &lt;blastholes/&gt; raises no event, not even for the parent.
        /// Otherwise the parent is created empty and raised first. Children are then read one at a
        /// time for as long as the next node is named childName, without a log line for each one.
        /// </summary>
        private void DeserialiseCollection(string parentName, Type parentType, string childName, Type childType)
        {
            if (_reader.IsEmptyElement)
                return;
            _log.InfoFormat("Deserialising {0}", parentName);
            XmlCommonBase collection = (XmlCommonBase)Activator.CreateInstance(parentType);
            OnElementDeserialised(parentName, collection);
            while (_reader.Read() && _reader.Name == childName)
                DeserialiseElementAndAllDescendants(childName, childType, false);
        }

        private void DeserialiseElementAndAllDescendants(string name, Type type)
        {
            DeserialiseElementAndAllDescendants(name, type, true);
        }

        /// <summary>
        /// ReadSubtree copies the current element and everything inside it into a small
        /// XmlDocument. Disposing that reader leaves the main reader on the element's end tag, so
        /// the caller's loop continues after it. The xmlns:AA attribute is set on the copied
        /// element before it is converted into the requested type and raised.
        /// </summary>
        private void DeserialiseElementAndAllDescendants(string name, Type type, bool writeLogMessage)
        {
            if (!_reader.IsStartElement())
                return;
            XmlDocument doc = new XmlDocument();
            using (XmlReader reader = _reader.ReadSubtree()) {
                doc.Load(reader);
            }
            XmlElement element = doc.DocumentElement;
            if (element == null)
                return;
            if (writeLogMessage)
                _log.InfoFormat("Deserialising {0}", name);
            XmlAttribute newAtt = doc.CreateAttribute("xmlns:AA");
            newAtt.Value = BmlNamespace;
            element.SetAttributeNode(newAtt);

            XmlCommonBase obj = (XmlCommonBase)Activator.CreateInstance(type);
            obj.FromXmlElement(element, BMLHelper.SerializationContext);
            OnElementDeserialised(name, obj);
        }
    }
}
