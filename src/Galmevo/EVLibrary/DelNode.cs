using System;
using QuateLio;
using static QuateLio.UndoManager;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// Each node contains information about a constraint's encroachment with a single triangle.
    /// </summary>
    class DelNode : ICloneable
    {
        public int _TrNum;
        /// <summary>
        /// Holds the edge given to the constructor as ed.
        /// </summary>
        public int _Incoming;
        public bool _v1True; //true if this triangle has v1 (first vertex constraint) in it
        public bool _v2True; //true if this triangle has v2 (second vertex constraint) in it

        public DelNode()
        { }

        public DelNode(int tr, int ed, bool v1t, bool v2t)
        {
            _TrNum = tr;
            _Incoming = ed;
            _v1True = v1t;
            _v2True = v2t;
        }

        #region ICloneable Members
        public object Clone()
        {
            DelNode cln = new DelNode();
            cln.AssignData(this, AssignDataType.Clone);
            return cln;
        }
        #endregion
        #region IAssignData Members
        public void AssignData(object anObj, AssignDataType assignType)
        {
            DelNode aDelNode = anObj as DelNode;
            if (aDelNode == null)
                throw new ArgumentException("Attempted AssignData from non DelNode object");
            _TrNum = aDelNode._TrNum;
            _Incoming = aDelNode._Incoming;
            _v1True = aDelNode._v1True;
            _v2True = aDelNode._v2True;
        }
        #endregion
    }
}
