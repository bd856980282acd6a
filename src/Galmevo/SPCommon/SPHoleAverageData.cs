/*
 * Holds per-hole spacing and burden measurements plus four row and side flags for one hole. Each
 * measurement starts at -1 and each flag at true, and ReadXml passes those same values to its
 * reads. AssignData copies every property from another instance. Clone builds a fresh object and
 * fills it through AssignData. WriteXml and ReadXml save and load the same named elements through
 * the extended XML writer and reader.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using static QuateLio.UndoManager;
using Calnoza.Utils.IO;

namespace Galmevo.SPCommon
{
    public class SPHoleAverageData : IXmlSerializable, ICloneable
    {
        public double FrontBurden { get; set; }
        public double BackBurden { get; set; }
        public double AvgSpacing { get; set; }

        public double MinLeftSpacing { get; set; }
        public double MinLeftSpacingDepth { get; set; }

        public double MinRightSpacing { get; set; }
        public double MinRightSpacingDepth { get; set; }

        public double ToeBurdenDesign { get; set; }
        public double ToeBurdenActual { get; set; }

        public double MinBurden { get; set; }
        public double MinBurdenDepth { get; set; }

        public double LeftSpaceToe { get; set; }
        public double LeftSpaceCollar { get; set; }
        public double RightSpaceToe { get; set; }
        public double RightSpaceCollar { get; set; }

        public double BurdenCollar { get; set; }

        public bool FrontRow { get; set; }
        public bool BackRow { get; set; }
        public bool LeftSide { get; set; }
        public bool RightSide { get; set; }

        public SPHoleAverageData()
        {
            // Each measurement starts at -1, the same value ReadXml passes for it, so an unset
            // value looks the same whether it was never assigned or was read back.
            FrontBurden = -1;
            BackBurden = -1;
            AvgSpacing = -1;
            MinLeftSpacing = -1;
            MinLeftSpacingDepth = -1;
            MinRightSpacing = -1;
            MinRightSpacingDepth = -1;
            ToeBurdenDesign = -1;
            ToeBurdenActual = -1;

            MinBurden = -1;
            MinBurdenDepth = -1;

            LeftSpaceToe = -1;
            LeftSpaceCollar = -1;
            RightSpaceToe = -1;
            RightSpaceCollar = -1;

            BurdenCollar = -1;

            // All four flags start true, matching the values passed to ReadBool in ReadXml.
            FrontRow = true;
            BackRow = true;
            LeftSide = true;
            RightSide = true;
        }

        /// <summary>
        /// Copies all twenty properties from anObj. assignType is not consulted here, so Clone and
        /// every other assign type copy the same way. The method is virtual, so a derived class may
        /// override it.
        /// </summary>
        public virtual void AssignData(Object anObj, AssignDataType assignType)
        {
            // The as-cast gives null both for a null anObj and for any other type, and both cases
            // throw the ArgumentException below before any property changes.
            SPHoleAverageData aCopy = anObj as SPHoleAverageData;
            if (aCopy == null)
            {
                throw new ArgumentException("Attempted AssignData from non SPHoleAverageData object");
            }

            FrontBurden = aCopy.FrontBurden;
            BackBurden = aCopy.BackBurden;
            AvgSpacing = aCopy.AvgSpacing;
            MinLeftSpacing = aCopy.MinLeftSpacing;
            MinLeftSpacingDepth = aCopy.MinLeftSpacingDepth;
            MinRightSpacing = aCopy.MinRightSpacing;
            MinRightSpacingDepth = aCopy.MinRightSpacingDepth;
            ToeBurdenDesign = aCopy.ToeBurdenDesign;
            ToeBurdenActual = aCopy.ToeBurdenActual;

            MinBurden = aCopy.MinBurden;
            MinBurdenDepth = aCopy.MinBurdenDepth;

            LeftSpaceToe = aCopy.LeftSpaceToe;
            LeftSpaceCollar = aCopy.LeftSpaceCollar;
            RightSpaceToe = aCopy.RightSpaceToe;
            RightSpaceCollar = aCopy.RightSpaceCollar;

            BurdenCollar = aCopy.BurdenCollar;

            FrontRow = aCopy.FrontRow;
            BackRow = aCopy.BackRow;
            LeftSide = aCopy.LeftSide;
            RightSide = aCopy.RightSide;
        }

        #region IXmlSerializable Members

        /// <summary>
        /// Returning null is the usual IXmlSerializable answer when no schema is supplied.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Expects the reader to be an XmlExtendedReader; the as-cast gives null for any other
            // reader, and the first ReadDouble call would then throw.
            XmlExtendedReader extendedReader = reader as XmlExtendedReader;

            // Each read passes the constructor's starting value as its second argument: -1 for the
            // sixteen doubles and true for the four flags. Names and order match WriteXml element
            // for element.
            FrontBurden = extendedReader.ReadDouble("FrontBurden", -1);
            BackBurden = extendedReader.ReadDouble("BackBurden", -1);
            AvgSpacing = extendedReader.ReadDouble("AvgSpacing", -1);
            MinLeftSpacing = extendedReader.ReadDouble("MinLeftSpacing", -1);
            MinLeftSpacingDepth = extendedReader.ReadDouble("MinLeftSpacingDepth", -1);
            MinRightSpacing = extendedReader.ReadDouble("MinRightSpacing", -1);
            MinRightSpacingDepth = extendedReader.ReadDouble("MinRightSpacingDepth", -1);
            ToeBurdenDesign = extendedReader.ReadDouble("ToeBurdenDesign", -1);
            ToeBurdenActual = extendedReader.ReadDouble("ToeBurdenActual", -1);

            MinBurden = extendedReader.ReadDouble("MinBurden", -1);
            MinBurdenDepth = extendedReader.ReadDouble("MinBurdenDepth", -1);

            LeftSpaceToe = extendedReader.ReadDouble("LeftSpaceToe", -1);
            LeftSpaceCollar = extendedReader.ReadDouble("LeftSpaceCollar", -1);
            RightSpaceToe = extendedReader.ReadDouble("RightSpaceToe", -1);
            RightSpaceCollar = extendedReader.ReadDouble("RightSpaceCollar", -1);

            BurdenCollar = extendedReader.ReadDouble("BurdenCollar", -1);

            FrontRow = extendedReader.ReadBool("FrontRow", true);
            BackRow = extendedReader.ReadBool("BackRow", true);
            LeftSide = extendedReader.ReadBool("LeftSide", true);
            RightSide = extendedReader.ReadBool("RightSide", true);
        }

        public void WriteXml(XmlWriter writer)
        {
            // Needs an XmlExtendedWriter, just as ReadXml needs the extended reader. These element
            // names are the ones ReadXml looks up, so renaming one side alone stops values from
            // coming back on load.
            XmlExtendedWriter extendedWriter = writer as XmlExtendedWriter;

            extendedWriter.WriteValue("FrontBurden", FrontBurden);
            extendedWriter.WriteValue("BackBurden", BackBurden);
            extendedWriter.WriteValue("AvgSpacing", AvgSpacing);
            extendedWriter.WriteValue("MinLeftSpacing", MinLeftSpacing);
            extendedWriter.WriteValue("MinLeftSpacingDepth", MinLeftSpacingDepth);
            extendedWriter.WriteValue("MinRightSpacing", MinRightSpacing);
            extendedWriter.WriteValue("MinRightSpacingDepth", MinRightSpacingDepth);
            extendedWriter.WriteValue("ToeBurdenDesign", ToeBurdenDesign);
            extendedWriter.WriteValue("ToeBurdenActual", ToeBurdenActual);

            extendedWriter.WriteValue("MinBurden", MinBurden);
            extendedWriter.WriteValue("MinBurdenDepth", MinBurdenDepth);

            extendedWriter.WriteValue("LeftSpaceToe", LeftSpaceToe);
            extendedWriter.WriteValue("LeftSpaceCollar", LeftSpaceCollar);
            extendedWriter.WriteValue("RightSpaceToe", RightSpaceToe);
            extendedWriter.WriteValue("RightSpaceCollar", RightSpaceCollar);

            extendedWriter.WriteValue("BurdenCollar", BurdenCollar);

            // The flags are written last, after all sixteen doubles, in the same order ReadXml
            // reads them.
            extendedWriter.WriteValue("FrontRow", FrontRow);
            extendedWriter.WriteValue("BackRow", BackRow);
            extendedWriter.WriteValue("LeftSide", LeftSide);
            extendedWriter.WriteValue("RightSide", RightSide);
        }

        #endregion

        #region ICloneable Members

        public Object Clone()
        {
            // The new instance starts from the constructor defaults, then AssignData overwrites
            // every property. All properties are doubles or bools, so the copy shares no state
            // with this object.
            SPHoleAverageData aRow = new SPHoleAverageData();
            aRow.AssignData(this, AssignDataType.Clone);

            return aRow;
        }

        #endregion
    }
}
