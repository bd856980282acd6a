/*
 * Builds strata surfaces from manual hole intercepts, reports blast volume, and files entities
 * into typed containers for the blast. AddEntity and RemoveEntity send each entity through the
 * same chain of type checks into one private collection each; Entities, Contains and GetCount read
 * across that same set of collections, so a new container has to be added to all five together.
 * CreateStrataSurfaces and AddSurveyEntities group their changes into a single undo transaction.
 * Notification turns a few message types into invalidations and a view refresh, and Verify
 * combines checks from the report selectors, the base model, the surface manager and the entities.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using C5;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Forms;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Properties;
using Galmevo.SPCommon.Vibration;
using Galmevo.SPReporting;
using QuateLio;
using static QuateLio.UndoOperation;


namespace Galmevo.SPCommon
{
    public partial class SPBlast : SPBaseBlast, ITieOwner, IBlastContext, Galmevo.RMLibrary.IBaseBlastContext, IModuleAppSettings, IReportDataGenerator, ITimingCalculation, IHoleVisibilityOwner, IMSWVibrationProvider
    {

        #region Methods

        ///<summary>
        /// Generates surfaces from the manual intercepts of the holes
        ///</summary>
        public void CreateStrataSurfaces()
        {

            // inner subroutine, create points from the data for a particular surface
            List<T3DVector> GetPoints(SPSurfaceType surfType)
            {
                // Collects one point per hole with a usable intercept for this surface; the list
                // can come back empty, and the caller skips the surface in that case.
                var v = new List<T3DVector>();
                // calculate index for intercepts
                var index = surfType - SPSurfaceType.SurfaceA;
                // Intercept slots run consecutively from SurfaceA, but the enum has three
                // extra members (DrillFloor2 to 4) between SurfaceL and PostStrataM; subtracting
                // 3 keeps the 24-intercept surfaces mapped onto contiguous slots. Adding or
                // reordering enum members here shifts every later index.
                if (surfType > SPSurfaceType.SurfaceL) index -= 3;

                // Holes() may hold nodes that are not SPHole; the cast below gives null for those,
                // and they add no point.
                foreach (var entity in Holes())
                {
                    var hole = entity as SPHole;
                    // An intercept is used only when the hole has manual intercepts on, the slot
                    // is flagged as actual, and the value lies strictly between -999.9 and 999.9.
                    // Values at or beyond those bounds are left out.
                    if (hole != null)
                    {
                        // when there is no intercept then this data is skipped, only interested in actual intercepts
                        if (hole.UseManualIntercepts && hole.ActualIntercepts[index] && hole.Intercepts[index] < 999.9 &&
                            hole.Intercepts[index] > -999.9)
                        {
                            // The depth d turns into a point in one of three ways: negative,
                            // beyond the hole length, or within the hole.
                            var d = hole.Intercepts[index];
                            if (hole.Intercepts[index] < 0)
                            {
                                // A negative depth places the point straight above the collar,
                                // whatever the hole's angle, because Z - d raises Z. For example,
                                // a collar Z of 100 and a d of -2 give a point at Z 102 with the
                                // collar's X and Y.
                                v.Add(new T3DVector(hole.Coords.X, hole.Coords.Y, hole.Coords.Z - d));
                            }
                            else if (d > hole.Length)
                            {
                                // outside of the hole
                                var v2 = new T3DVector(hole.ToePt);
                                // Past the toe, the point is extended along the collar-to-toe
                                // line. That vector is normalized, scaled by d and added back to
                                // the collar, so the point sits at distance d from the collar in
                                // the hole's direction instead of stopping at the toe.
                                v2.SubVector(hole.Coords);
                                v2.Normalize();
                                v2.Scale(d);
                                v2.AddVector(hole.Coords);
                                v.Add(v2);
                            }
                            else
                            {
                                // Depths from 0 up to the hole length are placed along the hole's
                                // own path by GetPositionDownHole.
                                v.Add(hole.GetPositionDownHole(d));
                            }
                        }
                    }
                }
                return v;
            }

            // Maps each strata surface to its fixed drawing layer: SurfaceB..SurfaceL go to
            // 51..61 and PostStrataM..X go to 73..84. Any other type, including SurfaceA,
            // falls back to 50.
            int GetLayerID(SPSurfaceType surf)
            {
                switch (surf)
                {
                    case SPSurfaceType.SurfaceB:
                        return 51;
                    case SPSurfaceType.SurfaceC:
                        return 52;
                    case SPSurfaceType.SurfaceD:
                        return 53;
                    case SPSurfaceType.SurfaceE:
                        return 54;
                    case SPSurfaceType.SurfaceF:
                        return 55;
                    case SPSurfaceType.SurfaceG:
                        return 56;
                    case SPSurfaceType.SurfaceH:
                        return 57;
                    case SPSurfaceType.SurfaceI:
                        return 58;
                    case SPSurfaceType.SurfaceJ:
                        return 59;
                    case SPSurfaceType.SurfaceK:
                        return 60;
                    case SPSurfaceType.SurfaceL:
                        return 61;
                    case SPSurfaceType.PostStrataM:
                        return 73;
                    case SPSurfaceType.PostStrataN:
                        return 74;
                    case SPSurfaceType.PostStrataO:
                        return 75;
                    case SPSurfaceType.PostStrataP:
                        return 76;
                    case SPSurfaceType.PostStrataQ:
                        return 77;
                    case SPSurfaceType.PostStrataR:
                        return 78;
                    case SPSurfaceType.PostStrataS:
                        return 79;
                    case SPSurfaceType.PostStrataT:
                        return 80;
                    case SPSurfaceType.PostStrataU:
                        return 81;
                    case SPSurfaceType.PostStrataV:
                        return 82;
                    case SPSurfaceType.PostStrataW:
                        return 83;
                    case SPSurfaceType.PostStrataX:
                        return 84;
                }
                // Layer 50 is the fallback. It is what SurfaceA gets, and any surface type not
                // listed above also lands here.
                return 50;
            }

            // create all surfaces
            var holeboundary = new List<PolylineClass>();
            // The deletions, additions and registrations for every surface go into one
            // transaction, so a single undo reverses the whole rebuild. The surface manager is
            // marked for edit first so that its registration changes can be reverted too.
            UndoManager.BeginTransaction(StrResources.stUndoCreateSurface);
            UndoManager.MarkForEditUndo(SurfaceMgr as SPSurfaceMgr);

            // work out maximum surface
            SPSurfaceType maxSurf = SPSurfaceType.SurfaceF;
            // The number of surfaces built depends on the licensed intercept count: up to
            // SurfaceF by default, SurfaceL with 12 intercepts, PostStrataX
            // with 24.
            if (SPFeatures.Allow24Intercepts)
                maxSurf = SPSurfaceType.PostStrataX;
            else if (SPFeatures.Allow12Intercepts)
                maxSurf = SPSurfaceType.SurfaceL;

            // Iterates the enum by integer value from SurfaceA to maxSurf, skipping the drill
            // floors between SurfaceL and PostStrataM, which are not strata surfaces.
            for (int i = (int)SPSurfaceType.SurfaceA; i <= (int)maxSurf; i++)
            {
                // Casting the loop integer back to the enum relies on SurfaceA through PostStrataX
                // being contiguous integer values.
                var surf = (SPSurfaceType)i;
                if (surf > SPSurfaceType.SurfaceL && surf < SPSurfaceType.PostStrataM) continue;
                var points = GetPoints(surf);
                // The skip happens before the existing surface is deleted. A surface type with
                // three or fewer usable intercepts therefore keeps whatever surface it already
                // had, and no new one is built.
                if (points.Count <= 3) continue; // can't work out delaunay on 0 - 3 holes

                // remove existing surface
                var existing = SurfaceMgr.SurfaceByID(surf) as SPSurfaceClass;
                // The old surface of this type is deleted before its replacement is registered, so
                // the manager never holds two surfaces for one type.
                if (existing != null)
                    existing.Delete(true, false);

                // construct surface, add to drawing
                var surface = new SPSurfaceClass(LayerManager.LayerByID(GetLayerID(surf)));
                // The surface's triangulation is built from the collected intercept points and
                // placed on the layer chosen by GetLayerID.
                surface.Delaunay = new EVDelaunay(points, holeboundary, null, 1, 0.25);
                // AddEntity puts the surface into this blast's containers. MarkForAddUndo then
                // records it so that undo removes it again.
                AddEntity(surface);
                surface.Invalidate(UndoOperationType.Edit);
                UndoManager.MarkForAddUndo(surface);
                // The surface is registered under its type so that the next run's SurfaceByID
                // lookup finds it and replaces it.
                SurfaceMgr.RegisterSurface(surf, surface, UndoManager);
                surface.Invalidate(UndoOperationType.Edit);
            }
            UndoManager.CommitTransaction();

            // Views are refreshed once, after the transaction commits, rather than once per
            // surface.
            RefreshViews(false);
        }


        /// <summary>
        /// Returns the blast volume already held by _VolumeCalc and does no recalculation here.
        /// Adding or removing nodes invalidates INVLD_VOLUME_CALC so that this value gets updated.
        /// </summary>
        public double CalculateBlastVolume()
        {
            return _VolumeCalc.DesignVolume.BlastVolume;
        }

        /// <summary>
        /// Checks are made in this order: with no node list the result is 0, and with manual volume
        /// entry on the stored manual value is returned whatever inclSubdrill is. Otherwise the
        /// result is summed over the nodes that are SPHole.
        /// </summary>
        public double CalculateBlastVolume(bool inclSubdrill)
        {
            if (_Nodes == null) return 0;

            if (_UserSettings.SummaryBlockVolumeManualEntry)
            {
                return _UserSettings.ManualBlastVolume;
            }
            
            if (!inclSubdrill)
            {
                // Without subdrill each hole contributes ExcavatedVolume, and with subdrill its
                // BlastedVolume. Nodes that are not SPHole add nothing, and an empty list sums to
                // 0.
                return Holes().OfType<SPHole>().Sum(x => x.ExcavatedVolume());
            }

            return Holes().OfType<SPHole>().Sum(x => x.BlastedVolume());
        }

        public override bool CheckAssemblyForLoad(Assembly asm)
        {
            // The first comma-separated token of an assembly's full name is its simple name. For
            // example, "SPCommon, Version=…, Culture=…" gives "SPCommon".
            var tst = asm.FullName.Split(new char[] { ',' });

            // The name is lowercased before matching. Three substrings match anywhere in the name,
            // while the other four names must match exactly; "Galmevo.SPReporting" passes through
            // the "galmevo" substring, and "RMLibrary" passes only as an exact name.
            var s = tst[0].ToLower();
            return s.Contains("shotplus") || s.Contains("calnoza") || s.Contains("galmevo") ||
                   s == "rmlibrary" || s == "evlibrary" || s == "commondesign" || s == "spcommon";
        }

        ///<summary>
        /// Add entity into correct container
        ///</summary>
        ///<param name="entity"></param>
        public override void AddEntity(BaseEntity entity, bool silent = false)
        {
            // The base class handles the entity first, then the chain below places it in exactly
            // one container. Checks run in a fixed order and the first type that matches wins, so
            // an entity that matches several types goes to the earliest one.
            base.AddEntity(entity, silent);

            var holepattern = entity as BaseNode;
            if (holepattern != null)
            {
                // Adding a node invalidates the markout and the cached volume, which
                // CalculateBlastVolume() reads.
                _Nodes.Add(holepattern);
                Invalidate(SPInvalidationSet.INVLD_MARKOUT);
                Invalidate(SPInvalidationSet.INVLD_VOLUME_CALC);
            }
            else
            {
                var center = entity as SPRow;
                if (center != null)
                {
                    _Rows.Add(center);
                }
                else
                {
                    var grp = entity as SPHoleGroup;
                    if (grp != null)
                    {
                        _Groups.Add(grp);
                    }
                    else
                    {
                        var togrp = entity as SPEncoderLink;
                        if (togrp != null)
                        {
                            _EncoderLinks.Add(togrp);
                        }
                        else
                        {
                            var tie = entity as BaseTie;
                            if (tie != null)
                            {
                                _Ties.Add(tie);
                            }
                            else
                            {
                                var leadin = entity as BaseLeadin;
                                if (leadin != null)
                                {
                                    _Leadins.Add(leadin);
                                }
                                else
                                {
                                    var baseline = entity as BaseBaseline;
                                    if (baseline != null)
                                    {
                                        _Baselines.Add(baseline);
                                        // Adding a baseline or a monitor point posts a change
                                        // notification so that listeners can react.
                                        NotificationMgr.PostNotification(new NotifyBaselineOrMonitorChanged());
                                    }
                                    else
                                    {
                                        var rpoint = entity as SPSurveyStationClass;
                                        if (rpoint != null)
                                        {
                                            _SurveyStations.Add(rpoint);
                                        }
                                        else
                                        {
                                            var monp = entity as SPMonitorPointClass;
                                            if (monp != null)
                                            {
                                                _MonitorPoints.Add(monp);
                                                NotificationMgr.PostNotification(
                                                    new NotifyBaselineOrMonitorChanged());
                                            }
                                            else
                                            {
                                                var surf = entity as BaseSurface;
                                                if (surf != null)
                                                {
                                                    _Surfaces.Add(surf);
                                                }
                                                else
                                                {
                                                    var referencePoint = entity as ReferencePointClass;
                                                    if (referencePoint != null)
                                                    {
                                                        // A blast holds a single reference point. A new one
                                                        // causes the previous one to be deleted before the
                                                        // field is replaced, and then listeners are
                                                        // notified.
                                                        if (_ReferencePoint != null)
                                                            _ReferencePoint.Delete(true, false);
                                                        _ReferencePoint = referencePoint;
                                                        NotificationMgr.PostNotification(new NotifyReferencePointChanged());
                                                    }
                                                    else
                                                    {
                                                        // Any entity that none of the checks above recognise
                                                        // goes into SurveyEntities. This is the catch-all
                                                        // container.
                                                        SurveyEntities.Add(entity);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Every add invalidates INVLD_ADDDELETE. RemoveEntity does the same except during
            // massive removals.
            Invalidate(SPInvalidationSet.INVLD_ADDDELETE);
        }

        ///<summary>
        /// Remove entity into correct container
        ///</summary>
        ///<param name="entity"></param>
        ///<param name="massive"></param>
        public override void RemoveEntity(BaseEntity entity, bool massive)
        {
            // Removal goes through the same type checks in the same order as AddEntity, so an
            // entity is taken out of the container it was filed into.
            base.RemoveEntity(entity, massive);

            var hole = entity as BaseNode;
            if (hole != null)
            {
                // Removing a node invalidates the markout and the volume on every call, even when
                // massive is true.
                _Nodes.Remove(hole);
                Invalidate(SPInvalidationSet.INVLD_MARKOUT);
                Invalidate(SPInvalidationSet.INVLD_VOLUME_CALC);
            }
            else
            {
                var center = entity as SPRow;
                if (center != null)
                {
                    _Rows.Remove(center);
                }
                else
                {
                    var grp = entity as SPHoleGroup;
                    if (grp != null)
                    {
                        _Groups.Remove(grp);
                    }
                    else
                    {
                        var togrp = entity as SPEncoderLink;
                        if (togrp != null)
                        {
                            _EncoderLinks.Remove(togrp);
                        }
                        else
                        {
                            var tie = entity as BaseTie;
                            if (tie != null)
                            {
                                _Ties.Remove(tie);
                            }
                            else
                            {
                                var leadin = entity as BaseLeadin;
                                if (leadin != null)
                                {
                                    _Leadins.Remove(leadin);
                                }
                                else
                                {
                                    var baseline = entity as BaseBaseline;
                                    if (baseline != null)
                                    {
                                        _Baselines.Remove(baseline);
                                        NotificationMgr.PostNotification(new NotifyBaselineOrMonitorChanged());
                                    }
                                    else
                                    {
                                        var station = entity as SPSurveyStationClass;
                                        if (station != null)
                                        {
                                            _SurveyStations.Remove(station);
                                        }
                                        else
                                        {
                                            var monp = entity as SPMonitorPointClass;
                                            if (monp != null)
                                            {
                                                _MonitorPoints.Remove(monp);
                                                NotificationMgr.PostNotification(
                                                    new NotifyBaselineOrMonitorChanged());
                                            }
                                            else
                                            {
                                                var surf = entity as BaseSurface;
                                                if (surf != null)
                                                {
                                                    _Surfaces.Remove(surf);
                                                }
                                                else if (entity is ReferencePointClass)
                                                {
                                                    // Removing any ReferencePointClass clears the stored
                                                    // reference point and notifies listeners.
                                                    _ReferencePoint = null;
                                                    NotificationMgr.PostNotification(
                                                        new NotifyReferencePointChanged());
                                                }
                                                else
                                                {
                                                    SurveyEntities.Remove(entity);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // When massive is true, the add/delete invalidation is skipped. This lets a batch of
            // removals avoid raising it once per entity.
            if (!massive)
                Invalidate(SPInvalidationSet.INVLD_ADDDELETE);
        }

        ///<summary>
        /// Iterate all entities from container
        ///</summary>
        ///<returns></returns>
        public override IEnumerable<BaseEntity> Entities()
        {
            // Entities are yielded lazily, container by container, starting with surfaces and
            // survey entities. This order is not the order of the type checks in AddEntity, and
            // callers such as Verify see entities in this order.
            foreach (var e in _Surfaces) yield return e;
            foreach (var e in SurveyEntities) yield return e;
            foreach (var e in _Nodes) yield return e;
            foreach (var e in _Rows) yield return e;
            foreach (var e in _Groups) yield return e;
            foreach (var e in _EncoderLinks) yield return e;
            foreach (var e in _Ties) yield return e;
            foreach (var e in _Leadins) yield return e;
            foreach (var e in _Baselines) yield return e;
            foreach (var e in _SurveyStations) yield return e;
            foreach (var e in _MonitorPoints) yield return e;
            // The reference point is yielded last, and only when one is set. GetCount adds one for
            // it on the same condition.
            if (_ReferencePoint != null) yield return _ReferencePoint;
        }

        public override bool Contains(BaseEntity entity)
        {
            // Each typed container is searched only when the entity is of its type. SurveyEntities
            // is searched last for any entity, matching its catch-all role in AddEntity.
            if (entity is BaseNode && _Nodes.Contains((BaseNode)entity)) return true;
            if (entity is SPRow && _Rows.Contains((SPRow)entity)) return true;
            if (entity is SPHoleGroup && _Groups.Contains((SPHoleGroup)entity)) return true;
            if (entity is SPEncoderLink && _EncoderLinks.Contains((SPEncoderLink)entity)) return true;
            if (entity is BaseTie && _Ties.Contains((BaseTie)entity)) return true;
            if (entity is BaseLeadin && _Leadins.Contains((BaseLeadin)entity)) return true;
            if (entity is BaseBaseline && _Baselines.Contains((BaseBaseline)entity)) return true;
            if (entity is SPSurveyStationClass && _SurveyStations.Contains((SPSurveyStationClass)entity)) return true;
            if (entity is SPMonitorPointClass && _MonitorPoints.Contains((SPMonitorPointClass)entity)) return true;
            if (entity is BaseSurface && _Surfaces.Contains((BaseSurface)entity)) return true;
            if (entity is ReferencePointClass && _ReferencePoint == entity) return true;
            if (SurveyEntities.Contains(entity)) return true;
            return false;
        }

        public override int GetCount()
        {
            // The sum must cover the same containers that Entities() yields, or counts and
            // enumeration drift apart.
            return SurveyEntities.Count +
                   _Nodes.Count +
                   _Rows.Count +
                   _Groups.Count +
                   _EncoderLinks.Count +
                   _Ties.Count +
                   _Leadins.Count +
                   _Baselines.Count +
                   _SurveyStations.Count +
                   _MonitorPoints.Count +
                   _Surfaces.Count +
                   (_ReferencePoint != null ? 1  : 0);
        }

        public int GetSectionCount()
        {
            var count = 0;

            // Only SurveyEntities is scanned. A section filed in any other container is not
            // counted.
            foreach (var entity in SurveyEntities)
            {
                var section = entity as SPSectionClass;
                if (section != null)
                    count++;
            }

            return count;
        }

        public void AddSurveyEntities(List<BaseEntity> entities)
        {
            // All the entities share one undo transaction, so a single undo removes the whole
            // batch.
            UndoManager.BeginTransaction(StrResources.stUndoAddSurveyEntities);
            try
            {
                foreach (var entity in entities)
                {
                    AddEntity(entity);
                    // Each added entity is deselected before it is recorded for undo.
                    entity.Selected = false;
                    UndoManager.MarkForAddUndo(entity);
                }

                UndoManager.CommitTransaction();
            }
            catch
            {
                // Any exception while adding aborts the transaction and is rethrown to the caller.
                // A list with no entries still commits an empty transaction.
                UndoManager.AbortTransaction();
                throw;
            }
        }

        ///<summary>
        /// Verify the data and return the resulting verification
        ///</summary>
        ///<returns></returns>
        public override bool Verify(List<string> messages)
        {
            // The `&=` operator evaluates its right side every time, so each check below runs and
            // adds its messages even after an earlier one has failed.
            var result = true;

            // verify report templates will load
            result &= _RMSelectorMgr.Verify(messages);

            // check base model verify
            result &= base.Verify(messages);

            // verify surface manager
            result &= _SurfaceMgr.Verify(messages, this);

            // verify all holes/entities
            var count = 0;
            foreach (var entity in Entities())
            {
                result &= entity.Verify(messages);
                count++;
                // The check comes after an entity has been verified, so the loop stops once there
                // are more than 20 messages. If earlier checks already produced more than 20, only
                // one entity is verified.
                if (messages.Count > 20) break;
            }
            return result;
        }

        public override void Notification(NotificationMessage anObject)
        {
            // Each message type is handled in one branch of an else-if chain. Message types not
            // listed are ignored.
            if (anObject is NotifyHoleVisibilityChanged)
            {
                // Layer 2 is only ever turned on here, never off. It is switched on when the
                // message asks to turn on collars and to be visible and the layer is currently
                // hidden.
                if ((anObject as NotifyHoleVisibilityChanged).TurnOnCollars)
                {
                    var hole_layer = LayerManager.LayerByID(2);
                    if (hole_layer != null)
                    {
                        if (!hole_layer.Visible && (anObject as NotifyHoleVisibilityChanged).Visible)
                        {
                            // layer was turned off but the notification wants to turn the layer on,
                            // so do it now
                            hole_layer.Visible = true;
                        }
                    }
                }

                // The layer invalidation and the refresh happen for every visibility message,
                // whether or not layer 2 was changed.
                Invalidate(SPInvalidationSet.INVLD_LAYERS);
                RefreshViews(false);
            }
            else if (anObject is NotifyProductLengthsUpdate)
            {
                // Every node recomputes its product length, then the design is marked dirty and
                // the quantities are invalidated.
                foreach (BaseNode node in _Nodes)
                {
                    node.UpdateProductLength();
                }

                IsDirty = true;
                Invalidate(SPInvalidationSet.INVLD_QUANTITIES);
                RefreshViews(false);
            }
            else if (anObject is NotifyUnlockDesign)
            {
                // Unlocking the design marks it dirty and invalidates the drill surfaces so that
                // they are rebuilt.
                IsDirty = true;
                Invalidate(SPInvalidationSet.INVLD_DRILLSURFACES);
                RefreshViews(false);
            }
            else if (anObject is Notify_SelectorChg)
            {
                // A selector change updates the selector before the views are refreshed.
                UpdateSelector();
                RefreshViews(false);
            }
            else if (anObject is NotifyGammaLogDataChanged)
            {
                // A gamma log change resets the gamma data range before the views are refreshed.
                SetGammaDataRange();
                RefreshViews(false);
            }
        }

        #endregion
    }
}
