/*
 * Decides which EBS timing objects in a blast are enabled, then programs them. Polygon polylines
 * on the materials layer act as boundaries, and every timing object is first disabled and detached
 * from any boundary. If any two boundaries cross, a problem is reported and nothing is programmed.
 * Otherwise boundaries, holes and timing objects get a nesting depth, and each timing object joins
 * the innermost boundary that contains it. Within each boundary, and among objects outside all
 * boundaries, only the first object listed for each horizon is enabled, and the enabled objects
 * then program the blast.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon
{
    public class SPEBSTimingObjectCalc : BaseCalculation
    {
        SPBaseBlast _Blast;

        public SPEBSTimingObjectCalc() { }

        /// <summary>
        /// Checks to see if all the test coordinates of the EBSTimingObject lay inside the Materials Boundary polyline.
        /// </summary>
        /// <param name="poly">Materials boundary polyline.</param>
        /// <param name="testPoints">List of EBSTimingObject test coordinates.</param>
        private bool IsInside(PolylineClass poly, List<T3DVector> testPoints)
        {
            // Every test point must be inside within a 1e-06 tolerance. The scan stops at the
            // first point outside, and an empty list counts as inside.
            bool success = true;
            foreach (T3DVector pt in testPoints)
            {
                if (!EVGeometricAlgor.Is2DPtInside(poly.CoordsList, pt, 1e-06))
                {
                    success = false;
                    break;
                }
            }
            return success;
        }

        protected override void DoCalculation(List<string> problems)
        {
            #region Setup
            bool foundcross = false;
            List<IEBSTimingObject> timingObjects = new List<IEBSTimingObject>();
            List<PolylineClass> mbPolys = new List<PolylineClass>();
            foreach (BaseEntity be in _Blast.SurveyEntities)
            {
                if (be.Layer.ID == SPLayerDefs.MAT_LAYER && be is PolylineClass && (be as PolylineClass).PolylineType == PolylineClassType.Polygon)
                {
                    mbPolys.Add(be as PolylineClass);
                }
            }
            // Every timing object starts disabled and without a boundary, so only the rules below
            // can enable it or attach it.
            foreach (BaseEntity be in _Blast.SurveyEntities)
            {
                if (be is IEBSTimingObject)
                {
                    (be as IEBSTimingObject).Enabled = false;
                    (be as IEBSTimingObject).Polygon = null;
                    (be as IEBSTimingObject).InvalidateDisplay();
                    timingObjects.Add(be as IEBSTimingObject);
                }
            }
            #endregion

            #region Check if Materials Boundaries cross
            // Tests each edge of each boundary, with the last vertex joined back to the first,
            // against every edge of every other boundary. Any intersection within 1e-06 flags a
            // crossing, and the scan continues over all pairs.
            for (int i = 0; i < mbPolys.Count; i++)
            {
                for (int j = 0; j < mbPolys[i].Count; j++)
                {
                    double polyX1, polyY1, polyX2, polyY2;

                    polyX1 = mbPolys[i].CoordsList[j].X;
                    polyY1 = mbPolys[i].CoordsList[j].Y;
                    if (j == mbPolys[i].Count - 1)
                    {
                        polyX2 = mbPolys[i].CoordsList[0].X;
                        polyY2 = mbPolys[i].CoordsList[0].Y;
                    }
                    else
                    {
                        polyX2 = mbPolys[i].CoordsList[j + 1].X;
                        polyY2 = mbPolys[i].CoordsList[j + 1].Y;
                    }
                    for (int l = 0; l < mbPolys.Count; l++)
                    {
                        if (l != i)
                        {
                            for (int k = 0; k < mbPolys[l].Count; k++)
                            {
                                double testX1, testY1, testX2, testY2;
                                testX1 = mbPolys[l].CoordsList[k].X;
                                testY1 = mbPolys[l].CoordsList[k].Y;
                                if (k == mbPolys[l].Count - 1)
                                {
                                    testX2 = mbPolys[l].CoordsList[0].X;
                                    testY2 = mbPolys[l].CoordsList[0].Y;
                                }
                                else
                                {
                                    testX2 = mbPolys[l].CoordsList[k + 1].X;
                                    testY2 = mbPolys[l].CoordsList[k + 1].Y;
                                }
                                double t = 0;
                                if (EVVectorLib.LineIntersection(polyX1, polyY1, polyX2, polyY2, testX1, testY1, testX2, testY2, 1e-06, ref t))
                                {
                                    foundcross = true;
                                }
                            }
                        }
                    }
                }
            }
            #endregion

            // With crossing boundaries, every timing object stays disabled from the reset above,
            // so the final loop programs none.
            if (foundcross)
            {
                problems.Add(Properties.StrResources.stMatBoundCross);
            }
            else
            {
                // A hole's PolyOrder is the number of boundaries containing it; other nodes get 0.
                foreach (BaseNode bn in _Blast.Nodes)
                {
                    bn.PolyOrder = 0;
                    if (bn is BaseHole)
                    {
                        foreach (PolylineClass mbPoly in mbPolys)
                        {
                            if (EVGeometricAlgor.Is2DPtInside(mbPoly.CoordsList, bn.Coords))
                            {
                                bn.PolyOrder++;
                            }
                        }
                    }
                }
                // A boundary's PolyOrder is 1 plus the number of other boundaries containing its
                // first vertex; e.g. a boundary nested inside one other gets 2, and the outer one
                // gets 1.
                foreach (PolylineClass mbPoly1 in mbPolys)
                {
                    mbPoly1.PolyOrder = 1;
                    foreach (PolylineClass mbPoly2 in mbPolys)
                    {
                        if (mbPoly1 != mbPoly2 && EVGeometricAlgor.Is2DPtInside(mbPoly2.CoordsList, mbPoly1.CoordsList[0]))
                        {
                            mbPoly1.PolyOrder++;
                        }
                    }
                }
                // A timing object's PolyOrder counts the boundaries that contain all its test
                // points. An object inside the nested boundary above gets 2 and matches only the
                // inner boundary's order, which makes it join the innermost boundary.
                foreach (IEBSTimingObject timingObject in timingObjects)
                {
                    timingObject.PolyOrder = 0;
                    foreach (PolylineClass mbPoly in mbPolys)
                    {
                        if (IsInside(mbPoly, timingObject.TestCoords))
                        {
                            timingObject.PolyOrder++;
                        }
                    }
                }

                #region No Materials Boundaries!
                // hori[h - 1] stays true while horizon h is still unclaimed in the current group.
                bool[] hori = new bool[CDDefinitions.MAX_HORIZONS];
                for (int i = 0; i < hori.Length; i++)
                {
                    hori[i] = true;
                }
                if (mbPolys.Count == 0 && timingObjects.Count > 0)
                {
                    foreach (IEBSTimingObject timingObj in timingObjects)
                    {
                        // Horizon 0 stands for all horizons: it is enabled only if no horizon has
                        // been claimed yet, and it then claims them all. Horizon h from 1 up uses
                        // slot h - 1, so values outside 0 to MAX_HORIZONS fall outside the array.
                        // For example, with objects listed as horizon 1, horizon 0, horizon 1, the
                        // first is enabled and the other two are not.
                        if (timingObj.Horizon == 0)
                        {
                            bool toenable = true;
                            for (int i = 0; i < hori.Length; i++)
                            {
                                if (!hori[i])
                                    toenable = false;
                            }
                            timingObj.Enabled = toenable;
                            for (int i = 0; i < hori.Length; i++)
                            {
                                hori[i] = false;
                            }
                            timingObj.InvalidateDisplay();
                        }
                        else
                        {
                            timingObj.Enabled = hori[timingObj.Horizon - 1];
                            hori[timingObj.Horizon - 1] = false;
                            timingObj.InvalidateDisplay();
                        }
                    }
                }
                #endregion
                #region No crosses
                else
                {
                    #region NEW--Set timing objects to never fire
                    // Applies the same first-come rule as the no-boundary case, kept separately
                    // per boundary: isEmptyGroup[j, h - 1] is true while horizon h is unclaimed in
                    // boundary j.
                    bool[,] isEmptyGroup = new bool[mbPolys.Count, CDDefinitions.MAX_HORIZONS];
                    for (int i = 0; i < mbPolys.Count; i++)
                    {
                        for (int j = 0; j < hori.Length; j++)
                        {
                            isEmptyGroup[i, j] = true;
                        }
                    }

                    for (int j = 0; j < mbPolys.Count; j++)
                    {
                        PolylineClass mbTemp = mbPolys[j];
                        foreach (IEBSTimingObject timingObject in timingObjects)
                        {
                            // An object is attached to the first boundary in list order that
                            // contains it and has the same PolyOrder, so outer boundaries that
                            // also contain it are passed over.
                            if (timingObject.Polygon == null && IsInside(mbTemp, timingObject.TestCoords))
                            {
                                if (timingObject.PolyOrder == mbTemp.PolyOrder)
                                {
                                    timingObject.Polygon = mbTemp;
                                    if (timingObject.Horizon == 0)
                                    {
                                        bool toenable = true;
                                        for (int i = 0; i < CDDefinitions.MAX_HORIZONS; i++)
                                        {
                                            if (!isEmptyGroup[j, i])
                                                toenable = false;
                                        }
                                        timingObject.Enabled = toenable;
                                        for (int i = 0; i < CDDefinitions.MAX_HORIZONS; i++)
                                        {
                                            isEmptyGroup[j, i] = false;
                                        }
                                        timingObject.InvalidateDisplay();
                                    }
                                    else
                                    {
                                        timingObject.Enabled = isEmptyGroup[j, timingObject.Horizon - 1];
                                        isEmptyGroup[j, timingObject.Horizon - 1] = false;
                                        timingObject.InvalidateDisplay();
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                }
                #endregion

                #region Never fire no matrials boundaries
                // Objects still without a boundary, whether they lie outside every boundary or
                // there are no boundaries, share one fresh set of horizon flags and get the same
                // first-per-horizon treatment.
                for (int i = 0; i < hori.Length; i++)
                {
                    hori[i] = true;
                }
                foreach (IEBSTimingObject timingObject in timingObjects)
                {
                    if (timingObject.Polygon == null)
                    {
                        if (timingObject.Horizon == 0)
                        {
                            bool toenable = true;
                            for (int i = 0; i < hori.Length; i++)
                            {
                                if (!hori[i])
                                    toenable = false;
                            }
                            timingObject.Enabled = toenable;
                            for (int i = 0; i < hori.Length; i++)
                            {
                                hori[i] = false;
                            }
                            timingObject.InvalidateDisplay();
                        }
                        else
                        {
                            timingObject.Enabled = hori[timingObject.Horizon - 1];
                            hori[timingObject.Horizon - 1] = false;
                            timingObject.InvalidateDisplay();
                        }
                    }
                }
                #endregion
            }
            // Only enabled objects program the blast, each receiving the shared problem list.
            foreach (IEBSTimingObject timingObject in timingObjects)
            {
                if (timingObject.Enabled)
                    timingObject.ProgramBlast(problems);
            }
        }

        public override void Update(IInvalidationSet mask, List<string> problems)
        {
            if (mask.IsInvalid(SPInvalidationSet.INVLD_MATBOUNDS) || mask.IsInvalid(SPInvalidationSet.INVLD_EBSTIMINGOBJ))
            {
                StartCalculation(problems);
            }
        }

        /// <summary>
        /// The setter casts to SPBaseBlast, so an owner of any other type throws
        /// InvalidCastException.
        /// </summary>
        public override IEntityOwner Owner
        {
            get
            {
                return _Blast;
            }
            set
            {
                _Blast = (SPBaseBlast)value;
            }
        }
    }
}
