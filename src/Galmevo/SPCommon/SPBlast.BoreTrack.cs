/*
 * Holds one borehole survey track. It keeps details of the run (date text, ID, face number, axis
 * azimuth, rod length and offset, instrument name), a list of per-rod pitch/roll readings and a
 * list of 3D polyline points. GetTransformedPoint turns one reading into cumulative X/Y/Z offsets.
 * It picks a trigonometric step formula from the instrument's position in BoretrakInstruments and
 * the azimuth. Each formula adds to the offsets of the previous processed record, so each call
 * needs the processed record from the preceding rod. The polyline feeds the bearing and angle
 * averages, EndPoint, the coordinate metrics and, when there are no readings, Length. Both classes
 * copy through AssignData and round-trip through XmlExtendedReader/XmlExtendedWriter.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Calnoza.Utils;
using Calnoza.Utils.IO;

using Galmevo.EVLibrary;
using QuateLio;

namespace Galmevo.SPCommon
{
    public partial class SPBlast
    {
        private enum GradePointType
        {
            Designed,
            Dipped
        }
    }

    [XSerializable]
    public class SPBoreTrack : IXmlSerializable, ICloneable, IComparable
    {
        /// <summary>
        /// Expected to hold six digits; GetDate parses it as three two-digit pairs and returns null
        /// for any other length.
        /// </summary>
        private string _DataDate = "";
        private int _ID;
        private int _FaceNum;
        /// <summary>
        /// Only 90, 180 and 270 change the formulas (via LookUpCode and the switch in
        /// GetTransformedPoint); every other value is treated like 0. ReadXml rounds a stored
        /// double into this int.
        /// </summary>
        private int _Azimuth;
        /// <summary>
        /// Subtracted from RodLength for the last raw record only, so the final step is shorter
        /// than the others.
        /// </summary>
        private double _RodOffset;
        private double _RodLength;
        private bool _TrueRawData = true;
        /// <summary>
        /// Must match an entry of BoretrakInstruments exactly; the matching index selects the step
        /// formula in GetTransformedPoint.
        /// </summary>
        private string _DeviceName = "";
        private double _AngleCorrection;
        public int CDUCount;

        /// <summary>
        /// One entry per rod reading; its order is the order in which GetTransformedPoint indexes
        /// readings, and its last entry supplies Length.
        /// </summary>
        private List<BoreTrackRecord> _RawData = new List<BoreTrackRecord>();

        /// <summary>
        /// Computed or imported track points; AverageBearing, AverageAngle, EndPoint and the X/Y/Z
        /// metrics read only this list, not the raw readings.
        /// </summary>
        private List<T3DVector> _TrakPolyline = new List<T3DVector>();

        /// <summary>
        /// The array position of each name is the device code that GetDeviceCode returns and
        /// GetTransformedPoint switches on (0, 1, 2, 3 and 6 have their own branches). Inserting or
        /// reordering entries changes which formula runs for stored device names.
        /// </summary>
        public static string[] BoretrakInstruments = new string[] { "BORETRAK MKII (1m Cableless)", "BORETRAK (2m Cableless)", "BORETRAK (2m Cabled)", "BORETRAK (1m Cabled)", "IFG BOREHOLE (Leica)", "PULSAR PROBE", "BORETRAK (1m Cabled MDL format)", "TruPulse", "O-Pit Dev" };

        public string DataDate
        {
            get
            {
                return _DataDate;
            }
            set
            {
                _DataDate = value;
            }
        }

        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public int FaceNum
        {
            get { return _FaceNum; }
            set { _FaceNum = value; }
        }

        /// <summary>
        /// Axis azimith
        /// </summary>
        public int Azimuth
        {
            get { return _Azimuth; }
            set { _Azimuth = value; }
        }

        public double RodOffset
        {
            get { return _RodOffset; }
            set { _RodOffset = value; }
        }

        public double RodLength
        {
            get { return _RodLength; }
            set { _RodLength = value; }
        }

        public bool TrueRawData
        {
            get { return _TrueRawData; }
            set { _TrueRawData = value; }
        }

        public string DeviceName
        {
            get { return _DeviceName; }
            set { _DeviceName = value; }
        }

        public double AngleCorrection
        {
            get { return _AngleCorrection; }
            set { _AngleCorrection = value; }
        }

        /// <summary>
        /// No setter, so callers fill or edit the existing list in place; AssignData and ReadXml
        /// are the only places the field itself changes.
        /// </summary>
        public List<BoreTrackRecord> RawData
        {
            get { return _RawData; }
        }

        public List<T3DVector> TrakPolyline
        {
            get { return _TrakPolyline; }
            // Replaces the list reference, so the track then shares that list with the caller.
            set { _TrakPolyline = value; }
        }

        public SPBoreTrack() { }

        /// <summary>
        /// Returns the index of a Boretrak instrument
        /// </summary>
        /// <param name="inst">instrument code
        /// </param>
        public static int IndexOf(string inst)
        {
            for (int i = 0; i < BoretrakInstruments.Length; i++)
            {
                if (BoretrakInstruments[i] == inst)
                {
                    return i;
                }
            }
            return -1;
        }

        #region Common methods

        public override string ToString()
        {
            // Gives object's default text, the type's full name, not any track data.
            return base.ToString();
        }

        /// <summary>
        /// Throws for null or for any object that is not an SPBoreTrack. The scalar settings are
        /// copied directly. Both lists are then taken from CalnozaUtils.DeepCloneList of the source
        /// lists instead of reusing the source's list objects.
        /// </summary>
        public void AssignData(object anObj)
        {
            SPBoreTrack t = anObj as SPBoreTrack;
            if (t == null)
                throw new Exception("SPBoreTrack.AssignData anObj is not a SPBoreTrack");

            this._DataDate = t._DataDate;
            this._ID = t._ID;
            this._FaceNum = t._FaceNum;
            this._Azimuth = t._Azimuth;
            this._RodOffset = t._RodOffset;
            this._RodLength = t._RodLength;
            this._TrueRawData = t._TrueRawData;
            this._DeviceName = t._DeviceName;
            this._AngleCorrection = t._AngleCorrection;
            _RawData = CalnozaUtils.DeepCloneList<BoreTrackRecord>(t._RawData);
            _TrakPolyline = CalnozaUtils.DeepCloneList<T3DVector>(t._TrakPolyline);
        }

        /// <summary>
        /// Returns the end point of the Bore Track
        /// </summary>
        public T3DVector EndPoint()
        {
            if (_TrakPolyline.Count == 0)
            {
                return null;
            }

            return new T3DVector(_TrakPolyline[_TrakPolyline.Count - 1]);
        }

        /// <summary>
        /// Computes the bearing of the raw data using the start and end points
        /// of the raw data
        /// </summary>
        public double AverageBearing()
        {
            if (_TrakPolyline.Count < 2)
                return 0;

            PolarVector v = new PolarVector();
            v.StartPt.AssignData(_TrakPolyline[0]);
            double sum = 0;
            for (int i = 1; i < _TrakPolyline.Count; i++)
            {
                T3DVector pt2 = _TrakPolyline[i];
                v.AssignEnd(pt2);
                sum += v.HorzAngle();
            }
            return sum / (_TrakPolyline.Count - 1);
        }

        /// <summary>
        /// Uses the same first-point-to-each-point vectors as AverageBearing but sums Math.PI minus
        /// each vertical angle. A vertical angle of π therefore adds 0. Fewer than two points gives
        /// 0.
        /// </summary>
        public double AverageAngle()
        {
            if (_TrakPolyline.Count < 2)
                return 0;

            PolarVector v = new PolarVector();
            v.StartPt.AssignData(_TrakPolyline[0]);
            double sum = 0;
            for (int i = 1; i < _TrakPolyline.Count; i++)
            {
                T3DVector pt2 = _TrakPolyline[i];
                v.AssignEnd(pt2);
                sum += Math.PI - v.VertAngle();
            }
            return sum / (_TrakPolyline.Count - 1);
        }

        /// <summary>
        /// Returns the date (British format) of the Bore Track
        /// </summary>
        public DateTime? GetDate
        {
            get
            {
                int i, m, d;
                if (_DataDate.Length != 6)
                    return null;
                if (int.TryParse(_DataDate.Substring(0, 2), out i) &&
                    int.TryParse(_DataDate.Substring(2, 2), out m) &&
                    int.TryParse(_DataDate.Substring(4, 2), out d))
                {
                    try
                    {
                        return new DateTime(d, m, i);
                    }
                    catch { }
                    try
                    {
                        return new DateTime(i, m, d);
                    }
                    catch { }
                }
                return null;
            }
        }

        /// <summary>
        /// Maps a quarter-turn azimuth to the integer coefficients used as Head = c1*Roll +
        /// c2*Pitch and Incl = c3*Roll + c4*Pitch. At 90, Head = Pitch and Incl = -Roll. At 180
        /// both are negated. At 270, Head = -Pitch and Incl = Roll. Any other azimuth keeps the
        /// identity defaults, Head = Roll and Incl = Pitch.
        /// </summary>
        private void LookUpCode(int azimuth, out int c1, out int c2, out int c3, out int c4)
        {
            c1 = 1;
            c2 = 0;
            c3 = 0;
            c4 = 1;
            switch (azimuth)
            {
                case 90:
                    c1 = 0;
                    c2 = 1;
                    c3 = -1;
                    c4 = 0;
                    break;
                case 180:
                    c1 = -1;
                    c2 = 0;
                    c3 = 0;
                    c4 = -1;
                    break;
                case 270:
                    c1 = 0;
                    c2 = -1;
                    c3 = 1;
                    c4 = 0;
                    break;
            }
        }

        /// <summary>
        /// Returns a constant 0, so the device-based branch in GetTransformedPoint is always taken
        /// and its final null return is not reached.
        /// </summary>
        private int GetCountryCode()
        {
            return 0;
        }

        /// <summary>
        /// Returns the device that was used to collect the bore track data
        /// </summary>
        private int GetDeviceCode()
        {
            for (int i = 0; i < BoretrakInstruments.Length; i++)
            {
                if (DeviceName == BoretrakInstruments[i])
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Used for device code 0. Head and Incl come from LookUpCode. The cosine of Head scales
        /// the step length, which is then split into X by the sine of Incl and into Z by its
        /// cosine. Y uses the sine of Head times the cosine of Incl. All results accumulate onto
        /// lastRec's offsets.
        /// </summary>
        private T3DVector CalcBP2Mless(BoretrakProcessedInfoRec rec, BoretrakProcessedInfoRec lastRec, double Roll, double Pitch, double aLength, int azi)
        {
            int c1, c2, c3, c4;
            LookUpCode(azi, out c1, out c2, out c3, out c4);
            double Head = c1 * Roll + c2 * Pitch;
            double Incl = c3 * Roll + c4 * Pitch;
            // Every angle passes through UnitsMgr.ConvertExternal before Math.Sin/Math.Cos; each
            // CalcBorePoint variant does the same.
            double Delta = (Math.Cos(UnitsMgr.ConvertExternal(Head, UnitType.Angle)) * aLength);
            rec.XOffset = lastRec.XOffset + (Math.Sin(UnitsMgr.ConvertExternal(Incl, UnitType.Angle)) * Delta);
            rec.ZOffset = lastRec.ZOffset + (Math.Cos(UnitsMgr.ConvertExternal(Incl, UnitType.Angle)) * Delta);
            Delta = (Math.Cos(UnitsMgr.ConvertExternal(Incl, UnitType.Angle)) * aLength);
            rec.YOffset = lastRec.YOffset + (Math.Sin(UnitsMgr.ConvertExternal(Head, UnitType.Angle)) * Delta);
            // Offset is the horizontal distance of the accumulated X/Y from the collar, not the
            // length of this step.
            rec.Offset = Math.Sqrt(rec.XOffset * rec.XOffset + rec.YOffset * rec.YOffset);
            // Z is stored as a positive depth in rec but negated in the returned point, so the
            // track descends below its start.
            return new T3DVector(rec.XOffset, rec.YOffset, -rec.ZOffset);
        }

        /// <summary>
        /// Takes no azimuth; callers flip the signs of Roll and Pitch for the orientation instead.
        /// With Roll = 0, Pitch = 0 and a 2 m rod: X and Y gain 0 and ZOffset gains 2, so the
        /// returned point is 2 below lastRec.
        /// </summary>
        private T3DVector CalcBorePoint(BoretrakProcessedInfoRec rec, BoretrakProcessedInfoRec lastRec, double Roll, double Pitch, double aLength)
        {
            double Delta = (Math.Cos(UnitsMgr.ConvertExternal(Roll, UnitType.Angle)) * aLength);
            rec.XOffset = lastRec.XOffset + (Math.Sin(UnitsMgr.ConvertExternal(Pitch, UnitType.Angle)) * Delta);
            rec.ZOffset = lastRec.ZOffset + (Math.Cos(UnitsMgr.ConvertExternal(Pitch, UnitType.Angle)) * Delta);
            Delta = (Math.Cos(UnitsMgr.ConvertExternal(Pitch, UnitType.Angle)) * aLength);
            rec.YOffset = lastRec.YOffset + (Math.Sin(UnitsMgr.ConvertExternal(Roll, UnitType.Angle)) * Delta);
            rec.Offset = Math.Sqrt(rec.XOffset * rec.XOffset + rec.YOffset * rec.YOffset);
            return new T3DVector(rec.XOffset, rec.YOffset, -rec.ZOffset);
        }

        /// <summary>
        /// When Azi is nonzero, Head and Incl come from LookUpCode; when it is 0, they are Roll and
        /// Pitch unchanged. GetTransformedPoint passes 0 for device code 1 and the track azimuth
        /// for code 6.
        /// </summary>
        private T3DVector CalcBorePoint2(BoretrakProcessedInfoRec rec, BoretrakProcessedInfoRec lastRec, double Roll, double Pitch, double aLength, int Azi)
        {
            double Head, Incl;
            if (Azi != 0)
            {
                int c1, c2, c3, c4;
                LookUpCode(Azi, out c1, out c2, out c3, out c4);
                Head = c1 * Roll + c2 * Pitch;
                Incl = c3 * Roll + c4 * Pitch;
            }
            else
            {
                Head = Roll;
                Incl = Pitch;
            }
            double Delta = (Math.Cos(UnitsMgr.ConvertExternal(Incl, UnitType.Angle)) * aLength);
            rec.XOffset = lastRec.XOffset + (Math.Sin(UnitsMgr.ConvertExternal(Head, UnitType.Angle)) * Delta);
            rec.ZOffset = lastRec.ZOffset + (Math.Cos(UnitsMgr.ConvertExternal(Head, UnitType.Angle)) * Delta);
            // This second scale factor uses the raw Roll, not Head, even when the azimuth rotated
            // the angles.
            Delta = (Math.Cos(UnitsMgr.ConvertExternal(Roll, UnitType.Angle)) * aLength);
            rec.YOffset = lastRec.YOffset + (Math.Sin(UnitsMgr.ConvertExternal(Incl, UnitType.Angle)) * Delta);
            rec.Offset = Math.Sqrt(rec.XOffset * rec.XOffset + rec.YOffset * rec.YOffset);
            return new T3DVector(rec.XOffset, rec.YOffset, -rec.ZOffset);
        }

        /// <summary>
        /// Used for device code 2. The Z step is scaled by the cosine of Incl twice: once inside
        /// Delta and once explicitly.
        /// </summary>
        private T3DVector CalcBorePoint3(BoretrakProcessedInfoRec rec, BoretrakProcessedInfoRec lastRec, double Roll, double Pitch, double aLength, int Azi)
        {
            int c1, c2, c3, c4;
            LookUpCode(Azi, out c1, out c2, out c3, out c4);
            double Head = c1 * Roll + c2 * Pitch;
            double Incl = c3 * Roll + c4 * Pitch;
            double Delta = (Math.Cos(UnitsMgr.ConvertExternal(Incl, UnitType.Angle)) * aLength);
            rec.XOffset = lastRec.XOffset + (Math.Sin(UnitsMgr.ConvertExternal(Head, UnitType.Angle)) * Delta);
            rec.ZOffset = lastRec.ZOffset + (Math.Cos(UnitsMgr.ConvertExternal(Head, UnitType.Angle)) *
                (Math.Cos(UnitsMgr.ConvertExternal(Incl, UnitType.Angle)) * Delta));
            Delta = (Math.Cos(UnitsMgr.ConvertExternal(Head, UnitType.Angle)) * aLength);
            rec.YOffset = lastRec.YOffset + (Math.Sin(UnitsMgr.ConvertExternal(Incl, UnitType.Angle)) * Delta);
            rec.Offset = Math.Sqrt(rec.XOffset * rec.XOffset + rec.YOffset * rec.YOffset);
            return new T3DVector(rec.XOffset, rec.YOffset, -rec.ZOffset);
        }

        /// <summary>
        /// Used for device code 3, which passes the reading's Roll as Incl and its Pitch as Head.
        /// The sine of Incl gives the horizontal part of the step, split into X by the sine of Head
        /// and into Y by its cosine. Z gains the cosine of Incl times the length. With Incl = 0 the
        /// step is straight down by aLength.
        /// </summary>
        private T3DVector CalcBorePoint4(BoretrakProcessedInfoRec rec, BoretrakProcessedInfoRec lastRec, double Incl, double Head, double aLength)
        {
            double Delta = (Math.Sin(UnitsMgr.ConvertExternal(Incl, UnitType.Angle)) * aLength);
            rec.XOffset = lastRec.XOffset + (Math.Sin(UnitsMgr.ConvertExternal(Head, UnitType.Angle)) * Delta);
            rec.YOffset = lastRec.YOffset + (Math.Cos(UnitsMgr.ConvertExternal(Head, UnitType.Angle)) * Delta);
            rec.ZOffset = lastRec.ZOffset + (Math.Cos(UnitsMgr.ConvertExternal(Incl, UnitType.Angle)) *
                aLength);
            rec.Offset = Math.Sqrt(rec.XOffset * rec.XOffset + rec.YOffset * rec.YOffset);
            return new T3DVector(rec.XOffset, rec.YOffset, -rec.ZOffset);
        }

        /// <summary>
        /// Builds X and Y from the two ratio-normalised lengths dxy and dzy, and builds Z from dxy,
        /// using the names cHd, sHd, cIn and sIn as assigned below. With Azi = 0, Roll = 0 and
        /// Pitch = 0: cHd = 0, sHd = 0, cIn = 1, sIn = 1. Both lengths then equal aLength, and only
        /// ZOffset grows, by aLength.
        /// </summary>
        private T3DVector CalcBorePointExact(BoretrakProcessedInfoRec rec, BoretrakProcessedInfoRec lastRec, double Roll, double Pitch, double aLength, int Azi)
        {
            int c1, c2, c3, c4;
            LookUpCode(Azi, out c1, out c2, out c3, out c4);
            double Head = c1 * Roll + c2 * Pitch;
            double Incl = c3 * Roll + c4 * Pitch;

            double cHd = -Math.Sin(UnitsMgr.ConvertExternal(Incl, UnitType.Angle));
            double sHd = Math.Sin(UnitsMgr.ConvertExternal(Head, UnitType.Angle));
            double cIn = Math.Cos(UnitsMgr.ConvertExternal(Incl, UnitType.Angle));
            double sIn = Math.Cos(UnitsMgr.ConvertExternal(Head, UnitType.Angle));

            double dxy = aLength / Math.Sqrt(1 + Math.Pow(cHd * sIn / cIn, 2));

            double dzy = aLength / Math.Sqrt(1 + Math.Pow((cIn * sHd) / sIn, 2));

            rec.XOffset = lastRec.XOffset + sHd * dxy;

            rec.YOffset = lastRec.YOffset + cHd * dzy;

            rec.ZOffset = lastRec.ZOffset + dxy * sIn;

            rec.Offset = Math.Sqrt(rec.XOffset * rec.XOffset + rec.YOffset * rec.YOffset);

            return new T3DVector(rec.XOffset, rec.YOffset, -rec.ZOffset);
        }
        /// <summary>
        /// Computes the point for raw reading recIndex. It writes offsets into processedInfoRec by
        /// adding to lastRec, so lastRec must be the record processed for recIndex - 1 (or a zeroed
        /// record for the first rod). recIndex must be within RawData or the list indexer throws.
        /// </summary>
        public T3DVector GetTransformedPoint(int recIndex, BoretrakProcessedInfoRec processedInfoRec, BoretrakProcessedInfoRec lastRec)
        {
            BoreTrackRecord rec = _RawData[recIndex];
            double len = RodLength;
            // The final rod uses RodLength - RodOffset. For example, a 2 m rod with 0.5 m offset
            // gives a 1.5 m last step; all earlier steps use the full 2 m.
            if (recIndex == (_RawData.Count - 1))
                len = RodLength - RodOffset;
            int cc = this.GetCountryCode();
            if (cc == 0)
            {
                int code = this.GetDeviceCode();
                if (code == 0)
                {
                    return CalcBP2Mless(processedInfoRec, lastRec, rec.Roll, -rec.Pitch, len, Azimuth);
                }
                else if (code == 1)
                {
                    switch (Azimuth)
                    {
                        case 180:
                            return CalcBorePoint(processedInfoRec, lastRec, rec.Roll, -rec.Pitch, len);

                        case 90:
                            return CalcBorePoint2(processedInfoRec, lastRec, -rec.Roll, -rec.Pitch, len, 0);

                        case 270:
                            return CalcBorePoint2(processedInfoRec, lastRec, rec.Roll, rec.Pitch, len, 0);

                        default:
                            return CalcBorePoint(processedInfoRec, lastRec, -rec.Roll, rec.Pitch, len);
                    }
                }
                else if (code == 2)
                {
                    return CalcBorePoint3(processedInfoRec, lastRec, rec.Roll, -rec.Pitch, len, Azimuth);
                }
                else if (code == 3)
                {
                    return CalcBorePoint4(processedInfoRec, lastRec, rec.Roll, rec.Pitch, len);
                }
                else if (code == 6)
                {
                    return CalcBorePoint2(processedInfoRec, lastRec, rec.Roll, -rec.Pitch, len, Azimuth);
                }
                else
                {
                    // Covers code -1 (unknown name), codes 4, 5, 7 and 8, and any other value,
                    // with both angles negated.
                    return CalcBorePoint(processedInfoRec, lastRec, -rec.Roll, -rec.Pitch, len);
                }
            }
            return null;
        }

        /// <summary>
        /// Min, max and mean of Pitch and Roll over every raw record, including those flagged
        /// BadData. The first record seeds min/max and is visited again by the loop, which leaves
        /// the result unchanged. An empty list yields all zeros and skips the division.
        /// </summary>
        private void RawDataGetMetrics(out double aPMax, out double aPMin, out double aPAver, out double aRMax, out double aRMin, out double aRAver)
        {
            aPAver = 0;
            aRAver = 0;
            if (_RawData.Count == 0)
            {
                aPMax = 0;
                aPMin = 0;
                aRMax = 0;
                aRMin = 0;
                return;
            }
            aRMax = _RawData[0].Roll;
            aRMin = _RawData[0].Roll;
            aPMax = _RawData[0].Pitch;
            aPMin = _RawData[0].Pitch;
            foreach (BoreTrackRecord Rec in _RawData)
            {
                aRMin = Math.Min(aRMin, Rec.Roll);
                aRMax = Math.Max(aRMax, Rec.Roll);
                aPMin = Math.Min(aPMin, Rec.Pitch);
                aPMax = Math.Max(aPMax, Rec.Pitch);
                aRAver = aRAver + Rec.Roll;
                aPAver = aPAver + Rec.Pitch;
            }
            aRAver = aRAver / _RawData.Count;
            aPAver = aPAver / _RawData.Count;
        }

        /// <summary>
        /// Returns metrics values of the BoreTrack
        /// </summary>
        public void GetMetrics(out double aPMax, out double aPMin, out double aPAver, out double aRMax, out double aRMin, out double aRAver, out double aMaxX, out double aMinX, out double aAverX, out double aMaxY, out double aMinY, out double aAverY, out double aMaxZ, out double aMinZ, out double aAverZ)
        {
            RawDataGetMetrics(out aPMax, out aPMin, out aPAver, out aRMax, out aRMin, out aRAver);

            aAverX = 0;
            aAverY = 0;
            aAverZ = 0;
            if (_TrakPolyline.Count == 0)
            {
                aMaxX = 0;
                aMinX = 0;
                aMaxY = 0;
                aMinY = 0;
                aMaxZ = 0;
                aMinZ = 0;
                return;
            }
            T3DVector v = _TrakPolyline[0];
            aMaxX = v.X;
            aMinX = v.X;
            aMaxY = v.Y;
            aMinY = v.Y;
            aMaxZ = v.Z;
            aMinZ = v.Z;
            foreach (T3DVector v2 in _TrakPolyline)
            {
                aMinX = Math.Min(aMinX, v2.X);
                aMaxX = Math.Max(aMaxX, v2.X);
                aMinY = Math.Min(aMinY, v2.Y);
                aMaxY = Math.Max(aMaxY, v2.Y);
                aMinZ = Math.Min(aMinZ, v2.Z);
                aMaxZ = Math.Max(aMaxZ, v2.Z);
                aAverX = aAverX + v2.X;
                aAverY = aAverY + v2.Y;
                aAverZ = aAverZ + v2.Z;
            }
            aAverX = aAverX / _TrakPolyline.Count;
            aAverY = aAverY / _TrakPolyline.Count;
            aAverZ = aAverZ / _TrakPolyline.Count;
        }

        /// <summary>
        /// The length of the raw data. Returns zero if there is no raw data
        /// </summary>
        public double Length
        {
            get
            {
                return GetLength();
            }
        }

        /// <summary>
        /// Prefers the Length of the last raw record. Only when there are no readings does it
        /// measure the polyline through EVPolyline.LineLength. Zero when both lists are empty.
        /// </summary>
        private double GetLength()
        {
            if (_RawData.Count != 0)
            {
                return _RawData[_RawData.Count - 1].Length;
            }

            if (_TrakPolyline.Count != 0)
            {
                EVPolyline poly = new EVPolyline(false, _TrakPolyline);
                return poly.LineLength();
            }
            return 0;
        }
        #endregion

        #region IXmlSerializable
        /// <summary>
        /// Builds an empty track and fills it through AssignData, so the clone gets its lists from
        /// the same DeviceName-independent copying as AssignData.
        /// </summary>
        public object Clone()
        {
            SPBoreTrack rec = new SPBoreTrack();
            rec.AssignData(this);
            return rec;
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// The reader must be an XmlExtendedReader; any other XmlReader makes r null and the first
        /// call throws a NullReferenceException. Each value falls back to the current field when
        /// absent, except Azimuth, which falls back to 0.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            XmlExtendedReader r = reader as XmlExtendedReader;
            _DataDate = r.ReadString("DataDate", _DataDate);
            _ID = r.ReadInt("ID", _ID);
            _FaceNum = r.ReadInt("FaceNum", _FaceNum);
            double azi = r.ReadDouble("Azimuth", 0);
            // Math.Round uses round-half-to-even by default, so a stored 90.5 becomes 90 and 91.5
            // becomes 92.
            _Azimuth = Convert.ToInt32(Math.Round(azi));
            _RodOffset = r.ReadDouble("RodOffset", _RodOffset);
            _RodLength = r.ReadDouble("RodLength", _RodLength);
            _TrueRawData = r.ReadBool("TrueRawData", _TrueRawData);
            _DeviceName = r.ReadString("DeviceName", _DeviceName);
            _AngleCorrection = r.ReadDouble("AngleCorrection", _AngleCorrection);
            // Reads into the existing list objects, so the lists this track already exposes are
            // the ones that receive the data.
            r.ReadList("RawData", _RawData);
            r.ReadList("TrakPolyline", _TrakPolyline);
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // Requires an XmlExtendedWriter, as ReadXml requires its reader. Element names and
            // order match ReadXml so the two round-trip.
            XmlExtendedWriter w = writer as XmlExtendedWriter;
            w.WriteValue("DataDate", _DataDate);
            w.WriteValue("ID", _ID);
            w.WriteValue("FaceNum", _FaceNum);
            w.WriteValue("Azimuth", _Azimuth);
            w.WriteValue("RodOffset", _RodOffset);
            w.WriteValue("RodLength", _RodLength);
            w.WriteValue("TrueRawData", _TrueRawData);
            w.WriteValue("DeviceName", _DeviceName);
            w.WriteValue("AngleCorrection", _AngleCorrection);
            w.WriteList("RawData", _RawData);
            w.WriteList("TrakPolyline", _TrakPolyline);
        }
        #endregion

        #region IComparable Members

        /// <summary>
        /// Orders tracks by ID only. A non-SPBoreTrack argument throws InvalidCastException, and
        /// null throws NullReferenceException when ID is read.
        /// </summary>
        public int CompareTo(object obj)
        {
            SPBoreTrack bt = (SPBoreTrack)obj;
            return this.ID.CompareTo(bt.ID);
        }

        #endregion
    }

    /// <summary>
    /// One rod reading: the Length value, Pitch and Roll angles, and a BadData flag. SPBoreTrack
    /// reads Length from the last record as the track length and feeds Pitch/Roll into the step
    /// formulas.
    /// </summary>
    [XSerializable]
    public class BoreTrackRecord : IXmlSerializable, ICloneable
    {
        protected double _Length;
        protected double _Pitch;
        protected double _Roll;
        protected bool _BadData;

        public double Length
        {
            get
            {
                return _Length;
            }
            set
            {
                _Length = value;
            }
        }

        public double Pitch
        {
            get
            {
                return _Pitch;
            }
            set
            {
                _Pitch = value;
            }
        }

        public double Roll
        {
            get
            {
                return _Roll;
            }
            set
            {
                _Roll = value;
            }
        }

        public bool BadData
        {
            get
            {
                return _BadData;
            }
            set
            {
                _BadData = value;
            }
        }

        /// <summary>
        /// Length passed through UnitsMgr.Convert for the length unit; the stored _Length is
        /// unchanged.
        /// </summary>
        public double LengthX
        {
            get
            {
                return UnitsMgr.Convert(_Length, UnitType.Length);
            }
        }

        public BoreTrackRecord() { }

        #region Common methods

        public override string ToString()
        {
            return base.ToString();
        }

        /// <summary>
        /// Throws for null or a non-BoreTrackRecord; otherwise it copies all four stored values.
        /// </summary>
        public void AssignData(object anObj)
        {
            BoreTrackRecord t = anObj as BoreTrackRecord;
            if (t == null)
                throw new Exception("BoreTrackRecord.AssignData anObj is not a BoreTrackRecord");

            this._Length = t._Length;
            this._Pitch = t._Pitch;
            this._Roll = t._Roll;
            this._BadData = t._BadData;
        }


        #endregion

        #region IXmlSerializable
        public object Clone()
        {
            BoreTrackRecord rec = new BoreTrackRecord();
            rec.AssignData(this);
            return rec;
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Like SPBoreTrack.ReadXml, it needs an XmlExtendedReader, and each missing value keeps
        /// the field's current value.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            XmlExtendedReader r = reader as XmlExtendedReader;
            _Length = r.ReadDouble("Length", _Length);
            _Pitch = r.ReadDouble("Pitch", _Pitch);
            _Roll = r.ReadDouble("Roll", _Roll);
            _BadData = r.ReadBool("BadData", _BadData);
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            XmlExtendedWriter w = writer as XmlExtendedWriter;
            w.WriteValue("Length", _Length);
            w.WriteValue("Pitch", _Pitch);
            w.WriteValue("Roll", _Roll);
            w.WriteValue("BadData", _BadData);
        }
        #endregion
    }
}
