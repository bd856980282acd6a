/*
 * Holds airblast pressure-time series and fills them from three sources: a template point's seed,
 * a seed record from the AVM service, and a text seed file. AirBlastData is one time and pressure
 * sample. AirBlastArray owns an ordered list of samples and serializes it as a Data list through
 * the extended XML reader and writer. AirblastDataFiles works on files: TestSeedFile checks a file
 * before import, and ReadTextFile appends the file's samples to an array. Clone on both types
 * builds an empty instance and copies into it through AssignData, so the copy rules live in one
 * place.
 */
using Calnoza.Utils;
using Calnoza.Utils.IO;
using QuateLio;
using static QuateLio.UndoManager;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Galmevo.SPCommon.Vibration
{
    [XSerializable]
    public class AirBlastData : IXmlSerializable, ICloneable
    {
        public double _Time;
        public double _Pressure;

        public AirBlastData()
        {}

        public AirBlastData(double time, double pressure)
        {
            _Time = time;
            _Pressure = pressure;
        }

        public void AssignData(object anObj)
        {
            // Throws for null or any other type before either field changes.
            if (!(anObj is AirBlastData a))
            {
                throw new ArgumentException("Attempted AssignData from non AirBlastData object");
            }

            _Time = a._Time;
            _Pressure = a._Pressure;
        }
        public XmlSchema GetSchema()
        {
            return null;
        }
        public void ReadXml(XmlReader reader)
        {
            // The cast is unchecked, so the serializer must pass an XmlExtendedReader. The element
            // names here must match the ones WriteXml writes.
            var xmlReader = reader as XmlExtendedReader;
            _Time = xmlReader.ReadDouble("Time");
            _Pressure = xmlReader.ReadDouble("Pressure");
        }
        public void WriteXml(XmlWriter writer)
        {
            var xmlWriter = writer as XmlExtendedWriter;
            xmlWriter.WriteValue("Time", _Time);
            xmlWriter.WriteValue("Pressure", _Pressure);
        }
        public object Clone()
        {
            var aReturn = new AirBlastData();
            aReturn.AssignData(this);
            return aReturn;
        }
    }
    [XSerializable]
    public class AirBlastArray : IXmlSerializable, ICloneable
    {
        public List<AirBlastData> _Data = new List<AirBlastData>();

        public AirBlastArray()
        { }

        public void AssignData(object anObj)
        {
            if (!(anObj is AirBlastArray a))
            {
                throw new ArgumentException("Attempted AssignData from non AirBlastArray object");
            }

            _Data = CalnozaUtils.DeepCloneList(a._Data);
        }
        /// <summary>
        /// Replaces the samples with a template point's airblast seed: each VAL is a pressure, and
        /// its time is its position times TIMESTEP, as SPVibPointOfInterest writes it.
        /// </summary>
        public void LoadXML(VIBTEMPLATEPOINTABSEED seed)
        {
            _Data.Clear();
            // Clearing first means a null seed still leaves the series empty rather than keeping
            // old samples.
            if (seed?.VAL == null) return;
            // The first sample is at time 0; with TIMESTEP 0.5, the value at index 3 becomes the
            // sample at time 1.5.
            for (var i = 0; i < seed.VAL.Length; i++)
                _Data.Add(new AirBlastData(i * seed.TIMESTEP, seed.VAL[i]));
        }
        /// <summary>
        /// Replaces the samples with those of a seed record from the AVM service, one sample a line
        /// as time and pressure. A missing record leaves the series empty.
        /// </summary>
        public void SetFromAvmPoi(QuateLio.BlueBlisWebService.BlisSeedFile seed)
        {
            _Data.Clear();
            if (seed?.dataField == null) return;
            // Invariant culture makes a decimal point parse the same whatever the machine's
            // locale.
            var ci = System.Globalization.CultureInfo.InvariantCulture;
            // Both line-break characters split lines and empty entries are dropped, so CRLF, LF or
            // blank lines add no samples.
            foreach (var line in seed.dataField.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Comma, tab and space separate fields; only the first two fields are read, as
                // time then pressure.
                var v = line.Split(new[] { ',', '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                _Data.Add(new AirBlastData(double.Parse(v[0], ci), double.Parse(v[1], ci)));
            }
        }
        public XmlSchema GetSchema()
        {
            return null;
        }
        public void ReadXml(XmlReader reader)
        {
            var xmlReader = reader as XmlExtendedReader;
            xmlReader.ReadList("Data", _Data);
        }
        public void WriteXml(XmlWriter writer)
        {
            var xmlWriter = writer as XmlExtendedWriter;
            xmlWriter.WriteList("Data", _Data);
        }
        public object Clone()
        {
            AirBlastArray aReturn = new AirBlastArray();
            aReturn.AssignData(this);
            return aReturn;
        }
    }
    public class AirblastDataFiles
    {
        private static int MAX_RECORDS = 12000;

        /// <summary>
        /// Returns false with a resource message in error for a missing file, a file over
        /// MAX_RECORDS lines, or a repeated time among the first rows; otherwise returns true with
        /// an empty error.
        /// </summary>
        public static bool TestSeedFile(string filename, out string error)
        {
            if (!File.Exists(filename))
            {
                error = Properties.StrResources.stSeedFileDoesNoteExist;
                return false;
            }
            // index counts every line read, including the first, which is treated as a header and
            // never stored.
            var index = 0;
            var time = new string[10];
            var delimiters = new[] { '\t', ',', ' ' };
            using (var reader = new StreamReader(filename))
            {
                while (!reader.EndOfStream)
                {
                    var line = reader.ReadLine();
                    var parts = line.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                    if (index > 0 && index <= time.Length && parts.Length > 1)
                    {
                        time[index - 1] = parts[0];
                    }
                    ++index;
                }
                reader.Close();
            }

            // The header line counts toward the limit, so 12000 data rows plus a header gives
            // 12001 and fails.
            if (index > MAX_RECORDS)
            {
                error = string.Format(Properties.StrResources.stSeedFileMoreThan, MAX_RECORDS);
                return false;
            }

            // Each stored time is compared as exact text with the one before it, so "2" followed
            // by "2" fails while "1.0" followed by "1" passes. A null entry is never reported and
            // becomes the next comparison value.
            var lastTime = time[0];
            for (var i = 1; i < time.Length; i++)
            {
                if (time[i] != null && time[i] == lastTime)
                {
                    error = Properties.StrResources.stSeedDuplicateTime;
                    return false;
                }
                lastTime = time[i];
            }
            error = "";
            return true;
        }
        /// <summary>
        /// Appends to data without clearing it. Reading stops at the first line after the first
        /// that is not exactly two numbers, and the method returns true only when no such line is
        /// met.
        /// </summary>
        public static bool ReadTextFile(string filename, AirBlastArray data)
        {
            try
            {
                char[] delimiters = { '\t', ' ', ',' };
                bool failed = false; ;
                bool firstRecord = true;
                using (StreamReader sr = new StreamReader(filename))
                {
                    // Setting failed ends the loop, so samples read before a bad line stay in data
                    // even though the result is false.
                    while (!sr.EndOfStream && !failed)
                    {
                        var line = sr.ReadLine();
                        var parts = line.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                        if (parts.Length == 2)
                        {
                            // TryParse here uses the current culture, unlike the invariant parsing
                            // in SetFromAvmPoi.
                            if (double.TryParse(parts[0], out double t) && double.TryParse(parts[1], out double v))
                            {
                                data._Data.Add(new AirBlastData(t, v));
                            }
                            else
                            {
                                failed = true;
                            }
                        }
                        else
                        {
                            failed = true;
                        }
                        // A failure on the first line is cleared, which allows a header row; a
                        // first line that does parse is kept as a sample.
                        if (firstRecord)
                        {
                            failed = false;
                            firstRecord = false;
                        }
                    }
                    sr.Close();
                }
                return !failed;
            }
            catch (Exception)
            {
                // A missing or unreadable file, or any other exception while reading, gives false.
                return false;
            }
        }
    }
}
