/*
 * Models a row of holes that belongs to a baseline. The row keeps an ordered list of BaseNode
 * holes, and each hole points back to the row through _Row. Setting Baseline unlinks the row from
 * its old baseline's Rows list and links it into the new one, and Link and Unlink keep every
 * hole's back reference in step. CalculatePosition fits a least-squares line through the holes'
 * plan positions, projects each hole onto it, sets StartCoords and EndCoords, and sorts the holes
 * along the row. Delete removes the holes, then the row, then has the baseline recompute its row
 * positions.
 */
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.RMLibrary;
using QuateLio;
using static QuateLio.UndoManager;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Galmevo.CommonDesign
{
    /// <summary>
    /// Class representing a row of holes.
    /// </summary>
    [XSerializable]
    public class BaseRow : BaseLineObj
    {
        #region Public Data

        /// <summary>Set once the row and its holes are marked for undo in the current edit (see BaseBaseline.TakeUndoSnapShot).</summary>
        public bool UndoSnapShotFlag { get; set; }

        /// <summary>
        /// Returns the internal list itself, so adding a hole through it skips the _Row back
        /// reference that AddHole sets.
        /// </summary>
        public List<BaseNode> Holes { get { return _Holes; } }
        /// <summary>
        /// The setter goes through SetBaseline, so membership in the baseline's Rows list follows
        /// the assignment.
        /// </summary>
        public BaseBaseline Baseline { get { return _Baseline; } set { SetBaseline(value); } }
        public string ID { get { return _ID; } set { _ID = value; } }

        /// <summary>
        /// Starts as the empty-Guid string set in the constructor, and ReadXml keeps that value
        /// when the file has no GlobalId.
        /// </summary>
        public string GlobalId
        {
            get { return this._GlobalId; }
            set { this._GlobalId = value; }
        }

        public int Count { get { return _Holes.Count; } }

        #endregion

        #region Private Data

        private string _ID = "";

        /// <summary>
        /// GetRank returns this value for rows, while ties return 64.
        /// </summary>
        private const int ROW_RANK = 80;
        /// <summary>
        /// Scratch data passed as a plain object to the minimiser callback CalRowPosFtn: the holes,
        /// their centroid and two vectors reused in each evaluation.
        /// </summary>
        private class CalRowPosData
        {
            public List<BaseNode> Nodes;
            public T3DVector Pt1 = new T3DVector();
            public T3DVector Pt2 = new T3DVector();
            public T3DVector CentrePt = new T3DVector();
        }

        /// <summary>
        /// AssignData for undo and AfterPaste write this field directly, without Link or Unlink, so
        /// no Rows list changes there.
        /// </summary>
        internal BaseBaseline _Baseline;
        protected List<BaseNode> _Holes = new List<BaseNode>();
        /// <summary>
        /// Row position in the baseline's Rows list. Unlink records it so that Link can put the row
        /// back in the same place, and -1 makes Link append the row instead.
        /// </summary>
        private int _Index;
        private string _GlobalId;
        #endregion

        #region Constructor
        public BaseRow()
            : base()
        {
            this._GlobalId = Guid.Empty.ToString();
        }
        #endregion

        #region Public Methods

        public bool HasSelected()
        {
            foreach (BaseNode node in _Holes)
            {
                if (node.Selected)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Sets the hole's back reference before storing it. With fromStart the hole goes to index
        /// 0, otherwise it goes to the end, and a hole added twice appears twice.
        /// </summary>
        public void AddHole(BaseNode ahole, bool fromStart = false)
        {
            ahole._Row = this;
            if (fromStart)
            {
                this._Holes.Insert(0, ahole);
            }
            else
            {
                this._Holes.Add(ahole);
            }
        }

        public void ClearHoles()
        {
            _Holes.Clear();
        }

        /// <summary>
        /// With fewer than two holes no line can be fitted, so StartCoords, EndCoords, the notional
        /// coordinates and the order are all left unchanged.
        /// </summary>
        public void CalculatePosition()
        {
            if (Count < 2)
            {
                return;
            }

            // The centroid is the mean of all hole coordinates, Z included. For holes at (0,0),
            // (4,0) and (8,3) it is (4,1).
            CalRowPosData data = new CalRowPosData();
            data.Nodes = _Holes;
            data.CentrePt.Zero();
            foreach (BaseNode node in _Holes)
            {
                data.CentrePt.AddVector(node.Coords);
            }
            data.CentrePt.Scale(1.0 / System.Convert.ToDouble(Count));

            // Finds the hole farthest in plan from the centroid, since its direction is a good
            // first guess for the row direction. The comparison is strict, so on a tie the earlier
            // hole wins.
            double radsqr = 0.0;
            int biggest = 0;
            for (int i = 0; i < Count; i++)
            {
                data.Pt1.AssignData(_Holes[i].Coords);
                data.Pt1.SubVector(data.CentrePt);
                data.Pt1.Z = 0.0;
                if (data.Pt1.Magnitude() > radsqr)
                {
                    biggest = i;
                    radsqr = data.Pt1.Magnitude();
                }
            }
            data.Pt1.AssignData(_Holes[biggest].Coords);
            data.Pt1.SubVector(data.CentrePt);
            // The search starts at the horizontal angle of that offset, and the first bracket
            // spans 0.05 radians past it.
            double theta = data.Pt1.HorzAngle();
            double theta1 = theta;
            double theta2 = theta1 + 0.05;
            double fxmin = 0.0;
            // BracketData widens the interval until it holds a minimum of CalRowPosFtn, then
            // FunctionMin refines theta inside it to a tolerance of 0.0001.
            CalnozaUtils.BracketData(ref theta1, ref theta2, ref fxmin,
                                   new FunctionOfX(CalRowPosFtn), data);
            CalnozaUtils.FunctionMin(theta1, theta2, fxmin, 0.0001, new FunctionOfX(CalRowPosFtn), ref theta, data);

            double parmin = 0.0;
            double parmax = 0.0;

            // The unit direction is (sin θ, cos θ, 0), so θ = 0 points along +Y and θ = π/2 points
            // along +X.
            data.Pt1.AssignValues(Math.Sin(theta), Math.Cos(theta), 0.0);
            // Each hole's plan offset is projected onto the direction. par is the signed distance
            // along the row, and the notional point is centroid + par·direction, so it lies on the
            // line at the centroid's height.
            foreach (BaseNode node in _Holes)
            {
                data.Pt2.AssignData(node.Coords);
                data.Pt2.Z = 0.0;
                data.Pt2.SubVector(data.CentrePt);
                double par = data.Pt2.DotProduct(data.Pt1);
                data.Pt2.AssignData(data.Pt1);
                data.Pt2.Scale(par);
                data.Pt2.AddVector(data.CentrePt);
                node.NotionalCoords = data.Pt2;
                if (par > parmax)
                {
                    parmax = par;
                }
                if (par < parmin)
                {
                    parmin = par;
                }
            }
            // The projections of offsets from the mean sum to zero, so parmin ≤ 0 ≤ parmax and
            // both can start at 0. For projections of -4, 0 and 4 the row runs from centroid -
            // 4·direction to centroid + 4·direction.
            data.Pt2.AssignData(data.Pt1);
            data.Pt2.Scale(parmin);
            data.Pt2.AddVector(data.CentrePt);
            StartCoords.AssignData(data.Pt2);
            data.Pt2.AssignData(data.Pt1);
            data.Pt2.Scale(parmax);
            data.Pt2.AddVector(data.CentrePt);
            EndCoords.AssignData(data.Pt2);

            // The holes are moved into row-local coordinates and then sorted by ascending local X
            // with pairwise swaps. The lcoord entries are swapped alongside the holes so that each
            // comparison stays matched to its hole.
            T3DTransform transRow = MakeLCSTransform();
            T3DVector[] lcoord = new T3DVector[Count];
            for (int i = 0; i < Count; i++)
            {
                lcoord[i] = transRow.Invert(_Holes[i].Coords);
            }
            for (int i = 0; i < (Count - 1); i++)
            {
                for (int j = (i + 1); j < Count; j++)
                {
                    if (lcoord[i].X > lcoord[j].X)
                    {
                        BaseNode node = _Holes[i];
                        _Holes[i] = _Holes[j];
                        _Holes[j] = node;
                        T3DVector vec = lcoord[i];
                        lcoord[i] = lcoord[j];
                        lcoord[j] = vec;
                    }
                }
            }
        }

        /// <summary>
        /// Zero-based position in the baseline's Rows. It returns -1 when there is no baseline or
        /// when the row is not in the list.
        /// </summary>
        public int RowIndex()
        {
            if (Baseline == null)
            {
                return -1;
            }

            return Baseline.Rows.IndexOf(this);
        }

        /// <summary>
        /// One-based number counted from the far end. With 5 rows, index 0 gives 5 and index 4
        /// gives 1, and -1 means the row has no baseline or is not listed.
        /// </summary>
        public int GetRevRowNum()
        {
            if (_Baseline != null)
            {
                int rowIndex = Baseline.Rows.IndexOf(this);
                if (rowIndex > -1)
                {
                    return Baseline.Rows.Count - rowIndex;
                }
            }
            return -1;
        }

        /// <summary>
        /// One-based number, so index 0 gives 1. It returns -1 when the row has no baseline or is
        /// not listed.
        /// </summary>
        public int GetRowNum()
        {
            if (_Baseline != null)
            {
                int rowIndex = Baseline.Rows.IndexOf(this);
                if (rowIndex > -1)
                {
                    return rowIndex + 1;
                }
            }
            return -1;
        }

        /// <summary>
        /// Resets each hole's notional position to its actual coordinates, which undoes the
        /// projection made by CalculatePosition.
        /// </summary>
        public void SetNotionalNodeCoords()
        {
            foreach (BaseNode node in _Holes)
            {
                node.SetNotionalNodeCoords(node.Coords);
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Unlink runs while _Baseline still names the old baseline, so the row leaves the old Rows
        /// list. _Index is then set to -1, so Link appends the row to the end of the new baseline's
        /// Rows.
        /// </summary>
        private void SetBaseline(BaseBaseline baseline)
        {
            Unlink();
            _Baseline = baseline;
            _Index = -1;
            Link();
        }

        /// <summary>
        /// Each cross product of a plan offset (x, y) with the unit direction has squared length
        /// (x·cos θ - y·sin θ)², which is the squared perpendicular distance to the line. The sum
        /// is therefore least at the best-fit direction. For offsets (0, 2) and (0, -2) it is 0 at
        /// θ = 0 and 8 at θ = π/2.
        /// </summary>
        private double CalRowPosFtn(double theta, object dataBlock)
        {
            double result = 0.0;
            CalRowPosData data = dataBlock as CalRowPosData;
            data.Pt1.AssignValues(Math.Sin(theta), Math.Cos(theta), 0.0);
            foreach (BaseNode node in data.Nodes)
            {
                data.Pt2.AssignData(node.Coords);
                data.Pt2.Z = 0.0;
                data.Pt2.SubVector(data.CentrePt);
                data.Pt2 = data.Pt2.CrossProduct(data.Pt1);
                result = result + data.Pt2.MagnitudeSqr();
            }
            return result;
        }

        public override string ToString()
        {
            return base.ToString();
        }
        #endregion

        #region Polymorphic Methods
        public override bool CanGroup() { return false; }

        protected override int GetRank() { return ROW_RANK; }

        public override bool Delete(bool withUndo, bool massive)
        {
            bool result;
            BaseBaseline baseline;

            // Holes are deleted from last to first, so indices stay valid if a hole's delete
            // removes that hole from this list.
            for (int i = (Count - 1); i >= 0; i--)
            {
                Holes[i].Delete(withUndo, massive);
            }

            // The row's index and baseline are captured before base.Delete, because the row's
            // links can change during the delete.
            _Index = RowIndex();
            baseline = Baseline;
            result = base.Delete(withUndo, massive);
            if (baseline != null)
            {
                // Row positions are recomputed unless the row was at or past the end of the list.
                // An index of -1, for a row not in Rows, also passes the check. With undo, the
                // rows are snapshotted from index 0 before UpdateRowPositions changes them.
                if (_Index < baseline.Count)
                {
                    if (withUndo)
                    {
                        baseline.ClearUndoSnapShotFlags();
                        baseline.TakeUndoSnapShot(0);
                    }

                    baseline.UpdateRowPositions(0, false, true);
                }
            }
            return result;
        }

        public override void InvalidateCalculations()
        {
            base.InvalidateCalculations();
        }

        /// <summary>
        /// ID is copied for every assign type. The baseline link, holes and GlobalId are copied
        /// only for Undo, and the baseline is assigned directly without relinking.
        /// </summary>
        public override void AssignData(object anObj, AssignDataType assignType)
        {
            base.AssignData(anObj, assignType);
            BaseRow row = anObj as BaseRow;
            if (row == null)
            {
                throw new Exception("BaseRow.AssignData anObj is not a BaseRow");
            }

            this._ID = row._ID;
            if (assignType == AssignDataType.Undo)
            {
                _Baseline = row._Baseline;
                CalnozaUtils.CopyList(_Holes, row._Holes);
                this._GlobalId = row._GlobalId;
            }
        }

        /// <summary>
        /// Reads ID, Holes and GlobalId inside one wrapper, in the order WriteXml writes them.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            XmlExtendedReader erdr = reader as XmlExtendedReader;
            base.ReadXml(reader);
            erdr.ReadWrapper();

            _ID = erdr.ReadString("ID");
            erdr.ReadList("Holes", (IList)_Holes);
            this._GlobalId = erdr.ReadString("GlobalId", this._GlobalId);
            erdr.EndWrapper();
            // Null entries are dropped and the rest get their back reference. Walking backwards
            // means RemoveAt never shifts an entry that has not been visited yet.
            for (int i = (_Holes.Count - 1); i >= 0; i--)
            {
                BaseNode hole = _Holes[i];
                if (hole == null)
                {
                    _Holes.RemoveAt(i);
                }
                else
                {
                    hole._Row = this;
                }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter wrtr = writer as XmlExtendedWriter;
            base.WriteXml(writer);

            wrtr.WriteWrapper("BaseRow");

            wrtr.WriteValue("ID", _ID);
            wrtr.WriteList("Holes", _Holes);
            wrtr.WriteValue("GlobalId", this._GlobalId);

            wrtr.EndWrapper();
        }

        /// <summary>
        /// Reinserts the row at the index recorded by Unlink, or appends it when the index is -1.
        /// The index must not exceed Rows.Count at this point, or List.Insert throws.
        /// </summary>
        public override void Link()
        {
            base.Link();

            if (Baseline != null)
            {
                if (_Index > -1)
                {
                    Baseline.Rows.Insert(_Index, this);
                }
                else
                {
                    Baseline.Rows.Add(this);
                }
            }
            foreach (BaseNode node in _Holes)
            {
                node._Row = this;
            }
        }

        /// <summary>
        /// Records the row's index before removing it, so a following Link restores the same order.
        /// The holes' back references are cleared but the holes stay in _Holes.
        /// </summary>
        public override void Unlink()
        {
            base.Unlink();

            if (Baseline != null)
            {
                _Index = Baseline.Rows.IndexOf(this);
                if (_Index >= 0)
                {
                    Baseline.Rows.Remove(this);
                }
            }
            foreach (BaseNode node in _Holes)
            {
                node._Row = null;
            }
        }

        /// <summary>
        /// A negative grip translates the whole row by the offset. Grip 0 drags the start while the
        /// end stays fixed, and any other grip drags the end while the start stays fixed.
        /// </summary>
        public override void Move(T3DVector offset, int grip)
        {
            T3DTransform moveTrans = new T3DTransform();
            T3DVector fixPoint = new T3DVector();
            T3DVector cvec = new T3DVector();
            T3DVector newStart = new T3DVector(this.StartCoords);
            T3DVector newEnd = new T3DVector(this.EndCoords);
            this.StartMove();

            if (grip < 0)
            {
                moveTrans.Translate(offset.X, offset.Y, offset.Z);
            }
            else
            {
                double oldangle, newangle;
                if (grip == 0)
                {
                    fixPoint.AssignData(this.EndCoords);
                    cvec.AssignData(this.StartCoords);
                    cvec.AddVector(offset);
                    cvec.SubVector(fixPoint);

                    // Dragging the start measures the direction from the end, so the row's own
                    // horizontal angle is turned by π.
                    oldangle = this.HorizontalAngle + Math.PI;
                    newangle = cvec.HorzAngle();

                    newStart.AddVector(offset);
                }
                else
                {
                    fixPoint.AssignData(this.StartCoords);
                    cvec.AssignData(this.EndCoords);
                    cvec.AddVector(offset);
                    cvec.SubVector(fixPoint);

                    oldangle = this.HorizontalAngle;
                    newangle = cvec.HorzAngle();

                    newEnd.AddVector(offset);
                }
                // The transform moves the fixed point to the origin, rotates out the old
                // horizontal angle, and rotates about Y by PI_2 minus the new vector's vertical
                // angle. It then rotates in the new horizontal angle and moves the fixed point
                // back. A rotation is skipped when its angle is exactly 0.
                moveTrans.Translate(-fixPoint.X, -fixPoint.Y, -fixPoint.Z);

                if (oldangle != 0.0)
                {
                    moveTrans.RotateAboutZ(oldangle);
                }
                moveTrans.RotateAboutY(EVGeometricAlgor.PI_2 - cvec.VertAngle());
                if (newangle != 0.0)
                {
                    moveTrans.RotateAboutZ(-newangle);
                }
                moveTrans.Translate(fixPoint.X, fixPoint.Y, fixPoint.Z);
            }
            // The move is applied with scale 1, angle 0, no separate rotation and undo enabled.
            moveTrans.ReadyToUse();
            TransformMove(moveTrans, 1.0, 0.0, null, true);
        }

        /// <summary>
        /// Applies the same transform to the row and then to each hole, calling AfterMove on each
        /// hole after it moves.
        /// </summary>
        public override void TransformMove(T3DTransform aMoveTrans, double scale, double angle, T3DTransform rotate, bool provUndo)
        {
            base.TransformMove(aMoveTrans, scale, angle, rotate, provUndo);
            foreach (BaseNode node in _Holes)
            {
                node.TransformMove(aMoveTrans, scale, angle, rotate, provUndo);
                node.AfterMove();
            }

            MovedFlag = true;
        }

        /// <summary>
        /// Collects every failure instead of stopping at the first one. A hole fails if its back
        /// reference is wrong or if it is missing from Owner, and the baseline fails if it does not
        /// list this row or is missing from Owner.
        /// </summary>
        public override bool Verify(List<string> messages)
        {
            bool result = base.Verify(messages);

            for (int i = 0; i < _Holes.Count; i++)
            {
                if (_Holes[i]._Row != this)
                {
                    messages.Add(string.Format("Row {0} hole {1} not connected", _ID, i));
                    result = false;
                }
                if (Owner != null)
                {
                    if (!Owner.Contains(_Holes[i]))
                    {
                        messages.Add(string.Format("Row {0} orphan hole", GetID()));
                        result = false;
                    }
                }
            }

            if (_Baseline != null)
            {
                if (!_Baseline.Rows.Contains(this))
                {
                    messages.Add(string.Format("Row {0} invalid baseline link", _ID));
                    result = false;
                }
                if (Owner != null)
                {
                    if (!Owner.Contains(_Baseline))
                    {
                        messages.Add(string.Format("Row {0} orphan baseline link", GetID()));
                        result = false;
                    }
                }
            }

            return result;
        }

        public override string GetID()
        {
            return _ID;
        }

        /// <summary>
        /// After a paste the row keeps only links to objects in its new Owner. With no Owner, the
        /// baseline link and every hole are dropped, and the holes are removed from last to first
        /// so that indices stay valid.
        /// </summary>
        public override void AfterPaste()
        {
            if (Owner == null || (_Baseline != null && !Owner.Contains(_Baseline)))
            {
                _Baseline = null;
            }

            for (int i = _Holes.Count - 1; i >= 0; i--)
            {
                if (Owner == null || !Owner.Contains(_Holes[i]))
                {
                    _Holes.RemoveAt(i);
                }
            }
        }
        #endregion
    }
}
