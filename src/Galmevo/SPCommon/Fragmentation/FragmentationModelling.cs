using Calnoza.Utils;
using Calnoza.Utils.IO;
using Galmevo.CommonDesign.Classes;
using Galmevo.RMLibrary;
using Galmevo.RMLibrary.Classes;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Galmevo.SPCommon.Fragmentation
{
    /// <summary>
    /// The fragmentation model of a blast, saved with it: the Swebrec base case the map is calculated
    /// from, the rock given to each hole material type, the last results and when they were
    /// calculated.
    /// </summary>
    [XSerializable]
    public class FragmentationModelling : IXmlSerializable, ICloneable
    {
        public SwebrecBaseCase BaseCase { get; set; } = new SwebrecBaseCase();
        public MaterialTypeBaseCaseMgr MaterialTypeMgr { get; private set; } = new MaterialTypeBaseCaseMgr();
        public FragmentationResultSet Results { get; set; } = new FragmentationResultSet();
        public DateTime CalculatedAt { get; set; }
        /// <summary>Check value of the inputs the results were calculated from (FragmentationCalculator).</summary>
        public int InputCrc { get; set; }

        /// <summary>Drops the results; the mapping settings start again from their defaults.</summary>
        public void ClearResults()
        {
            Results = new FragmentationResultSet();
            CalculatedAt = default(DateTime);
        }

        /// <summary>A file without a base case or results still gives a usable model.</summary>
        public void AfterLoad()
        {
            if (BaseCase == null)
                BaseCase = new SwebrecBaseCase();
            if (Results == null)
                Results = new FragmentationResultSet();
        }

        public void FindProductSubstitutions(RMProductSubstitutions substitutions)
        {
            BaseCase?.FindProductSubstitutions(substitutions);
        }

        public void ApplyProductSubstitutions(RMProductSubstitutions substitutions)
        {
            BaseCase?.ApplyProductSubstitutions(substitutions);
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            var r = (XmlExtendedReader)reader;
            r.ReadWrapper();
            BaseCase = (SwebrecBaseCase)r.ReadObjectValue("BaseCase");
            r.ReadList("MaterialTypeMap", MaterialTypeMgr.Map);
            Results = (FragmentationResultSet)r.ReadObjectValue("Results");
            CalculatedAt = r.ReadDateTime("CalculatedAt", CalculatedAt);
            InputCrc = r.ReadInt("InputCrc", InputCrc);
            r.EndWrapper();
        }

        public void WriteXml(XmlWriter writer)
        {
            var w = (XmlExtendedWriter)writer;
            w.WriteWrapper("FragmentationModelling");
            w.WriteValue("BaseCase", BaseCase);
            w.WriteList("MaterialTypeMap", MaterialTypeMgr.Map);
            w.WriteValue("Results", Results);
            w.WriteValue("CalculatedAt", CalculatedAt);
            w.WriteValue("InputCrc", InputCrc);
            w.EndWrapper();
        }

        public object Clone()
        {
            var copy = new FragmentationModelling();
            copy.BaseCase = (SwebrecBaseCase)BaseCase?.Clone();
            foreach (var map in MaterialTypeMgr.Map)
                copy.MaterialTypeMgr.Map.Add((MaterialTypeBaseCaseMap)map.Clone());
            copy.Results = (FragmentationResultSet)Results?.Clone();
            copy.CalculatedAt = CalculatedAt;
            copy.InputCrc = InputCrc;
            return copy;
        }
    }
}
