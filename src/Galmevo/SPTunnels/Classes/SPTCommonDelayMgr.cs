/*
 * Keeps the links that join pairs of holes sharing a common delay number, and turns them into one
 * drawn label per connected chain. Add, Remove and DeleteNode change the link list and invalidate
 * the owning blast's common-delay state. DoCalculation deletes links whose holes are no longer in
 * the blast or whose delay no longer matches what Validate derives from the holes. AddText runs
 * MakeStrings, which groups links by delay number, splits each group into connected pieces, orders
 * each piece end to end and merges pieces that meet, before placing a label at each chain's middle
 * on layer 35. BlastPtr must be set before any method that uses the blast, because Clone does not
 * copy it.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Collections.Generic;

using Galmevo.EVLibrary;
using Galmevo.CommonDesign;
using static QuateLio.UndoManager;
using Galmevo.SPTunnels.Entities;
using Calnoza.Utils.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Galmevo.SPTunnels.Classes
{
    [XSerializable]
    public class SPTCommonDelayMgr : IXmlSerializable, ICloneable
    {
        /// <summary>
        /// Font size given to every chain label; it is a mutable static, so a change affects all
        /// managers.
        /// </summary>
        public static double TEXT_SIZE = 0.25;
        private SPTBlast _Blast = null;
        /// <summary>
        /// The C5 HashedArrayList keeps insertion order and rejects duplicates, and MakeStrings
        /// relies on that order when it builds chains.
        /// </summary>
        private C5.HashedArrayList<SPTCommonDelayClass> _Links = new C5.HashedArrayList<SPTCommonDelayClass>();

        #region Private Class

        /// <summary>
        /// A temporary chain of links that share one delay number, built and ordered by MakeStrings
        /// and used only to place one label.
        /// </summary>
        private class CdString
        {
            /// <summary>
            /// A value of -1 means no delay number, and AddText then leaves the label's default
            /// colour.
            /// </summary>
            public int _DelayNum = -1;
            public List<SPTCommonDelayClass> _Links = new List<SPTCommonDelayClass>();

            public CdString(int delayNum)
            {
                _DelayNum = delayNum;
            }
            public CdString(int delayNum, SPTCommonDelayClass cdc)
                : this(delayNum)
            {
                _Links.Add(cdc);
            }

            /// <summary>
            /// Reorders the links in one pass so that each link's Node2 meets the next link's
            /// Node1, running each new link through FlipLink when its orientation does not match.
            /// For example, [B-C, A-B] starts the output as [B-C]; A-B's Node2 B equals B-C's
            /// Node1, so it is inserted in front, giving [A-B, B-C].
            /// </summary>
            public void ConnectLinks()
            {
                if (_Links.Count == 0)
                {
                    return;
                }
                List<SPTCommonDelayClass> outLinks = new List<SPTCommonDelayClass>();
                // The first link fixes the chain's orientation, and the others are placed relative
                // to it.
                outLinks.Add(_Links[0]);

                for (int i = 1; i < _Links.Count; i++)
                {
                    SPTCommonDelayClass l = _Links[i];
                    bool added = false;
                    for (int j = 0; j < outLinks.Count; j++)
                    {
                        if (outLinks[j].Node2 == l.Node1)
                        {
                            outLinks.Insert(j + 1, l);
                            added = true;
                            break;
                        }
                        else if (outLinks[j].Node2 == l.Node2)
                        {
                            l.FlipLink();
                            outLinks.Insert(j + 1, l);
                            added = true;
                            break;
                        }
                        else if (outLinks[j].Node1 == l.Node2)
                        {
                            outLinks.Insert(j, l);
                            added = true;
                            break;
                        }
                        else if (outLinks[j].Node1 == l.Node1)
                        {
                            l.FlipLink();
                            outLinks.Insert(j, l);
                            added = true;
                            break;
                        }
                    }
                    // A link that touches nothing placed so far is appended at the end and is not
                    // revisited, so the result depends on input order.
                    if (!added)
                    {
                        outLinks.Add(l);
                    }
                }
                _Links.Clear();
                _Links.AddRange(outLinks);
            }

            /// <summary>
            /// True when either end of the link is already a node of this chain, which is the test
            /// MakeStrings uses to grow a piece.
            /// </summary>
            public bool StringHasNode(SPTCommonDelayClass cdc)
            {
                return StringHasNode(cdc.Node1) || StringHasNode(cdc.Node2);
            }

            public bool StringHasNode(SPTHole hole)
            {
                foreach (SPTCommonDelayClass cdc in _Links)
                {
                    if (cdc.Node1 == hole || cdc.Node2 == hole)
                    {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Takes the link at index Count / 2 and returns the point halfway between its two
            /// holes; with 4 links that is index 2, the third link. The chain must not be empty.
            /// </summary>
            private T3DVector MidPoint()
            {
                int linkIdx = _Links.Count / 2;
                SPTCommonDelayClass l = _Links[linkIdx];
                return T3DVector.FindIntermediate(l.Node1.Coords, l.Node2.Coords, 0.5);
            }

            public void AddText(BaseEntityOwner owner, ILayer layer)
            {
                // The label is lifted 0.05 along Z above the chain midpoint.
                T3DVector pos = MidPoint().Add(0, 0, 0.05);

                TextClass text = new TextClass(pos, T3DVector.ZUnitVector, T3DVector.YUnitVector, layer);
                text.Text = _DelayNum.ToString();
                text.TextSize = TEXT_SIZE;
                if (_DelayNum != -1)
                {
                    text.DrawingColor = SPTCommonDelayClass.GetColor(_DelayNum);
                }

                // The text is added to the owner and registered with its undo manager, so the
                // label can be undone like any other added entity.
                owner.AddEntity(text, false);
                owner.UndoManager.MarkForAddUndo(text);
            }
        }

        #endregion

        /// <summary>
        /// Tells how two chains meet: s1s2 appends s2 after s1, s2s1 puts s2 in front, and the "f"
        /// forms reverse s2's link order first because the two chains end on the same node.
        /// </summary>
        enum ConnectStringType { None = 0, s1s2, s2s1, s1s2f, s2s1f }

        private List<CdString> _Strings = new List<CdString>();

        public SPTCommonDelayMgr()
        {
        }

        public SPTBlast BlastPtr { get => _Blast; set => _Blast = value; }

        public C5.HashedArrayList<SPTCommonDelayClass> Links => _Links;
        /// <summary>
        /// Every change to the list invalidates the common-delay data of the blast, so _Blast must
        /// already be set.
        /// </summary>
        public void Add(SPTCommonDelayClass entity)
        {
            _Links.Add(entity);
            _Blast.Invalidate(SPInvalidationSet.INVLD_COMMONDELAY);
        }
        public void Remove(SPTCommonDelayClass entity)
        {
            _Links.Remove(entity);
            _Blast.Invalidate(SPInvalidationSet.INVLD_COMMONDELAY);
        }

        /// <summary>
        /// Nodes that are not SPTHole are ignored. The loop runs from the end so indices stay valid
        /// if deleting a link takes it out of _Links.
        /// </summary>
        public void DeleteNode(BaseNode node, bool massive)
        {
            SPTHole delNode = node as SPTHole;
            if (delNode == null)
            {
                return;
            }
            for (int i = _Links.Count - 1; i >= 0; i--)
            {
                if (_Links[i].Node1 == delNode || _Links[i].Node2 == delNode)
                {
                    _Links[i].Delete(true, massive);
                }
            }
            _Blast.Invalidate(SPInvalidationSet.INVLD_COMMONDELAY);
        }

        /// <summary>
        /// Two distinct holes share a delay only if both have a loading whose first init point has
        /// a selector. If both EdevMajor values are above -1, they must be equal (4 and 4 give 4).
        /// If both are -1, the selector DelayNumber strings must parse to the same integer ("7" and
        /// "07" both give 7). Any other mix returns false with -1.
        /// </summary>
        public bool Validate(SPTHole aPt, SPTHole bPt, out int cDelayNum)
        {
            cDelayNum = -1;
            if (aPt == bPt)
            {
                return false;
            }
            if (aPt.Loading == null || aPt.Loading.NumInitPoints == 0 || aPt.Loading.InitPoints[0].Selector == null)
            {
                return false;
            }
            if (bPt.Loading == null || bPt.Loading.NumInitPoints == 0 || bPt.Loading.InitPoints[0].Selector == null)
            {
                return false;
            }
            if (aPt.EdevMajor > -1 && bPt.EdevMajor > -1)
            {
                if (aPt.EdevMajor == bPt.EdevMajor)
                {
                    cDelayNum = aPt.EdevMajor;
                    return true;
                }
            }
            else if (aPt.EdevMajor == -1 && bPt.EdevMajor == -1)
            {
                int dnumA;
                int dnumB;
                if (int.TryParse(aPt.Loading.InitPoints[0].Selector.DelayNumber, out dnumA) &&
                    int.TryParse(bPt.Loading.InitPoints[0].Selector.DelayNumber, out dnumB))
                {
                    if (dnumA == dnumB)
                    {
                        cDelayNum = dnumA;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A stored link stays valid only while both holes are still in the blast and Validate
        /// still derives the delay number recorded on the link.
        /// </summary>
        private bool ValidateLink(SPTCommonDelayClass link)
        {
            if (!_Blast.Nodes.Contains(link.Node1) || !_Blast.Nodes.Contains(link.Node2))
            {
                return false;
            }
            int delayNum;
            if (!Validate(link.Node1, link.Node2, out delayNum))
            {
                return false;
            }
            if (delayNum != link.DelayNum)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Invalid links are collected first and deleted afterwards, so deletion cannot disturb the
        /// scan of _Links.
        /// </summary>
        public void DoCalculation(List<string> problems)
        {
            List<SPTCommonDelayClass> delLinks = new List<SPTCommonDelayClass>();
            for (int i = _Links.Count - 1; i >= 0; i--)
            {
                if (!ValidateLink(_Links[i]))
                {
                    delLinks.Add(_Links[i]);
                }
            }
            if (delLinks.Count > 0)
            {
                foreach (SPTCommonDelayClass l in delLinks)
                {
                    l.Delete(false, false);
                }
            }
        }


        #region Strings\Text

        /// <summary>
        /// Returns the first chain with this delay number, or null if there is none.
        /// </summary>
        private SPTCommonDelayMgr.CdString FindStringByDelayNum(int delayNum)
        {
            foreach (SPTCommonDelayMgr.CdString s in _Strings)
            {
                if (s._DelayNum == delayNum)
                {
                    return s;
                }
            }
            return null;
        }

        private IEnumerable<SPTCommonDelayMgr.CdString> StringsByDelayNum(int delayNum)
        {
            foreach (SPTCommonDelayMgr.CdString s in StringsByDelayNum(_Strings, delayNum))
            {
                yield return s;
            }
        }

        private IEnumerable<SPTCommonDelayMgr.CdString> StringsByDelayNum(List<SPTCommonDelayMgr.CdString> strings, int delayNum)
        {
            foreach (SPTCommonDelayMgr.CdString s in strings)
            {
                if (s._DelayNum == delayNum)
                {
                    yield return s;
                }
            }
        }

        /// <summary>
        /// Compares only s1's last node with s2's first and last nodes, then s2's last node with
        /// s1's first and last nodes, in that order, and returns the first match. Both chains must
        /// be non-empty and already ordered by ConnectLinks.
        /// </summary>
        private ConnectStringType CanConnectStrings(SPTCommonDelayMgr.CdString s1, SPTCommonDelayMgr.CdString s2)
        {
            if (s1._Links[s1._Links.Count - 1].Node2 == s2._Links[0].Node1)
            {
                return ConnectStringType.s1s2;
            }
            if (s1._Links[s1._Links.Count - 1].Node2 == s2._Links[s2._Links.Count - 1].Node2)
            {
                return ConnectStringType.s1s2f;
            }
            if (s2._Links[s2._Links.Count - 1].Node2 == s1._Links[0].Node1)
            {
                return ConnectStringType.s2s1;
            }
            if (s2._Links[s2._Links.Count - 1].Node2 == s1._Links[s1._Links.Count - 1].Node2)
            {
                return ConnectStringType.s2s1f;
            }
            return ConnectStringType.None;
        }

        /// <summary>
        /// Example for delay 5 with links A-B, C-D, B-C. Step 2 makes piece P1 from A-B and piece
        /// P2 from C-D, then adds B-C to P1 because it shares B. In the merge, s1 = P2 and s2 = P1,
        /// and P1's last node C equals P2's first node C, so the result is s2s1 and gives [A-B,
        /// B-C, C-D].
        /// </summary>
        private void MakeStrings()
        {
            // First pass: one group per delay number, with links in _Links order.
            _Strings.Clear();
            foreach (SPTCommonDelayClass cdc in _Links)
            {
                SPTCommonDelayMgr.CdString s = FindStringByDelayNum(cdc.DelayNum);
                if (s != null)
                {
                    s._Links.Add(cdc);
                }
                else
                {
                    _Strings.Add(new CdString(cdc.DelayNum, cdc));
                }
            }
            List<SPTCommonDelayMgr.CdString> connectedStrings = new List<SPTCommonDelayMgr.CdString>();
            foreach (SPTCommonDelayMgr.CdString s in _Strings)
            {
                // A single-link group is already a complete chain.
                if (s._Links.Count == 1)
                {
                    connectedStrings.Add(s);
                }
                else
                {
                    // Each link joins the first earlier piece of the same delay that shares a
                    // node, or else starts a new piece. A link that bridges two pieces joins only
                    // the first, which is why the merge loop below is needed.
                    foreach (SPTCommonDelayClass cdc in s._Links)
                    {
                        SPTCommonDelayMgr.CdString matchS = null;
                        foreach (CdString cs in StringsByDelayNum(connectedStrings, s._DelayNum))
                        {
                            if (cs.StringHasNode(cdc))
                            {
                                matchS = cs;
                                break;
                            }
                        }
                        if (matchS == null)
                        {
                            connectedStrings.Add(new CdString(s._DelayNum, cdc));
                        }
                        else
                        {
                            matchS._Links.Add(cdc);
                        }
                    }
                }
            }
            // Each piece is ordered end to end before the merge, because CanConnectStrings only
            // looks at first and last links.
            foreach (SPTCommonDelayMgr.CdString s in connectedStrings)
            {
                s.ConnectLinks();
            }
            // The outer index i moves from the back, and j always stays below i. So RemoveAt(j)
            // never shifts a chain already checked against s1, but it does shift s1 down, so i is
            // reset to s1's new index after the sweep. Each s1 absorbs any number
            // of earlier chains in a single sweep.
            for (int i = connectedStrings.Count - 1; i >= 1; i--)
            {
                CdString s1 = connectedStrings[i];
                for (int j = i - 1; j >= 0; j--)
                {
                    CdString s2 = connectedStrings[j];
                    if (s1._DelayNum != s2._DelayNum)
                    {
                        continue;
                    }
                    switch (CanConnectStrings(s1, s2))
                    {
                        case ConnectStringType.s1s2:
                            s1._Links.AddRange(s2._Links);
                            connectedStrings.RemoveAt(j);
                            break;
                        case ConnectStringType.s1s2f:
                            s2._Links.Reverse();
                            s1._Links.AddRange(s2._Links);
                            connectedStrings.RemoveAt(j);
                            break;
                        case ConnectStringType.s2s1:
                            s1._Links.InsertRange(0, s2._Links);
                            connectedStrings.RemoveAt(j);
                            break;
                        case ConnectStringType.s2s1f:
                            s2._Links.Reverse();
                            s1._Links.InsertRange(0, s2._Links);
                            connectedStrings.RemoveAt(j);
                            break;
                        default:
                            break;
                    }


                }
                i = connectedStrings.IndexOf(s1);
            }
            // _Strings now holds the merged chains, several of which may share a delay number.
            _Strings.Clear();
            _Strings.AddRange(connectedStrings);
        }

        /// <summary>
        /// Layer 35 must exist and be a BaseLayer, or nothing is drawn. Chains are rebuilt on every
        /// call, and labels from earlier calls are not removed here; ClearText does that.
        /// </summary>
        public void AddText()
        {
            ILayer layer = _Blast.LayerManager.LayerByID(35);
            if (layer == null || !(layer is BaseLayer))
            {
                return;
            }
            MakeStrings();
            foreach (SPTCommonDelayMgr.CdString s in _Strings)
            {
                s.AddText(_Blast, layer);
            }
        }

        /// <summary>
        /// Deletes every TextClass on layer 35, not only the labels this manager added. The
        /// entities are collected first so the layer's enumeration is not changed while deleting.
        /// </summary>
        public void ClearText()
        {
            ILayer layer = _Blast.LayerManager.LayerByID(35);
            if (layer == null || !(layer is BaseLayer))
            {
                return;
            }
            List<BaseEntity> delList = new List<BaseEntity>();
            foreach (BaseEntity e in (layer as BaseLayer).Entities())
            {
                if (e is TextClass)
                {
                    delList.Add(e);
                }
            }
            if (delList.Count == 0)
            {
                return;
            }
            foreach (BaseEntity e in delList)
            {
                e.Delete(true, false);
            }
        }

        #endregion // Strings

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// The reader must be an XmlExtendedReader, because the cast result is used without a null
        /// check; only the link list is read.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xmlReader = reader as XmlExtendedReader;

            xmlReader.ReadList("Links", _Links);
        }

        /// <summary>
        /// Writes only the link list; the blast reference and the chains are not saved.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xmlWriter = writer as XmlExtendedWriter;

            xmlWriter.WriteList("Links", _Links);
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// The copy has deep-cloned links but no blast, so BlastPtr must be set on it before Add,
        /// Remove, DeleteNode, DoCalculation or the text methods are used.
        /// </summary>
        public object Clone()
        {
            SPTCommonDelayMgr newMgr = new SPTCommonDelayMgr();
            newMgr.AssignData(this);
            return newMgr;
        }
        /// <summary>
        /// Assigns all the data from one CommonDelayMgr to another
        /// </summary>
        public void AssignData(object anObj)
        {
            AssignData(anObj, AssignDataType.Clone);
        }
        /// <summary>
        /// Throws if anObj is not an SPTCommonDelayMgr. Otherwise it replaces _Links with a new
        /// collection of cloned links and leaves _Blast and _Strings unchanged.
        /// </summary>
        public void AssignData(object anObj, AssignDataType assignType)
        {
            SPTCommonDelayMgr mgrObj = anObj as SPTCommonDelayMgr;
            if (mgrObj == null)
            {
                throw new Exception("CommonDelayMgr.AssignData anObj is not a CommonDelayMgr");
            }
            _Links = new C5.HashedArrayList<SPTCommonDelayClass>();
            foreach (SPTCommonDelayClass l in mgrObj._Links)
            {
                _Links.Add((SPTCommonDelayClass)l.Clone());
            }
        }
        #endregion
    }
}
