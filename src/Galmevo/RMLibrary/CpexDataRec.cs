using System;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml;
using Calnoza.Utils.IO;

namespace Galmevo.RMLibrary
{
// this class holds all data values for a given combination of density / ym / diameter
// it corresponds with the cpex file tables, but for now only handles 1 density and 1 YM
// so each instance handles a new column of the file (one YM row)
    [XSerializable]
    public class CpexDataRec : IXmlSerializable, IComparable, ICloneable
    {
        #region member vars
        private double      _Diam;          // diameter of this sub-series
        private double      _YM;            // Young's Modulus of rock
        private double      _RDensity;      // density of rock
        private double      _VOD;           // VOD in explosive (detonation velocity)
        private double      _Pcj;           // Pcj of 40mm explosve
        private double      _Peq;           // Peq of 40mm explosve
        private double      _Eg;            // Ei % of 40mm explosive
        private double      _Esh;           // Eshock % of 40mm explosive
        private double      _Est;           // Estress % of 40mm explosive
        private double      _G0;            // G0 for this diameter / YM combo
        private double      _G1;            // G1 for this diameter / YM combo
        private double      _G2;            // G2 for this diameter / YM combo
        private double      _G3;            // G3 for this diameter / YM combo
        private double      _G4;            // G4 for this diameter / YM combo
        private string      _CalcVer;       // version of CPEX code when rows were calculated
        #endregion

        #region public interface

        public double Diam      { get => _Diam;     set => _Diam = value;}
        public double YM        { get => _YM;       set => _YM = value; }
        public double RDensity  { get => _RDensity; set => _RDensity = value; }
        public double VOD       { get => _VOD;      set => _VOD = value; }
        public double Pcj       { get => _Pcj;      set => _Pcj = value; }
        public double Peq       { get => _Peq;      set => _Peq = value; }
        public double Eg        { get => _Eg;       set => _Eg = value; }
        public double Esh       { get => _Esh;      set => _Esh = value; }
        public double Est       { get => _Est;      set => _Est = value; }
        public double G0        { get => _G0;       set => _G0 = value; }
        public double G1        { get => _G1;       set => _G1 = value; }
        public double G2        { get => _G2;       set => _G2 = value; }
        public double G3        { get => _G3;       set => _G3 = value; }
        public double G4        { get => _G4;       set => _G4 = value; }
        public string CalcVer   { get => _CalcVer;  set => _CalcVer = value; }

        #endregion

        #region IXmlSerializable support

        public XmlSchema GetSchema()
        {
            return (null);
        }

        /// <summary>
        /// ReadXml must read the same keys in the same order as WriteXml writes them; the reader
        /// pulls values one after another, so a reordered field shifts every later value.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            // The cast gives null for a plain XmlReader, so this only works when the caller passes
            // an XmlExtendedReader.
            XmlExtendedReader r = reader as XmlExtendedReader;

            _Diam      = r.ReadDouble("Diam");
            _YM         = r.ReadDouble("YM");
            // The XML key is "Rdensity" with a lower-case d, not the property name; changing it
            // breaks existing files.
            _RDensity   = r.ReadDouble("Rdensity");
            _VOD        = r.ReadDouble("VOD");
            _Pcj        = r.ReadDouble("Pcj");
            _Peq        = r.ReadDouble("Peq");
            _Eg         = r.ReadDouble("Eg");
            _Esh        = r.ReadDouble("Esh");
            _Est        = r.ReadDouble("Est");
            _G0         = r.ReadDouble("G0");
            _G1         = r.ReadDouble("G1");
            _G2         = r.ReadDouble("G2");
            _G3         = r.ReadDouble("G3");
            _G4         = r.ReadDouble("G4");
            // CalcVer is read as a string and is not touched by AreEqual, so records from
            // different calculation versions can still compare as equal.
            _CalcVer    = r.ReadString ("CalcVer");
        }

        /// <summary>
        /// Field order here defines the file layout that ReadXml expects.
        /// </summary>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            XmlExtendedWriter w = writer as XmlExtendedWriter;

