/*
 * Wraps an IREDES root model object together with the name of its top-level element, reads that
 * model from a loaded document, and writes it back out as XML. The Create methods pass the
 * document's root element to the model's own Create. The Generate methods build the top-level
 * element, declare the namespace prefixes, write the version attributes and then let the model
 * append its content. Generate sets the shared static IredesHelpers.RootNamespace first, because
 * unprefixed elements created by the model take that namespace. DRPPlanWrapper then serialises the
 * finished tree to compute a checksum for GenTrailer/ChkSum, and SaveToFile or Write put the bytes
 * on disk or into a stream.
 */
using System.Xml;
using Calnoza.Utils.IO;
using Galmevo.IREDES;
using Calnoza.Utils;
using System.IO;

namespace Galmevo.IREDES
{
    public class BaseWrapper
    {
        /// <summary>
        /// Local name of the top-level element, set by each subclass constructor; the base class
        /// leaves it empty.
        /// </summary>
        protected string _Name = "";
        /// <summary>
        /// The model this wrapper writes. Subclasses expose it through Root with an as cast, which
        /// gives null if the stored object is of another type.
        /// </summary>
        protected IBaseIredesClass _Root;

        public string Name { get { return _Name; } }

        /// <summary>
        /// Writes the XmlDocument given, not the one built from the root.
        /// </summary>
        public void SaveToFile(XmlDocument doc, string filename, bool humanReadable = false, bool excludeCR = false)
        {
            // XmlWriter.Create with a file name creates or overwrites that file, and the using
            // block closes it after the flush.
            using (XmlWriter xw = XmlWriter.Create(filename, XmlSettings(humanReadable, excludeCR)))
            {
                doc.WriteContentTo(xw);
                xw.Flush();
            }
        }

        public static XmlWriterSettings XmlSettings(bool humanReadable = false, bool excludeCR = false)
        {
            // New settings are built on every call, so changing the returned object affects only
            // that one writer.
            XmlWriterSettings settings = new XmlWriterSettings();
            if (humanReadable)
            {
                settings.Indent = true;
                // Each attribute goes on its own line; this matters most for the root element,
                // which carries several namespace and version attributes.
                settings.NewLineOnAttributes = true;
            }

            if (excludeCR)
            {
                // "\n" makes the line ends, and so the bytes, the same on every platform.
                settings.NewLineChars = "\n";
            }
            else
            {
                // Otherwise line ends follow the running platform, for example CR LF on Windows.
                settings.NewLineChars = System.Environment.NewLine;
            }

            return settings;
        }

        /// <summary>
        /// Unlike the subclass Generate methods, this writes no top-level element, sets no
        /// RootNamespace and fills in no checksum, so unprefixed elements take whatever
        /// RootNamespace was set last in the process. Line ends always follow the platform here.
        /// </summary>
        public void Write(Stream stream, DocumentVersion version, bool humanReadable = false)
        {
            XmlDocument doc = new XmlDocument();
            // The document itself is the target, so the root content becomes the top-level nodes.
            _Root.Generate(doc, doc, version);
            // Disposing the writer leaves the caller's stream open, since
            // XmlWriterSettings.CloseOutput is false by default.
            using (XmlWriter xw = XmlWriter.Create(stream, XmlSettings(humanReadable, false)))
            {
                doc.WriteContentTo(xw);
                xw.Flush();
            }
        }
    }

    public class DRPPlanWrapper : BaseWrapper
    {
        public IREDESType Root { get { return _Root as IREDESType; } }

        public DRPPlanWrapper(IREDESType root)
        {
            _Name = "DRPPlan";
            _Root = root;
        }

        /// <summary>
        /// The whole root element of the loaded document is handed to the model, which reads its
        /// own children from there.
        /// </summary>
        public static DRPPlanWrapper Create(XmlDocument doc)
        {
            return new DRPPlanWrapper(IREDESType.Create(doc.DocumentElement));
        }

