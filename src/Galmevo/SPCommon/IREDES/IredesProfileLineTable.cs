/*
 * Holds a list of profile line segments and reads and writes it as Line elements through the
 * extended XML reader and writer. AddFromIRType converts an IRLineType into the list's own line
 * type by parsing its text IDs into integers, and a reverse conversion turns them back into text.
 * AssignData and Clone copy the list from another table, replacing the current one rather than
 * merging into it.
 */
namespace Galmevo.SPCommon.IREDES
{
    using System;
    using System.Collections.Generic;
    using Galmevo.IREDES;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using Calnoza.Utils;
    using static QuateLio.UndoManager;
    using Calnoza.Utils.IO;
    [XSerializableAttribute()]    
    public class IredesProfileLineTable : IXmlSerializable, ICloneable
    {
        /// <summary>
        /// Starts empty rather than null, so Line and WriteXml have a list before any read.
        /// AssignData later swaps in a new list, so a reference taken from Line before that keeps
        /// the old contents.
        /// </summary>
        private List<IredesProfileLineType> _Line = new List<IredesProfileLineType>();
        public IredesProfileLineTable()
        {
        }
        #region TABLE
        public List<IredesProfileLineType> Line
        {
            get { return _Line; }
        }
        #endregion
        #region HELPER FUNCTIONS
        /// <summary>
        /// Converts from IredesProfileLineType to IRLineType 
        /// </summary>
        /// <param name="aTunLineType"></param>
        /// <returns></returns>
        private IRLineType IRLineTypeFromTunnels(IredesProfileLineType aTunLineType)
        {
            // Builds the IR form field by field. The integer segment ID becomes text, and the
            // coordinates are written into the start and end points that the new object already
            // holds.
            IRLineType aLineType = new IRLineType();

            aLineType._LineSegID = new IRTextShort(aTunLineType._LineSegID.ToString());
            aLineType._StartPoint.AssignValues(aTunLineType._StartPoint.X, aTunLineType._StartPoint.Y, aTunLineType._StartPoint.Z);
            aLineType._EndPoint.AssignValues(aTunLineType._EndPoint.X, aTunLineType._EndPoint.Y, aTunLineType._EndPoint.Z);
            aLineType._InvertedRadius = new InvertedRadius(aTunLineType._InvertedRadius);
            // A link number of -1 means no link and is written as empty text; any other value, say
            // 7, becomes "7".
            if (aTunLineType._LinkNumber == -1)
            {
                aLineType._LinkNumber = new IRTextShort("");
            }
            else
            {
                aLineType._LinkNumber = new IRTextShort(aTunLineType._LinkNumber.ToString());
            }
            return aLineType;
        }
        /// <summary>
        /// Converts from IRLineType to IredesProfileLineType
        /// </summary>
        /// <param name="aLineType"></param>
        /// <returns></returns>
        private IredesProfileLineType TunnelsLineTypeFromIR(IRLineType aLineType)
        {
            IredesProfileLineType lineType = new IredesProfileLineType();

            // A segment ID that isn't an integer gives 0, because TryParse sets its out value to 0
            // when it fails.
            int.TryParse(aLineType._LineSegID.Value, out lineType._LineSegID);
            lineType._StartPoint.AssignValues(aLineType._StartPoint._PointX, aLineType._StartPoint._PointY, aLineType._StartPoint._PointZ);
            lineType._EndPoint.AssignValues(aLineType._EndPoint._PointX, aLineType._EndPoint._PointY, aLineType._EndPoint._PointZ);
            lineType._InvertedRadius = aLineType._InvertedRadius.Value;
            // Empty or non-numeric link text becomes -1, the reverse of the rule in
            // IRLineTypeFromTunnels, so -1 survives a round trip through "".
            if (!int.TryParse(aLineType._LinkNumber.Value, out lineType._LinkNumber))
            {
                lineType._LinkNumber = -1;
            }
            return lineType;
        }
        #endregion

        public void AddFromIRType(IRLineType aLine)
        {
            _Line.Add(TunnelsLineTypeFromIR(aLine));
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader r = reader as XmlExtendedReader;
            // Fills the current list from the Line elements using the extended reader's list
            // helper.
            r.ReadList("Line", _Line);
            
            if (_Line == null)
            {
                _Line = new List<IredesProfileLineType>();
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter w = writer as XmlExtendedWriter;
            w.WriteList("Line", _Line);
        }

        /// <summary>
        /// Assign the data to this instance from another object instance
        /// </summary>
        /// <param name="anObj">The object containing the data</param>
        public void AssignData(object anObj, AssignDataType assignType)
        {
            // Only another IredesProfileLineTable is accepted; anything else, null included,
            // throws and leaves this table's lines as they were.
            IredesProfileLineTable src = anObj as IredesProfileLineTable;
            if (src == null)
            {
                throw new ArgumentException("Attempted AssignData from non IredesProfileLineTable object");
            }

            // The source's list is cloned and replaces this one, so any existing lines are
            // dropped.
            _Line = CalnozaUtils.DeepCloneList<IredesProfileLineType>(src._Line);
        }

        /// <summary>
        /// Invokes AssignData function
        /// </summary>
        /// <returns>Returns a clone of this instance</returns>
        public object Clone()
        {
            IredesProfileLineTable inst = new IredesProfileLineTable();
            // Copies through AssignData, so the new table gets its own list from the same cloning
            // call.
            inst.AssignData(this, AssignDataType.Undo);

            return inst;
        }

        #endregion
    }
}
