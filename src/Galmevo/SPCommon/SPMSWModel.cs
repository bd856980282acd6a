using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using Calnoza.Utils.IO;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Serializable, independant class which holds the contents of an MSW file
    /// </summary>
    [XSerializable()]
    public class SPMSWModel : IXmlSerializable
    {
        #region Public Properties

        /// <summary>
        /// Sample Units
        /// </summary>
        public double TimeStep {get; set; }
        /// <summary>
        /// Number of Monte Carlo Runs
        /// </summary>
        public int NumRuns { get; set; }
        /// <summary>
        /// Selected Seed to use
        /// </summary>
        public int SeedSelect {  get; set; }
        /// <summary>
        /// PPV Units
        /// </summary>
        public int PPVUnits { get; set; }
        /// <summary>
        /// Scale Distance Units
        /// </summary>
        public int ScaleDistUnits { get; set; }
        /// <summary>
        /// P-Wave Velocity
        /// </summary>
        public double MSW_PWAVE { get; set; }
        /// <summary>
        /// P-Wave Velocity standard deviation.
        /// </summary>
        public double MSW_PWAV_DEV { get; set; }
        /// <summary>
        /// PPV Constant K
        /// </summary>
        public double MSW_SCALEA { get; set; }
        /// <summary>
        /// PPV Constant B
        /// </summary>
        public double MSW_SCALEB { get; set; }
        /// <summary>
        /// PPV Constant C
        /// </summary>
        public double MSW_SCALEG { get; set; }
        /// <summary>
        /// Rock quality factor
        /// </summary>
        public double MSW_ROCKQ { get; set; }
        /// <summary>
        /// Screen Distance
        /// </summary>
        public double MSW_SCREEN_DIST { get; set; }
        /// <summary>
        /// Screen Length
        /// </summary>
        public double MSW_SCREEN_L { get; set; }
        /// <summary>
        /// PPV Constant K Deviation
        /// </summary>
        public double MSW_SCALEA_DEV { get; set; }
        /// <summary>
        /// PPV Constant B Deviation
        /// </summary>
        public double MSW_SCALEB_DEV { get; set; }
        /// <summary>
        /// PPV Constant C Deviation
        /// </summary>
        public double MSW_SCALEG_DEV { get; set; }
        /// <summary>
        /// True, the output data is valid
        /// </summary>
        public bool MSW_VALID { get; set; }
        /// <summary>
        /// List of Monte Carlo Seed Traces
        /// </summary>
        public List<MSWSeed> Seeds
        {
            // The list instance is never replaced, so callers holding this reference see every
            // later load, add and delete.
            get
            {
                return _Seeds;
            }
        }

        #endregion Public Properties

        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="SPMSWModel"/> class.
        /// </summary>
        public SPMSWModel()
        {
            // These are the values a new, unloaded model starts with; ReadXml also falls back to
            // them for any element a file lacks.
            NumRuns = 100;
            TimeStep = 0.5;
            MSW_PWAVE = 3000;
            MSW_PWAV_DEV = 30;
            MSW_SCALEA = 1100;
            MSW_SCALEB = 1.6;
            MSW_SCALEG = 0.81;
            MSW_SCALEA_DEV = 1200;
            MSW_SCALEB_DEV = 2;
            MSW_SCALEG_DEV = 1;
            MSW_ROCKQ = 20;
            MSW_SCREEN_DIST = 0.5;
            MSW_SCREEN_L = 0.85;
            MSW_VALID = true;
        }

        #endregion Ctor

        #region Methods

        /// <summary>
        /// Returns whether the <paramref name="aname"/> exists in Seeds.
        /// True if it does not exist
        /// </summary>
        /// <param name="aname">The seed name to check</param>
        /// <returns></returns>
        public bool CheckName(string aname)
        {
            // Comparison ignores case by lowering both names; a null aname or a seed with a null
            // SeedFileName throws here.
            foreach (MSWSeed s in _Seeds)
            {
                // A match means the name is already taken, so the method answers false; true means
                // the name is free to use.
                if (s.SeedFileName.ToLower() == aname.ToLower())
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Saves to the specified file.
        /// </summary>
        /// <param name="fileName">The name.</param>
        public void SaveToFile(string fileName)
        {
            try
            {
                // FileMode.Create truncates an existing file, so a failure part way through leaves
                // a shortened file behind.
                using (Stream s = new FileStream(fileName, FileMode.Create))
                {
                    SaveToStream(s);
                    s.Close();
                }
            }
            catch (System.Exception ex)
            {
                // Errors are handed to the shared IO check rather than rethrown, so callers get no
                // exception from here directly.
                Calnoza.WinForms.IOExceptionCheck.CheckWritingException(ex, fileName);
            }
        }

        /// <summary>
        /// Saves to stream.
        /// </summary>
        /// <param name="s">The stream.</param>
        public void SaveToStream(Stream s)
        {
            XmlExtendedWriter w = new XmlExtendedWriter(s, System.Text.Encoding.UTF8);
            // The root name must match the one LoadFromStream expects, or the file will not load
            // back.
            w.XmlRootName = "MSW";
            w.Description = "MSW settings";
            w.BeginDoc();
            // This drives WriteXml on this instance under the "Settings" element that
            // LoadFromStream reads back.
            w.WriteValue("Settings", this);
            w.EndDoc();
            // Flush pushes buffered XML into the stream before the caller closes it; without it
            // the file can end up truncated.
            w.Flush();
        }

        /// <summary>
        /// Loads from the specified stream.
        /// </summary>
        /// <param name="s">The stream.</param>
        public void LoadFromStream(Stream s)
        {
            XmlExtendedReader r = new XmlExtendedReader(s);

            // Registers the serializable types of this assembly so the reader can build SPMSWModel
            // and MSWSeed objects by name.
            r.AddDefaultClasses(GetType().Assembly);

            r.XmlRootName = "MSW";
            r.BeginDoc();
            // The file is read into a fresh object first and copied across afterwards, so a read
            // that throws leaves this model unchanged.
            SPMSWModel nd = (SPMSWModel)r.ReadObjectValue("Settings");
            r.EndDoc();

            // AssignFrom replaces the seed list contents rather than merging, so seeds present
            // before the load are dropped.
            AssignFrom(nd);
        }

        /// <summary>
        /// Loads from the specified filename.
        /// </summary>
        /// <param name="fileName">The filename.</param>
        public void LoadFromFile(string fileName)
        {
            try
            {
                // Read access with FileShare.Read lets other readers keep the file open while it
                // loads.
                using (Stream s = new FileStream(fileName,
                           FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    LoadFromStream(s);
                    s.Close();
                }
            }
            catch (Exception ex)
            {
                // Read errors are reported through the shared IO check and not rethrown, so the
                // model keeps its previous state.
                Calnoza.WinForms.IOExceptionCheck.CheckReadingException(ex, fileName);
            }
        }

        #endregion Methods

        #region IXmlSerializable Members

        /// <summary>
        /// Reads the XML
        /// </summary>
        /// <param name="reader"></param>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            // Only works when driven by XmlExtendedReader; a plain XmlReader gives null here and
            // the next line throws.
            XmlExtendedReader r = reader as XmlExtendedReader;
            // Each read falls back to the current value, so an element missing from an older file
            // keeps the constructor default.
            TimeStep = r.ReadDouble("TimeStep", TimeStep);
            NumRuns = r.ReadInt("NumRuns", NumRuns);
            SeedSelect = r.ReadInt("SeedSelect", SeedSelect);
            PPVUnits = r.ReadInt("PPVUnits", PPVUnits);
            ScaleDistUnits = r.ReadInt("ScaleDistUnits", ScaleDistUnits);
            // Elements are read in the same order WriteXml writes them; keep both methods in step
            // when adding a field.
            r.ReadList("Seeds", Seeds);
            MSW_PWAVE = r.ReadDouble("MSW_PWAVE", MSW_PWAVE);
            MSW_PWAV_DEV = r.ReadDouble("MSW_PWAV_DEV", MSW_PWAV_DEV);
            MSW_SCALEA = r.ReadDouble("MSW_SCALEA", MSW_SCALEA);
            MSW_SCALEB = r.ReadDouble("MSW_SCALEB", MSW_SCALEB);
            MSW_SCALEG = r.ReadDouble("MSW_SCALEG", MSW_SCALEG);
            MSW_SCALEA_DEV = r.ReadDouble("MSW_SCALEA_DEV", MSW_SCALEA_DEV);
            MSW_ROCKQ = r.ReadDouble("MSW_ROCKQ", MSW_ROCKQ);
            MSW_SCREEN_DIST = r.ReadDouble("MSW_SCREEN_DIST", MSW_SCREEN_DIST);
            MSW_SCREEN_L = r.ReadDouble("MSW_SCREEN_L", MSW_SCREEN_L);
            MSW_SCALEB_DEV = r.ReadDouble("MSW_SCALEB_DEV", MSW_SCALEB_DEV);
            MSW_SCALEG_DEV = r.ReadDouble("MSW_SCALEG_DEV", MSW_SCALEG_DEV);
            // A missing MSW_VALID element reads as false rather than keeping the current value.
            MSW_VALID = r.ReadBool("MSW_VALID", false);
        }

        /// <summary>
        /// Writes the XML
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // Same requirement as ReadXml: the writer must be an XmlExtendedWriter.
            XmlExtendedWriter w = writer as XmlExtendedWriter;
            w.WriteValue("TimeStep", TimeStep);
            w.WriteValue("NumRuns", NumRuns);
            w.WriteValue("SeedSelect", SeedSelect);
            w.WriteValue("PPVUnits", PPVUnits);
            w.WriteValue("ScaleDistUnits", ScaleDistUnits);
            w.WriteList("Seeds", Seeds);
            w.WriteValue("MSW_PWAVE", MSW_PWAVE);
            w.WriteValue("MSW_PWAV_DEV", MSW_PWAV_DEV);
            w.WriteValue("MSW_SCALEA", MSW_SCALEA);
            w.WriteValue("MSW_SCALEB", MSW_SCALEB);
            w.WriteValue("MSW_SCALEG", MSW_SCALEG);
            w.WriteValue("MSW_SCALEA_DEV", MSW_SCALEA_DEV);
            w.WriteValue("MSW_ROCKQ", MSW_ROCKQ);
            w.WriteValue("MSW_SCREEN_DIST", MSW_SCREEN_DIST);
            w.WriteValue("MSW_SCREEN_L", MSW_SCREEN_L);
            w.WriteValue("MSW_SCALEB_DEV", MSW_SCALEB_DEV);
            w.WriteValue("MSW_SCALEG_DEV", MSW_SCALEG_DEV);
            // The literal true is written rather than the property, so every saved file marks the
            // output data as valid.
            w.WriteValue("MSW_VALID", true);
        }

        #endregion

        private List<MSWSeed> _Seeds = new List<MSWSeed>();

        /// <summary>
        /// Assigns from copy.
        /// </summary>
        /// <param name="copy">The copy.</param>
        public void AssignFrom(SPMSWModel copy)
        {
            // Copies the settings field by field; any new property must be added here or a load
            // will silently lose it.
            NumRuns = copy.NumRuns;
            TimeStep = copy.TimeStep;
            MSW_PWAVE = copy.MSW_PWAVE;
            MSW_PWAV_DEV = copy.MSW_PWAV_DEV;
            MSW_SCALEA = copy.MSW_SCALEA;
            MSW_SCALEB = copy.MSW_SCALEB;
            MSW_SCALEG = copy.MSW_SCALEG;
            MSW_SCALEA_DEV = copy.MSW_SCALEA_DEV;
            MSW_SCALEB_DEV = copy.MSW_SCALEB_DEV;
            MSW_SCALEG_DEV = copy.MSW_SCALEG_DEV;
            MSW_ROCKQ = copy.MSW_ROCKQ;
            MSW_SCREEN_DIST = copy.MSW_SCREEN_DIST;
            MSW_SCREEN_L = copy.MSW_SCREEN_L;
            // Validity is set to true rather than copied from the source.
            MSW_VALID = true;
            PPVUnits = copy.PPVUnits;
            ScaleDistUnits = copy.ScaleDistUnits;
            SeedSelect = copy.SeedSelect;
            // Clearing first lets AssignFrom take this model's own instance without doubling the
            // list; the same seed objects are then shared by both models.
            _Seeds.Clear();
            foreach (MSWSeed b in copy.Seeds)
                _Seeds.Add(b);
        }

        /// <summary>
        /// Adds a seed to the list
        /// </summary>
        /// <param name="seed"></param>
        public void AddSeed(MSWSeed seed)
        {
            _Seeds.Add(seed);
        }

        /// <summary>
        /// Number of seeds in the list
        /// </summary>
        public int Count
        {
            get
            {
                return Seeds.Count;
            }
        }

        /// <summary>
        /// Deletes the ith seed 
        /// </summary>
        /// <param name="i">The seed to delete</param>
        public void DeleteSeed(int i)
        {
            // RemoveAt throws ArgumentOutOfRangeException when i is negative or not below Count.
            _Seeds.RemoveAt(i);
        }

        /// <summary>
        /// Loads <paramref name="monpt"/> into the <see cref="SPMSWModel"/>
        /// and sets <see cref="MSW_VALID"/> to <see langword="true"/>
        /// </summary>
        /// <param name="monpt">The monitor point</param>
        public void SetFrom(SPMonitorPointClass monpt)
        {
            // Only the vibration model constants are taken; run count, time step, units and seeds
            // are left as they are.
            MSW_PWAVE = monpt.VibModelData.MSW_PWAVE;
            MSW_PWAV_DEV = monpt.VibModelData.MSW_PWAV_DEV;
            MSW_SCALEA = monpt.VibModelData.MSW_SCALEA;
            MSW_SCALEB = monpt.VibModelData.MSW_SCALEB;
            MSW_SCALEG = monpt.VibModelData.MSW_SCALEG;

            MSW_SCALEA_DEV = monpt.VibModelData.MSW_SCALEA_DEV;
            MSW_SCALEB_DEV = monpt.VibModelData.MSW_SCALEB_DEV;
            MSW_SCALEG_DEV = monpt.VibModelData.MSW_SCALEG_DEV;

            MSW_ROCKQ = monpt.VibModelData.MSW_ROCKQ;
            MSW_SCREEN_DIST = monpt.VibModelData.MSW_SCREEN_DIST;
            MSW_SCREEN_L = monpt.VibModelData.MSW_SCREEN_L;
            MSW_VALID = true;
        }

        /// <summary>
        /// No schema is provided
        /// </summary>
        /// <returns></returns>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

    }
}
