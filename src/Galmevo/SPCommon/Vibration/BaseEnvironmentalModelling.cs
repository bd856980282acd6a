/*
 * Shared settings and result grid for environmental models; the airblast and vibration models
 * derive from this class. The constructor runs the virtual SetDefaults, and ReadXml, AssignData or
 * the result readers then overwrite fields. Results are x, y and value points, filled either from
 * comma-separated lines or from a 41 by 41 grid file centred on the origin. SettingsAreEqual
 * compares the numeric settings within fixed tolerances. Subclasses add their own fields to XML,
 * copying and comparison, and each override calls the base first.
 */
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Galmevo.EVLibrary;
using QuateLio;
using static QuateLio.UndoManager;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Galmevo.SPCommon.Vibration
{
    [XSerializable]
    public class BaseEnvironmentalModelling : IXmlSerializable, ICloneable
    {
        /// <summary>
        /// Points per grid row and per column; 41 points span the side in 40 steps.
        /// </summary>
        private const int CON_GRID_NUM = 41;

        public System.DateTime _CalculatedAt { get; set; }
        public int _LinkedListCrc { get; set; }
        public double _ContourStep { get; set; }
        public double _ContourMinimum { get; set; }
        public double _ContourMaximum { get; set; }
        public double _LengthOfSide { get; set; }
        public double _ChargeScalingA { get; set; }
        public double _ChargeScalingB { get; set; }
        public double _PWaveVelocity { get; set; }
        /// <summary>
        /// Each point stores x and y, with the computed value as the vector's third component.
        /// </summary>
        public List<T3DVector> _Results = new List<T3DVector>();

        public BaseEnvironmentalModelling()
        {
            // The call reaches the most-derived override, so each subclass begins with its own
            // defaults.
            SetDefaults();
        }

        public virtual void SetDefaults()
        {
            _LengthOfSide = 500;
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Each field falls back to its current value when its element is absent, so defaults
        /// survive files that lack it. The order must match WriteXml, and subclass fields are read
        /// after EndWrapper closes this block.
        /// </summary>
        public virtual void ReadXml(XmlReader reader)
        {
            var xmlReader = reader as XmlExtendedReader;

            xmlReader.ReadWrapper();
            _ContourStep = xmlReader.ReadDouble("ContourStep", _ContourStep);
            _ContourMinimum = xmlReader.ReadDouble("ContourMinimum", _ContourMinimum);
            _ContourMaximum = xmlReader.ReadDouble("ContourMaximum", _ContourMaximum);
            _LengthOfSide = xmlReader.ReadDouble("LengthOfSide", _LengthOfSide);
            _ChargeScalingA = xmlReader.ReadDouble("ChargeScalingA", _ChargeScalingA);
            _ChargeScalingB = xmlReader.ReadDouble("ChargeScalingB", _ChargeScalingB);
            _PWaveVelocity = xmlReader.ReadDouble("PWaveVelocity", _PWaveVelocity);
            xmlReader.ReadList("Results", _Results);
            _CalculatedAt = xmlReader.ReadDateTime("CalculatedAt", _CalculatedAt);
            _LinkedListCrc = xmlReader.ReadInt("LinkedListCrc", _LinkedListCrc);
            xmlReader.EndWrapper();
        }

        public virtual void WriteXml(XmlWriter writer)
        {
            var xmlWriter = writer as XmlExtendedWriter;
            // Base fields go inside this wrapper, and derived WriteXml overrides write their own
            // fields after EndWrapper.
            xmlWriter.WriteWrapper("BaseEnvironmentalModelling");
            xmlWriter.WriteValue("ContourStep", _ContourStep);
            xmlWriter.WriteValue("ContourMinimum", _ContourMinimum);
            xmlWriter.WriteValue("ContourMaximum", _ContourMaximum);
            xmlWriter.WriteValue("LengthOfSide", _LengthOfSide);
            xmlWriter.WriteValue("ChargeScalingA", _ChargeScalingA);
            xmlWriter.WriteValue("ChargeScalingB", _ChargeScalingB);
            xmlWriter.WriteValue("PWaveVelocity", _PWaveVelocity);
            xmlWriter.WriteList("Results", _Results);
            xmlWriter.WriteValue("CalculatedAt", _CalculatedAt);
            xmlWriter.WriteValue("LinkedListCrc", _LinkedListCrc);
            xmlWriter.EndWrapper();
        }

        #region ICloneable Members

        public object Clone()
        {
            var aReturn = new BaseEnvironmentalModelling();
            aReturn.AssignData(this, AssignDataType.Clone);
            return aReturn;
        }
        #endregion
        #region IAssignData Members

        public virtual void AssignData(object anObj, AssignDataType assignType)
        {
            // Throws on null or a foreign type before any field changes; any subclass instance
            // passes.
            if (!(anObj is BaseEnvironmentalModelling))
            {
                throw new System.ArgumentException("BaseEnvironmentalModelling.AssignData() argument is not a BaseEnvironmentalModelling object");
            }
            var a = anObj as BaseEnvironmentalModelling;

            _ContourStep = a._ContourStep;
            _ContourMinimum = a._ContourMinimum;
            _ContourMaximum = a._ContourMaximum;
            _LengthOfSide = a._LengthOfSide;
            _ChargeScalingA = a._ChargeScalingA;
            _ChargeScalingB = a._ChargeScalingB;
            _PWaveVelocity = a._PWaveVelocity;
            _CalculatedAt = a._CalculatedAt;
            _Results = CalnozaUtils.DeepCloneList(a._Results);
            _LinkedListCrc = a._LinkedListCrc;
        }
        #endregion

        /// <summary>
        /// Replaces the results with one point per line of exactly three comma-separated
        /// invariant-culture numbers, so "10,-5,3.2" gives (10, -5, 3.2). Lines with a different
        /// field count or unparseable text are skipped. The result is true only if at least one
        /// point was read.
        /// </summary>
        public bool ReadResults(string[] results)
        {
            var ci = CultureInfo.InvariantCulture;
            _Results.Clear();
            char[] delimiters = { ',' };
            foreach (var line in results)
            {
                if (!string.IsNullOrEmpty(line))
                {
                    var parts = line.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length == 3 &&
                        double.TryParse(parts[0], NumberStyles.Float, ci, out double x) &&
                        double.TryParse(parts[1], NumberStyles.Float, ci, out double y) &&
                        double.TryParse(parts[2], NumberStyles.Float, ci, out double v))
                    {
                        _Results.Add(new T3DVector(x, y, v));
                    }
                }
            }
            return _Results.Count > 0;
        }

        /// <summary>
        /// Reads a grid file in this layout: a first line that is skipped, then 41 rows. In each
        /// row the first field is skipped and the next 41 fields are values. Points are added row
        /// by row, with y rising with the row index.
        /// </summary>
        public bool ReadResultsFile(string filename)
        {
            var ci = CultureInfo.InvariantCulture;
            _Results.Clear();
            using (TextReader rdr = new StreamReader(filename))
            {
                // Grid centred on the origin, e.g. side 500 gives x0 = -250 and step 12.5; column j
                // and row i sit at x0 + j * step and y0 + i * step.
                var x0 = -_LengthOfSide / 2.0;
                var y0 = -_LengthOfSide / 2.0;
                var step = _LengthOfSide / 40.0;
                try
                {
                    char[] delimiters = { ' ', '\t' };
                    var line = rdr.ReadLine();
                    var parts = line.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                    for (var i = 0; i < CON_GRID_NUM; i++)
                    {
                        line = rdr.ReadLine();
                        parts = line.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                        for (var j = 0; j < CON_GRID_NUM; j++)
                        {
                            // A value that fails to parse becomes 0 rather than stopping the read.
                            double.TryParse(parts[j + 1], NumberStyles.Float, ci, out double v);
                            _Results.Add(new T3DVector(x0 + j * step, y0 + i * step, v));
                        }
                    }
                    rdr.Close();
                }
                catch
                {
                    // A short file or a short row throws inside the try and returns false, leaving
                    // the rows read so far in _Results.
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Compares only side length, charge scaling A and B, and P-wave velocity, each within a
        /// tolerance: sides of 500 and 508 match, while 500 and 511 do not. Contour settings,
        /// results and the calculation time are not compared.
        /// </summary>
        public virtual bool SettingsAreEqual(BaseEnvironmentalModelling compare)
        {
            if (Math.Abs(_LengthOfSide - compare._LengthOfSide) > 10) return false;
            if (Math.Abs(_ChargeScalingA - compare._ChargeScalingA) > 1.0) return false;
            if (Math.Abs(_ChargeScalingB - compare._ChargeScalingB) > 0.1) return false;
            if (Math.Abs(_PWaveVelocity - compare._PWaveVelocity) > 10.0) return false;
            return true;
        }
    }
}