        public void Generate(XmlDocument doc, XmlNode target, DocumentVersion version, bool humanReadable, bool excludeCR)
        {
            XmlElement me;
            // Version 1.0 uses the base namespace and schema location; later versions use the
            // DrillRig namespace and declare "opt".
            if (version == Versions.Version_1_0)
            {

                // Must be set before generation so unprefixed elements get this namespace.
                IredesHelpers.RootNamespace = "http://www.iredes.org/xml";
                // The root element is built directly rather than through
                // IredesHelpers.CreateElement, so it gets no prefix and sits in the namespace just
                // set.
                me = doc.CreateElement(_Name, IredesHelpers.RootNamespace);
                // Declaring the IR and xsi prefixes on the root lets descendants in those
                // namespaces reuse them instead of each carrying its own declaration.
                me.SetAttribute("xmlns:IR", Namespaces.IR.URL);
                me.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                me.SetAttribute("xsi:schemaLocation", "http://www.iredes.org/xml/DrillRig C:\\Iredes\\V1.0\\xml\\DrillRig-DR\\DrillRig.xsd");
            }
            else
            {
                IredesHelpers.RootNamespace = "http://www.iredes.org/xml/DrillRig";
                me = doc.CreateElement(_Name, IredesHelpers.RootNamespace);
                me.SetAttribute("xmlns:IR", Namespaces.IR.URL);
                me.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                me.SetAttribute("xmlns:opt", Namespaces.OPT.URL);
            }
            // All four version attributes carry the same value, e.g. "V 1.2".
            me.SetAttribute("DRPPlanVersion", version.Name);
            me.SetAttribute("DRPPlanDownwCompat", version.Name);
            me.SetAttribute("IRVersion", version.Name);
            me.SetAttribute("IRDownwCompat", version.Name);
            // The root is attached before the model generates its content, so the serialisation
            // below includes the header and every child.
            target.AppendChild(me);

            _Root.Generate(doc, me, version);

            using (MemoryStream ms = new MemoryStream())
            {

                // The checksum covers the document serialised with the chosen settings, while the
                // ChkSum element still holds its earlier text; changing settings or writing later
                // changes the bytes hashed.
                XmlWriter xw = XmlWriter.Create(ms, XmlSettings(humanReadable, excludeCR));
                doc.WriteContentTo(xw);
                xw.Flush();

                // The value is a uint, so neither format below can produce a sign.
                uint checksum = QuateLio.Crc32.Compute(ms.ToArray());


                // Each path segment must be a direct child, tried first with the IR prefix. If the
                // model wrote no trailer, only a warning is logged and no checksum is set here.
                XmlElement e = IredesHelpers.Get(me, "GenTrailer/ChkSum");
                if (e != null)
                {
                    // Version 1.0 takes the checksum in decimal, later versions in upper-case hex,
                    // e.g. 255 becomes "255" or "FF".
                    if (version == Versions.Version_1_0)
                    {
                        e.InnerText = string.Format("{0:d}", checksum);
                    }
                    else
                    {
                        e.InnerText = string.Format("{0:X}", checksum);
                    }
                }
                else
                {
                    LogFile.Add(LogLevel.Warning, "Checksum not found");
                }
            }
        }
    }

    public class DRPQualWrapper : BaseWrapper
    {
        public DRPQualType Root { get { return _Root as DRPQualType; } }

        public DRPQualWrapper(DRPQualType root)
        {
            _Name = "DRPQual";
            _Root = root;
        }

        public static DRPQualWrapper Create(XmlDocument doc)
        {
            // As with the plan wrapper, the model reads from the document's root element.
            return new DRPQualWrapper(DRPQualType.Create(doc.DocumentElement));
        }

        /// <summary>
        /// Same header as the plan wrapper, but no checksum is filled in.
        /// </summary>
        public void Generate(XmlDocument doc, XmlNode target, DocumentVersion version)
        {
            XmlElement me;
            if (version == Versions.Version_1_0)
            {
                IredesHelpers.RootNamespace = "http://www.iredes.org/xml";
                me = doc.CreateElement(_Name, IredesHelpers.RootNamespace);
                me.SetAttribute("xmlns:IR", Namespaces.IR.URL);
                me.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                me.SetAttribute("xsi:schemaLocation", "http://www.iredes.org/xml/DrillRig C:\\Iredes\\V1.0\\xml\\DrillRig-DR\\DrillRig.xsd");
            }
            else
            {
                IredesHelpers.RootNamespace = "http://www.iredes.org/xml/DrillRig";
                me = doc.CreateElement(_Name, IredesHelpers.RootNamespace);
                me.SetAttribute("xmlns:IR", Namespaces.IR.URL);
                me.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                me.SetAttribute("xmlns:opt", Namespaces.OPT.URL);
            }
            me.SetAttribute("DRPQualVersion", version.Name);
            me.SetAttribute("DRPQualDownwCompat", version.Name);
            me.SetAttribute("IRVersion", version.Name);
            me.SetAttribute("IRDownwCompat", version.Name);
            // The element is attached before the model fills it, matching the order used by the
            // plan wrapper.
            target.AppendChild(me);

            _Root.Generate(doc, me, version);
        }
    }

    /// <summary>
    /// This wrapper has no Generate of its own, so its output goes through the base Write, with no
    /// top-level header element or version attributes.
    /// </summary>
    public class DRMWDWrapper : BaseWrapper
    {
        public DRMWDType Root { get { return _Root as DRMWDType; } }

        public DRMWDWrapper(DRMWDType root)
        {
            _Name = "DRMWD";
            _Root = root;
        }

        public static DRMWDWrapper Create(XmlDocument doc)
        {
            return new DRMWDWrapper(DRMWDType.Create(doc.DocumentElement));

        }
    }
}
