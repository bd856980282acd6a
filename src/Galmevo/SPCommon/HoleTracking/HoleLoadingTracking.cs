/*
 * Keeps a per-hole history of parameter and loading snapshots, split into design-mode and
 * actual-mode entries, and answers queries over that history. AddSnapShot and AddDesignSnapShot
 * append a snapshot built against the previous entry, or against the hole's undo-marked parameters
 * when the list is empty. A snapshot is kept only when its change mask is nonzero or the caller
 * forces it. The queries filter one shared list by design mode, change mask, change source or
 * value, and treat later list positions as later states. XML persistence, cloning, undo-data
 * assignment, manager rebinding and product-substitution passes each walk or replace that whole
 * list.
 */
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.RMLibrary;
using Galmevo.RMLibrary.Classes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using QuateLio;
using static QuateLio.UndoManager;
using static QuateLio.UndoOperation;

namespace Galmevo.SPCommon.HoleTracking
{
    /// <summary>
    /// Implements IXmlSerializable by hand, so the snapshot list is the only thing written to or
    /// read from XML.
    /// </summary>
    [XSerializableAttribute]
    public class HoleLoadingTracking : IXmlSerializable, ICloneable, IUndoDataObject
    {
        /// <summary>
        /// Holds every snapshot, design and actual, in the order they were appended or read.
        /// Queries use the last matching entry as the latest state and the first as the earliest.
        /// </summary>
        private List<HoleParamsSnapshot> _Snapshots;

        public int Count => _Snapshots.Count;

        /// <summary>
        /// Newest first by Timestamp, which can differ from the list order if timestamps were not
        /// added in sequence.
        /// </summary>
        public IEnumerable<HoleParamsSnapshot> History => _Snapshots.OrderByDescending(f => f.Timestamp);

        /// <summary>
        /// Exposes the live list rather than a copy, so callers that add or remove through it
        /// change the tracked history directly.
        /// </summary>
        public IList<HoleParamsSnapshot> Snapshots => _Snapshots;

        public HoleLoadingTracking()
        {
            _Snapshots = new List<HoleParamsSnapshot>();
        }

