/*
 * Keeps three volume views of a blast (design, adjusted and actual) and routes most queries to the
 * one chosen by DesignMode. Setting Owner builds two area instances and three volume instances, so
 * it must come before any query or calculation. The design volume uses the design-mode area. The
 * adjusted and actual volumes share the best-available area, and both areas share one stab-hole
 * dictionary. In simple-volume mode, boundary, polygon and face queries return null. BlastVolume
 * and GetHoleVolumes use the design instance instead, while the explicitly named design, adjusted
 * and actual methods keep working.
 */
using System.Collections.Generic;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.SPCommon.Classes;

namespace Galmevo.SPCommon
{
    public class SPVolumeCalc : BaseCalculation
    {
        private SPBlast _Blast;

        private SPVolumeInstance.VolumeMode _DesignMode;
        private SPVolumeAreaInstance _DesignVolumeArea;
        private SPVolumeAreaInstance _ActualVolumeArea;

        private SPVolumeInstance _DesignVolume;
        private SPVolumeInstance _AdjustedVolume;
        private SPVolumeInstance _ActualVolume;
        private List<EVPolyline> _DefinedCollarBoundary;
        private List<EVPolyline> _DefinedToeBoundary;

        private PolygonSliceInterpolate _SliceInterpolate;

        private SPVolumeInstance.VolumeCalculationDepthType _VolumeCalculationDepth = SPVolumeInstance.VolumeCalculationDepthType.FullVolumes;
        /// <summary>
        /// Passed by reference to both area instances and emptied at the start of every
        /// DoCalculation.
        /// </summary>
        private readonly Dictionary<System.Guid, SPHole> _StabHoles = new Dictionary<System.Guid, SPHole>();

        /// <summary>True until the volumes have been calculated for the current data.</summary>
        private bool _Invalid;

        public SPVolumeCalc()
        {
            // Starts invalid, so the first ForceCalculationIfRequired call computes.
            _Invalid = true;
        }

        public SPVolumeInstance.VolumeCalculationDepthType VolumeCalculationDepth
        {
            // The getter returns the effective depth, which can differ from the stored value. The
            // setter recalculates at once.
            get => GetVolumeCalculationDepth();
            set => SetVolumeCalculationDepth(value);
        }

        public SPVolumeInstance.VolumeMode DesignMode
        {
            get => _DesignMode;
            set => _DesignMode = value;
        }

        public SPVolumeInstance DesignVolume => _DesignVolume;

        public SPVolumeInstance AdjustedVolume => _AdjustedVolume;

        public SPVolumeInstance ActualVolume => _ActualVolume;

        public bool CalculateAtDepth
        {
            // GetInstance is null in simple-volume mode, so the design instance stands in. In
            // other modes only the selected instance's area is read or written.
            get => (GetInstance() ?? _DesignVolume).AreaInstance.CalculateAtDepth;
            set => (GetInstance() ?? _DesignVolume).AreaInstance.CalculateAtDepth = value;
        }

        public double DownHoleValue
        {
            get => (GetInstance() ?? _DesignVolume).AreaInstance.DownHoleValue;
            set
            {
                // Sets all three instances directly, because GetInstance returns null in
                // simple-volume mode.
                _DesignVolume.AreaInstance.DownHoleValue = value;
                _AdjustedVolume.AreaInstance.DownHoleValue = value;
                _ActualVolume.AreaInstance.DownHoleValue = value;
            }
        }

        public IEnumerable<EVPolyline> CollarBoundary => GetInstance()?.CollarBoundary;

        public IEnumerable<EVPolyline> ToeBoundary => GetInstance()?.ToeBoundary;

        public IEnumerable<EVPolyline> DownHoleBoundary => GetInstance()?.DownHoleBoundary;
        /// <summary>
        /// Returns a new empty list instead of null, so callers can enumerate without a check.
        /// </summary>
        public List<HorizonVolume> HorizonVolumes => GetInstance()?.HorizonVolumes ?? new List<HorizonVolume>();

        public double BlastVolume
        {
            get
            {
                // This tests the stored depth, not the effective depth from
                // GetVolumeCalculationDepth.
                if (_VolumeCalculationDepth != SPVolumeInstance.VolumeCalculationDepthType.SimpleVolumes)
                    return GetInstance()?.BlastVolume ?? 0.0;
                return _DesignVolume.BlastVolume;
            }
        }

