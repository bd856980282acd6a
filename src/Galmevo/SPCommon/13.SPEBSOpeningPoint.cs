/*
 * Assigns firing times to the holes of the owning SPBlast from a timing origin at Coords, the
 * inherited bearing, burden and spacing, and a delay for each of burden and spacing. ProgramBlast
 * runs only when RequiresReCalc is set or an undo is under way. It picks the holes that contain
 * EBS, share this point's PolyOrder and lie inside Polygon (when there is one), and asks before
 * overwriting manually timed holes. It records manual holes being retimed for undo, then times
 * each chosen hole with CalcTime plus an offset and invalidates cached results. Move edits
 * position or bearing, ReadXml/WriteXml persist the state, and PrintRender draws labelled spacing
 * and burden arrows.
 */
using System.Collections.Generic;
using System;
using System.Xml.Serialization;
using Calnoza.Utils.IO;
using System.Xml;
using Calnoza.Utils;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Entities;
using Galmevo.CommonDesign;
using Galmevo.WinForms;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon
{
    [XSerializable]
    public class SPEBSOpeningPoint : EVOrthogonalPoint, IEBSTimingObject, IXmlSerializable
    {
        /// <summary>
        /// When true, CalcTime adds absolute per-axis times, so delays grow outward on both sides
        /// of the origin, and ProgramBlast first snaps the origin to the nearest qualifying hole.
        /// </summary>
        protected bool _OpenHere;
        /// <summary>
        /// Extra time added to every programmed hole; ProgramBlast treats a negative value as zero.
        /// </summary>
        private double _Offset;
        /// <summary>
        /// Horizon number used when reading and setting hole program state; the array index used is
        /// Horizon - 1, and a value of zero or less makes the manual-time checks look at every
        /// horizon of a hole.
        /// </summary>
        private int _Horizon;
        protected double _BurdenDelay;
        protected double _SpacingDelay;

        public SPEBSOpeningPoint()
            : base()
        {

        }

        public SPEBSOpeningPoint(T3DVector aPt, ILayer alayer)
            : base(aPt, alayer)
        {

        }

        public bool OpenHere
        {
            get
            {
                return _OpenHere;
            }
            set
            {
                _OpenHere = value;
            }
        }

        public double Offset
        {
            get
            {
                return _Offset;
            }
            set
            {
                _Offset = value;
            }
        }

        public int Horizon
        {
            get
            {
                return _Horizon;
            }
            set
            {
                _Horizon = value;
            }
        }

        public double BurdenDelay
        {
            get
            {
                return _BurdenDelay;
            }
            set
            {
                _BurdenDelay = value;
            }
        }

        public double SpacingDelay
        {
            get
            {
                return _SpacingDelay;
            }
            set
            {
                _SpacingDelay = value;
            }
        }


        /// <summary>
        /// Reads values in exactly the order WriteXml writes them, including the inherited bearing,
        /// burden and spacing, so the two methods must be changed together.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            var xReader = reader as XmlExtendedReader;
            _Offset = xReader.ReadDouble("Offset");
            _Horizon = xReader.ReadInt("Horizon");
            _OpenHere = xReader.ReadBool("OpenHere");
            _Bearing = xReader.ReadDouble("Bearing");
            _BurdenDelay = xReader.ReadDouble("BurdenDelay");
            _SpacingDelay = xReader.ReadDouble("SpacingDelay");
            _Burden = xReader.ReadDouble("Burden");
            _Spacing = xReader.ReadDouble("Spacing");

        }

        /// <summary>
        /// Element order here must match ReadXml.
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            var xWriter = writer as XmlExtendedWriter;
            xWriter.WriteValue("Offset", _Offset);
            xWriter.WriteValue("Horizon", _Horizon);
            xWriter.WriteValue("OpenHere", _OpenHere);
            xWriter.WriteValue("Bearing", _Bearing);
            xWriter.WriteValue("BurdenDelay", _BurdenDelay);
            xWriter.WriteValue("SpacingDelay", _SpacingDelay);
            xWriter.WriteValue("Burden", _Burden);
            xWriter.WriteValue("Spacing", _Spacing);
        }

        /// <summary>
        /// Reports whether any hole that ProgramBlast would select already has a manual time.
        /// Returns true at the first SPHole that contains EBS, is manual, has the same PolyOrder
        /// and lies inside Polygon within a 1e-06 tolerance (any position when Polygon is null).
        /// </summary>
        public bool HasManualTimes()
        {
            bool isProgrammed = false;
            foreach (BaseNode hole in ((SPBlast)Owner).Nodes)
            {
                if (hole is SPHole)
                {
                    SPHole aHole = hole as SPHole;

                    // 4.5 has onlu one horizon per object.
                    var h = Horizon - 1;
                    // Example: Horizon 2 checks HorizonProgramState[1] only; Horizon 0 counts the
                    // hole as manual if any of its horizons is Manual.
                    if (h < 0)
                    {
                        foreach (HoleProgramState mp in aHole.HorizonProgramState)
                        {
                            if (mp == HoleProgramState.Manual)
                            {
                                isProgrammed = true;
                                break;
                            }
                        }
                    }
                    else
                        isProgrammed = aHole.HorizonProgramState[h] == HoleProgramState.Manual;

                    if (aHole.ContainsEBS() && isProgrammed && PolyOrder == aHole.PolyOrder
                        && (Polygon == null || EVGeometricAlgor.Is2DPtInside(Polygon.CoordsList, aHole.Coords, 1e-06)))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds the timing and EBS timing-object invalidation sets to the base ones, so dependent
        /// timing is recomputed after this point changes.
        /// </summary>
        public override void InvalidateCalculations()
        {
            base.InvalidateCalculations();
            Invalidate(SPInvalidationSet.INVLD_TIMING);
            Invalidate(SPInvalidationSet.INVLD_EBSTIMINGOBJ);
        }

        /// <summary>
        /// StartMove and AfterMove bracket every change. Grip 2 drags the bearing handle and
        /// changes only _Bearing; every other grip translates the point by the offset.
        /// </summary>
        public override void Move(T3DVector offset, int grip)
        {
            StartMove();
            if (grip == 2)
            {
                // We need the new position of the end to calculate the new...
                PolarVector spacingPV = new PolarVector();
                // The handle sits 3 × burden from the point along the bearing, horizontal because
                // the vertical angle is PI/2.
                spacingPV.AssignFromAngles(_Bearing, Math.PI / 2, _Burden * 3);
                T3DVector end = new T3DVector();
                spacingPV.GetEndPoint(end);
                end.AddVector(offset);
                // Normalising and rescaling to 3 × burden keeps the handle length fixed, so a drag
                // changes only the direction. Example: burden 2, handle (6,0,0), drag (0,6,0),
                // giving (6,6,0), then length 6 at 45°.
                end.Normalize();
                end.Scale(_Burden * 3);
                spacingPV.AssignEnd(end);

                _Bearing = spacingPV.HorzAngle();
            }
            else
                _Coords.AddVector(offset);

            AfterMove();
        }

        public override string ToString()
        {
            return SPCommon.Properties.StrResources.stEBSOpeningPointToString;
        }

        /// <summary>
        /// Draws an arrow from the point to the spacing end, labelled with the spacing delay and
        /// spacing length, then an arrow to the burden end, labelled with the burden delay and
        /// burden length. Black-and-white viewports use the BW pen and brush; otherwise the Enabled
        /// flag chooses the pen and brush.
        /// </summary>
        public override void PrintRender(System.Drawing.Graphics gr, System.Drawing.Rectangle rect, IScalePrintViewport viewport, float screenPrint)
        {
            System.Drawing.Pen pen;
            System.Drawing.Brush brush;
            if (viewport.BlackAndWhite)
            {
                pen = BWPen;
                brush = BWBrush;
            }
            else
            {
                pen = _Enabled ? EnabledPen : DisabledPen;
                brush = _Enabled ? EnabledBrush : DisabledBrush;
            }

            // Arrowheads are 4 pixels long with barbs offset sideways by 0.7 of that. Example: an
            // arrow pointing right puts its barbs at (-4, +2.8) and (-4, -2.8) from the tip.
            float arrowLen = 4;
            float sweep = 0.7f;
            var pt1 = viewport.WorldToRect(Coords, rect);
            var pt2 = viewport.WorldToRect(GetSpacingEnd(), rect);

            float dx = pt2.X - pt1.X;
            float dy = pt2.Y - pt1.Y;

            float len = (float)Math.Sqrt(dx * dx + dy * dy);
            // A zero-length spacing arrow ends drawing here, so the burden arrow is skipped as
            // well.
            if (len == 0)
                return;
            // This angle is taken from the spacing arrow and is reused for the burden labels
            // further down.
            float rotAngle = (float)Math.Atan2(dy, dx);

            dx /= len;
            dy /= len;

            gr.DrawLine(pen, pt1, pt2);
            gr.DrawLine(pen, pt2, new System.Drawing.Point(Convert.ToInt32(pt2.X - arrowLen * (dx + dy * sweep)), Convert.ToInt32(pt2.Y + arrowLen * (dx * sweep - dy))));
            gr.DrawLine(pen, pt2, new System.Drawing.Point(Convert.ToInt32(pt2.X - arrowLen * (dx - dy * sweep)), Convert.ToInt32(pt2.Y - arrowLen * (dx * sweep + dy))));

            // Delays print as whole numbers followed by "ms" (25.4 becomes "25ms"); lengths print
            // to one decimal in the display units.
            String tmpStr = _SpacingDelay.ToString("f0") + "ms";
            String tmpStr2 = QuateLio.UnitsMgr.DisplayStrWithUnits(_Spacing, QuateLio.UnitType.Length, "f1");
            GDIGraphicsUtils.RotateText(gr, viewport.TextPrintFont, brush, tmpStr, (pt1.X + pt2.X) / 2, (pt1.Y + pt2.Y) / 2, rotAngle, System.Drawing.StringAlignment.Center, System.Drawing.StringAlignment.Near);
            GDIGraphicsUtils.RotateText(gr, viewport.TextPrintFont, brush, tmpStr2, (pt1.X + pt2.X) / 2, (pt1.Y + pt2.Y) / 2, rotAngle, System.Drawing.StringAlignment.Center, System.Drawing.StringAlignment.Far);

            // The burden arrow starts from the same pt1 and reuses the unit-vector and arrowhead
            // arithmetic used for the spacing arrow.
            pt2 = viewport.WorldToRect(GetBurdenEnd(), rect);

            dx = pt2.X - pt1.X;
            dy = pt2.Y - pt1.Y;

            len = (float)Math.Sqrt(dx * dx + dy * dy);
            if (len == 0)
                return;

            dx /= len;
            dy /= len;
            gr.DrawLine(pen, pt1, pt2);
            gr.DrawLine(pen, pt2, new System.Drawing.Point(Convert.ToInt32(pt2.X - arrowLen * (dx + dy * sweep)), Convert.ToInt32(pt2.Y + arrowLen * (dx * sweep - dy))));
            gr.DrawLine(pen, pt2, new System.Drawing.Point(Convert.ToInt32(pt2.X - arrowLen * (dx - dy * sweep)), Convert.ToInt32(pt2.Y - arrowLen * (dx * sweep + dy))));

            tmpStr = _BurdenDelay.ToString("f0") + "ms";
            tmpStr2 = QuateLio.UnitsMgr.DisplayStrWithUnits(_Burden, QuateLio.UnitType.Length, "f1");
            GDIGraphicsUtils.RotateText(gr, viewport.TextPrintFont, brush, tmpStr, (pt1.X + pt2.X) / 2, (pt1.Y + pt2.Y) / 2, rotAngle, System.Drawing.StringAlignment.Far, System.Drawing.StringAlignment.Center);
            GDIGraphicsUtils.RotateText(gr, viewport.TextPrintFont, brush, tmpStr2, (pt1.X + pt2.X) / 2, (pt1.Y + pt2.Y) / 2, rotAngle, System.Drawing.StringAlignment.Near, System.Drawing.StringAlignment.Center);
        }

        /// <summary>
        /// Returns the firing time of coords relative to timingRefPt: its projection on burdenVect
        /// divided by _Burden times _BurdenDelay, plus its projection on spacingVect divided by
        /// _Spacing times _SpacingDelay. The direction vectors are expected to be unit length.
        /// </summary>
        double CalcTime(T3DVector coords, T3DVector timingRefPt, T3DVector burdenVect, T3DVector spacingVect)
        {

            T3DVector holePt = new T3DVector(coords);
            holePt.SubVector(timingRefPt);

            // Zero burden or spacing would divide by zero, so every hole gets time 0 instead.
            if (_Burden == 0 || _Spacing == 0)
                return 0;

            // Example: burden 4, spacing 5, delays 25 and 17, and a hole at +8 along burdenVect
            // and -10 along spacingVect. This branch gives 50 + 34 = 84; the signed form below
            // gives 50 - 34 = 16.
            if (_OpenHere)
                return Math.Abs(holePt.DotProduct(burdenVect) / _Burden * _BurdenDelay) + Math.Abs(holePt.DotProduct(spacingVect) / _Spacing * _SpacingDelay);

            return holePt.DotProduct(burdenVect) / _Burden * _BurdenDelay + holePt.DotProduct(spacingVect) / _Spacing * _SpacingDelay;
        }

        /// <summary>
        /// Problems is appended to for each hole whose time plus loading offset would exceed the
        /// blaster model's maximum delay; such holes are left without a new time.
        /// </summary>
        public void ProgramBlast(List<string> problems)
        {
            // Skips the work when nothing has changed, except during an undo, when timing is
            // always recomputed.
            if (!RequiresReCalc && !((Owner.UndoManager as QuateLio.UndoManager)?.InUndo ?? false))
                return;

            RequiresReCalc = false;
            // Unit axes rotated by -bearing about Z. Every CalcTime call below passes the rotated
            // Y axis as burdenVect and the rotated X axis as spacingVect.
            T3DVector origBurdenUnitVector = new T3DVector(T3DVector.XUnitVector);
            origBurdenUnitVector.Rotate(T3DVector.ZUnitVector, -_Bearing);
            T3DVector origSpacingUnitVector = new T3DVector(T3DVector.YUnitVector);
            origSpacingUnitVector.Rotate(T3DVector.ZUnitVector, -_Bearing);


            T3DVector openingPos = new T3DVector();
            T3DVector bestHole = new T3DVector();
            T3DVector coords = new T3DVector();

            List<SPHole> holeList = new List<SPHole>();

            // manualOverride true means holes with manual times are left alone. Answering Yes to
            // the prompt clears it so those holes are retimed; no prompt is shown during undo.
            bool manualOverride = !ApplyToManuallyTimed;
            if (HasManualTimes() && !ApplyToManuallyTimed && !((Owner.UndoManager as QuateLio.UndoManager)?.InUndo ?? false))
            {
                if (System.Windows.Forms.DialogResult.Yes == DevExpress.XtraEditors.XtraMessageBox.Show(StrResources.stAskApplyToManual, StrResources.stTimingLineCalc, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation))
                    manualOverride = false;
            }

            // ApplyToManuallyTimed is consumed here, so it affects only this one run.
            ApplyToManuallyTimed = false;

            //This code first marks the holelist as undoable.
            var holesInvolved = new List<BaseNode>();
            foreach (BaseNode hole in ((SPBlast)Owner).Nodes)
            {
                bool isProgrammed = false;
                if (hole is SPHole)
                {
                    SPHole aHole = hole as SPHole;

                    // 4.5 has onlu one horizon per object.
                    var h = Horizon - 1;
                    bool holeProgrammed = true;
                    // For each hole, isProgrammed marks a manual time and holeProgrammed marks
                    // that the hole may be retimed; a manual hole under manualOverride is
                    // excluded.
                    if (h < 0)
                    {
                        foreach (HoleProgramState mp in aHole.HorizonProgramState)
                        {
                            if (mp == HoleProgramState.Manual)
                            {
                                isProgrammed = true;
                                if (manualOverride)
                                {
                                    holeProgrammed = false;
                                    break;
                                }
                            }
                        }
                    }
                    else if (aHole.HorizonProgramState[h] == HoleProgramState.Manual)
                    {
                        isProgrammed = true;
                        holeProgrammed = !manualOverride;
                    }

                    // Only manual holes that will be overwritten need an undo snapshot.
                    if (isProgrammed & holeProgrammed)
                        holesInvolved.Add(aHole);

                    if (aHole.ContainsEBS() && holeProgrammed && PolyOrder == aHole.PolyOrder
                            && (Polygon == null || EVGeometricAlgor.Is2DPtInside(Polygon.CoordsList, aHole.Coords, 1e-06)))
                    {
                        holeList.Add(aHole);
                        // Selected holes lose their existing EBS programming before new times are
                        // computed.
                        aHole.UnProgramEBS();
                    }

                }
            }

            var transactionInProgress = false;
            if (holesInvolved.Count > 0)
            {
                // Opens and commits its own transaction only when none is already open; otherwise
                // the undo marks join the enclosing transaction.
                if (!Owner.UndoManager.InTransaction())
                {
                    transactionInProgress = true;
                    Owner.UndoManager.BeginTransaction(StrResources.stUndoManualTiming);
                }

                foreach (BaseHole hole in holesInvolved)
                    Owner.UndoManager.MarkForEditUndo(hole);

                if (transactionInProgress)
                    Owner.UndoManager.CommitTransaction();
            }

            // Time to justify the opening point.
            // Determine which hole fires first.
            var bestOriginTime = 1e32;
            // Without OpenHere the origin stays at Coords. With it, the loop moves the origin to
            // the selected hole with the smallest absolute-weighted time from Coords; 1e32 is the
            // starting minimum. With no selected holes it stays at Coords.
            openingPos.AssignData(Coords);
            if (_OpenHere)
            {
                bestHole.AssignData(Coords);
                foreach (SPHole hole in holeList)
                {
                    var newTime = CalcTime(hole.GetEBSTimingCoords(), bestHole, origSpacingUnitVector, origBurdenUnitVector);
                    if (newTime < bestOriginTime)
                    {
                        bestOriginTime = newTime;
                        if (_OpenHere)
                            openingPos.AssignData(hole.GetEBSTimingCoords());
                    }
                }
            }

            //Now program the holes relative to the opening point.
            bestHole.AssignData(openingPos);
            // The reference point equals openingPos, so this evaluates to zero, and offset ends up
            // as Offset, or 0 when Offset is negative.
            bestOriginTime = CalcTime(openingPos, bestHole, origSpacingUnitVector, origBurdenUnitVector);
            double offset = Offset - bestOriginTime;
            if (Offset < 0)
                offset = -bestOriginTime;


            // The limit comes from the default values for the configured blaster model.
            double maxDelay = BlastContext.Context.SPDefaultValues.EBSMaxDelayTime(BlastContext.Context.SPDefaultValues.EBSBlasterModel);
            foreach (SPHole hole in holeList)
            {
                //Determine auto/manual horizon
                // - also removes the manual programm.
                hole.SetHorizonToAuto(Horizon);

                // SetHorizonToAuto runs first so any manual program on this horizon is replaced by
                // the computed time.
                var holeTime = CalcTime(hole.GetEBSTimingCoords(), bestHole, origSpacingUnitVector, origBurdenUnitVector) + offset;

                // Example: maxDelay 10000, holeTime 9990, MaxOffset 20 gives 10010, which is
                // reported by HoleID instead of being set.
                if (holeTime + hole.Loading.MaxOffset > maxDelay)
                    problems.Add(string.Format(StrResources.stMaxDelayExceeded1, maxDelay, hole.HoleID));
                else
                    hole.SetHorizonProgramTime(holeTime, Horizon);
            }

            // Invalidation runs after all holes are timed, so dependent results are recomputed
            // from the new times.
            InvalidateCalculations();
        }

        /// <summary>
        /// Creates a blank instance and fills it through AssignData, so any state AssignData does
        /// not copy is not cloned.
        /// </summary>
        public override object Clone()
        {
            SPEBSOpeningPoint aEBSOP = new SPEBSOpeningPoint();
            aEBSOP.AssignData(this);
            return aEBSOP;
        }

        /// <summary>
        /// base.AssignData runs before the type check; a source that is not an SPEBSOpeningPoint
        /// then causes an ArgumentException. Only the fields declared in this class are copied
        /// here.
        /// </summary>
        public override void AssignData(object anObj, QuateLio.UndoManager.AssignDataType assignType)
        {
            base.AssignData(anObj, assignType);
            SPEBSOpeningPoint aEBSOP = anObj as SPEBSOpeningPoint;
            if (aEBSOP == null)
                throw new ArgumentException("Attempted AssignData from non SPEBSOpeningPoint object");
            _Offset = aEBSOP._Offset;
            _Horizon = aEBSOP._Horizon;
            _OpenHere = aEBSOP._OpenHere;
            _BurdenDelay = aEBSOP._BurdenDelay;
            _SpacingDelay = aEBSOP._SpacingDelay;
        }

        /// <summary>
        /// This is used by the data grid. Since the grid doesn't work via polymorphism, 
        /// we need this function to be able to put a useful string in a clipboard for OP.
        /// </summary>
        /// <returns></returns>
        public override string CopyText()
        {
            // Example: a point at (1.5, 2, 3) gives "1.500\t2.000\t3.000\t" followed by the type
            // label and layer name, tab-separated for pasting into grid columns.
            return String.Format("{0:f3}\t{1:f3}\t{2:f3}\t{3}\t{4}", Coords.X, Coords.Y, Coords.Z,
                StrResources.stEBSOpeningPoint, Layer.Name);
        }

        /// <summary>
        /// Opens the edit dialog for the whole selected group and returns its result; the grip and
        /// view object are not used.
        /// </summary>
        public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip)
        {
            return Forms.frmEditEBSOpeningPointDlg.Execute(Calnoza.WinForms.AppUtils.MainForm, Owner, group);
        }

        public override IViewObject GetViewObject(IDataView viewer)
        {
            // Only OpenGL viewers get a view object; every other viewer gets null.
            if (!(viewer is EVOpenGLControl))
                return null;

            return new SPEBSOpeningPointViewObj(this, viewer);
        }

        #region IEBSTimingObject Members

        /// <summary>
        /// Each IEBSTimingObject member forwards straight to the inherited property, so code using
        /// the interface reads and writes the same state as the base class.
        /// </summary>
        bool IEBSTimingObject.Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }

        PolylineClass IEBSTimingObject.Polygon
        {
            get
            {
                return base.Polygon;
            }
            set
            {
                base.Polygon = value;
            }
        }

        int IEBSTimingObject.PolyOrder
        {
            get
            {
                return base.PolyOrder;
            }
            set
            {
                base.PolyOrder = value;
            }
        }

        List<T3DVector> IEBSTimingObject.TestCoords
        {
            get
            {
                return base.TestCoords;
            }
        }

        bool IEBSTimingObject.RequiresReCalc
        {
            get
            {
                return base.RequiresReCalc;
            }
            set
            {
                base.RequiresReCalc = value;
            }
        }


        #endregion

    }
}
