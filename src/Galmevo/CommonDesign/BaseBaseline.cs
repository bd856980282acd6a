using System;
using System.Collections.Generic;
using System.Xml;
using Galmevo.EVLibrary;
using QuateLio;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using System.Xml.Serialization;

namespace Galmevo.CommonDesign
{
    /// <summary>
    /// Pattern handles the definition of lane lines, aisles and holes.
    /// This class is the base source for Patterns.
    /// </summary>
    [XSerializable]
    public class BaseBaseline : BaseLineObj
    {
        #region constants and declarations

        /// <summary>
        /// right-click entity type precedence [static]
        /// </summary>
        private const int BASELINE_RANK = 84;
        protected string _ID = "";
        private List<BaseRow> _Rows = new List<BaseRow>();
        private bool _AllowMoves = true;

        #endregion //constants and declarations

        #region public properties

        /// <summary>
        /// The rows defined by this baseline
        /// </summary>
        public List<BaseRow> Rows
        {
            get
            {
                return _Rows;
            }
        }

        /// <summary>
        /// UI flag to prevent manual move and rotate when the baseline comes from a survey
        /// </summary>
        public bool AllowMoves
        {
            get
            {
                return _AllowMoves;
            }
            set
            {
                _AllowMoves = value;
            }
        }

        public int Count
        {
            get
            {
                return _Rows.Count;
            }
        }

        #endregion //properties

        #region constructors
        /// <summary>
        /// Basic constructor for the derived objects
        /// </summary>
        public BaseBaseline()
            : base()
        {
        }
        #endregion //constructors

        /// <summary>
        /// Connect a row to this baseline
        /// </summary>
        /// <param name="row"></param>
        public void AddRow(BaseRow row)
        {
            // Only the back-reference is set here; the row is not added to Rows, so Count and
            // IndexOf do not change.
            row.Baseline = this;
        }

        /// <summary>
        /// Clear what's been added
        /// </summary>
        public void Clear()
        {
            _Rows.Clear();
        }

        public int IndexOf(BaseRow row)
        {
            return _Rows.IndexOf(row);
        }

        /// <summary>
        /// In this context, this method updates everything from the irow'th row to the last row
        /// 
        /// It is also used to reset the layout when the lane config changes, or performing a setpattern command
        /// </summary>
        public virtual bool UpdateRowPositions(int irow, bool provUndo, bool allowAdjust, int knownRows = -1)
        {
            return false;
        }

        /// <summary>
        /// Call this before a new edit so that TakeUndoSnapShot will mark rows again.
        /// </summary>
        public void ClearUndoSnapShotFlags()
        {
            foreach (BaseRow aRow in Rows)
                aRow.UndoSnapShotFlag = false;
        }

        /// <summary>
        /// The flag makes each row and its holes marked for undo at most once until
        /// ClearUndoSnapShotFlags is called. Holes are marked before their row, and rows before
        /// startRow are not touched.
        /// </summary>
        public void TakeUndoSnapShot(int startRow)
        {
            // provisonal undo for rows and holes that change
            for (int i = startRow; i < Count; i++)
            {
                BaseRow aRow = Rows[i];
                if (!aRow.UndoSnapShotFlag)
                {
                    foreach (BaseNode aNode in aRow.Holes)
                        BlastContext.Context.UndoManager.MarkForEditUndo(aNode);
                    // row itself
                    BlastContext.Context.UndoManager.MarkForEditUndo(aRow);
                    aRow.UndoSnapShotFlag = true;
                }
            }
        }

        /// <summary>
        /// To string override to provide some type of output for this class type.
        /// </summary>
        /// <returns>This instance as a string value.</returns>
        public override string ToString()
        {
            return base.ToString();
        }

        protected override int GetRank()
        {
            return BASELINE_RANK;
        }

        public override bool CanGroup()
        {
            return false;
        }

        public override bool Delete(bool withUndo, bool massive)
        {
            // Rows are deleted from last to first, so that a row's Delete removing itself from
            // _Rows does not skip the row after it.
            for (int i = _Rows.Count - 1; i >= 0; i--)
            {
                BaseRow aRow = _Rows[i];
                aRow.Delete(withUndo, massive);
            }
            return base.Delete(withUndo, massive);
        }

        /// <summary>
        /// Only base calculations are enough for invalidating the 1D entity that indirectly controls the design
        /// </summary>
        public override void InvalidateCalculations()
        {
            base.InvalidateCalculations();
        }

        public override void AssignData(object anObj, UndoManager.AssignDataType assignType)
        {
            base.AssignData(anObj, assignType);
            BaseBaseline anotherBaseline = anObj as BaseBaseline;
            if (anotherBaseline == null)
                throw new System.ArgumentException("BaseBaseLine.AssignData anObj is not a BaseBaseline");
            // Rows and the move flag are only copied on a deep copy; other assign types take only
            // the base data. CopyList copies the row references, not the rows.
            if (assignType == UndoManager.AssignDataType.Clone)
            {
                _AllowMoves = anotherBaseline._AllowMoves;
                CalnozaUtils.CopyList(_Rows, anotherBaseline._Rows);
            }
        }

        public override void Link()
        {
            base.Link();
            // Rows copied by AssignData or read from xml still point to another baseline until
            // Link resets the back-reference.
            foreach (BaseRow row in _Rows)
                row._Baseline = this;
        }

        public override void Unlink()
        {
            base.Unlink();
        }

