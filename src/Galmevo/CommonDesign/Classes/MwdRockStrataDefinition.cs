using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using static QuateLio.UndoManager;
using System.Xml;
using Galmevo.RMLibrary;
using Galmevo.CommonDesign.Interfaces;
using System.IO;
using Calnoza.Utils.IO;
using Calnoza.Utils;
using System.Drawing;
using System.Linq;

namespace Galmevo.CommonDesign.Classes
{
    /// <summary>
    /// MwdRockStrataDefinition
    ///     This class takes a list of RockStratDefiniton that define the various value and name points that will be used to characterise a hole's profile
    ///     into different named strata. Additionally is also contains information on the 'tolerance' parameter for the strata. This is the smallest length 
    ///     of strata that will be used to match, any strata smaller than this will be dismissed or considered invalid. The class contains methods to return
    ///     a simple array of section components that break the hole down into its various strata sections based upon its profile.
    /// </summary>
    [XSerializable]
    public class MwdRockStrataDefinition : IXmlSerializable, ICloneable
    {
        /// <summary>
        /// Strata boundaries. After Reorder they are sorted by Value, and section range k, counted
        /// from 1, maps to entry k-1 in this list.
        /// </summary>
        private List<RockStrataDefinition> _StrataDefinitions = new List<RockStrataDefinition>();
        private double _TriggerDist = 1.0;

        #region Properties
        public List<RockStrataDefinition> StrataDefinitions
        {
            get { return _StrataDefinitions; }
        }

        public double TriggerDist
        {
            get { return _TriggerDist; }
            set { _TriggerDist = value; }
        }
        #endregion

        #region Helper Functions
        /// <summary>
        /// Same scheme as the profile alternatives, but with two decimals. For 1.5 and 3 the labels
        /// are "&gt;=1.50 - &lt;3.00" and "&gt;= 3.00".
        /// </summary>
        public void Reorder()
        {
            _StrataDefinitions.Sort(new DynamicComparer<RockStrataDefinition>("Value ASC"));
            for (int i = 0; i < _StrataDefinitions.Count; i++)
            {
                if (i < _StrataDefinitions.Count - 1)
                {
                    _StrataDefinitions[i].RangeStr = String.Format(">={0:F2} - <{1:F2}", 
                        _StrataDefinitions[i].Value,
                        _StrataDefinitions[i + 1].Value);
                }
                else
                {
                    _StrataDefinitions[i].RangeStr = String.Format(">= {0:F2}",
                        _StrataDefinitions[i].Value);
                }
            }
        }

        /// <summary>
        /// Finds the range the value falls into among the sorted decision boundaries.
        /// </summary>
        /// <param name="values">The sorted decision boundaries</param>
        /// <param name="f">The value to classify</param>
        /// <returns>-1 if the value is below the first boundary, otherwise the number of boundaries
        /// that are less than or equal to the value.</returns>
        private static int GetSection(List<double> values, double f)
        {
            // Returns -1 below the first boundary, otherwise how many boundaries are at or below
            // f. For boundaries {2, 5}, f=1 gives -1, f=2 gives 1 and f=7 gives 2. Range 0 is
            // never returned, and values must be non-empty.
            if (f < values[0])
            {
                return -1;
            }
            int i;
            for (i = 0; i < values.Count && f >= values[i]; i++)
            {
            }
            return i;
        }

        private static double GetTestValue(List<double> checkValues, int irange)
        {
            if (irange < checkValues[0])
            {
                return -1;
            }
            if(irange == 0)
            {
                return checkValues[0] - 1;
            }
            if (irange > checkValues.Count - 1)
            {
                return checkValues[checkValues.Count - 1] + 1;
            }
            // Midpoint between neighbouring boundaries. For boundaries {2, 5} and irange 1 the
            // result is 3.5.
            return (checkValues[irange - 1] + checkValues[irange]) / 2;
        }

        private Color GetSectionColour(double value)
        {
            // Definitions are checked in list order, so the first one whose condition matches
            // wins. Conditions other than these two never match.
            foreach(RockStrataDefinition def in _StrataDefinitions)
            {
                if((def.Condition == RuleCondition.rcLessThan) && (value <= def.Value))
                {
                    return def.Color;
                }
                else if ((def.Condition == RuleCondition.rcGreaterThan) && (value > def.Value))
                {
                    return def.Color;
                }
            }
            return Color.Empty;
        }

