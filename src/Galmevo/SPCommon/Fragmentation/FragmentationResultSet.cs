/*
 * Collects per-hole fragmentation results, a base-case result and a volume-weighted summary curve,
 * together with the settings for mapping one value per hole. MakeSummaryResults builds the
 * summary. MakeResults sums hole volumes taken from the SPBlast, walks the sizes from MeshSizes
 * and asks WeightedPassing for the passing at each size. GetValueForHole and its formatting
 * overloads read a single hole according to MappingMode, while SizeAtPassing and PassingAtSize
 * query the summary or base curve. ReadXml and WriteXml use the same element order, and AssignData
 * copies every field, cloning the result and lists.
 */
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Galmevo.RMLibrary.Classes;
using QuateLio;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Galmevo.SPCommon.Fragmentation
{
    [XSerializable]
    public class FragmentationResultSet : IXmlSerializable, ICloneable
    {
        #region Properties

        private FragmentationResultItem _BaseResults = new FragmentationResultItem();
        private List<FragmentationResultItem> _Results = new List<FragmentationResultItem>();
        /// <summary>
        /// Filled by MakeSummaryResults, which clears and refills this same list object; AssignData
        /// and Clone replace it with a copy.
        /// </summary>
        private List<FragmentationPercentItem> _SummaryResults = new List<FragmentationPercentItem>();
        public FragmentationResultItem BaseResults { get { return _BaseResults; } }
        public List<FragmentationResultItem> Results { get { return _Results; } }
        public List<FragmentationPercentItem> SummaryResults { get { return _SummaryResults; } }

        public static double DEFAULT_CUSTOM_PASSING1 = 20;
        public static double DEFAULT_CUSTOM_PASSING2 = 50;
        public static double DEFAULT_CUSTOM_PASSING3 = 80;

        public static double DEFAULT_CUSTOM_SIZE1 = 25.4;
        public static double DEFAULT_CUSTOM_SIZE2 = 50.8;
        public static double DEFAULT_CUSTOM_SIZE3 = 76.2;

        private FragmentationMappingMode _MappingMode = FragmentationMappingMode.PercentagePassing;
        private FragmentationMappingDisplayMode _MappingDisplayMode = FragmentationMappingDisplayMode.Circle;

        private double _MappingPercentagePassing = 80;
        private double _MappingSizePassing = 400;

        /// <summary>
        /// The uint default is converted to int bit for bit in the default unchecked context, so a
        /// default above int.MaxValue becomes a negative int.
        /// </summary>
        private int _MappingFinestColor = (int)DEFAULT_MAPPING_FINESTCOLOR;
        private int _MappingCoarsestColor = (int)DEFAULT_MAPPING_COARSESTCOLOR;

        public static uint DEFAULT_MAPPING_FINESTCOLOR = 0xFF8080FF;
        public static uint DEFAULT_MAPPING_COARSESTCOLOR = 0xFFFF8080;

        private double? _MappingFinestSize = DEFAULT_MappingFinestSize;
        private double? _MappingCoarsestSize = DEFAULT_MappingCoarsestSize;

        public static double? DEFAULT_MappingFinestSize = null;
        public static double? DEFAULT_MappingCoarsestSize = null;

        public FragmentationMappingMode MappingMode { get { return _MappingMode; } set { _MappingMode = value; } }
        public FragmentationMappingDisplayMode MappingDisplayMode { get { return _MappingDisplayMode; } set { _MappingDisplayMode = value; } }
        public double MappingPercentagePassing { get { return _MappingPercentagePassing; } set { _MappingPercentagePassing = value; } }
        public double MappingSizePassing { get { return _MappingSizePassing; } set { _MappingSizePassing = value; } }
        public int MappingFinestColor { get { return _MappingFinestColor; } set { _MappingFinestColor = value; } }
        public int MappingCoarsestColor { get { return _MappingCoarsestColor; } set { _MappingCoarsestColor = value; } }
        public double? MappingFinestSize { get { return _MappingFinestSize; } set { _MappingFinestSize = value; } }
        public double? MappingCoarsestSize { get { return _MappingCoarsestSize; } set { _MappingCoarsestSize = value; } }

        #endregion
        #region Construction

        public FragmentationResultSet()
        {
        }
        #endregion
        #region Implementation

        public FragmentationResultItem this[Guid guid]
        {
            // Returns the first result whose HoleGuid matches, or null when none does.
            get { return Results?.FirstOrDefault(x => x.HoleGuid == guid); }
        }

        public double? GetValueForHole(Guid holeGuid, bool convertForDisplay = false)
        {
            double? ret = null;

            FragmentationResultItem holeRes = Results?.FirstOrDefault(r => r.HoleGuid == holeGuid);
            if (holeRes != null)
            {
                // PercentagePassing gives a size: the size at which MappingPercentagePassing
                // percent passes, converted to display units when asked. SizePassing gives the
                // percentage passing at MappingSizePassing and is never converted. Any other mode
                // leaves the result null.
                switch (MappingMode)
                {
                    case FragmentationMappingMode.PercentagePassing:
                        ret = holeRes.InterpolatePassing(MappingPercentagePassing);
                        if (convertForDisplay)
                        {
                            ret = UnitsMgr.Convert(ret.Value, UnitType.FragmentationMeasure);
                        }
                        break;
                    case FragmentationMappingMode.SizePassing:
                        ret = holeRes.Interpolate(MappingSizePassing);
                        break;
                }
            }

            return ret;
        }

        public string GetValueForHoleWithUnits(Guid holeGuid)
        {
            double? value = GetValueForHole(holeGuid, true);
            // Null when the hole has no result or the mode is neither of the two handled.
            if (value == null)
                return null;
            return GetValueForHoleWithUnits(value.Value);
        }

        public string GetValueForHoleWithUnits(double value)
        {
            switch (MappingMode)
            {
                case FragmentationMappingMode.PercentagePassing:
                    // A size: whole numbers in metric, two decimals otherwise, then the unit
                    // string; e.g. 412.37 in metric shows as 412 followed by the unit.
                    return value.ToString(UnitsMgr.IsMetric ? "F0" : "F2") + UnitsMgr.UnitStr(UnitType.FragmentationMeasure);
                case FragmentationMappingMode.SizePassing:
                    // A percentage with one decimal, e.g. 63.27 becomes 63.3%.
                    return value.ToString("F1") + "%";
            }

            return null;
        }

        public void MakeSummaryResults(SPBlast blast)
        {
            // Clearing first drops any old summary, so with no hole results the summary is left
            // empty.
            _SummaryResults.Clear();
            if (Results.Any())
            {
                // MakeResults gives null when the holes hold no volume; the summary then stays empty.
                _SummaryResults.AddRange(MakeResults(_Results, blast) ?? new List<FragmentationPercentItem>());
            }
        }

        public static List<FragmentationPercentItem> MakeResults(IEnumerable<FragmentationResultItem> _Results, SPBlast blast)
        {
            List<FragmentationPercentItem> ret = new List<FragmentationPercentItem>();

            double totalVol = 0D;
            // Starting at double.MinValue lets the first hole set the largest mesh; volumes come
            // from the blast by hole GUID.
            double maxMesh = double.MinValue;

            foreach (var holeRes in _Results)
            {
                maxMesh = Math.Max(maxMesh, holeRes.MaxMesh);
                Guid holeGuid = holeRes.HoleGuid;
                totalVol += blast.HoleVolume(holeGuid);
            }

            // Zero total volume returns null, which also keeps WeightedPassing from dividing by
            // zero.
            if (totalVol == 0.0)
                return null;

            int kIdx = 0;
            foreach (var size in MeshSizes(maxMesh))
            {
                // Each point is named by its index as a string (0, 1, 2 and so on) and carries the
                // mesh size and the volume-weighted passing at that size.
                ret.Add(new FragmentationPercentItem(kIdx.ToString(), size, WeightedPassing(blast, _Results, size, totalVol)));
                kIdx++;
            }

            return ret;
        }

        /// <summary>
        /// Yields sizes from 10 while below maxMesh, stepping 2.5 up to 30, 5 up to 100, 20 up to
        /// 500, 50 up to 1500 and 100 beyond, with each step chosen from the size just reached. It
        /// then adds maxMesh minus 1 as a last point; e.g. maxMesh 37 gives 10, 12.5, and so on up
        /// to 30, then 35, then 36.
        /// </summary>
        public static IEnumerable<double> MeshSizes(double maxMesh)
        {
            double meshSize = 10.0;
            double meshInc = 2.5;
            while (meshSize < maxMesh)
            {
                yield return meshSize;
                meshSize += meshInc;

                if (meshSize < 30.0F) meshInc = 2.5;
                else if (meshSize < 100.0F) meshInc = 5.0; //just to make calcs faster for most cases
                else if (meshSize < 500.0F) meshInc = 20.0;
                else if (meshSize < 1500.0F) meshInc = 50.0;
                else meshInc = 100.0;
            }

            // After the loop has run, the overshoot is under one step of at most 100, so this test
            // passes; when maxMesh is 10 or less the loop yields nothing, and this adds only
            // maxMesh minus 1, provided maxMesh is above -90.
            if (meshSize < maxMesh + 100.0)
                yield return maxMesh - 1; //force a point at maximum (minus 1)
        }

        /// <summary>
        /// Summary queries interpolate the summary list, so they reflect the last
        /// MakeSummaryResults or loaded data; the Base versions use _BaseResults and return 0 when
        /// it is null.
        /// </summary>
        public double SizeAtPassing(double passing) => FragmentationResultItem.InterpolatePassing(_SummaryResults, passing);
        public double SizeAtPassingBase(double passing) => _BaseResults != null ? _BaseResults.InterpolatePassing(passing) : 0d;

        public double PassingAtSize(double size) => FragmentationResultItem.Interpolate(_SummaryResults, size);
        public double PassingAtSizeBase(double size) => _BaseResults != null ? _BaseResults.Interpolate(size) : 0d;

        /// <summary>
        /// Gives the volume-weighted mean passing over the holes at one mesh size: each hole's
        /// passing times its volume, summed and divided by totalVol. E.g. 60% with volume 100 and
        /// 90% with volume 300 gives (6000 + 27000) / 400 = 82.5%.
        /// </summary>
        private static double WeightedPassing(SPBlast blast, IEnumerable<FragmentationResultItem> tempResults, double meshSize, double totalVol)
        {
            double val = 0;
            foreach (var holeRes in tempResults)
            {
                Guid holeGuid = holeRes.HoleGuid;
                val += holeRes.Interpolate(meshSize) * blast.HoleVolume(holeGuid);
            }
            return val / totalVol;
        }
        #endregion
        #region XML Serialisation

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xReader = (XmlExtendedReader)reader;
            // Elements are read in the order WriteXml writes them, so a change to one must be
            // matched in the other.
            _BaseResults = (FragmentationResultItem)xReader.ReadObjectValue("BaseResults");
            xReader.ReadList("Results", _Results);
            xReader.ReadList("SummaryResults", _SummaryResults);

            FragmentationMappingMode mappingMode = (FragmentationMappingMode)xReader.ReadEnum("MappingMode", typeof(FragmentationMappingMode));
            // An undefined enum value keeps the current mode instead of storing an invalid one.
            if (Enum.IsDefined(typeof(FragmentationMappingMode), mappingMode))
                _MappingMode = mappingMode;

            _MappingPercentagePassing = xReader.ReadDouble("MappingPercentagePassing", _MappingPercentagePassing);
            _MappingSizePassing = xReader.ReadDouble("MappingSizePassing", _MappingSizePassing);

            FragmentationMappingDisplayMode mappingDisplayMode = (FragmentationMappingDisplayMode)xReader.ReadEnum("MappingDisplayMode", typeof(FragmentationMappingDisplayMode));
            if (Enum.IsDefined(typeof(FragmentationMappingDisplayMode), mappingDisplayMode))
            {
                _MappingDisplayMode = mappingDisplayMode;
                // Delaunay is read but stored as Circle, so that display mode never survives
                // loading.
                if (_MappingDisplayMode == FragmentationMappingDisplayMode.Delaunay)
                {
                    _MappingDisplayMode = FragmentationMappingDisplayMode.Circle;
                }
            }

            _MappingFinestColor = xReader.ReadInt("MappingFinestColor", _MappingFinestColor);
            _MappingCoarsestColor = xReader.ReadInt("MappingCoarsestColor", _MappingCoarsestColor);

            // The two sizes are read without a fallback, unlike the doubles and colors above,
            // which are passed their current values.
            _MappingFinestSize = xReader.ReadNullableDouble("MappingFinestSize");
            _MappingCoarsestSize = xReader.ReadNullableDouble("MappingCoarsestSize");
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xWriter = (XmlExtendedWriter)writer;
            xWriter.WriteValue("BaseResults", _BaseResults);
            xWriter.WriteList("Results", _Results);
            xWriter.WriteList("SummaryResults", _SummaryResults);
            xWriter.WriteValue("MappingMode", _MappingMode);
            xWriter.WriteValue("MappingPercentagePassing", _MappingPercentagePassing);
            xWriter.WriteValue("MappingSizePassing", _MappingSizePassing);
            xWriter.WriteValue("MappingDisplayMode", _MappingDisplayMode);
            xWriter.WriteValue("MappingFinestColor", _MappingFinestColor);
            xWriter.WriteValue("MappingCoarsestColor", _MappingCoarsestColor);

            xWriter.WriteValue("MappingFinestSize", _MappingFinestSize);
            xWriter.WriteValue("MappingCoarsestSize", _MappingCoarsestSize);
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
        public object Clone()
        {
            FragmentationResultSet cur = new FragmentationResultSet();
            cur.AssignData(this);
            return cur;
        }


        /// <summary>
        /// Assigns data from the anObj argument to this
        /// </summary>
        /// <param name="anObj"></param>
        public void AssignData(object anObj)
        {
            // Anything other than a FragmentationResultSet, null included, throws
            // ArgumentException.
            if (!(anObj is FragmentationResultSet))
            {
                throw new ArgumentException("FragmentationResultSet.AssignData() argument is not a FragmentationResultSet object");
            }
            FragmentationResultSet or = anObj as FragmentationResultSet;

            // The base result is cloned through Clone and both lists through DeepCloneList, while
            // the mapping settings are value types and nullable doubles copied directly.
            _BaseResults = (FragmentationResultItem)or._BaseResults.Clone();
            _Results = CalnozaUtils.DeepCloneList<FragmentationResultItem>(or._Results);
            _SummaryResults = CalnozaUtils.DeepCloneList<FragmentationPercentItem>(or._SummaryResults);
            _MappingMode = or._MappingMode;
            _MappingPercentagePassing = or._MappingPercentagePassing;
            _MappingSizePassing = or._MappingSizePassing;
            _MappingDisplayMode = or._MappingDisplayMode;
            _MappingFinestColor = or._MappingFinestColor;
            _MappingCoarsestColor = or._MappingCoarsestColor;
            _MappingFinestSize = or._MappingFinestSize;
            _MappingCoarsestSize = or._MappingCoarsestSize;
        }
        #endregion
    }
}