        /// <summary>
        /// Read our object from xml.
        /// </summary>
        /// <param name="reader">xml reader</param>
        public override void ReadXml(XmlReader reader)
        {
            XmlExtendedReader er = reader as XmlExtendedReader;

            base.ReadXml(reader);
            // Layout is the base data, then a wrapper holding AllowMoves and the Rows list. This
            // must stay in the same order as WriteXml.
            er.ReadWrapper();
            _AllowMoves = er.ReadBool("AllowMoves");
            er.ReadList("Rows", _Rows);
            er.EndWrapper();

            // Row references that fail to resolve come back as null and are dropped. This runs
            // backwards so that RemoveAt does not shift entries still to be checked.
            for (int i = _Rows.Count - 1; i >= 0; i--)
            {
                BaseRow aRow = _Rows[i];
                if (aRow == null)
                    _Rows.RemoveAt(i);
                else
                    aRow._Baseline = this;
            }
        }

        /// <summary>
        /// Write our object as xml.
        /// </summary>
        /// <param name="writer">The xml writer to use.</param>
        public override void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xw = writer as XmlExtendedWriter;

            base.WriteXml(writer);
            xw.WriteWrapper("BaseBaseline");
            xw.WriteValue("AllowMoves", _AllowMoves);
            // Rows are written as references, not inline, so each row has to be saved by its owner
            // as well.
            xw.WriteListRef("Rows", _Rows);
            xw.EndWrapper();
        }

        /// <summary>
        /// General move (needs specific start/end grip information)
        /// </summary>
        /// <param name="offset"></param>
        /// <param name="grip">0 means end, 1 means start, -1 means don't check for grip</param>
        public override void Move(T3DVector offset, int grip)
        {
            T3DTransform aTMove = new T3DTransform();

            T3DVector pivotPt = new T3DVector();
            T3DVector fixedPt = new T3DVector();
            T3DVector newStartCoords = new T3DVector(this.StartCoords);
            T3DVector newEndCoords = new T3DVector(this.EndCoords);

            StartMove();
            // With no grip the whole baseline and its rows are only translated by the offset.
            if (grip < 0)
            {
                aTMove.Translate(offset.X, offset.Y, offset.Z);
            }
            else
            {
                double oldAngle, angle;
                // Grip 0 drags the start around a fixed end, and any other grip drags the end
                // around a fixed start. fixedPt ends as the vector from the pivot to the dragged
                // end's new position.
                if (grip == 0)
                {
                    pivotPt.AssignData(this.EndCoords);
                    fixedPt.AssignData(this.StartCoords);
                    fixedPt.AddVector(offset);   // new start pos
                    fixedPt.SubVector(pivotPt);  // new new phantom pivot->start vector
                    // Seen from the end, the start lies the opposite way from the line's
                    // direction, hence adding pi.
                    oldAngle = this.HorizontalAngle + Math.PI;
                    angle = fixedPt.HorzAngle();
                    newStartCoords.AddVector(offset);
                }
                else
                {
                    pivotPt.AssignData(this.StartCoords);
                    fixedPt.AssignData(this.EndCoords);
                    fixedPt.AddVector(offset);
                    fixedPt.SubVector(pivotPt);
                    oldAngle = this.HorizontalAngle;
                    angle = fixedPt.HorzAngle();
                    newEndCoords.AddVector(offset);
                }

                // Move the pivot to the origin, undo the old bearing, set the dip to match the new
                // vector, turn to the new bearing, then move back. Skipping a zero angle only
                // avoids a rotation that does nothing.
                aTMove.Translate(-pivotPt.X, -pivotPt.Y, -pivotPt.Z); // moves to the origin
                if (oldAngle != 0)
                    aTMove.RotateAboutZ(oldAngle); // will assume the x direction
                aTMove.RotateAboutY(Math.PI / 2.0 - fixedPt.VertAngle());
                if (angle != 0)
                    aTMove.RotateAboutZ(-angle);
                aTMove.Translate(pivotPt.X, pivotPt.Y, pivotPt.Z);
            }

            aTMove.ReadyToUse();

            TransformMove(aTMove, 1.0, 0.0, null, true);

            // Setting the end points directly puts them exactly at the dragged position, whatever
            // rounding the transform introduced. The rows are then laid out again with no undo,
            // since StartMove and the transform already recorded it.
            if (grip >= 0)
            {
                this.StartCoords.AssignData(newStartCoords);
                this.EndCoords.AssignData(newEndCoords);
                UpdateRowPositions(0, false, false, -1); // with no undo and no adjustments
            }
        }

        public override void TransformMove(T3DTransform aMoveTrans, double scale, double angle, T3DTransform rotate, bool provUndo)
        {
            base.TransformMove(aMoveTrans, scale, angle, rotate, provUndo);
            // Each row moves with the same transform and then finishes its own move, before the
            // baseline is flagged as moved.
            foreach (BaseRow row in _Rows)
            {
                row.TransformMove(aMoveTrans, scale, angle, rotate, provUndo);
                row.AfterMove();
            }
            MovedFlag = true;
        }

        public override bool Verify(List<string> messages)
        {
            bool retVal = base.Verify(messages);
            for (int i = 0; i < _Rows.Count; i++)
            {
                // One row can add two messages, one for a broken back-reference and one for a
                // missing owner. The result is false if any check fails.
                if (_Rows[i]._Baseline != this)
                {
                    messages.Add(String.Format("Baseline {0} row {1} not connected", _ID, i));
                    retVal = false;
                }
                if (Owner != null && !Owner.Contains(_Rows[i]))
                {
                    messages.Add(String.Format("Baseline {0} orphan row", this.GetID()));
                    retVal = false;
                }
            }
            return retVal;
        }
        public override void AfterPaste()
        {
            // After a paste, rows the owner does not contain are dropped, and with no owner every
            // row is dropped. This runs backwards so the removals do not skip entries.
            for (int i = _Rows.Count - 1; i >= 0; i--)
                if (Owner == null || !Owner.Contains(_Rows[i]))
                    _Rows.RemoveAt(i);
        }
    }
}