        /// <summary>
        /// Only the first polyline of each list feeds the slice interpolation. A toe slice is added
        /// only when a collar slice exists. A null or empty collar list leaves no interpolation.
        /// Owner must already be set, because both area instances are used before the immediate
        /// recalculation.
        /// </summary>
        public void  SetBlastBoundaries(List<EVPolyline> collarBoundary, List<EVPolyline> toeBoundary)
        {
            _DefinedCollarBoundary = collarBoundary;
            _DefinedToeBoundary = toeBoundary;
            _SliceInterpolate = null;

            if ((_DefinedCollarBoundary?.Count ?? 0) > 0)
            {
                _SliceInterpolate = new PolygonSliceInterpolate();
                _SliceInterpolate.AddPolygonSlice(_DefinedCollarBoundary[0]);
                if ((_DefinedToeBoundary?.Count ?? 0) > 0)
                {
                    _SliceInterpolate.AddPolygonSlice(_DefinedToeBoundary[0]);
                }
            }
            _DesignVolumeArea.SetSliceInterpolate(_SliceInterpolate);
            _ActualVolumeArea.SetSliceInterpolate(_SliceInterpolate);

            DoCalculation(new List<string>());
        }

        public double DesignBlastedHoleVolume(SPHole hole)
        {
            // True asks for the blasted volume; DesignExcavatedHoleVolume passes false for the
            // excavated one.
            return _DesignVolume.HoleVolume(hole, true, GetVolumeCalculationDepth());
        }

        public double DesignExcavatedHoleVolume(SPHole hole)
        {
            return _DesignVolume.HoleVolume(hole, false, GetVolumeCalculationDepth());
        }

        public double DesignHoleVolume(SPHole hole)
        {
            return _DesignVolume.HoleVolume(hole, GetVolumeCalculationDepth());
        }

        public double AdjustedHoleVolume(SPHole hole)
        {
            return _AdjustedVolume.HoleVolume(hole, GetVolumeCalculationDepth());
        }

        public double ActualHoleVolume(SPHole hole)
        {
            return _ActualVolume.HoleVolume(hole, GetVolumeCalculationDepth());
        }

        public double GetHoleVolumes(IEnumerable<SPHole> holes)
        {
            if (_VolumeCalculationDepth != SPVolumeInstance.VolumeCalculationDepthType.SimpleVolumes)
                return GetInstance()?.GetHoleVolumes(holes, GetVolumeCalculationDepth()) ?? 0.0;
            // In simple mode the stored depth, which is SimpleVolumes, is passed straight through.
            return _DesignVolume.GetHoleVolumes(holes, _VolumeCalculationDepth);
        }

        public IEnumerable<SimpleTriangle> GetVolumeFaces2Offset(SPHole hole, SPVolumeInstance.VolumeCalculationDepthType calcDepth, T3DVector zOffset)
        {
            return GetInstance()?.GetVolumeFaces2Offset(hole, calcDepth, zOffset);
        }

        public IEnumerable<SimpleTriangle> GetVolumeFaces2(SPHole hole, SPVolumeInstance.VolumeCalculationDepthType calcDepth)
        {
            return GetInstance()?.GetVolumeFaces2(hole, calcDepth);
        }

        public IEnumerable<T3DVector> GetCollarPolygon(SPHole hole)
        {
            return GetInstance()?.GetCollarPolygon(hole);
        }

        public IEnumerable<T3DVector> GetToePolygon(SPHole hole)
        {
            return GetInstance()?.GetToePolygon(hole);
        }

        public IEnumerable<T3DVector> GetDesignCollarPolygon(SPHole hole)
        {
            return _DesignVolume.GetCollarPolygon(hole);
        }

        public IEnumerable<T3DVector> GetAdjustedCollarPolygon(SPHole hole)
        {
            return _AdjustedVolume.GetCollarPolygon(hole);
        }

        public IEnumerable<T3DVector> GetActualCollarPolygon(SPHole hole)
        {
            return _ActualVolume.GetCollarPolygon(hole);
        }

        public IEnumerable<T3DVector> GetDesignToePolygon(SPHole hole)
        {
            return _DesignVolume.GetToePolygon(hole);
        }

        public IEnumerable<T3DVector> GetAdjustedToePolygon(SPHole hole)
        {
            return _AdjustedVolume.GetToePolygon(hole);
        }

        public IEnumerable<T3DVector> GetActualToePolygon(SPHole hole)
        {
            return _ActualVolume.GetToePolygon(hole);
        }
        public IEnumerable<T3DVector> GetDownHolePolygon(SPHole hole)
        {
            return GetInstance()?.GetDownHolePolygon(hole);
        }

