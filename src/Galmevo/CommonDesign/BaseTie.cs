/*
 * Models a tie that joins Node1 to Node2. Link adds the tie to Node1.ForwardTies and
 * Node2.BackwardTies, skipping either add if the tie is already present, and Unlink removes it
 * from both lists and detaches any initiation point. An attached InitiationPoint points back to
 * the tie through DLineExt. UpdatePosition recomputes the straight-line length and calls the
 * product-length hooks. The virtual methods near the end return neutral defaults that subclasses
 * can override.
 */
using Calnoza.Utils.IO;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using QuateLio;
using static QuateLio.UndoManager;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace Galmevo.CommonDesign
{
    [XSerializable]
    public class BaseTie : BaseEntity
    {
        /// <summary>
        /// Flip acts only on Normal ties. Link refreshes a hole's data for any other kind, and
        /// Verify checks which end must hold the initiation point.
        /// </summary>
        public enum InholeTieType
        {
            Normal,
            DoubleEnded,
            Downline,
            Inhole1,
            Inhole2,
            EmbeddedDetonator,
            Backward,
            Forward,
            LevelRiserTie
        };

        /// <summary>
        /// Tie type codes of initiating-system products as the tie exports name them. ELECTRONIC is
        /// ISResource.TTEBS; the length kinds have no stored code yet and take values above the
        /// ISResource codes, so they match no product.
        /// </summary>
        public enum Type
        {
            ELECTRONIC = Galmevo.RMLibrary.ISResource.TTEBS,
            LENGTH = 16,
            /// <summary>
            /// C# numbers these after LENGTH, so LENGTH_NO_DELAY_VALUE is 17, LENGTH_NO_DELAY is 18
            /// and LENGTH_TIME is 19.
            /// </summary>
            LENGTH_NO_DELAY_VALUE,
            LENGTH_NO_DELAY,
            LENGTH_TIME
        }

        private const int TIE_RANK = 64;

        /// <summary>
        /// Straight-line distance between the nodes, set by CalcLength. It is not saved to XML, and
        /// Verify reports a negative value.
        /// </summary>
        private double _Length;           
        private BaseNode _Node1;          
        private BaseNode _Node2;          
        private BaseTie.InholeTieType _TieType;  
        /// <summary>
        /// The attached point's DLineExt refers back to this tie. SetInitiationPt and ReadXml set
        /// that link, and Unlink clears it.
        /// </summary>
        private InitiationPoint _InitiationPt;
        
        public double Length { get { return _Length; } set { _Length = value; } }
        public BaseNode Node1 { get { return _Node1; } set { _Node1 = value; } }
        public BaseNode Node2 { get { return _Node2; } set { _Node2 = value; } }
        public BaseTie.InholeTieType TieType { get { return _TieType; } set { _TieType = value; } }
        public InitiationPoint InitiationPt { get { return _InitiationPt; } set { SetInitiationPt(value); } }

        public BaseTie()
        {
            _Length = 0.0;
            _Node1 = null;
            _Node2 = null;
            _TieType = InholeTieType.Normal;
            _InitiationPt = null;
        }

        /// <summary>
        /// node1 must not be null because the owner is taken from it. The tie starts as Normal with
        /// zero length and is not linked until Link runs.
        /// </summary>
        public BaseTie(BaseNode node1, BaseNode node2)
        {
            _Node1 = node1;
            _Node2 = node2;
            base.Owner = node1.Owner;
        }

        /// <summary>
        /// The length must be current before the product hooks run, because those hooks can depend
        /// on it.
        /// </summary>
        public void UpdatePosition()
        {
            MovedFlag = true;
            CalcLength();
            UpdateProductLength();

            if (_InitiationPt != null)
            {
                _InitiationPt.UpdateProductLength();
            }
            InvalidateDisplay();
        }

        /// <summary>
        /// Point halfway between the two nodes. It serves as the tie's origin and as its only grip,
        /// and it needs both nodes set.
        /// </summary>
        public T3DVector Get3DMidPoint()
        {
            return(T3DVector.FindIntermediate(_Node1.Coords, _Node2.Coords, 0.5));
        }

        /// <summary>
        /// Unlink runs while the old ends are still set, so the tie leaves the correct forward and
        /// backward lists, and Link then adds it to the swapped ones. Unlink also drops any
        /// initiation point, and ties of other kinds are left unchanged.
        /// </summary>
        public void Flip()
        {
            if (_TieType == InholeTieType.Normal)
            {
                Unlink();
                BaseNode hole1 = _Node1;
                _Node1 = _Node2;
                _Node2 = hole1;
                Link();
                InvalidateDisplay();
                InvalidateCalculations();
            }
        }

        /// <summary>
        /// Get a RID for whole tie
        /// </summary>
        public virtual string GetRID()
        {
            return "";
        }

        public virtual RMISSelector GetSelector()
        {
            return null;
        }

        public override string ToString()
        {
            return base.ToString();
        }

        #region Polymorphic Methods
        /// <summary>
        /// The clone shares the same node and initiation point references and is not linked to
        /// either node.
        /// </summary>
        public override object Clone()
        {
            BaseTie line = new BaseTie();
            line.AssignData(this);
            return line;
        }

        public override bool CanGroup() { return false; }

        /// <summary>
        /// Copies references, so both ties point at the same nodes and initiation point. The
        /// point's DLineExt still names the source tie.
        /// </summary>
        public override void AssignData(object anObj, AssignDataType assignType)
        {
            base.AssignData(anObj, assignType);

            BaseTie baseTie = anObj as BaseTie;

            if (baseTie == null)
            {
                throw new Exception("BaseTie.AssignData anObj is not a BaseTie");
            }

            this._TieType = baseTie._TieType;
            this._Node1 = baseTie._Node1;
            this._Node2 = baseTie._Node2;
            this._InitiationPt = baseTie._InitiationPt;
            this._Length = baseTie._Length;
        }

        protected override IList GetCollection() { return null; }

        /// <summary>
        /// Non-Normal ties that start on a BaseHole call UpdateGolddetsAfterEdit(false) on that
        /// hole after linking.
        /// </summary>
        public override void Link()
        {
            base.Link();

            if (_Node1 != null)
            {
                if (!_Node1.ForwardTies.Contains(this))
                {
                    _Node1.ForwardTies.Add(this);
                }
            }

            if (_Node2 != null)
            {
                if (!_Node2.BackwardTies.Contains(this))
                {
                    _Node2.BackwardTies.Add(this);
                }
            }

            if (_TieType != BaseTie.InholeTieType.Normal)
            {
                if (_Node1 is BaseHole)
                {
                    (_Node1 as BaseHole).UpdateGolddetsAfterEdit(false);
                }
            }
        }

        /// <summary>
        /// Link does not restore the initiation point, so a tie that is unlinked and then relinked
        /// has none.
        /// </summary>
        public override void Unlink()
        {
            base.Unlink();
            if (_Node1 != null)
            {
                if (_Node1.ForwardTies.Contains(this))
                {
                    _Node1.ForwardTies.Remove(this);
                }
            }
            if (_Node2 != null)
            {
                if (_Node2.BackwardTies.Contains(this))
                {
                    _Node2.BackwardTies.Remove(this);
                }
            }

            if (_InitiationPt != null)
            {              
                _InitiationPt.DLineExt = null;
                _InitiationPt = null;
            }
        }
     
        /// <summary>
        /// A tie is copied only when both of its end nodes are selected.
        /// </summary>
        public override bool CanCopy()
        {
            return Node1.Selected && Node2.Selected;
        }

        /// <summary>
        /// Reads Hole1, Hole2, TieType and InitPoint in the order WriteXml writes them.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);

            XmlExtendedReader rdr = reader as XmlExtendedReader;
            rdr.ReadWrapper();
            this._Node1 = (BaseNode)rdr.ReadObjectValue("Hole1");
            this._Node2 = (BaseNode)rdr.ReadObjectValue("Hole2");
            this._TieType = (BaseTie.InholeTieType)rdr.ReadEnum("TieType", typeof(BaseTie.InholeTieType));
            this._InitiationPt = (InitiationPoint)rdr.ReadObjectValue("InitPoint");
            rdr.EndWrapper();
            if (_InitiationPt != null)
            {
                _InitiationPt.DLineExt = this;
            }

            // Links into the node lists directly instead of calling Link, so no hole update runs
            // during a load.
            if (!_Node1.ForwardTies.Contains(this))
            {
                _Node1.ForwardTies.Add(this);
            }
            if (!_Node2.BackwardTies.Contains(this))
            {
                _Node2.BackwardTies.Add(this);
            }
            // Length is not stored, so it is recomputed here from the loaded nodes.
            UpdatePosition();
        }

        /// <summary>
        /// Nodes and the initiation point are written as object references, and the length is not
        /// written.
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);

            XmlExtendedWriter wrtr = writer as XmlExtendedWriter;
            wrtr.WriteWrapper("BaseTie");
            wrtr.WriteObjectRef("Hole1", _Node1);
            wrtr.WriteObjectRef("Hole2", _Node2);
            wrtr.WriteValue("TieType", _TieType);
            wrtr.WriteObjectRef("InitPoint", _InitiationPt);
            wrtr.EndWrapper();
        }

        /// <summary>
        /// Left empty because a tie has no position of its own: its origin, grip and extents all
        /// come from its nodes.
        /// </summary>
        public override void Move(T3DVector offset, int grip)
        {
        }

        public override bool Delete(bool withUndo, bool massive)
        {
            return base.Delete(withUndo, massive);
        }

        /// <summary>
        /// Also flags the owner for timing and hookup recalculation, so the tie needs a non-null
        /// Owner here.
        /// </summary>
        public override void InvalidateCalculations()
        {
            base.InvalidateCalculations();
            base.Owner.Invalidate(SPInvalidationSet.INVLD_TIMING);
            base.Owner.Invalidate(SPInvalidationSet.INVLD_HOOKUP);
        }

        public override T3DVector GetOrigin()
        {
            return Get3DMidPoint();
        }

        /// <summary>
        /// Only marks the tie as moved, because the tie follows its nodes rather than being
        /// transformed itself.
        /// </summary>
        public override void TransformMove(T3DTransform aMoveTrans, double scale, double angle, T3DTransform rotate, bool provUndo)
        {
            base.MovedFlag = true;
        }

        /// <summary>
        /// There is a single grip at the midpoint, so every grip index returns the same point.
        /// </summary>
        public override IEnumerable<T3DVector> Grips()
        {
            yield return Get3DMidPoint();
        }

        public override T3DVector GetGrip(int grip)
        {
            return Get3DMidPoint();
        }

        public override int GripCount() { return 1; }

        /// <summary>
        /// Yields zero, one or two points, skipping any node that is null.
        /// </summary>
        public override IEnumerable<T3DVector> GetExtentPoints()
        {
            if (_Node1 != null)
            {
                yield return _Node1.Coords;
            }

            if (_Node2 != null)
            {
                yield return _Node2.Coords;
            }
        }

        protected override int GetRank()
        {
            return TIE_RANK;
        }

        public override bool Verify(List<string> messages)
        {
            // The ID is filled in only when both nodes exist, so messages about a missing node
            // show an empty ID.
            string id = "";
            bool result = base.Verify(messages);
            if (_Node1 != null && _Node2 != null)
            {
                id = GetID();
            }

            if (_Node1 == null)
            {
                messages.Add(string.Format("Null Node1 in tie {0}", id));
                result = false;
            }
            if (_Node1 != null && !_Node1.ForwardTies.Contains(this))
            {
                messages.Add(string.Format("Tie originating {0} not in forward links", _Node1.GetID()));
                result = false;
            }
            if (_Node2 == null)
            {
                messages.Add(string.Format("Null Node2 in tie {0}", id));
                result = false;
            }
            if (_Node2 != null && !_Node2.BackwardTies.Contains(this))
            {
                messages.Add(string.Format("Tie ending on {0} not in backward links", _Node2.GetID()));
                result = false;
            }

            if (_InitiationPt != null)
            {
                if (_InitiationPt.DLineExt != this)
                {
                    messages.Add(string.Format("Initiation point extension not connected in tie {0}", id));
                    result = false;
                }

                // A Normal tie may not carry an initiation point, and a DoubleEnded tie must have
                // it in Node1's loading. Every other kind must end on a BaseHole whose loading
                // holds the point.
                if (_TieType == InholeTieType.Normal)
                {
                    messages.Add(string.Format("Tie {0} type invalid with attached initiation point", id));
                    result = false;
                }
                else if (_TieType == InholeTieType.DoubleEnded)
                {
                    if (!(_Node1 is BaseHole))
                    {
                        messages.Add(string.Format("Tie {0} DoubleEnded type not starting on Basehole", id));
                        result = false;
                    }
                    else if (!(_Node1 as BaseHole).Loading.InitPoints.Contains(_InitiationPt))
                    {
                        messages.Add(string.Format("Tie {0} DoubleEnded init point not found in node1", id));
                        result = false;
                    }
                }
                else if (!(_Node2 is BaseHole))
                {
                    messages.Add(string.Format("Tie {0} Downline ext type not ending on Basehole", id));
                    result = false;
                }
                else if (!(_Node2 as BaseHole).Loading.InitPoints.Contains(_InitiationPt))
                {
                    messages.Add(string.Format("Tie {0} DownlineExt init point not found in node1", id));
                    result = false;
                }
            }

            if (_Length < 0)
            {
                messages.Add(string.Format("Tie {0} invalid length ", GetID()));
                result = false;
            }

            return result;
        }
        #endregion

        /// <summary>
        /// These default implementations report no consumption, no product update, no EBS, zero
        /// delay and zero variance.
        /// </summary>
        public virtual void UpdateConsumption(RMConsumption consumption) { }

        public virtual void UpdateProductLength() { }

        public virtual bool IsEBS() { return false; }

        public virtual double NomDelay() { return 0.0; }
        public virtual double MeanDelay() { return 0.0; }
        public virtual double Variance() { return 0.0; }

        /// <summary>
        /// Ties report themselves as bidirectional unless a subclass overrides this.
        /// </summary>
        public virtual bool IsBidirectional() { return true; }

        /// <summary>
        /// Euclidean distance in 3D, so nodes at (0,0,0) and (3,4,0) give a length of 5.
        /// </summary>
        private void CalcLength()
        {
            double dx = _Node1.Coords.X - _Node2.Coords.X;
            double dy = _Node1.Coords.Y - _Node2.Coords.Y;
            double dz = _Node1.Coords.Z - _Node2.Coords.Z;
            _Length = Math.Sqrt((dx * dx) + (dy * dy) + (dz * dz));
        }

        /// <summary>
        /// A non-null point gets DLineExt pointed at this tie. Assigning null leaves the previous
        /// point's DLineExt as it was.
        /// </summary>
        private void SetInitiationPt(InitiationPoint initPt)
        {
            _InitiationPt = initPt;
            if (_InitiationPt != null)
            {
                _InitiationPt.DLineExt = this;
            }
        }
    }
}