        private Boolean GetSectionIsCoal(double value)
        {
            foreach (RockStrataDefinition def in _StrataDefinitions)
            {
                if ((def.Condition == RuleCondition.rcLessThan) && (value <= def.Value))
                {
                    return def.IsCoal;
                }
                else if ((def.Condition == RuleCondition.rcGreaterThan) && (value > def.Value))
                {
                    return def.IsCoal;
                }
            }
            return false;
        }

        private String GetSectionName(double value)
        {
            foreach (RockStrataDefinition def in _StrataDefinitions)
            {
                if ((def.Condition == RuleCondition.rcLessThan) && (value <= def.Value))
                {
                    return def.RockName;
                }
                else if ((def.Condition == RuleCondition.rcGreaterThan) && (value > def.Value))
                {
                    return def.RockName;
                }
            }
            return null;
        }

        private double GetProfileValue(ILoadingRulesHoleData dataSource, string sourceName, double depth)
        {
            // CALNOZA source is offset by one to handle downhole depth = 0 considerations. Therefore
            // we need to offset the thickness selection by an additional 1m of length.
            int i;

            // The log source is chosen by temporarily switching the shared HoleLogDataSource
            // setting to the 1-based index of the named source. It is restored afterwards, but not
            // if GetProfile throws.
            i = BlastContext.Context.SPDefaultValues.LogDataNames.IndexOf(sourceName);
            if(i == -1)
            {
                // An unknown source name reads as a profile value of 0.
                return 0; //Error case that should never occur in normal situations!
            }

            // Back up existing defaults
            int backupSource = BlastContext.Context.SPDefaultValues.HoleLogDataSource;

            // Override defaults
            BlastContext.Context.SPDefaultValues.HoleLogDataSource = i + 1;

            // Get Result
            double profileThickness = dataSource.GetProfile(depth);

            // Restore defaults
            BlastContext.Context.SPDefaultValues.HoleLogDataSource = backupSource;

            return profileThickness;
        }

        private double GetProfileMaxLength(ILoadingRulesHoleData dataSource, string sourceName)
        {
            // CALNOZA source is offset by one to handle downhole depth = 0 considerations. Therefore
            // we need to offset the thickness selection by an additional 1m of length.
            int i;

            i = BlastContext.Context.SPDefaultValues.LogDataNames.IndexOf(sourceName);
            if (i == -1)
            {
                // An unknown source name falls back to the full hole length.
                return dataSource.Length; //Error case that should never occur in normal situations!
            }

            // Back up existing defaults
            int backupSource = BlastContext.Context.SPDefaultValues.HoleLogDataSource;

            // Override defaults
            BlastContext.Context.SPDefaultValues.HoleLogDataSource = i + 1;

            // Get Result
            double profileThickness = dataSource.MaxProfileDepth(); ;

            // Restore defaults
            BlastContext.Context.SPDefaultValues.HoleLogDataSource = backupSource;

            return profileThickness;
        }
        #endregion