        /// <summary>
        /// Example: with FullVolumes stored, a collar list supplied and a null toe list, this
        /// returns SimpleVolumes. An empty but non-null toe list keeps FullVolumes. Every other
        /// stored depth is returned unchanged.
        /// </summary>
        private SPVolumeInstance.VolumeCalculationDepthType GetVolumeCalculationDepth()
        {
            if (_VolumeCalculationDepth == SPVolumeInstance.VolumeCalculationDepthType.FullVolumes)
            {
                if ((_DefinedCollarBoundary != null) && (_DefinedToeBoundary == null))
                    return SPVolumeInstance.VolumeCalculationDepthType.SimpleVolumes;
            }

            return _VolumeCalculationDepth;
        }

        private void SetVolumeCalculationDepth(SPVolumeInstance.VolumeCalculationDepthType depth)
        {
            _VolumeCalculationDepth = depth;
            // DoCalculation never reads its problem list, so null is passed here.
            DoCalculation(null);
        }

        private SPVolumeInstance GetInstance()
        {
            return GetInstance(_DesignMode);
        }

        /// <summary>
        /// Uses the stored depth. A mode not matched by the switch falls back to the design
        /// instance.
        /// </summary>
        private SPVolumeInstance GetInstance(SPVolumeInstance.VolumeMode designMode)
        {
            if (_VolumeCalculationDepth == SPVolumeInstance.VolumeCalculationDepthType.SimpleVolumes)
                return null;

            switch (designMode)
            {
                case SPVolumeInstance.VolumeMode.Design:
                    return _DesignVolume;
                case SPVolumeInstance.VolumeMode.Adjusted:
                    return _AdjustedVolume;
                case SPVolumeInstance.VolumeMode.Actual:
                    return _ActualVolume;
            }

            return _DesignVolume;
        }

        /// <summary>
        /// Stab holes are cleared first. Both areas are then calculated before the volumes that
        /// were built on them, all at the same effective depth.
        /// </summary>
        protected override void DoCalculation(List<string> problems)
        {
            _StabHoles.Clear();
            _DesignVolumeArea.DoCalculation(GetVolumeCalculationDepth());
            _ActualVolumeArea.DoCalculation(GetVolumeCalculationDepth());

            _DesignVolume.DoCalculation(GetVolumeCalculationDepth());
            _AdjustedVolume.DoCalculation(GetVolumeCalculationDepth());
            _ActualVolume.DoCalculation(GetVolumeCalculationDepth());
            _Invalid = false;
        }

        /// <summary>Whether the volumes have not been calculated for the current data yet.</summary>
        public bool Invalid => _Invalid;

        /// <summary>Calculates the volumes now when they are not up to date.</summary>
        public void ForceCalculationIfRequired()
        {
            // Runs a calculation only while no result exists for the current data.
            if (_Invalid)
                ForceCalculation(new List<string>());
        }

        public override void Update(IInvalidationSet mask, List<string> problems)
        {
            // A markout change or a volume invalidation both trigger a recalculation.
            if (mask.IsInvalid(SPInvalidationSet.INVLD_MARKOUT) || mask.IsInvalid(SPInvalidationSet.INVLD_VOLUME_CALC))
            {
                StartCalculation(problems);
            }
        }

        public override IEntityOwner Owner
        {
            get => _Blast;
            set
            {
                _Blast = (SPBlast)value;

                // These are new objects. Any CalculateAtDepth, DownHoleValue or slice
                // interpolation set earlier stays on the old instances.
                _DesignVolumeArea = new SPVolumeAreaInstance(_Blast, SPVolumeAreaInstance.VolumeAreaMode.Design, _StabHoles);
                _ActualVolumeArea = new SPVolumeAreaInstance(_Blast, SPVolumeAreaInstance.VolumeAreaMode.BestAvailable, _StabHoles);

                _DesignVolume = new SPVolumeInstance(_Blast, SPVolumeInstance.VolumeMode.Design, _DesignVolumeArea);
                _AdjustedVolume = new SPVolumeInstance(_Blast, SPVolumeInstance.VolumeMode.Adjusted, _ActualVolumeArea);
                _ActualVolume = new SPVolumeInstance(_Blast, SPVolumeInstance.VolumeMode.Actual, _ActualVolumeArea);
            }
        }
    }
}
