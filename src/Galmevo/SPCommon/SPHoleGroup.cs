/*
 * Groups a list of SPHole objects into one BaseEntity with an integer ID and a completion flag.
 * WriteXml saves the base data, then the ID, then the hole list, and ReadXml loads them in that
 * order. After loading, ReadXml points each hole back at this group. AssignData always copies the
 * ID but copies the holes only for a clone. GetExtentPoints merges the holes' extent points, while
 * the group has no origin, grips, view object or edit behaviour of its own.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Calnoza.Utils;
using Calnoza.Utils.IO;

using DevExpress.XtraBars.Docking;

using static QuateLio.UndoManager;

using Galmevo.EVLibrary;

namespace Galmevo.SPCommon
{
    [XSerializable]
    public class SPHoleGroup : BaseEntity
    {
        const int GROUP_RANK = 88;

        /// <summary>
        /// Returns the live list, not a copy, so adding or removing through Nodes changes the group
        /// and its Count directly.
        /// </summary>
        public List<SPHole> Nodes
        {
            get { return _Holes; }
        }

        private bool _Completed;
        public bool Completed
        {
            get { return _Completed; }
            set { _Completed = value; }
        }

        private int _ID;
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }


        #region Properties

        public int Count {
            get { return _Holes.Count; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Starts as an empty list, so Nodes and Count work before any ReadXml or AssignData call.
        /// </summary>
        protected List<SPHole> _Holes = new List<SPHole>();

        public SPHoleGroup()
        {
        }

        #endregion

        #region Overrides

        public override string ToString()
        {
            return base.ToString();
        }

        protected override int GetRank()
        {
            return GROUP_RANK;
        }

        public override bool Delete(bool withUndo, bool massive)
        {
            return base.Delete(withUndo, massive);
        }

        public override void InvalidateCalculations()
        {
            base.InvalidateCalculations();
        }

        public override object Clone()
        {
            SPHoleGroup aGroup = new SPHoleGroup();
            aGroup.AssignData(this);

            return aGroup;
        }

        #endregion

        /// <summary>
        /// Runs the base copy first, then takes only _ID here. Holes are copied into _Holes only
        /// when assignType is Clone, so other assign types leave this group's holes as they were.
        /// </summary>
        public override void AssignData(object anObj, AssignDataType assignType)
        {
            base.AssignData(anObj, assignType);

            // A null or non-SPHoleGroup anObj throws here, but only after base.AssignData has
            // already run.
            SPHoleGroup aCopy = anObj as SPHoleGroup;
            if (aCopy == null)
            {
                throw new Exception("BaseRow.AssignData anObj is not a BaseRow");
            }

            _ID = aCopy._ID;

            if (assignType == AssignDataType.Clone)
            {
                CalnozaUtils.CopyList(_Holes, aCopy._Holes);
            }
        }

        #region IXmlSerializable Members

        public override void ReadXml(XmlReader reader)
        {
            XmlExtendedReader holeReader = reader as XmlExtendedReader;

            // Base data, ID and Holes are read in the same order WriteXml writes them.
            base.ReadXml(reader);

            _ID = holeReader.ReadInt("ID");
            holeReader.ReadList("Holes", _Holes);

            // WriteXml does not write _HoleGroup, so each loaded hole gets it set to this group
            // here; without this loop the holes would have no link to their owner.
            foreach (SPHole aHole in _Holes)
            {
                aHole._HoleGroup = this;
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter extendedWriter = writer as XmlExtendedWriter;

            base.WriteXml(writer);

            extendedWriter.WriteValue("ID", _ID);

            extendedWriter.WriteList("Holes", _Holes);
        }

        #endregion

        #region Extra Methods and Properties

        /// <summary>
        /// Lazily concatenates the extent points of every hole in list order; an empty group yields
        /// nothing.
        /// </summary>
        public override IEnumerable<T3DVector> GetExtentPoints()
        {
            foreach (SPHole aNode in _Holes)
            {
                foreach (var aPoint in ((BaseEntity)aNode).GetExtentPoints())
                {
                    yield return aPoint;
                }
            }
        }

        public override T3DVector GetOrigin()
        {
            return null;
        }

        /// <summary>
        /// Yields a single null element, while GripCount returns 0 and GetGrip returns null for any
        /// index.
        /// </summary>
        public override IEnumerable<T3DVector> Grips()
        {
            yield return null;
        }

        public override T3DVector GetGrip(int grip)
        {
            return null;
        }

        public override int GripCount()
        {
            return 0;
        }

        /// <summary>
        /// The group supplies no view object of its own, and Edit returns false whatever the
        /// arguments.
        /// </summary>
        public override IViewObject GetViewObject(IDataView viewer)
        {
            return null;
        }

        public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip)
        {
            return false;
        }

        #endregion
    }
}