        /// <summary>
        /// Returns true only when a snapshot was appended. The snapshot's design mode comes from
        /// the hole itself, whereas AddDesignSnapShot always records Design.
        /// </summary>
        public bool AddSnapShot(IHoleSnapshotData hole, DateTime timestamp, HoleUpdateSource source, string username, string extra, bool force = false)
        {
            // ConcatenateDecks runs on the result of Clone, not on hole.Loading.
            var loading = MakeFinalLoading(hole.Loading);

            // With an empty history, the change mask is computed against the parameters the hole
            // marked for undo. Otherwise it is computed against the last stored snapshot, so each
            // entry records what changed since the previous one.
            IHoleParameters oldHole = hole.UndoMarkedParameters;
            if (_Snapshots.LastOrDefault() != null)
            {
                oldHole = _Snapshots.Last();
            }

            var temp = new HoleParamsSnapshot(hole, oldHole, timestamp, hole.DesignMode, loading, source, extra, username, hole.ActualLoading);

            // An unchanged hole adds nothing unless force is set. force lets a caller record an
            // entry even when the mask is 0.
            if (temp.ChangeMask != 0 || force)
            {
                _Snapshots.Add(temp);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same as AddSnapShot, except that the mode is always Design and nothing tells the caller
        /// whether an entry was added.
        /// </summary>
        public void AddDesignSnapShot(IHoleSnapshotData hole, DateTime timestamp, HoleUpdateSource source, string username, string extra, bool force = false)
        {
            var loading = MakeFinalLoading(hole.Loading);
            IHoleParameters oldHole = hole.UndoMarkedParameters;

            if (_Snapshots.LastOrDefault() != null)
            {
                oldHole = _Snapshots.Last();
            }

            var temp = new HoleParamsSnapshot(hole, oldHole, timestamp, DesignModeType.Design, loading, source, extra, username, hole.ActualLoading);

            if (temp.ChangeMask != 0 || force)
            {
                _Snapshots.Add(temp);
            }
        }

        private HoleLoading MakeFinalLoading(HoleLoading loading)
        {
            var temp = (HoleLoading)loading.Clone();
            temp.ConcatenateDecks(false);
            return temp;
        }

        /// <summary>
        /// offset counts back from the newest design snapshot. With 3 design entries, offset 0
        /// gives index 2 and offset 1 gives index 1. An offset of 3 or more falls through to the
        /// newest entry, and no design entries gives null.
        /// </summary>
        public HoleParamsSnapshot GetDesignState(int offset = 0)
        {
            List<HoleParamsSnapshot> designsOnly = _Snapshots.Where(s => s.DesignMode == DesignModeType.Design).ToList();
            if (designsOnly.Count > offset)
            {
                return designsOnly[designsOnly.Count - offset - 1];
            }
            return designsOnly.LastOrDefault();
        }

        public HoleParamsSnapshot GetAsDrilledState()
        {
            // Returns the latest actual snapshot whose change mask includes DrillLength, or null
            // if there is none.
            return _Snapshots.Where(s => s.DesignMode == DesignModeType.Actual && s.ChangeMask.HasFlag(HoleParamChangeMask.DrillLength)).LastOrDefault();
        }

        public HoleParamsSnapshot GetFirstDippedState()
        {
            // Uses FirstOrDefault, unlike the other state queries, so this returns the earliest
            // actual snapshot that changed the dipped length.
            return _Snapshots.Where(s => s.DesignMode == DesignModeType.Actual && s.ChangeMask.HasFlag(HoleParamChangeMask.DippedLength)).FirstOrDefault();
        }

        public HoleParamsSnapshot GetUpdatedBenchState()
        {
            // Matches only actual snapshots that came from a bench surface update and changed the
            // collar. The latest such entry wins.
            return _Snapshots.Where(s => s.DesignMode == DesignModeType.Actual && s.ChangeSource == HoleUpdateSource.BenchSurfaceUpdate && s.ChangeMask.HasFlag(HoleParamChangeMask.Collar)).LastOrDefault();
        }

        public HoleParamsSnapshot GetUpdatedFloorState()
        {
            // Mirrors GetUpdatedBenchState for floor surface updates, but tests the Length flag
            // rather than Collar.
            return _Snapshots.Where(s => s.DesignMode == DesignModeType.Actual && s.ChangeSource == HoleUpdateSource.FloorSurfaceUpdate && s.ChangeMask.HasFlag(HoleParamChangeMask.Length)).LastOrDefault();

        }

        /// <summary>
        /// ToList takes a separate copy of the matches first, because removing from _Snapshots
        /// while enumerating its own Where query would throw InvalidOperationException.
        /// </summary>
        public void ClearActuals()
        {
            foreach (HoleParamsSnapshot snap in _Snapshots.Where(s => s.DesignMode == DesignModeType.Actual).ToList())
            {
                _Snapshots.Remove(snap);
            }
        }

        public void Clear()
        {
            _Snapshots.Clear();
        }

        /// <summary>
        /// Scans backwards and returns the loading of the newest snapshot that is neither abandoned
        /// nor marked not drilled. Returns null when the list is empty or every entry is excluded.
        /// </summary>
        public HoleLoading GetLastActiveLoading()
        {
            HoleLoading last = null;
            for (int i = _Snapshots.Count - 1; i >= 0; --i)
            {
                if (!_Snapshots[i].IsAbandoned && !_Snapshots[i].NotDrilled)
                {
                    last = _Snapshots[i].Loading;
                    break;
                }
            }
            return last;
        }

        /// <summary>
        /// Scans backwards for the newest Design snapshot and returns its loading, or null if there
        /// is none. Actual entries after it are skipped.
        /// </summary>
        public HoleLoading GetDesignLoading()
        {
            HoleLoading loading = null;
            for (int i = _Snapshots.Count - 1; i >= 0; --i)
            {
                if (_Snapshots[i].DesignMode == DesignModeType.Design)
                {
                    loading = _Snapshots[i].Loading;
                    break;
                }
            }
            return loading;
        }

        public HoleLoading GetUpdatedLoading()
        {
            // Returns the loading of the newest Actual snapshot, or null when there are no actual
            // entries.
            return _Snapshots.Where(s => s.DesignMode == DesignModeType.Actual).Select(s => s.Loading).LastOrDefault();
        }

        public IList<HoleParamsSnapshot> GetDesignHistory()
        {
            return _Snapshots.Where(s => s.DesignMode == DesignModeType.Design).ToList();
        }

        /// <summary>
        /// Returns the live list itself, like Snapshots, not a filtered copy.
        /// </summary>
        public IList<HoleParamsSnapshot> GetFinalHistory()
        {
            return _Snapshots;
        }

        public IList<HoleParamsSnapshot> GetUpdatedHistory()
        {
            return _Snapshots.Where(s => s.DesignMode == DesignModeType.Actual).ToList();
        }

        /// <summary>
        /// Collects the snapshots that changed the parameter's mask bit and have a non-null value
        /// for it, in list order. Unless ignoreNewHole is set, snapshots flagged NewHole also
        /// qualify even if that bit is clear, so a hole's starting value shows as the first entry.
        /// Modes Design and Loaded further restrict to Design or Actual entries. Any other mode
        /// value returns an empty list.
        /// </summary>
        public IList<HoleParamValue> GetParameterHistory(HoleModeQuery mode, HoleParamType paramType, bool ignoreNewHole = false)
        {
            var result = new List<HoleParamValue>();

            switch (mode)
            {
                case HoleModeQuery.Any:
                    if(ignoreNewHole) result = _Snapshots.Where(s => s.ChangeMask.HasFlag(HoleParamsSnapshot.MaskForParam(paramType)) && HoleParamValue.GetValue(s, paramType) != null).Select(s => new HoleParamValue(s, paramType)).ToList();
                    else result = _Snapshots.Where(s => (s.ChangeMask.HasFlag(HoleParamsSnapshot.MaskForParam(paramType)) || s.ChangeMask.HasFlag(HoleParamChangeMask.NewHole)) && HoleParamValue.GetValue(s, paramType) != null).Select(s => new HoleParamValue(s, paramType)).ToList();
                    break;
                case HoleModeQuery.Design:
                    if (ignoreNewHole) result = _Snapshots.Where(s => s.ChangeMask.HasFlag(HoleParamsSnapshot.MaskForParam(paramType)) && s.DesignMode == DesignModeType.Design && HoleParamValue.GetValue(s, paramType) != null).Select(s => new HoleParamValue(s, paramType)).ToList();
                    else result = _Snapshots.Where(s => { if (s.ChangeMask.HasFlag(HoleParamsSnapshot.MaskForParam(paramType)) || s.ChangeMask.HasFlag(HoleParamChangeMask.NewHole)) { if (s.DesignMode == DesignModeType.Design) { return HoleParamValue.GetValue(s, paramType) != null; } } return false; }).Select(s => new HoleParamValue(s, paramType)).ToList();
                    break;
                case HoleModeQuery.Loaded:
                    if (ignoreNewHole) result = _Snapshots.Where(s => s.ChangeMask.HasFlag(HoleParamsSnapshot.MaskForParam(paramType)) && s.DesignMode == DesignModeType.Actual && HoleParamValue.GetValue(s, paramType) != null).Select(s => new HoleParamValue(s, paramType)).ToList();
                    else result = _Snapshots.Where(s => { if (s.ChangeMask.HasFlag(HoleParamsSnapshot.MaskForParam(paramType)) || s.ChangeMask.HasFlag(HoleParamChangeMask.NewHole)) { if (s.DesignMode == DesignModeType.Actual) { return HoleParamValue.GetValue(s, paramType) != null; } } return false; }).Select(s => new HoleParamValue(s, paramType)).ToList();
                    break;
            }
            return result;
        }

        /// <summary>
        /// Same selection as GetParameterHistory without ignoreNewHole, except that a value
        /// qualifies when its string form is neither null nor empty.
        /// </summary>
        public IList<HoleParamValue> GetStringHistory(HoleModeQuery mode, HoleParamType paramType)
        {
            var result = new List<HoleParamValue>();

            switch (mode)
            {
                case HoleModeQuery.Any:
                    result = _Snapshots.Where(s => (s.ChangeMask.HasFlag(HoleParamsSnapshot.MaskForParam(paramType)) || s.ChangeMask.HasFlag(HoleParamChangeMask.NewHole)) && !string.IsNullOrEmpty(HoleParamValue.GetValueString(s, paramType))).Select(s => new HoleParamValue(s, paramType)).ToList();
                    break;
                case HoleModeQuery.Design:
                    result = _Snapshots.Where(s => { if (s.ChangeMask.HasFlag(HoleParamsSnapshot.MaskForParam(paramType)) || s.ChangeMask.HasFlag(HoleParamChangeMask.NewHole)) { if (s.DesignMode == DesignModeType.Design) { return !string.IsNullOrEmpty(HoleParamValue.GetValueString(s, paramType)); } } return false; }).Select(s => new HoleParamValue(s, paramType)).ToList();
                    break;
                case HoleModeQuery.Loaded:
                    result = _Snapshots.Where(s => { if (s.ChangeMask.HasFlag(HoleParamsSnapshot.MaskForParam(paramType)) || s.ChangeMask.HasFlag(HoleParamChangeMask.NewHole)) { if (s.DesignMode == DesignModeType.Actual) { return !string.IsNullOrEmpty(HoleParamValue.GetValueString(s, paramType)); } } return false; }).Select(s => new HoleParamValue(s, paramType)).ToList();
                    break;
            }
            return result;
        }

        /// <summary>
        /// index is used on every matched snapshot's Intercepts array, so it must be within range
        /// for each of them or the indexer throws.
        /// </summary>
        public IList<HoleParamValue> GetInterceptHistory(HoleModeQuery mode, int index)
        {
            var result = new List<HoleParamValue>();

            switch (mode)
            {
                case HoleModeQuery.Any:
                    result = _Snapshots.Where(s => s.ChangeMask.HasFlag(HoleParamChangeMask.Intercepts)).Select(s => new HoleParamValue(s, s.Intercepts[index])).ToList();
                    break;
                case HoleModeQuery.Design:
                    result = _Snapshots.Where(s => s.ChangeMask.HasFlag(HoleParamChangeMask.Intercepts) && s.DesignMode == DesignModeType.Design).Select(s => new HoleParamValue(s, s.Intercepts[index])).ToList();
                    break;
                case HoleModeQuery.Loaded:
                    result = _Snapshots.Where(s => s.ChangeMask.HasFlag(HoleParamChangeMask.Intercepts) && s.DesignMode == DesignModeType.Actual).Select(s => new HoleParamValue(s, s.Intercepts[index])).ToList();
                    break;
            }
            result.OrderByDescending(s => s.Timestamp);
            // Walks backwards and drops the later of two adjacent values that differ by less than
            // 0.01. For 1.000, 1.008, 1.016, step i=1 removes 1.016 and step i=0 removes 1.008,
            // leaving 1.000. A slowly drifting run therefore collapses to its first value, even
            // when its ends differ by more than 0.01.
            for (int i = result.Count - 2; i >= 0; --i)
            {
                if (Math.Abs(result[i].Value.Value - result[i + 1].Value.Value) < 0.01)
                {
                    result.RemoveAt(i + 1);
                }
            }
            return result;
        }

        public IHoleSnapshotData GetDesign()
        {
            return null;
        }

        public IHoleSnapshotData GetAsDrilled()
        {
            return null;
        }

        public IHoleSnapshotData GetFirstDip()
        {
            return null;
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Expects an XmlExtendedReader. With any other reader, the as cast yields null and
        /// ReadList throws. Entries read are appended to the existing list.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            var rdr = reader as XmlExtendedReader;
            rdr.ReadList("Snapshots", _Snapshots);
        }

        /// <summary>
        /// Expects an XmlExtendedWriter, for the same reason as ReadXml.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            var wtr = writer as XmlExtendedWriter;
            wtr.WriteList("Snapshots", _Snapshots);
        }

        /// <summary>
        /// MemberwiseClone alone would leave the copy sharing the same list object. Replacing it
        /// with DeepCloneList gives the copy its own list, so adding or removing snapshots on one
        /// does not affect the other.
        /// </summary>
        public object Clone()
        {
            var temp = (HoleLoadingTracking)MemberwiseClone();
            temp._Snapshots = CalnozaUtils.DeepCloneList<HoleParamsSnapshot>(_Snapshots);
            return temp;
        }

        public IList Collection
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// The as cast makes both null and wrong-typed arguments throw ArgumentException. On
        /// success the current list is replaced, not merged.
        /// </summary>
        public void AssignData(object anObj, AssignDataType assignType)
        {
            var hoi = anObj as HoleLoadingTracking;
            if (hoi == null)
            {
                throw new ArgumentException("Attempted AssignData from non HoleLoadingTracking object");
            }
            _Snapshots = CalnozaUtils.DeepCloneList<HoleParamsSnapshot>(hoi._Snapshots);
        }

        /// <summary>
        /// Rebinds every snapshot's loading, and its actual loading when present. Loading is
        /// dereferenced without a null check.
        /// </summary>
        public void SetNewManager(RMSelectorMgr mgr)
        {
            _Snapshots.ForEach(x =>
            {
                x.Loading.SetNewManager(mgr);
                x.ActualLoading?.SetNewManager(mgr);
            });
        }

        /// <summary>
        /// Applies substitutions to the actual loading, when present, before the planned loading of
        /// each snapshot.
        /// </summary>
        public void ApplyProductSubstitutions(RMProductSubstitutions substitutions)
        {
            foreach (var snap in _Snapshots)
            {
                snap.ActualLoading?.ApplyProductSubstitutions(substitutions);
                snap.Loading.ApplyProductSubstitutions(substitutions);
            }
        }

        /// <summary>
        /// Walks the same loadings in the same order as ApplyProductSubstitutions, but calls
        /// FindProductSubstitutions on them.
        /// </summary>
        public void FindProductSubstitutions(RMProductSubstitutions substitutions)
        {
            foreach (var snap in _Snapshots)
            {
                snap.ActualLoading?.FindProductSubstitutions(substitutions);
                snap.Loading.FindProductSubstitutions(substitutions);
            }
        }

        public void Link()
        {
        }

        public void Unlink()
        {
        }

        public void MarkEdit()
        {
            // loading doesn't have anything to undo
        }

        public void Invalidate(UndoOperationType utype)
        {

        }

        /// <summary>
        /// Reports a fixed size of 1 regardless of how many snapshots are held.
        /// </summary>
        public int UndoSize()
        {
            return 1;
        }

        /// <summary>
        /// Checks every snapshot against every rule without stopping at the first failure. Each
        /// broken rule adds one message tagged with id. A snapshot with a negative angle and a null
        /// ToePt adds two messages. Returns false if any rule failed, and messages must be non-null
        /// when that happens.
        /// </summary>
        public bool Verify(List<string> messages, string id)
        {
            bool result = true;

            foreach (var snapshot in _Snapshots)
            {
                if (snapshot.AmtWater < 0)
                {
                    messages.Add($"Hole {id} loading snapshot has invalid water value");
                    result = false;
                }
                if (snapshot.Angle < 0)
                {
                    messages.Add($"Hole {id} loading snapshot has invalid angle value");
                    result = false;
                }
                // A ChangeSource equal to the enum's zero value is reported as invalid.
                if (snapshot.ChangeSource == (HoleUpdateSource)0)
                {
                    messages.Add($"Hole {id} loading snapshot has invalid source value");
                    result = false;
                }
                if (snapshot.Coords == null)
                {
                    messages.Add($"Hole {id} loading snapshot has invalid coords value");
                    result = false;
                }

                if (snapshot.DesignLength < 0)
                {
                    messages.Add($"Hole {id} loading snapshot has invalid design length value");
                    result = false;
                }

                if (snapshot.Diameter < 0)
                {
                    messages.Add($"Hole {id} loading snapshot has invalid diameter value");
                    result = false;
                }

                // Measured and first lengths are optional, so they are checked only when present.
                if (snapshot.MeasuredLength != null && snapshot.MeasuredLength < 0)
                {
                    messages.Add($"Hole {id} loading snapshot has invalid dipped value");
                    result = false;
                }

                if (snapshot.FirstLength != null && snapshot.FirstLength < 0)
                {
                    messages.Add($"Hole {id} loading snapshot has invalid first length value");
                    result = false;
                }
                // HoleType must lie in the range from 0 up to, but not including, MAX_HOLE_TYPES.
                if (snapshot.HoleType < 0 || snapshot.HoleType >= CDDefinitions.MAX_HOLE_TYPES)
                {
                    messages.Add($"Hole {id} loading snapshot has invalid hole type value");
                    result = false;
                }
                // A missing intercept array is rejected the same way as one longer than
                // MAX_INTERCEPTS.
                if (snapshot.Intercepts == null || snapshot.Intercepts.Length > CDDefinitions.MAX_INTERCEPTS)
                {
                    messages.Add($"Hole {id} loading snapshot has invalid intercepts value");
                    result = false;
                }
                if (snapshot.Loading == null)
                {
                    messages.Add($"Hole {id} loading snapshot has a null loading value");
                    result = false;
                }
                if (snapshot.SpecificEnergy < 0)
                {
                    messages.Add($"Hole {id} loading snapshot has invalid specific energy value");
                    result = false;
                }
                if (snapshot.Temperature < -100)
                {
                    messages.Add($"Hole {id} loading snapshot has invalid temperature value");
                    result = false;
                }
                if (snapshot.ToePt == null)
                {
                    messages.Add($"Hole {id} loading snapshot has a null toept value");
                    result = false;
                }
            }

            return result;
        }
    }
}