            w.WriteValue("Diam",    _Diam);
            w.WriteValue("YM",      _YM);
            w.WriteValue("Rdensity",_RDensity);
            w.WriteValue("VOD",     _VOD);
            w.WriteValue("Pcj",     _Pcj);
            w.WriteValue("Peq",     _Peq);
            w.WriteValue("Eg",      _Eg);
            w.WriteValue("Esh",     _Esh);
            w.WriteValue("Est",     _Est);
            w.WriteValue("G0",      _G0);
            w.WriteValue("G1",      _G1);
            w.WriteValue("G2",      _G2);
            w.WriteValue("G3",      _G3);
            w.WriteValue("G4",      _G4);
            w.WriteValue("CalcVer", _CalcVer);
        }

        #endregion

        #region IComparable and ICloneable support

        /// <summary>
        /// Sorts by YM first, then Diam, then RDensity, so records group by rock stiffness before
        /// diameter. Passing null or a non-CpexDataRec throws NullReferenceException.
        /// </summary>
        public int CompareTo(Object obj)
        {
            int result = YM.CompareTo ((obj as CpexDataRec).YM);
            if (result != 0)    return result;

            result = Diam.CompareTo ((obj as CpexDataRec).Diam);
            if (result != 0) return result;

            result = RDensity.CompareTo ((obj as CpexDataRec).RDensity);
            return result;
        }

        public override string ToString()
        {
            return String.Format ("Cpex rec for dia {0:F1} YM {1:F1} density {2:F2}", _Diam, _YM, _RDensity);
        }

        /// <summary>
        /// comparision not same as CompareTo because that compares diameters which MUST be coonstant for CPEX since its diameter dependant
        /// </summary>
        public bool AreEqual(Object obj)
        {
            var compareTo = obj as CpexDataRec;
            if (compareTo == null)      return false;

            // Diam is left out on purpose, as the summary explains. Tolerances are absolute: VOD
            // matches within 1, every other value within 0.1. For example, YM 50.00 and 50.09
            // match, but 50.00 and 50.10 do not.
            return    Math.Abs(compareTo._YM - _YM) < 0.1
                   && Math.Abs(compareTo._RDensity - _RDensity) < 0.1
                   && Math.Abs(compareTo._VOD - _VOD) < 1
                   && Math.Abs(compareTo._Pcj - _Pcj) < 0.1
                   && Math.Abs(compareTo._Peq - _Peq) < 0.1
                   && Math.Abs(compareTo._Eg - _Eg) < 0.1
                   && Math.Abs(compareTo._Esh - _Esh) < 0.1
                   && Math.Abs(compareTo._Est - _Est) < 0.1
                   && Math.Abs(compareTo._G0 - _G0) < 0.1
                   && Math.Abs(compareTo._G1 - _G1) < 0.1
                   && Math.Abs(compareTo._G2 - _G2) < 0.1
                   && Math.Abs(compareTo._G3 - _G3) < 0.1
                   && Math.Abs(compareTo._G4 - _G4) < 0.1;
        }

        /// <summary>
        /// Copies every field, including Diam and CalcVer. A null copyFrom throws
        /// NullReferenceException, unlike CompressDataRec.AssignData.
        /// </summary>
        public void AssignData(CpexDataRec copyFrom)
        {
            CpexDataRec spdr = copyFrom;            // for easier readability of this code
            _Diam       = spdr._Diam;
            _YM         = spdr._YM;
            _RDensity   = spdr._RDensity;
            _VOD        = spdr._VOD;
            _Pcj        = spdr._Pcj;
            _Peq        = spdr._Peq;
            _Eg         = spdr._Eg;
            _Esh        = spdr._Esh;
            _Est        = spdr._Est;
            _G0         = spdr._G0;
            _G1         = spdr._G1;
            _G2         = spdr._G2;
            _G3         = spdr._G3;
            _G4         = spdr._G4;
            _CalcVer    = spdr._CalcVer;
        }

        /// <summary>
        /// A shallow copy is enough because every field is a double or a string.
        /// </summary>
        public Object Clone()
        {
            return (MemberwiseClone());
        }

        #endregion
    }
}
