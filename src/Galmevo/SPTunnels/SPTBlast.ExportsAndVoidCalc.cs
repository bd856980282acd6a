/*
 * Builds export files and geometry results for a tunnel blast design. WriteMSWTimingLinkedList
 * numbers the exported holes, chains in-hole firing-event holes, counts successors and writes
 * node, tie, leadin and charge lines into a UTF-8 stream. Other methods move the face and end
 * planes into new tunnel coordinates, build as-drilled records from pole surveys, and compute MIC
 * and the bounding box. The DXF and RoboDrill exports collect holes and profiles into temporary
 * owners or text lines. The void ratio methods grow a caller's polygon around void holes and
 * return rock and void areas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.SPCommon;
using Galmevo.SPReporting;
using QuateLio;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Exports;
using Galmevo.SPTunnels.Forms;
using Galmevo.SPTunnels.Classes;
using GeometricCalculations = SPTunnels.Classes.GeometricCalculations;

namespace Galmevo.SPTunnels
{
	public partial class SPTBlast : 
        SPBaseBlast,
        CommonDesign.IBlastContext,
        QuateLio.IBaseBlastContext,
        IModuleAppSettings,
        IScalePrint, 
        IReportDataGenerator,
        ITimingCalculation,
        IBaseTunnelOwner, 
        IHoleVisibilityOwner,
        IEdevOwner,
        ITieOwner,
        Forms.IVoidCalculatorOwner,
        Forms.IPowderFactorOwner, CommonDesign.ISurfaceMgr, SPCommon.Printing.IPrintManagerTitleSource, SPCommon.Vibration.IMonitorPointOwner
	{
		/// <summary>
		/// Output layout: a header line "start index,hole count", then for each exported hole a
		/// node line, its successor lines, and one line per charge, then two blank lines and two
		/// summary totals. lscale divides coordinates and lengths, and wscale divides explosive
		/// weight. aFormat 1 adds a collar-to-toe vector and stemming depth to each node line. The
		/// stream is created here, so the caller owns it.
		/// </summary>
		public void WriteMSWTimingLinkedList(out System.IO.MemoryStream aStream, out int totalNodes, out int totalCharges, double lscale, double wscale, int aFormat, bool errorIfMissingAFiringEvent = true){
            var culture = System.Globalization.CultureInfo.InvariantCulture;
            // With no ties, only holes that have an in-hole firing event are exported. With ties,
            // every hole is exported, but a loaded hole lacking either firing event makes the
            // method throw.
            bool noTies = Ties.Count == 0;
			StringBuilder s = new StringBuilder();
            int hNumber = 0;
            int temp = 0;
            List<BaseHole> validHoles = new List<BaseHole>();
            double chargeX = 0, chargeY = 0, chargeZ = 0, chargeLength = 0;
            foreach (BaseNode node in Nodes)
            {
                if (node is BaseHole)
                {
                    BaseHole hole = node as BaseHole;
                    if (noTies)
                    {
                        if (hole.HasInHoleFiringEvent())
                        {
                            validHoles.Add(node as BaseHole);
                        }
                    }
                    else
                    {
                        // The hole is a BaseHole here, so the condition holds if it lacks either
                        // kind of event. Empty holes pass through and are still exported.
                        if (!node.HasFiringEvent() || node is BaseHole && !node.HasInHoleFiringEvent())
                        {
                            if (!hole.Loading.IsHoleEmpty())
                            {
                                throw new Exception(Properties.strResources.stHolesNotFiring);  // All holes must have either a timing event or a firing event
                            }
                        }
                        validHoles.Add(node as BaseHole);
                    }
                }
            }
            // Gives each exported hole a 1-based IndexValue and links holes that contain EBS into
            // a chain through NextValue, with hNumber as the first link. Example: EBS holes at
            // positions 0, 2 and 5 give hNumber 1, NextValue 3 on the first, 6 on the second, and
            // 0 on the last. The reset to 0 happens on a hole's own pass, before a later pass sets
            // it, so the link survives. All indexes must exist before any line is written, because
            // tie lines refer to Node2.IndexValue.
            for (int j = 0; j < validHoles.Count; j++)
            {
                BaseNode knot = validHoles[j];
                if (knot.ContainsEBS())
                {
                    if (hNumber == 0)
                    {
                        hNumber = j + 1;
                    }
                    if (temp != 0)
                    {
                        validHoles[temp - 1].NextValue = j + 1;
                    }
                    temp = j + 1;
                }
                knot.IndexValue = j + 1;
                knot.NextValue = 0;
            }
            // If several SPLeadin entries exist, iLeadin ends up at the last one.
            int numLeadins = 0;                                 // Count the number of leadins
            int iLeadin = -1;                                   // Find the leadin for the MSW001 block
            for (int i = 0; i < Leadins.Count; i++)
            {
                var leadIn = Leadins[i];
                if (leadIn is SPLeadin)
                {
                    iLeadin = i;
                    numLeadins++;
                }
            }
            // These leadin checks apply only when no hole contains EBS, because in that case the
            // chain start cannot act as the entry point.
            if (hNumber == 0 && numLeadins > 1)
            {
                throw new Exception(Properties.strResources.stTooManyLeadins); // There is only support for one leadin
            }
            if (hNumber == 0 && numLeadins == 0 && !noTies)
            {
                throw new Exception(Properties.strResources.stNoLeadinDefined); // There must be one leadin defined
            }
            // The header's start index is the first EBS hole if there is one. Otherwise it is
            // FirstFiringHole when there are no ties, or the node of the single leadin.
            if (hNumber > 0)
            {
                s.AppendLine($"{hNumber:d}" + "," + $"{validHoles.Count:d}");
            }
            else if (noTies)
            {
                s.AppendLine($"{FirstFiringHole(validHoles):d}" + "," + $"{validHoles.Count:d}");
            }
            else
            {
                s.AppendLine($"{Leadins[iLeadin].Node.IndexValue:d}" + "," + $"{validHoles.Count:d}");
            }
            totalCharges = 0;
            for (int i = 0; i < validHoles.Count; i++)
            {
                BaseNode node = validHoles[i];
                string holeId = (i + 1).ToString();
                if ((node is BaseHole) && (node as BaseHole).HoleID != "")
                {
                    holeId = (node as BaseHole).HoleID.Replace(' ', '_');
                }
                // numnexts must equal the number of successor lines written below for this node.
                // The counting conditions repeat the writing conditions exactly: non-pyro SPTies,
                // the EBS chain link, and, on the start hole, every SPLeadin and every EBS tie.
                int numnexts = 0;
                foreach (BaseTie tie in node.ForwardTies)
                {
                    if ((tie is SPTie) && (tie as SPTie).Selector.ItemType != SelectorType.PyroDet)      // Do not include in the count pyro det type ties
                    {
                        numnexts++;
                    }
                }
                if (node.ContainsEBS() && node.NextValue != 0)
                {
                    numnexts++;
                }
                if (i + 1 == hNumber)
                {
                    if (numLeadins > 0)
                    {
                        numnexts += numLeadins;
                    }
                    foreach (BaseTie tie in Ties)
                    {
                        if (tie.IsEBS())
                        {
                            numnexts++;
                        }
                    }
                }
                // decks must match the number of charge lines written for this node. A non-hole
                // node writes one placeholder line, so it counts 1.
                int decks;
                if (node is BaseHole)
                {
                    decks = (node as BaseHole).Charges.Length;
                }
                else
                {
                    decks = 1;
                }
                double noDelay = 0;
                // Format 1 writes index, successor count, deck count, ID, the collar-to-toe vector
                // components in tunnel coordinates (five decimals), and the scaled stemming depth
                // (one decimal). Other formats stop after the ID.
                if (aFormat == 1)
                {
                    if (node is BaseHole)
                    {
                        double stem = (node as BaseHole).StemmingDepth() / lscale;
                        var hv = new PolarVector(_Project.TunnelCoordinates.TransformPoint((node as BaseHole).Coords), _Project.TunnelCoordinates.TransformPoint((node as BaseHole).ToePt));
                        s.AppendLine($"{i+1:d}" + "," + $"{numnexts:d}" + "," + $"{decks:d}" + "," + $"{holeId}" + "," + $"{hv.X.ToString("f5", culture)}" + "," + $"{hv.Y.ToString("f5", culture)}" + "," + $"{hv.Z.ToString("f5", culture)}" + "," + $"{stem.ToString("f1", culture)}");
                    }
                    else
                    {
                        s.AppendLine($"{i+1:d}" + "," + $"{numnexts:d}" + "," + $"{decks:d}" + "," + $"{i+1:d}" + "," + $"{noDelay.ToString("f5", culture)}" + "," + $"{noDelay.ToString("f5", culture)}" + "," + $"{noDelay.ToString("f5", culture)}" + "," + $"{noDelay.ToString("f5", culture)}");
                    }
                }
                else
                {
                    s.AppendLine($"{i+1:D}" + "," + $"{numnexts:d}" + "," + $"{decks:d}" + "," + $"{holeId}");
                }
                foreach (BaseTie tie in node.ForwardTies)
                {
                    if ((tie is SPTie) && (tie as SPTie).Selector.ItemType != SelectorType.PyroDet)      // Do not include in the count pyro det type ties
                    {
                        // Tie line: target node index, mean delay and standard deviation (square
                        // root of the variance). With invariant culture, "f" gives two decimals.
                        s.AppendLine($"{tie.Node2.IndexValue:d}" + "," + $"{tie.MeanDelay().ToString("f", culture)}" + "," + $"{Math.Sqrt(tie.Variance()).ToString("f", culture)}");
                    }
                }
                if (i + 1 == hNumber)
                {
                    foreach (BaseLeadin leadin in Leadins)
                    {
                        if (leadin is SPLeadin)
                        {
                            // Only the start hole carries leadin lines: leadin node index, leadin
                            // delay and zero deviation.
                            s.AppendLine($"{leadin.Node.IndexValue:d}" + "," + $"{(leadin as SPLeadin).Delay.ToString("f", culture)}" + "," + $"{noDelay.ToString("f", culture)}");
                        }
                    }
                    foreach (BaseTie tie in Ties)
                    {
                        if (tie.IsEBS())
                        {
                            // EBS ties are written from their Node1 index with zero delay and zero
                            // deviation.
                            s.AppendLine($"{tie.Node1.IndexValue:d}" + "," + $"{noDelay.ToString("f", culture)}" + "," + $"{noDelay.ToString("f", culture)}");
                        }
                    }
                }
                // The next definition is done if one or more nodes have an in hole firing event assigned
                if (node.ContainsEBS() && node.NextValue != 0)
                {
                    // The last hole in the EBS chain has NextValue 0, so it gets no link line and
                    // was not counted above.
                    s.AppendLine($"{node.NextValue:d}" + "," + $"{noDelay.ToString("f", culture)}" + "," + $"{noDelay.ToString("f", culture)}");
                }
                if (node is BaseHole)
                {
                    for (int j = 0; j < (node as BaseHole).Charges.Length; j++)
                    {
                        Galmevo.CommonDesign.Classes.ChargeInfo charge = (node as BaseHole).Charges[j];
                        (node as BaseHole).CalcNotionalChargeCoord(charge, out chargeX, out chargeY, out chargeZ, out chargeLength);
                        T3DVector transformedPoint = _Project.TunnelCoordinates.TransformPoint(new T3DVector(chargeX, chargeY, chargeZ));
                        // This value is the charge's explosive weight, divided by wscale and
                        // written with four decimals.
                        double density = charge.ExplWeight;
                        chargeX = transformedPoint.X / lscale;
                        chargeY = transformedPoint.Y / lscale;
                        chargeZ = transformedPoint.Z / lscale;
                        chargeLength = (chargeLength / lscale);
                        density = (density / wscale);
                        // Charge line: x, y, z and length (three decimals), weight, the absolute
                        // mean in-hole time, and the standard deviation of the in-hole time.
                        s.AppendLine($"{chargeX.ToString("f3", culture)}" + "," + $"{chargeY.ToString("f3", culture)}" + "," + $"{chargeZ.ToString("f3", culture)}" + "," + $"{chargeLength.ToString("f3", culture)}" + "," + $"{density.ToString("f4", culture)}" + "," + $"{Math.Abs(charge.MeanInholeTime).ToString("f2", culture)}" + "," + $"{Math.Sqrt(charge.VarianceInholeTime).ToString("f2", culture)}");
                        totalCharges = totalCharges + 1;
                    }
                }
                else
                {
                    T3DVector transformedPoint = _Project.TunnelCoordinates.TransformPoint(node.Coords);
                    double x = transformedPoint.X / lscale;
                    double y = transformedPoint.Y / lscale;
                    double z = transformedPoint.Z / lscale;
                    // A node without charges is written as one point charge at its coordinates,
                    // with zero length, weight 0.001 and zero timing, which matches decks = 1.
                    s.AppendLine($"{x.ToString("f3", culture)}" + "," + $"{y.ToString("f3", culture)}" + "," + $"{z.ToString("f3", culture)}" + "," + $"{noDelay.ToString("f1", culture)}" + "," + $"{(0.001).ToString("f3", culture)}" + "," + $"{noDelay.ToString("f1", culture)}" + "," + $"{noDelay.ToString("f1", culture)}");
                    totalCharges = totalCharges + 1;
                }
            }
            totalNodes = validHoles.Count;
            // The totals follow the data block after two blank lines.
            s.AppendLine();
            s.AppendLine();
            s.AppendLine($"{Properties.strResources.stNumHolesIs} {totalNodes:d}");
            s.AppendLine($"{Properties.strResources.stNumDecksIs} {totalCharges:d}");
            // Encoding.UTF8.GetBytes writes no byte-order mark, so the stream holds only the text
            // bytes.
            var converted = Encoding.UTF8.GetBytes(s.ToString());
            aStream = new System.IO.MemoryStream(converted);
            aStream.Position = 0;
		}

        /// <summary>
        /// Both planes must be updated after the tunnel transform changes, or their stored points
        /// stay in the old local frame.
        /// </summary>
        public void UpdatePlaneChainage(T3DTransform oldTransform)
        {
            UpdatePlaneChainage(oldTransform, _FacePlane);
            UpdatePlaneChainage(oldTransform, _EndPlane);
        }

        private void UpdatePlaneChainage(T3DTransform oldTransform, SPTEndPlane plane)
        {
            // In Custom mode, each Delaunay point goes from the old local frame to world
            // coordinates with oldTransform, then back to local coordinates with the current
            // inverse transform. InvalidateCalcs then forces cached triangulation results to be
            // recomputed. Other modes only recompute elevations.
            if (plane.EndPlaneMode == SPTEndPlane.EndPlaneModeType.Custom)
            {
                for (int i = 0; i < plane.Delaunay.NumPoints; i++)
                {
                    T3DVector index = plane.Delaunay.GetPt(i);
                    T3DVector transformedPoint = oldTransform.Transform(index);
                    index.AssignValues(_Project.TunnelCoordinates.InvTransformPoint(transformedPoint));
                }
                plane.Delaunay.InvalidateCalcs();
            }
            else plane.RecalculateElevations();
        }

        public SPTAsDrilledClass FromPoleImport(T3DVector poleEnd, T3DVector poleCollar)
        {
            // The pole mode comes from user settings and defaults to 0. Mode 0 uses a fixed pole
            // length (default 5). Mode 1 uses the drill length plus the pole-to-collar distance,
            // so a drill length of 5 and a distance of 1.2 give 6.2. Any other value builds the
            // record from the tunnel transform and the end plane.
            switch (AppUtils.UserData.asInteger("AsDrilled/PoleMode", 0))
            {
                case 0:
                {
                    var length = AppUtils.UserData.asDouble("AsDrilled/PoleLength", 5);
                    return SPTAsDrilledClass.FromPoleSurvey(poleEnd, poleCollar, length);
                }
                case 1:
                {
                    var drillLength = AppUtils.UserData.asDouble("AsDrilled/DrillLength", 5);
                    var poleToCollar = T3DVector.Distance3D(poleEnd, poleCollar);
                    return SPTAsDrilledClass.FromPoleSurvey(poleEnd, poleCollar, drillLength + poleToCollar);
                }
                default:
                    return SPTAsDrilledClass.FromPoleSurvey(poleEnd, poleCollar, _Project.TunnelCoordinates.Transform, _EndPlane);
            }
        }

        /// <summary>
        /// Results are produced lazily. Design holes that have an as-drilled record come first,
        /// then the standalone as-drilled items, and holes without a record are skipped.
        /// </summary>
        public IEnumerable<IAsDrilled> TunnelScanAsDrilledHoles()
        {
            foreach (var holeObject in Holes())
            {
                if (holeObject is SPTHole hole && hole.AsDrilled != null)
                {
                    yield return hole;
                }
            }
            foreach (var temp in AsDrilled)
            {
                yield return temp;
            }
        }

        public double MIC()
        {
            // In single-hole mode, MIC is the largest explosive weight of any hole, and 0 when
            // there are no holes.
            if (MIC_SINGLE_HOLE)
            {
                var mic = 0.0;
                foreach (var temp in Holes())
                {
                    mic = Math.Max(mic, temp.Loading.ExplosiveWeight);
                }
                return mic;
            }
            return CalculateMIC(8.0);
        }

        public T3DRectPrism GetBoundingBox()
        {
            // With no profile, the blast extents are used. Otherwise the profile extents are taken
            // and the maximum point is raised in Z by RequiredAdvance.
            if (_Profile == null) return BlastExtents();


            var box = new T3DRectPrism();

            _Profile.GetExtents(box);
            box.MaxPt.AddOffset(0, 0, RequiredAdvance);

            return box;
        }

        public void AddSpiral()
        {
            var spiral = new SPTSpiral(0, 1, 5, true);
            // Layer 33 is made visible before the dialog opens, so it stays visible even if the
            // user cancels.
            spiral.Layer = LayerManager.LayerByID(33);
            spiral.Layer.Visible = true;
            if (frmEditSpiral.Execute(AppUtils.MainForm, this, spiral))
            {
                // The spiral is added only when the dialog returns true. Adding and marking happen
                // inside one undo transaction, so a single undo removes the spiral.
                UndoManager.BeginTransaction(Properties.strResources.stAddSpiral);
                AddEntity(spiral, false);
                UndoManager.MarkForAddUndo(spiral);
                UndoManager.CommitTransaction();
                RefreshViews();
            }
        }

        public void ExportSsrViewer(string filename, bool asDesigned, bool asDrilled, bool useLocal)
        {
            // A world-coordinate export needs a valid transform and tunnel coordinates that are
            // not in local mode. Otherwise a message is shown and no file is written.
            if (!useLocal)
            {
                if (_Project.TunnelCoordinates.UseLocalCoordinates || !_Project.TunnelCoordinates.GetValidTransform(BlastCoordinates))
                {
                    XtraMessageBox.Show(Properties.strResources.stNoCoordinateTransform);
                    return;
                }
            }
            // A temporary owner holds the layers and entities for the DXF: layer 2 (black, solid)
            // for designed holes and layer 41 (green, dashed) for as-drilled holes, both in group
            // 2.
            var tempOwners = new SmallEntityOwner();
            tempOwners.LayerManager.EnsureGroupExists(2, Properties.strResources.stHoleGroupName, 10);
            tempOwners.LayerManager.EnsureLayerExists(2, 2,
                                                     Properties.strResources.stCollarLayerName, System.Drawing.Color.Black,
                                                     BaseLayer.LayerLineStyle.Solid,
                                                     BaseLayer.LayerPointStyle.Circle,
                                                     BaseLayer.LayerBrushStyle.Solid, false, true);
            tempOwners.LayerManager.EnsureLayerExists(2, 41,
                                                      Properties.strResources.stAsDrilledLayerName, System.Drawing.Color.Green,
                                                      BaseLayer.LayerLineStyle.Dashed,
                                                      BaseLayer.LayerPointStyle.Circle,
                                                      BaseLayer.LayerBrushStyle.Solid, false, true);
            // Local export writes polylines in tunnel-local coordinates. The world branch converts
            // them with the project's tunnel transform.
            if (useLocal)
            {
                if (asDesigned)
                {
                    var desLayer = tempOwners.LayerManager.LayerByID(2);
                    tempOwners.AddEntities(Nodes.OfType<SPTHole>().Select(x => x.ToLocalPolyline(desLayer)));
                }
                if (asDrilled)
                {
                    var desLayer = tempOwners.LayerManager.LayerByID(41);
                    tempOwners.AddEntities(AsDrilled.Select(x => x.ToLocalPolyline(desLayer)));
                }
            }
            else
            {
                T3DTransform transform = _Project.TunnelCoordinates.Transform;
                if (asDesigned)
                {
                    var desLayer = tempOwners.LayerManager.LayerByID(2);
                    tempOwners.AddEntities(Nodes.OfType<SPTHole>().Select(x => x.ToWorldPolyline(desLayer, transform)));
                }
                if (asDrilled)
                {
                    var desLayer = tempOwners.LayerManager.LayerByID(41);
                    tempOwners.AddEntities(AsDrilled.Select(x => x.ToWorldPolyline(desLayer, transform)));
                }
            }
            SPDxfWriter.WriteDXFCollection(filename, tempOwners.SurveyEntities.ToList(), tempOwners.LayerManager as BaseLayerManager);
        }

        public void ExportProfileLocal(string filename)
        {
            // The profile is placed in a temporary owner with layout group 3 and layer 30, and
            // only that owner's entities and layers go to the DXF.
            var tempOwner = new SmallEntityOwner();
            tempOwner.LayerManager.EnsureGroupExists(3, Properties.strResources.stLayoutGroupName, 20);
            tempOwner.LayerManager.EnsureLayerExists(3, 30, Properties.strResources.stProfileLayerName, System.Drawing.Color.Black,
                      BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Circle, BaseLayer.LayerBrushStyle.Solid,
                      false, true);
            var profileLayer = tempOwner.LayerManager.LayerByID(30);
            tempOwner.AddEntity(Profile, false);
            SPDxfWriter.WriteDXFCollection(filename, tempOwner.SurveyEntities.ToList(), tempOwner.LayerManager as BaseLayerManager);
        }

        public void ExportRoboDrill(string filename)
        {
            // Tab-separated columns with a header line. Index {7} in the format string is the tab
            // character.
            var lines = new List<string> { $"Hole ID{'\t'}X{'\t'}Y{'\t'}Z{'\t'}Depth (mm){'\t'}Hori Angle(deg){'\t'}Vert Angle(deg)" };
            // The decimal separator is a comma, so an angle of 3.2 is written as "3,2".
            // Coordinates and depth are multiplied by 1000 and rounded to whole numbers, so X =
            // 12.3456 becomes "12346".
            var nfi = new System.Globalization.NumberFormatInfo { NumberDecimalSeparator = "," };
            foreach (var hole in Holes())
            {
                var pt = hole.Coords;

                // The angles go through UnitsMgr angle conversion before being written with one
                // decimal.
                lines.Add(string.Format(nfi, "{0}{7}{1:F0}{7}{2:F0}{7}{3:F0}{7}{4:F0}{7}{5:F1}{7}{6:F1}", hole.HoleID, pt.X * 1000, pt.Y * 1000, pt.Z * 1000, hole.Length * 1000, UnitsMgr.Convert(hole.HorizontalAngle, UnitType.Angle), UnitsMgr.Convert(hole.VerticalAngle, UnitType.Angle), '\t'));
            }

            System.IO.File.WriteAllLines(filename, lines.ToArray());

        }
        public void ExportRoboDrill2(string filename)
        {
            var lines = new List<string>();
            foreach (var hole in Holes())
            {
                var pt = hole.Coords;
                // No header, no Z column, and HoleType in place of the ID. Angles are multiplied
                // by 10 before conversion and rounded to whole numbers. If the conversion leaves
                // the value unchanged, 12.34 becomes "123".
                lines.Add($"{hole.HoleType}{'\t'}{pt.X * 1000:F0}{'\t'}{pt.Y * 1000:F0}{'\t'}{hole.Length * 1000:F0}{'\t'}{UnitsMgr.Convert(hole.HorizontalAngle * 10, UnitType.Angle):F0}{'\t'}{UnitsMgr.Convert(hole.VerticalAngle * 10, UnitType.Angle):F0}");
            }
            System.IO.File.WriteAllLines(filename, lines.ToArray());
        }

        #region Void Calculator 
        /// <summary>
        /// Returns the first SPTHole in Nodes whose collar lies within 0.01 of the point in plan
        /// (XY only), with r set to Diameter/1000/2. For example, a diameter of 102 gives r =
        /// 0.051.
        /// </summary>
        private bool VoidCalc_FindNearestHole(T3DVector aPt, out double r)
        {
            foreach (BaseNode node in Nodes)
            {
                if (node is SPTHole)
                {
                    if (Math.Sqrt(GeometricCalculations.Sqr(aPt.X - node.Coords.X) + GeometricCalculations.Sqr(aPt.Y - node.Coords.Y)) < 0.01)
                    {
                        r = (node as SPTHole).Diameter / 1000 / 2;
                        return true;
                    }
                }
            }
            r = 0;
            return false;
        }

        /// <summary>
        /// If the point sits on a hole collar, it moves outward from the centre by that hole's
        /// radius in XY, and Z is unchanged. Example: centre (0,0), point (2,0), r 0.051 gives
        /// (2.051,0). A point within 1e-6 of the centre is not moved, which avoids dividing by
        /// zero.
        /// </summary>
        private void VoidCalc_PushPointOut(T3DVector aPt, T3DVector aCentre)
        {
            double r;
            if (VoidCalc_FindNearestHole(aPt, out r))
            {
                var dx = aPt.X - aCentre.X;
                var dy = aPt.Y - aCentre.Y;
                var len = Math.Sqrt(GeometricCalculations.Sqr(dx) + GeometricCalculations.Sqr(dy));
                if (len > 1e-6)
                {
                    aPt.X = aPt.X + dx * r / len;
                    aPt.Y = aPt.Y + dy * r / len;
                }
            }
        }

        /// <summary>
        /// The test uses the hole edge nearest the centre, so a hole counts as inside when its
        /// inner edge falls in the polygon, within a 0.0001 tolerance.
        /// </summary>
        private bool VoidCalc_CheckHoleInside(BaseHole aHole, T3DVector aCentre, List<T3DVector> aPoly)
        {
            var pt = new T3DVector(aHole.Coords);
            var r = aHole.Diameter / 2 / 1000;
            var dx = pt.X - aCentre.X;
            var dy = pt.Y - aCentre.Y;
            var len = Math.Sqrt(GeometricCalculations.Sqr(dx) + GeometricCalculations.Sqr(dy));
            if (len > 1e-6)
            {
                pt.X = pt.X - dx * r / len;
                pt.Y = pt.Y - dy * r / len;
            }
            return EVGeometricAlgor.Is2DPtInside(aPoly, pt, 0.0001);
        }

        /// <summary>
        /// The point is appended and the polygon is replaced by the convex hull of all points.
        /// After the first void is added, the polygon is convex even if the input was not.
        /// </summary>
        private void VoidCalc_IncludeHoleInHull(T3DVector aPt, List<T3DVector> aPoly)
        {
            var res = new List<T3DVector>();
            aPoly.Add(aPt);
            GeometricCalculations.CreateConvexHull(aPoly, res);
            aPoly.Clear();
            aPoly.AddRange(res);
        }

        /// <summary>
        /// aPoly is rewritten in place, so the caller's list changes. Outputs are zeroed and aVoids
        /// cleared first, so fewer than three points returns zeros and an empty list.
        /// </summary>
        public void CalculateVoidRatio(List<T3DVector> aPoly, List<SPTHole> aVoids, out double RockArea, out double VoidArea)
        {
            RockArea = 0;
            VoidArea = 0;
            aVoids.Clear();
            if (aPoly.Count < 3) return;
            // The centroid is taken once, before any point moves, and every push direction is
            // measured from it.
            var centroid = EVGeometricAlgor.Centroid(aPoly);

            // Vertices placed on hole collars move outward by the hole radius, so the area covers
            // the whole hole and not just its centre.
            foreach (var pt in aPoly)
            {
                VoidCalc_PushPointOut(pt, centroid);
            }

            // The hull grows as voids are found, so later holes are tested against the enlarged
            // polygon and the result can depend on the order of Nodes.
            foreach (BaseNode node in Nodes)
            {
                if (node is SPTHole)
                {
                    var hole = node as SPTHole;
                    if (hole.IsVoidHole() && VoidCalc_CheckHoleInside(hole, centroid, aPoly))
                    {
                        // Each accepted void adds πr². For a diameter of 102, that is about
                        // 0.00817.
                        VoidArea += Math.PI * GeometricCalculations.Sqr(hole.Diameter / 2 / 1000);
                        aVoids.Add(hole);
                        var pt = new T3DVector(hole.Coords);
                        VoidCalc_PushPointOut(pt, centroid);
                        VoidCalc_IncludeHoleInHull(pt, aPoly);
                    }
                }
            }
            // Rock area is the absolute polygon area minus the total void area. For example, a
            // hull of 10.0 containing two 102 voids gives about 9.984.
            RockArea = Math.Abs(GeometricCalculations.PolygonArea(aPoly)) - VoidArea;
        }
        #endregion
    }
}
