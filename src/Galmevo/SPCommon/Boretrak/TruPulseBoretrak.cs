using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using DevExpress.XtraEditors;

using Galmevo.EVLibrary;
using QuateLio;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon.Boretrak
{
    internal class TruPulseBoretrak
    {
        #region Constructors and class private variables

        /// <summary>
        /// TruPulse Datatype enumerator
        /// </summary>
        private enum TruPulseDataType
        {
            Job,
            Date,
            HoleID,
            Depth,
            Angle,
            Azimuth,
            Unknown
        }

        private Dictionary<string, TruPulseDataType> _CommandMap = new Dictionary<string, TruPulseDataType>();

        private string _DeviceName;
        private List<SPBoreTrack> _RawBoretrakData;
        private List<BoretrakProcessedInfoCollection> _ProcessedInfoData;

        #endregion


        /// <summary>
        /// Get the TruPulse File
        /// </summary>
        /// <param name="_CDUFile"></param>
        /// <returns></returns>
        public static bool GetTruPulseFile(string _CDUFile, string deviceName, List<SPBoreTrack> rawBoretrakData, List<BoretrakProcessedInfoCollection> processedInfoData)
        {
            TruPulseBoretrak truPulseProcessor = new TruPulseBoretrak();
            truPulseProcessor._DeviceName = deviceName;
            truPulseProcessor._RawBoretrakData = rawBoretrakData;
            truPulseProcessor._ProcessedInfoData = processedInfoData;
            truPulseProcessor.BuildCommandMap();
            var myReadWriteOK = false;

            // The caller's lists are filled in place; raw data is cleared before reading, while
            // processed data is only cleared when reading fails, so earlier entries in it remain
            // on success.
            truPulseProcessor._RawBoretrakData.Clear();
            using (var sr = System.IO.File.OpenText(_CDUFile))
            {
                // Returns false only for an empty file; a bad number or a depth line before any
                // hole line throws from inside the read instead.
                myReadWriteOK = truPulseProcessor.ReadTruPulseFile(sr);
                if (!myReadWriteOK)
                {
                    truPulseProcessor._RawBoretrakData.Clear();
                    truPulseProcessor._ProcessedInfoData.Clear();
                    XtraMessageBox.Show(string.Format(StrResources.stFileAccessError, _CDUFile));
                }

                sr.Close();
            }

            return myReadWriteOK;
        }


        /// <summary>
        /// Build a map of the command codes.
        /// </summary>
        private void BuildCommandMap()
        {
            _CommandMap.Add("Job", TruPulseDataType.Job);
            _CommandMap.Add("Date", TruPulseDataType.Date);
            _CommandMap.Add("Profile", TruPulseDataType.HoleID);
            _CommandMap.Add("Depth", TruPulseDataType.Depth);
            _CommandMap.Add("Hole Angle", TruPulseDataType.Angle);
            _CommandMap.Add("Azimuth", TruPulseDataType.Azimuth);
            // Keys "8,x" and "17,x" map to the same fields, so either numbering in a file yields
            // the same records.
            _CommandMap.Add("3,1", TruPulseDataType.Job);
            _CommandMap.Add("3,2", TruPulseDataType.Date);
            _CommandMap.Add("8,1", TruPulseDataType.HoleID);
            _CommandMap.Add("8,2", TruPulseDataType.Depth);
            _CommandMap.Add("8,3", TruPulseDataType.Angle);
            _CommandMap.Add("8,4", TruPulseDataType.Azimuth);
            _CommandMap.Add("17,1", TruPulseDataType.HoleID);
            _CommandMap.Add("17,2", TruPulseDataType.Depth);
            _CommandMap.Add("17,3", TruPulseDataType.Angle);
            _CommandMap.Add("17,4", TruPulseDataType.Azimuth);
        }

        /// <summary>
        /// Determine if a data is a command strinf, eg D2,3 where D2 is a specific format and the data starts with 3.
        /// thus removing the 3,.
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private TruPulseDataType GetPulsarDataType(ref string str)
        {
            string line = str;
            // Keys are tried in insertion order and the first prefix match wins, so a line such as
            // "8,1,..." is matched by "8,1" and never by a shorter or later key.
            string dataType = _CommandMap.Keys.FirstOrDefault(x => line.StartsWith(x));

            if (String.IsNullOrEmpty(dataType) || !_CommandMap.ContainsKey(dataType))
                return TruPulseDataType.Unknown;

            // Check to see if the line we have contains the header string.
            Utilities.GetToken(ref str, ',');        // Chew the header off.

            // Coded keys carry one more comma-separated field than word keys, which is why a
            // second token has to be removed to reach the value.
            if (dataType.Contains(','))
            {
                Utilities.GetToken(ref str, ',');    // Chew the prefix off.
            }

            return _CommandMap[dataType];
        }
        /// <summary>
        /// Read a TruPulse file into the boretrak data.
        /// </summary>
        bool ReadTruPulseFile(StreamReader sr)
        {
            if (sr.EndOfStream)
                return false;

            string dateStr = "";
            SPBoreTrack boretrak = null;
            BoretrakProcessedInfoCollection processedInfo = null;
            BoretrakProcessedInfoRec processedRec = null;

            do
            {
                string str = sr.ReadLine();

                if (str != "**TOP OF FILE**" && str != "**END OF FILE**" && str != "")
                {
                    TruPulseDataType dt = GetPulsarDataType(ref str);

                    switch (dt)
                    {
                        case TruPulseDataType.Date:
                            {
                                dateStr = str;      // We can't convert this yet because we don't know the time yet.
                            }
                            break;
                        case TruPulseDataType.HoleID:
                            {
                                // A new hole ID closes the previous hole, so that hole is
                                // processed only now; on the first ID nothing exists yet and the
                                // call returns at once.
                                ProcessTruPulse(processedInfo, boretrak);             // Process the previous hole.
                                boretrak = new SPBoreTrack();
                                boretrak.DeviceName = _DeviceName;
                                boretrak.TrueRawData = false;
                                // Hole IDs must be integer text, otherwise Convert throws and the
                                // whole file read is abandoned.
                                boretrak.ID = Convert.ToInt32(str);
                                // The most recent Date line applies to every hole that follows it
                                // until another Date line appears.
                                boretrak.DataDate = dateStr;
                                processedInfo = new BoretrakProcessedInfoCollection();
                                processedInfo._BoretrakId = boretrak.ID;
                                processedRec = new BoretrakProcessedInfoRec();
                                // Each hole gets exactly one record here, so later Depth, Angle
                                // and Azimuth lines overwrite its values instead of adding
                                // stations.
                                processedInfo._Data.Add(processedRec);
                            }
                            break;
                        case TruPulseDataType.Depth:
                            boretrak.RodLength = XmlConvert.ToDouble(str);  // Depth is the Length of the hole.
                            // XmlConvert parses with the invariant format, so the decimal point is
                            // always "." whatever the PC's culture.
                            processedRec.ZOffset = XmlConvert.ToDouble(str);    
                            break;
                        case TruPulseDataType.Angle:
                            processedRec.YOffset = XmlConvert.ToDouble(str);      // TruPulse data is stored as +ve being up from the horizontal. We need to get it from the vertical
                            break;
                        case TruPulseDataType.Azimuth:             
                            processedRec.XOffset = XmlConvert.ToDouble(str);      //TruPulse azimuth is -ve right of north
                            break;
                        case TruPulseDataType.Job:
                            break;
                        default:
                            break;
                    }
                }

                // The last hole has no following HoleID to close it, so it is processed once the
                // stream runs out.
                if (sr.EndOfStream)
                {
                    ProcessTruPulse(processedInfo, boretrak);
                }
            }
            while (!sr.EndOfStream);

            return true;
        }

        /// <summary>
        /// Process the TruPulse Data
        /// </summary>
        /// <param name="Pre"></param>
        /// <param name="Raw"></param>
        private void TruPulse_Processing(BoretrakProcessedInfoRec Pre, BoreTrackRecord Raw, ref double lastDepth, T3DVector startPt)
        {
            // The raw record keeps the readings as entered, because the offsets in Pre are
            // overwritten with XYZ coordinates below.
            Raw.Length = Pre.ZOffset;
            Raw.Pitch = Pre.YOffset;
            Raw.Roll = Pre.XOffset;

            // calculate XYZ offset from 0 location
            // the first result is from OriginPoint to startpoint. We want to 
            // use the rotation stored in this point from here... so we can work out
            // our 0 position
            PolarVector NextPoint = new PolarVector();
            NextPoint.AssignStart(startPt);
            // The angle is turned into one measured from the vertical, e.g. a reading of 60 gives
            // 120 degrees, and the segment length is the depth since the last station, e.g. 15 -
            // 10 = 5.
            NextPoint.AssignFromAngles(   Pre.XOffset * Math.PI / 180, // roll angle, convert from degree to rad
                                (180 - Pre.YOffset) * Math.PI / 180,  // convert to pitch angle
                                Pre.ZOffset - lastDepth );  // we want length of this one (convert to rad)
            // the result here is the result from startpoint to EndPoint.
            // we need to convert this to an offset from the origin.
            T3DVector endPoint = NextPoint.GetEndPoint();

            // The depth is stored before ZOffset is replaced, because the next station needs the
            // measured depth and not the computed Z.
            lastDepth = Pre.ZOffset;

            // save off the XYZ info for the next depth record
            Pre.XOffset = endPoint.X;
            Pre.YOffset = endPoint.Y;
            Pre.ZOffset = endPoint.Z;
            // offset is in plan.
            Pre.Offset = Math.Sqrt(endPoint.X * endPoint.X + endPoint.Y * endPoint.Y);
        }

        /// <summary>
        /// Adds the hole to both output lists only when it has at least one record, keeping the two
        /// lists the same length and in the same order.
        /// </summary>
        private void ProcessTruPulse(BoretrakProcessedInfoCollection processedInfo, SPBoreTrack boretrak)
        {
            // We have all the data for active boretrak... process it all
            if (processedInfo == null || processedInfo._Data.Count==0)
                return;

            double lastDepth = 0;

            // The first station starts from the default point built here; every later one starts
            // from the XYZ already written into the previous record.
            T3DVector RecordPoint = new T3DVector();
            for (int i = 0; i < processedInfo._Data.Count; i++)
            {
                BoretrakProcessedInfoRec processedRec = processedInfo._Data[i];
                BoreTrackRecord boretrakRec = new BoreTrackRecord();
                //for tru pulse 360 we need to work k the XYZ offset for this one from the last one
                if (i > 0)
                {
                    BoretrakProcessedInfoRec lastRec = processedInfo._Data[i - 1];
                    RecordPoint.AssignValues(lastRec.XOffset, lastRec.YOffset, lastRec.ZOffset);
                }
                TruPulse_Processing(processedRec, boretrakRec, ref lastDepth, RecordPoint);
                boretrak.RawData.Add(boretrakRec);

            }
            _ProcessedInfoData.Add(processedInfo);
            _RawBoretrakData.Add(boretrak);
        }
    }
}