        #region Calculations for decision ranges
        /// <summary>
        /// GetMWDSections
        ///     Splits the hole into strata sections based upon the profile read from the named log data source.
        /// </summary>
        /// <param name="dataSource"></param>
        /// <param name="sourceName"></param>
        /// <returns></returns>
        public List<MwdSection> GetMWDSections(ILoadingRulesHoleData dataSource, string sourceName)
        {
            // Splits the hole from 0 to the profile's maximum depth into runs that share a range,
            // sampling every 1 cm. Runs shorter than their stratum's MinLength are then merged
            // away.
            if((_StrataDefinitions == null) || 
                (_StrataDefinitions.Count == 0))
            {
                return new List<MwdSection>(); //No definition or no source == no sections!
            }

            // Get search values from _StratDefinitions
            double stepSize = 0.01; // 1 cm increments
            double position;
            double thickness;
            double testValue;

            Reorder();
            List<double> searchValues = new List<double>();
            foreach (RockStrataDefinition def in _StrataDefinitions)
            {
                // Every boundary value is kept, duplicates included, so range-1 indexes the
                // matching definition in the sorted list.
                searchValues.Add(def.Value);
            }

            searchValues.Sort();

            MwdStrataSection section;
            List<MwdStrataSection> sections;
            double maxLength;

            maxLength = GetProfileMaxLength(dataSource, sourceName);

            // Sampling starts at 1 cm rather than 0, and the first section's range comes from that
            // sample.
            position = 0.01;
            testValue = GetProfileValue(dataSource, sourceName, position);
            section = new MwdStrataSection()
            {
                startpos = 0.0,
                endpos = maxLength,
                range = GetSection(searchValues, testValue)
            };
            sections = new List<MwdStrataSection>() { section };

            while (position < maxLength)
            {
                testValue = GetProfileValue(dataSource, sourceName, position);
                int currentRange = GetSection(searchValues, testValue);
                // A range change closes the current section at this position, and the new section
                // inherits the old end, which is maxLength.
                if (currentRange != section.range)
                {
                    MwdStrataSection start = new MwdStrataSection()
                    {
                        startpos = position,
                        endpos = section.endpos,
                        range = currentRange
                    };
                    section.endpos = position;
                    section = start;
                    sections.Add(start);
                }
                // Repeated addition of 0.01 drifts slightly, so boundary positions are only
                // accurate to about the step size.
                position += stepSize;
            }

            // Trim Sections Based on Minimum Pattern Length
            TrimThinSections(sections, _StrataDefinitions);
            List<MwdSection> ret = new List<MwdSection>();
            foreach(MwdStrataSection sec in sections)
            {
                MwdSection realret = new MwdSection()
                {
                    _Start = sec.startpos,
                    _End = sec.endpos
                };
                // Range -1, below the first boundary, gives a section with no name, colour or coal
                // flag.
                if (sec.range > 0)
                {
                    realret._Name = _StrataDefinitions[sec.range - 1].RockName;
                    realret._Color = _StrataDefinitions[sec.range - 1].Color;
                    realret._IsCoal = _StrataDefinitions[sec.range - 1].IsCoal;
                }
                ret.Add(realret);
            }

            return ret;
        }


        public class MwdStrataSection
        {
            public double startpos
            {
                get;
                set;
            }
            public double endpos
            {
                get;
                set;
            }
            public int range
            {
                get;
                set;
            }

            /// <summary>
            /// Section length in metres of depth.
            /// </summary>
            public double thickness
            {
                get { return endpos - startpos; }
            }

            public override string ToString()
            {
                return string.Format("Section {0:f2} to {1:f2} value {2}", startpos, endpos, range);
            }
        }

        public class MwdSection
        {
            public string _Name { get; internal set; }
            public double _Start { get; internal set; }
            public double _End { get; internal set; }
            public Color _Color { get; internal set; }
            public bool _IsCoal { get; internal set; }
        }

        /// <summary>
        /// TrimThinSections will select the smallest thin hole and replace it with one of it's neighbours
        /// </summary>
        /// <param name="sections"></param>
        /// <param name="strataDefinitions"></param>
        public static void TrimThinSections(List<MwdStrataSection> sections,
                                            List<RockStrataDefinition> strataDefinitions)
        {
            bool restartIteration;
            do
            {
                //find the order the positions must be tested 
                int[] order = Enumerable.Range(0, sections.Count).ToArray();
                Array.Sort(order, (a, b) => sections[a].thickness.CompareTo(sections[b].thickness));

                restartIteration = false;

                for (int a = 0; a < order.Length; a++)
                {
                    int i = order[a];

                    MwdStrataSection s = sections[i];
                    // The range is clamped to 1..Count so that -1 and out-of-range values still
                    // index a definition. Below-first sections use the first definition's
                    // MinLength.
                    int section = Math.Max(Math.Min(s.range, strataDefinitions.Count), 1);
                    double minLen = strataDefinitions[section - 1].MinLength;
                    if (s.endpos - s.startpos < minLen && sections.Count > 1)
                    {
                        if (i == 0)
                        {
                            //adjust the range of the bottom section to match the next one up
                            sections[i].range = sections[i + 1].range;
                        }
                        else if (i == order.Length - 1)
                        {
                            //adjust the range of the top section to match the next one down
                            sections[i].range = sections[i - 1].range;
                        }
                        else
                        {
                            // An inner thin section is split at its midpoint. For 4.00 to 4.20 the
                            // lower half, 4.00 to 4.10, takes the range below, and the upper
                            // section then starts at 4.10.
                            double newStart = (sections[i].endpos + sections[i].startpos) / 2;
                            sections[i].range = sections[i - 1].range;
                            sections[i].endpos = newStart;
                            sections[i + 1].startpos = newStart;
                        }

                        //now remove any sections that are covered by werid edge effects
                        int prevSecType = sections[sections.Count - 1].range;
                        int n = sections.Count - 1;
                        for (int x = sections.Count - 2; x >= 0; x--)
                        {
                            if (sections[x].range == prevSecType)
                            {
                                sections[x].endpos = sections[n].endpos;
                                for (int r = n; r > x; r--)
                                    sections.RemoveAt(r);
                            }
                            prevSecType = sections[x].range;
                            n = x;
                        }
                        restartIteration = true;
                        // The list has changed, so the order array is stale. Sorting starts again
                        // from the beginning.
                        break;  //the enumerator of the list will be broken and this loop must be terminated
                    }
                }
            } while (sections.Count > 1 & restartIteration);
        }
        #endregion

