/*
 * Keeps a named fragmentation curve and moves it to and from XML curve files. The curve either
 * holds its own list of percent items or, when built from Swebrec parameters, takes its results
 * from the base class. Loading runs from a path or open dialog through LoadFromFile to
 * LoadFromStream, which reads a separate instance and copies it into this one through AssignData.
 * Saving runs through SaveToFile to SaveToStream, which writes this object under the root name
 * that loading expects. ReadXml and WriteXml handle the base data first, then the description and
 * results.
 */
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Galmevo.RMLibrary.Classes;
using QuateLio;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace Galmevo.SPCommon.Fragmentation
{
    [XSerializable]
    public class FragmentationResultCurve : FragmentationResultItem, IXmlSerializable, ICloneable
    {

        #region Construction

        public static string FILE_EXTENSION = "curve";
        public static string FILE_FILTER = "*.curve";

        /// <summary>
        /// Also returned by ToString, so any list showing curves shows this text; it is null until
        /// set, read, or filled from the file name.
        /// </summary>
        protected string _Description = null;

        public FragmentationResultCurve() : base()
        {
            _HasSwebrecParameters = false;
        }
        public FragmentationResultCurve(IEnumerable<FragmentationPercentItem> results) : base()
        {
            _HasSwebrecParameters = false;
            // Copies the sequence into a new list, so later changes to the caller's collection do
            // not reach this curve, though the items themselves are shared; a null argument throws
            // ArgumentNullException.
            _Results = new List<FragmentationPercentItem>(results);
        }
        public FragmentationResultCurve(double swebrecUndulation, double swebrecX50, double swebrecXMax) : base(swebrecUndulation, swebrecX50, swebrecXMax)
        {
            // Marks the curve as parameter-based, so Results comes from base.Results and any
            // _Results list is ignored.
            _HasSwebrecParameters = true;
        }
        #endregion
        #region Factory

        public static FragmentationResultCurve FromFile(string filename)
        {
            FragmentationResultCurve curve = new FragmentationResultCurve();
            curve.LoadFromFile(filename);
            // A curve whose stored description is null or empty takes the file name without folder
            // or extension, e.g. pit3.curve becomes pit3.
            if (string.IsNullOrEmpty(curve._Description)) curve._Description = Path.GetFileNameWithoutExtension(filename);
            return curve;
        }
        #endregion
        #region Implementation
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        public override List<FragmentationPercentItem> Results
        {
            get
            {
                if (_HasSwebrecParameters)
                    return base.Results;
                else
                    return _Results;
            }
        }

        #endregion
        #region ToString

        public override string ToString()
        {
            return _Description;
        }
        #endregion
        #region Assignment
        /// <summary> 
        /// Creates a clone of this 
        /// object (ICloneable implementation) 
        /// </summary> 
        /// <returns> 
        /// A new object that is a copy of this instance. 
        /// </returns> 
        public override object Clone()
        {
            FragmentationResultCurve cur = new FragmentationResultCurve();
            cur.AssignData(this);
            return cur;
        }

        public override void AssignData(object anObj)
        {
            FragmentationResultCurve or = anObj as FragmentationResultCurve;
            if (or == null)
            {
                throw new ArgumentException("FragmentationResultCurve.AssignData() argument is not a FragmentationResultCurve object");
            }

            // Base data is copied first, then the description and results; any argument that is
            // not a curve, null included, throws ArgumentException before anything changes.
            base.AssignData(anObj);

            _Description = or._Description;

            // A null results list stays null; otherwise the list is rebuilt through DeepCloneList
            // rather than taking the source's list reference.
            if (or._Results == null)
            {
                _Results = null;
            }
            else
            {
                _Results =
                CalnozaUtils.DeepCloneList<FragmentationPercentItem>(or._Results);
            }
        }


        #endregion
        #region XML Serialisation

        public override void ReadXml(XmlReader reader)
        {
            // Reads must follow WriteXml's order: base data, then Description, then Results.
            base.ReadXml(reader);

            XmlExtendedReader xReader = (XmlExtendedReader)reader;
            _Description = xReader.ReadString("Description", _Description);
            _Results = new List<FragmentationPercentItem>();
            xReader.ReadList("Results", _Results);

            // An empty list is stored as null, and WriteXml writes null as an empty list, so null
            // and empty both come back as null after a round trip.
            if (_Results.Count == 0)
                _Results = null;
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);

            XmlExtendedWriter xWriter = (XmlExtendedWriter)writer;
            xWriter.WriteValue("Description", _Description);
            //_Results could be set to null so WriteList fails, set to empty list
            if (_Results == null)
                xWriter.WriteList("Results", new List<FragmentationPercentItem>());
            else
                xWriter.WriteList("Results", _Results);
        }

        #endregion
        #region Persistance

        public void SaveToFile(string fileName)
        {
            try
            {
                // FileMode.Create overwrites an existing file or makes a new one; any exception is
                // handed to CheckWritingException with the file name.
                using (Stream s = new FileStream(fileName, FileMode.Create))
                {
                    SaveToStream(s);
                    s.Close();
                }
            }
            catch (Exception ex)
            {
                IOExceptionCheck.CheckWritingException(ex, fileName);
            }
        }

        public void SaveToStream(Stream s)
        {
            // The caller owns the stream and it is not closed here; Flush pushes the writer's
            // buffered output into it before returning.
            XmlExtendedWriter writer = new XmlExtendedWriter(s, System.Text.Encoding.UTF8);

            writer.XmlRootName = "FragmentationResultCurve";
            writer.Description = "Fragmentation result curve";
            writer.BeginDoc();

            writer.WriteValue("FragmentationResultCurve", this);
            writer.EndDoc();
            writer.Flush();
        }

        public void LoadFromStream(Stream s)
        {
            XmlExtendedReader reader = new XmlExtendedReader(s);
            // Registers the classes of both the base type's assembly and this type's assembly with
            // the reader, so objects of either can be resolved when reading.
            reader.AddDefaultClasses(typeof(FragmentationResultItem).Assembly);
            reader.AddDefaultClasses(GetType().Assembly);

            reader.XmlRootName = "FragmentationResultCurve";
            reader.BeginDoc();
            // The object read must be a FragmentationResultCurve or the cast throws
            // InvalidCastException; its data is then copied into this instance instead of
            // replacing it.
            FragmentationResultCurve val = (FragmentationResultCurve)reader.ReadObjectValue("FragmentationResultCurve");
            reader.EndDoc();

            AssignData(val);
        }


        public void LoadFromFile(string fileName)
        {
            try
            {
                // Opened read-only with FileShare.Read so other readers can open the file at the
                // same time; failures go to CheckReadingException.
                using (Stream s = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    LoadFromStream(s);
                    s.Close();
                }
            }
            catch (Exception ex)
            {
                IOExceptionCheck.CheckReadingException(ex, fileName);
            }
        }

        public static FragmentationResultCurve GetFragmentationResultCurve(IWin32Window parent)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.DefaultExt = FILE_EXTENSION;
                dlg.Filter = Utilities.BuildFilter(Properties.StrResources.stFragmentationBaseCaseFiles, FILE_FILTER);
                DialogResult rslt = dlg.ShowDialog(parent);
                // Only Cancel returns null; any other dialog result loads the chosen file through
                // FromFile.
                if (rslt == DialogResult.Cancel)
                    return null;
                else
                    return FragmentationResultCurve.FromFile(dlg.FileName);
            }
        }

        public static void PutFragmentationResultCurve(IWin32Window parent, FragmentationResultCurve curve)
        {
            string defaultFileName = curve.Description;
            // Strips the characters from Path.GetInvalidPathChars out of the description to form
            // the suggested file name; if nothing is left, the dialog's file name stays unset.
            foreach (char badC in Path.GetInvalidPathChars())
            {
                defaultFileName = defaultFileName.Replace(badC.ToString(), "");
            }

            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.DefaultExt = FILE_EXTENSION;
                dlg.Filter = Utilities.BuildFilter(Properties.StrResources.stFragmentationBaseCaseFiles, FILE_FILTER);
                if (defaultFileName != "")
                {
                    dlg.FileName = defaultFileName;
                }
                DialogResult rslt = dlg.ShowDialog(parent);
                if (rslt == DialogResult.Cancel)
                    return;
                else
                    curve.SaveToFile(dlg.FileName);
            }
        }

        #endregion
    }
}
