/*
 * Reads drilling measurement records from every XML file in one folder, notes which measurement
 * kinds appear with values above zero, and then matches each record to a hole in a blast.
 * ImportFolder fills _Data, _DataPresent and _FieldsPresent, and LinkHoles works on that filled
 * _Data by setting each record's Hole, so it has to run afterwards. A file whose import throws is
 * reported in a message box and skipped, and the rest of the folder is still read.
 * MwdDataTypeNames and MwdDataType line up position by position.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using Galmevo.IREDES;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon.Imports.MWD
{
    #region SPMwdData class
    /// <summary>
    /// Summary description for SPMwdDataImport.
    /// </summary>
    public class SPMwdData
    {
        // Names of different MWD data parameters. There should bee a corresponding enumeration, MwdDataType.
        public string[] MwdDataTypeNames;

        /// <summary>
        /// Set containing the different MWD data types found, while importing.
        /// </summary>
        public Calnoza.Utils.Set<MwdDataType> _DataPresent;

        /// <summary>
        /// Set containing the different Compact MWD data types found, while importing.
        /// </summary>
        public HashSet<string> _FieldsPresent;

        /// <summary>
        /// Imported data.
        /// </summary>
        public List<SPMwdRecord> _Data;

        /// <summary>
        /// Constructor.
        /// </summary>
        public SPMwdData()
        {
            // Keep this order identical to the MwdDataType members, or a type and its display name
            // will no longer share an index.
            MwdDataTypeNames = new String[] {StrResources.stMwdPenetrRate,
                    StrResources.stMwdPercPressure, StrResources.stMwdFeedPressure,
                    StrResources.stMwdDampPressure, StrResources.stMwdRotSpeed,
                    StrResources.stMwdRotFlow, StrResources.stMwdRotPressure,
                    StrResources.stMwdFlushFlow, StrResources.stMwdFlushPressure,
                    StrResources.stMwdFeedVibration, StrResources.stMwdRockDrillVibration, StrResources.stMwdWaterPowUsage,
                    StrResources.stMwdHydraulPowUsage, StrResources.stMwdTotPowUsage,
                    StrResources.stMwdFeedForce
                                };

            // The collections start empty and ImportFolder only adds to them, so importing the
            // same folder twice appends every record to _Data a second time.
            _DataPresent = new Calnoza.Utils.Set<MwdDataType>();
            _FieldsPresent = new HashSet<string>();
            _Data = new List<SPMwdRecord>();
        }

        /// <summary>
        /// Read all XML files in dir, import all MWDData from files.
        /// </summary>
        /// <param name="folderName">Name of folder containing Xml-files</param>
        public void ImportFolder(string folderName)
        {
            DirectoryInfo dir = new DirectoryInfo(folderName);
            // Only the top directory is searched, because GetFiles without a SearchOption does not
            // look into subfolders.
            var xmlFiles = dir.GetFiles("*.XML");
            foreach (FileInfo f in xmlFiles)
            {
                try
                {
                    // A null result is skipped without any message.
                    DRMWDWrapper data = Classes.SPIredesInterface.ImportIredesMWD(f.FullName);
                    if (data != null)
                    {
                        _Data.Add(new SPMwdRecord(f.Name, data));

                        // A type counts as present as soon as any single sample in any file is
                        // above zero. Types whose readings are zero or negative everywhere are
                        // left out.
                        foreach (DetailedMWDdata d in data.Root._DetailedMWDdata)
                        {
                            if (d._PenetrRate.Value > 0.0)
                                _DataPresent.Add(MwdDataType.PenetrRate);
                            if (d._PercPressure > 0.0)
                                _DataPresent.Add(MwdDataType.PercPressure);
                            if (d._FeedPressure > 0.0)
                                _DataPresent.Add(MwdDataType.FeedPressure);
                            if (d._DampPressure > 0.0)
                                _DataPresent.Add(MwdDataType.DampPressure);
                            if (d._RotSpeed > 0.0)
                                _DataPresent.Add(MwdDataType.RotSpeed);
                            if (d._RotFlow > 0.0)
                                _DataPresent.Add(MwdDataType.RotFlow);
                            if (d._RotPressure > 0.0)
                                _DataPresent.Add(MwdDataType.RotPressure);
                            if (d._FlushFlow > 0.0)
                                _DataPresent.Add(MwdDataType.FlushFlow);
                            if (d._FlushPressure > 0.0)
                                _DataPresent.Add(MwdDataType.FlushPressure);
                            // Vibration is tracked per axis, and the one combined type is added if
                            // any of the X, Y or Z readings is positive.
                            if (d._FeedVibrationX > 0.0 || d._FeedVibrationY > 0.0 || d._FeedVibrationZ > 0.0)
                                _DataPresent.Add(MwdDataType.FeedVibration);
                            if (d._RockDrillVibrationX > 0.0 || d._RockDrillVibrationY > 0.0 || d._RockDrillVibrationZ > 0.0)
                                _DataPresent.Add(MwdDataType.RockDrillVibration);
                            if (d._WaterPowUsage > 0.0)
                                _DataPresent.Add(MwdDataType.WaterPowUsage);
                            if (d._HydraulPowUsage > 0.0)
                                _DataPresent.Add(MwdDataType.HydraulPowUsage);
                            if (d._TotPowUsage > 0.0)
                                _DataPresent.Add(MwdDataType.TotPowUsage);
                            if (d._FeedForce > 0.0)
                                _DataPresent.Add(MwdDataType.FeedForce);
                        }

                        // A parameter with a nonempty _Full value is mapped to a known type
                        // through StringToType. Otherwise its raw _Parameter name goes into
                        // _FieldsPresent.
                        foreach (MWDParam param in data.Root._CompactMWDdata._Parameters)
                        {
                            if (param._Full.Value != "")
                                _DataPresent.Add(CompactMWDdata.StringToType(param._Full.Value));
                            else
                                _FieldsPresent.Add(param._Parameter.Value);
                        }

                    }
                }
                catch (Exception ex)
                {
                    // The message box blocks until it is dismissed, and then the loop moves on to
                    // the next file. Records already added from this file, such as the one added
                    // before a failing presence scan, stay in _Data.
                    DevExpress.XtraEditors.XtraMessageBox.Show("Exception: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Link holes on blast according to parameter
        /// </summary>
        /// <param name="blast">The blast</param>
        /// <param name="interpretHoleId">If true interpret MWD hole id's like 10:2 as main level 10 and level within 2, turning the level within into a letter by adding 64 to it. The resulting HoleID is B10</param>
        public void LinkHoles(SPBaseBlast blast, bool interpretHoleId)
        {
            // A record that matches no hole keeps whatever Hole it already had.
            foreach (SPMwdRecord rec in _Data)
            {
                if (interpretHoleId)
                {
                    // In interpret mode only the converted id is tried. If the id cannot be
                    // converted, the record stays unlinked and HoleName is never consulted.
                    string id = GetHoleId(rec.HoleID);
                    if ("" != id)
                    {
                        var hole = blast.FindHoleByID(id);
                        if (hole != null)
                        {
                            rec.Hole = hole;
                        }
                    }
                }
                else
                {
                    string id = rec.HoleID;
                    if ("" != id)
                    {
                        var hole = blast.FindHoleByID(id);
                        if (hole != null)
                        {
                            rec.Hole = hole;
                            continue;
                        }
                    }

                    // HoleName is used as a fallback only when HoleID is empty or matches no hole
                    // in the blast.
                    id = rec.HoleName;
                    if ("" != id)
                    {
                        var hole = blast.FindHoleByID(id);
                        if (hole != null)
                        {
                            rec.Hole = hole;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts ids of the form "main:within". For "10:2", mainLevel is 10 and levelWithin is
        /// 2, which becomes 'B' (66) and yields "B10". "10:0" yields plain "10". An empty string
        /// means no conversion: a part count other than two, a non-numeric part, or levelWithin
        /// outside 0 to 26, as in "10:27". RemoveEmptyEntries lets "10::2" split into two parts and
        /// convert like "10:2".
        /// </summary>
        private string GetHoleId(string holeId)
        {
            string[] bits = holeId.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
            int mainLevel, levelWithin;
            if (bits.Length != 2 || !int.TryParse(bits[0], out mainLevel) || !int.TryParse(bits[1], out levelWithin))
            {
                return "";
            }
            if (levelWithin == 0)
            {
                return mainLevel.ToString();
            }
            // Values 1 through 26 map to the letters 'A' through 'Z'.
            if (levelWithin <= 26 && levelWithin >= 1)
            {
                char c = (char)(levelWithin + 64);
                return "" + c + mainLevel;
            }
            return "";
        }

        /// <summary>
        /// Enumeration of MWD data types, contains the different MWD data 
        /// parameters suported in import function.
        /// </summary>
        public enum MwdDataType
        {
            /// <summary>
            /// Members are tested individually in ImportFolder, so adding a member also needs a
            /// matching presence test there and a matching name in MwdDataTypeNames.
            /// </summary>
            PenetrRate,
            PercPressure,
            FeedPressure,
            DampPressure,
            RotSpeed,
            RotFlow,
            RotPressure,
            FlushFlow,
            FlushPressure,
            FeedVibration,
            RockDrillVibration,
            WaterPowUsage,
            HydraulPowUsage,
            TotPowUsage,
            FeedForce
        };
    }
    #endregion


}
