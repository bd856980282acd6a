/*
 * Rebuilds strata surfaces from manually entered hole intercepts. For each strata surface not
 * flagged to skip, it collects one 3D point per manual-intercept hole that has a usable actual
 * value for that surface. If more than two points result, it triangulates them into the surface
 * and invalidates the surface's volumes, display and calculations. Before the first surface is
 * rebuilt, the user is asked to confirm. Answering No abandons that surface and every later one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;
using Galmevo.SPReporting;

namespace Galmevo.SPCommon
{
    public class SPStrataSurfaceCalc : BaseCalculation
    {
        private SPBlast _Blast;

        public SPStrataSurfaceCalc()
        {
        }

        protected override void DoCalculation(List<string> problems)
        {
            bool bHasProblem = false;
            bool bFirst = true; ;

            foreach (SPSurfaceClass surface in _Blast.Surfaces)
            {
                if (SPSurfaceMgr.IsStrataSurface(surface.SurfaceID))
                {
                    // SkipCalculation acts once: it is cleared here, so the surface is skipped on
                    // this pass only and calculated on the next.
                    if (surface.SkipCalculation)
                    {
                        surface.SkipCalculation = false;
                        continue;
                    }

                    // Converts the surface ID into an index into the hole intercept arrays by
                    // offsetting from the first imported strata surface, with a further shift of 3
                    // for IDs after the drill floors (DrillFloor2 to 4 sit between SurfaceL and PostStrataM).
                    var iStrataSurfIndex = (int)surface.SurfaceID - (int)SPSurfaceType.SurfaceA;
                    if (surface.SurfaceID > SPSurfaceType.DrillFloor4)
                        iStrataSurfIndex -= 3; //Temporary hack required as used to have 12 imported but now is 3!
                    //Get the hole depth of the strata for those holes which have manual intercepts
                    var vals = new List<T3DVector>();
                    var iNum = 0;
                    foreach (SPHole hole in _Blast.Nodes.OfType<SPHole>())
                    {
                        var dVal = 0.0;
                        if (hole.UseManualIntercepts)
                        {
                            iNum++;
                            // Every manual-intercept hole is invalidated and counted, even one
                            // that contributes no point.
                            hole.Invalidate(SPInvalidationSet.INVLD_INTERCEPTS);
                            // A value counts only if it lies strictly between -999.9 and 999.9 and
                            // its ActualIntercepts flag is set; anything else adds no point.
                            if ((hole.Intercepts[iStrataSurfIndex] < 999.9) && (hole.Intercepts[iStrataSurfIndex] > -999.9) && hole.ActualIntercepts[iStrataSurfIndex])
                            {
                                dVal = hole.Intercepts[iStrataSurfIndex];
                                // A negative value places the point above the collar. For example,
                                // collar Z 100 with value -2 gives Z 102. A value beyond the hole
                                // length is placed along the collar-to-toe line. Any other value
                                // uses the position down the hole.
                                if (hole.Intercepts[iStrataSurfIndex] < 0)
                                    vals.Add(new T3DVector(hole.Coords.X, hole.Coords.Y, hole.Coords.Z - dVal));
                                else if (dVal > hole.Length)
                                    vals.Add(T3DVector.FindIntermediateAtStepFull(hole.Coords, hole.ToePt, dVal));
                                else
                                    vals.Add(hole.GetPositionDownHole(dVal));
                            }
                        }
                    }
                    // At least three points are needed to triangulate. Points come only from
                    // counted holes, so more than two points implies iNum is above zero.
                    if ((iNum > 0) && (vals.Count > 2))
                    {
                        if (bFirst)
                        {
                            // The question is asked once per run, before the first surface that
                            // would be rebuilt. On No the method returns at once, but skip flags
                            // cleared and holes invalidated earlier in this run stay that way.
                            var bContinue = XtraMessageBox.Show(AppUtils.MainForm, StrResources.stHolePosChanged, StrResources.stInvldStrataSurf,
                                                                            MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (bContinue == DialogResult.No)
                                return;
                        }

                        surface.Delaunay = new EVDelaunay(vals, null, null, 1.0, 0.25);

                        // The surface is invalidated three ways so that volumes, drawn lines and
                        // dependent calculations all follow the new triangulation.
                        surface.Invalidate(SPInvalidationSet.INVLD_ADDDELETE); //recalc volumes
                        surface.InvalidateDisplay(); //recalculate lines
                        surface.InvalidateCalculations();
                        bFirst = false;
                    }
                }

            }

            if (bHasProblem)
                problems.Add(StrResources.stStrataSurfProblem);
        }

        public override void Update(IInvalidationSet mask, List<string> problems)
        {
            if (mask.IsInvalid(SPInvalidationSet.INVLD_STRATA_SURF))
            {
                StartCalculation(problems);
            }
        }

        public override IEntityOwner Owner
        {
            get => _Blast;
            set => _Blast = (SPBlast)value;
        }
    }
}
