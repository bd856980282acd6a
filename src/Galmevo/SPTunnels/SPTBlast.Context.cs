using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraPrinting;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.EVLibrary;
using Galmevo.IREDES;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Vibration;
using Galmevo.SPTunnels.Entities;
using QuateLio;

namespace Galmevo.SPTunnels
{
    /// <summary>
    /// The blast-context, surface, print-title and monitor-point members of a tunnel round. A
    /// round's surfaces are its face and end planes, which are designed, never surveyed; it has
    /// no strata or MWD data. Titles and monitor points are the project's.
    /// </summary>
    public partial class SPTBlast
    {
        private readonly MwdRockStrataDefinition _RockStrataDefinition = new MwdRockStrataDefinition();
        private int _EncodingFilter = -1;
        private int _HorizonFilter = -1;
        private int _ChargeFilter = -1;

        public Guid? SiteCosmosId => _Project?.SiteId;

        public string GIDName => "BID";

        public MwdRockStrataDefinition RockStrataDefinition => _RockStrataDefinition;

        public double? MinMWDValue => null;
        public double? MaxMWDValue => null;

        public double CalculateBlastVolume(bool includeSubdrill) => BlastVolume();

        /// <summary>
        /// The largest number of charges any hole has in the horizon, at least 1.
        /// </summary>
        public int MaxChargesInHorizon(int horizon)
        {
            int maxcharges = 0;
            foreach (BaseHole hole in Holes())
            {
                int numcharges = hole.Charges.Count(c => c.Horizon == horizon);
                if (numcharges > maxcharges) maxcharges = numcharges;
            }
            return Math.Max(1, maxcharges);
        }

        /// <summary>
        /// Tunnel holes have no strata intercepts.
        /// </summary>
        public int LastInterceptInBlast() => -1;

        public void SetEncoderDisplayFilter(int encoder, int horizon, int charge)
        {
            _EncodingFilter = encoder;
            _HorizonFilter = horizon;
            _ChargeFilter = charge;
        }

        public IEnumerable<ISurface> Surfaces()
        {
            if (_FacePlane != null) yield return _FacePlane;
            if (_EndPlane != null) yield return _EndPlane;
        }

        public bool FaceSurfaceAvailable => _FacePlane != null;

        public bool BenchIsActual() => _FacePlane != null && _FacePlane.IsActual();

        public bool FloorIsActual(int floor) => _EndPlane != null && _EndPlane.IsActual();

        /// <summary>
        /// The collar lies on the face plane: the plane's height at (x, y).
        /// </summary>
        public bool FindCollarZ(double x, double y, out double z)
        {
            T3DVector point = new T3DVector(x, y, 0);
            if (_FacePlane != null && _FacePlane.DrapePointOnSurface(point))
            {
                z = point.Z;
                return true;
            }
            z = 0;
            return false;
        }

        /// <summary>
        /// A round's surfaces are fixed to its face and end planes; no other surface is taken.
        /// </summary>
        public void RegisterSurface(SPSurfaceType id, ISurface surface, IUndoManager undoMgr)
        {
            throw new NotSupportedException();
        }

        public SPSurfaceType GetStrataSurfaceID(int istrata) => (SPSurfaceType)((int)SPSurfaceType.SurfaceA + istrata);

        /// <summary>
        /// A round has no strata surfaces, so no intercept change needs a surface recalculated.
        /// </summary>
        public void SetRecalcFlags(double[] intercepts, double[] oldIntercepts)
        {
        }

        public string Print_Title => _Project?.Print_Title;
        public string Print_Author => _Project?.Print_Author;
        public string Print_Description => _Project?.Print_Description;
        public string Print_Mine => _Project?.Print_Mine;
        public string Print_Location => _Project?.Print_Location;
        public string Print_Filename => _Project?.Print_Filename;

        public IEnumerable<SPMonitorPointClass> GetMonitorPoints() => _Project?.MonitorPointsEnum ?? Enumerable.Empty<SPMonitorPointClass>();

        public T3DTransform ProjectTransform => _Project?.TunnelCoordinates.CalculateTransformLocal(_BlastCoordinates);

        public override BaseHole FindNearestHole(IEditView EditView, int x, int y)
        {
            return SPLeadinTool.FindNearestHole(this, EditView, x, y, false);
        }

        public override BaseScalePrintManager GetPrintManager(PrintingSystem ps, IScalePrint dataOwner, IScalePrintViewport viewport, AfterBrickPaint beforeBrickPaint, AfterBrickPaint afterBrickPaint, string reportTitle)
        {
            return new TunnelsPrintManager(ps, this, dataOwner, viewport, afterBrickPaint, reportTitle);
        }

        public override DRHoleType HoleToIredesHole(BaseHole aHole, DocumentVersion version, SPIredesInterface.ExportCoordinateSystem exportCoordinateSystem = SPIredesInterface.ExportCoordinateSystem.YXZ)
        {
            return (aHole as SPTHole).HoleToIredesHole(version, false, true);
        }

        /// <summary>
        /// The tunnel rules load and initiate a hole in one pass; the selection picks all holes
        /// or the selected ones (visible holes count as all), and the holes' timing is kept.
        /// </summary>
        public override void ApplyRules(ItemSelection itemSelection, out int holeCount, out int successLoading, out int successInitiating, out int unprogrammedEBSInitCount, bool provUndo)
        {
            ApplyRules(itemSelection != ItemSelection.Selected, out holeCount, out successLoading, out unprogrammedEBSInitCount, provUndo, true);
            successInitiating = successLoading;
        }

        public override void ApplyInitRules(ItemSelection itemSelection, out int holeCount, out int successCount, out int unprogrammedEBSInitCount, bool provUndo)
        {
            ApplyRules(itemSelection != ItemSelection.Selected, out holeCount, out successCount, out unprogrammedEBSInitCount, provUndo, true);
        }

        /// <summary>
        /// Applies the rules to the given holes only, keeping their initiator times.
        /// </summary>
        public override void ApplyLoadingRules(IEnumerable<BaseHole> holes, out int holeCount, out int successCount, out int unprogrammedEBSInitCount, bool provUndo)
        {
            holeCount = 0;
            successCount = 0;
            unprogrammedEBSInitCount = 0;
            if (holes == null)
                return;

            foreach (SPTHole hole in holes.OfType<SPTHole>())
            {
                holeCount++;
                if (provUndo)
                    UndoManager.MarkForEditUndo(hole);

                hole.SaveInitiatorTimes();
                if (LoadingRules.ApplyRules(hole.Loading, hole, true, true, out _, out _))
                {
                    hole.RestoreInitiatorTimes();
                    hole.Invalidate(QuateLio.UndoOperation.UndoOperationType.Edit);
                    successCount++;
                    hole.UpdateGolddetsAfterEdit(provUndo);
                }
                IsDirty = true;
            }
        }
    }
}