        #region ICloneable Members

        public object Clone()
        {
            MwdRockStrataDefinition newProfile = new MwdRockStrataDefinition();
            newProfile.AssignData(this);
            return newProfile;
        }

        #endregion

        #region IObjectAssignSupport Members

        public void AssignData(object anObj)
        {
            AssignData(anObj, AssignDataType.Clone);
        }

        public void AssignData(object anObj, AssignDataType assignType)
        {
            MwdRockStrataDefinition profile;

            profile = anObj as MwdRockStrataDefinition;

            if (profile == null)
            {
                throw new ArgumentException("Attempted AssignData from non MwdProfileAlternative object");
            }

            // The definitions are deep-cloned. Unlike the profile version this does not call
            // Reorder, so RangeStr is copied as it stands.
            _StrataDefinitions = profile._StrataDefinitions.DeepCloneList();
            _TriggerDist = profile.TriggerDist;
        }
        #endregion

        #region IXmlSerializable
        /// <summary>
        /// Restricts which assemblies' classes the reader may create when loading a file. A match
        /// is a case-insensitive substring of the simple assembly name.
        /// </summary>
        public static bool CheckAssemblyForLoad(System.Reflection.Assembly asm)
        {
            string[] info = asm.FullName.Split(new char[] { ',' } );
            string aname = info[0].ToLower();
            return (aname.Contains("calnoza")
                || aname.Contains("galmevo")
                || aname.Contains("commondesign"));
        }

        public void SaveToFile(string filename)
        { 
            using (Stream str = new FileStream(filename, FileMode.Create))
            {
                XmlExtendedWriter writer = new XmlExtendedWriter(str, System.Text.Encoding.UTF8);
                // FileMode.Create truncates any existing file.
                writer.WriteRoot(this);

                str.Close();
            }
        }

        public static MwdRockStrataDefinition LoadFromFile(string filename)
        {
            MwdRockStrataDefinition pref;
            using (Stream str = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                XmlExtendedReader reader = new XmlExtendedReader(str);
                reader.AddDefaultClasses(CheckAssemblyForLoad);
                pref = (MwdRockStrataDefinition)reader.ReadRoot();

                str.Close();
            }

            return pref;
        }

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Read the class from Xml
        /// </summary>
        /// <param name="reader">The reader</param>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            XmlExtendedReader xmlReader = reader as XmlExtendedReader;

            // The list element name is shared with MwdProfileAlternative's file layout. The list
            // is appended to, then sorted.
            xmlReader.ReadList("ProfileLoading", _StrataDefinitions);
            _TriggerDist = xmlReader.ReadDouble("TriggerDist", _TriggerDist);
            Reorder();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            XmlExtendedWriter xmlWriter = writer as XmlExtendedWriter;

            xmlWriter.WriteList("ProfileLoading", _StrataDefinitions);
            xmlWriter.WriteValue("TriggerDist", _TriggerDist);
        }
        #endregion

        #endregion
    }
}
