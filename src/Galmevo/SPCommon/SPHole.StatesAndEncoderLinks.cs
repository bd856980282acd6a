/*
 * Part of SPHole that creates a hole from a collar and toe, writes it to DXF and reports its
 * states, preferring _CosmosMeasurements when it is present and otherwise falling back to the
 * hole's own lengths and actual loading. The design-state methods pick the loading, length, collar
 * and toe for Design, UpdatedDesign or DesignAndActuals, all using the same actuals test so they
 * stay consistent with each other. The encoder-link methods treat _NextEncoderLinks and
 * _PrevEncoderLinks as a chain of holes joined through Node1 and Node2, keyed by encoder, horizon
 * and charge number. Several of them treat encoder -1, horizon -1 or charge 0 as "any".
 */
using Calnoza.WinForms;

using Galmevo.CommonDesign;
using static Galmevo.CommonDesign.BlastContext;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Forms;
using Galmevo.CommonDesign.Initiation;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.RMLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Forms;
using QuateLio;
using static QuateLio.UndoOperation;



using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;


namespace Galmevo.SPCommon
{
    public partial class SPHole : BaseHole, ILoadingRulesHoleData, IInitiationRulesHoleData, IBlastHoleData, IHoleLoading, IHoleSnapshotData, IHoleParameters, IVoronoiHole
    {
        /// <summary>
        /// Builds a hole running from location (the collar) to toeLocation, registers it with the
        /// owner and marks it for add undo. It returns null when the two points are less than 0.1
        /// apart. That check runs before the shared NextHoleID counter is read, so a rejected hole
        /// uses up no ID.
        /// </summary>
        public static SPHole AddHole(IEntityOwner owner, T3DVector location, T3DVector toeLocation, HoleDesignData holeData, Guid guid)
        {
            if (T3DVector.Distance3D(location, toeLocation) < 0.1)
            {
                return null;
            }
            var hole = new SPHole(location, holeData, guid);

            hole.Layer = owner.LayerManager.LayerByID(2);
            // The hole takes the current shared ID, and the counter is then advanced by one step
            // through ChangeHoleIDHole for the next new hole.
            hole.HoleID = BlastContext.Context.SPDesignData.NextHoleID;
            BlastContext.Context.SPDesignData.NextHoleID = ChangeHoleIDHole(BlastContext.Context.SPDesignData.NextHoleID, 1);
            hole.DrillMethod = DrillingMethodType.DrillToRL;
            hole.DesignLength = T3DVector.Distance3D(location, toeLocation);
            hole.Length = hole.DesignLength.Value;
            // Angle is measured from vertical: the vertical drop divided by the length. For a
            // collar at Z 100 and a toe at Z 90 with length 10, acos(1) gives 0, so the hole is
            // vertical.
            hole.DesignAngle = Math.Acos((location.Z - toeLocation.Z) / hole.Length);
            // Turns the mathematical angle (counter-clockwise from +X) into a bearing clockwise
            // from +Y. For a toe due east of the collar, atan2(0, dx) is 0 and the bearing is π/2.
            hole.DesignBearing = Math.PI / 2 - Math.Atan2(toeLocation.Y - location.Y, toeLocation.X - location.X);
            // Drilled to RL, the length follows the grade RL: the grade is put where the given
            // toe (less the subdrill) lies, so DrillHole keeps the hole ending at the toe.
            hole.DesignGradeRL = location.Z - (hole.Length - (hole.DesignSubDrill ?? 0)) * Math.Cos(hole.DesignAngle.Value);
            // The grade RL, length and angle are all set before DrillHole runs, because with
            // DrillToRL the drilled geometry is worked out from them. For example, a vertical hole
            // with collar Z 100, length 10 and subdrill 1 gets a grade RL of 100 - 9 = 91.
            owner.AddEntity(hole);
            hole.DrillHole();
            hole.UpdateBestAvailableData();
            // SliceDir is copied only after UpdateBestAvailableData, so it takes the bearing as it
            // stands after drilling.
            hole.SliceDir = hole.Bearing;
            hole.Invalidate(UndoOperationType.Edit);
            BlastContext.Context.UndoManager.MarkForAddUndo(hole);

            return hole;
        }

        /// <summary>
        /// Emits three DXF entities on the hole's layer. The first is a TEXT carrying HoleID,
        /// placed 0.3 along X from the collar with height 1. The second is a POINT at the collar.
        /// The third is a 3D POLYLINE (flag 70=8, with 66=1 meaning vertices follow) that has
        /// collar and toe vertices and ends with SEQEND. The 0.3 offset is added before unit
        /// conversion, so it is in internal length units. The method returns true in every case.
        /// </summary>
        public override bool WriteDXF(StringBuilder sb, int bestColor)
        {

            EVDxfHelper.WriteGroup(sb, 0, "TEXT");
            EVDxfHelper.WriteGroup(sb, 8, EVDxfHelper.ValidDxfLayerName(Layer.Name));
            EVDxfHelper.WriteGroup(sb, 10, XmlConvert.ToString(UnitsMgr.Convert(Coords.X + 0.3, UnitType.Length)));
            EVDxfHelper.WriteGroup(sb, 20, XmlConvert.ToString(UnitsMgr.Convert(Coords.Y, UnitType.Length)));
            EVDxfHelper.WriteGroup(sb, 30, XmlConvert.ToString(UnitsMgr.Convert(Coords.Z, UnitType.Length)));
            EVDxfHelper.WriteGroup(sb, 1, HoleID);
            EVDxfHelper.WriteGroup(sb, 40, "1");

            EVDxfHelper.WriteGroup(sb, 0, "POINT");
            EVDxfHelper.WriteGroup(sb, 8, EVDxfHelper.ValidDxfLayerName(Layer.Name));
            EVDxfHelper.WriteGroup(sb, 10, XmlConvert.ToString(UnitsMgr.Convert(Coords.X, UnitType.Length)));
            EVDxfHelper.WriteGroup(sb, 20, XmlConvert.ToString(UnitsMgr.Convert(Coords.Y, UnitType.Length)));
            EVDxfHelper.WriteGroup(sb, 30, XmlConvert.ToString(UnitsMgr.Convert(Coords.Z, UnitType.Length)));

            EVDxfHelper.WriteGroup(sb, 0, "POLYLINE");
            EVDxfHelper.WriteGroup(sb, 8, EVDxfHelper.ValidDxfLayerName(Layer.Name));
            EVDxfHelper.WriteGroup(sb, 70, "8");
            EVDxfHelper.WriteGroup(sb, 66, "1");
            EVDxfHelper.WriteGroup(sb, 0, "VERTEX");
            EVDxfHelper.WriteGroup(sb, 8, EVDxfHelper.ValidDxfLayerName(Layer.Name));
            EVDxfHelper.WriteGroup(sb, 10, XmlConvert.ToString(UnitsMgr.Convert(Coords.X, UnitType.Length)));
            EVDxfHelper.WriteGroup(sb, 20, XmlConvert.ToString(UnitsMgr.Convert(Coords.Y, UnitType.Length)));
            EVDxfHelper.WriteGroup(sb, 30, XmlConvert.ToString(UnitsMgr.Convert(Coords.Z, UnitType.Length)));
            EVDxfHelper.WriteGroup(sb, 70, "32");

            EVDxfHelper.WriteGroup(sb, 0, "VERTEX");
            EVDxfHelper.WriteGroup(sb, 8, EVDxfHelper.ValidDxfLayerName(Layer.Name));
            EVDxfHelper.WriteGroup(sb, 10, XmlConvert.ToString(UnitsMgr.Convert(ToePt.X, UnitType.Length)));
            EVDxfHelper.WriteGroup(sb, 20, XmlConvert.ToString(UnitsMgr.Convert(ToePt.Y, UnitType.Length)));
            EVDxfHelper.WriteGroup(sb, 30, XmlConvert.ToString(UnitsMgr.Convert(ToePt.Z, UnitType.Length)));
            EVDxfHelper.WriteGroup(sb, 70, "32");
            EVDxfHelper.WriteGroup(sb, 0, "SEQEND");

            return true;
        }

        /// <summary>
        /// With no Cosmos measurements a hole counts as designed. It counts as drilled when either
        /// a measured or a drilled length has been recorded.
        /// </summary>
        public bool HoleStateIsDesigned => _CosmosMeasurements?.IsDesigned ?? true;
        public bool HoleStateIsDrilled => _MeasuredLength != null || _DrilledLength != null;
        public bool HoleStateIsNotDrilled => _NotDrilled;
        public bool HoleStateIsAbandoned => _IsAbandoned;
        public bool HoleStateIsPotentialMisfire => _IsPotentialMisfire;
        /// <summary>
        /// The dipped fallback depends only on whether a measured length exists.
        /// </summary>
        public bool HoleStateIsDipped => _CosmosMeasurements?.IsDipped ?? _MeasuredLength != null;

        public bool HoleStateIsPartiallyLoaded => _CosmosMeasurements?.IsPartiallyLoaded ?? HasActualChargingData();

        /// <summary>
        /// When there are no actual decks, the fallback reports the hole as not fully loaded.
        /// </summary>
        public bool HoleStateIsFullyLoaded => _CosmosMeasurements?.IsFullyLoaded
                ?? base.ActualLoading.NumDecks > 0 && base.ActualLoading.Decks.All(x => x.ActualsEnteredForProperties != DeckProperties.None);

        public bool HoleStateIsRedrilled => _CosmosMeasurements?.IsRedrilled ?? base.IsRedrilled;
        /// <summary>
        /// Unlike most states, the redrill check never reads _CosmosMeasurements. It is false when
        /// the hole type has no redrill tolerance. Otherwise it compares Length with the adjusted
        /// design length (when that setting is on and a value exists) or the design length, less
        /// the tolerance. For example, with design 10 and tolerance 0.5, a Length of 9.4 is below
        /// 9.5, so the result is true.
        /// </summary>
        public bool HoleStateIsRedrillRequired
        {
            get
            {
                // no tolerance then no redrill required
                var tolerance = BlastContext.Context.SPDesignData.HoleDefaults.HoleTypes[HoleType].RedrillTolerance;
                if (tolerance == null)
                    return false;

                if (BlastContext.Context.SPDesignData.CalcTolerancesUsingAdjDesignLength && AdjustedDesignLength != null)
                    return this.Length < this.AdjustedDesignLength.Value - BlastContext.Context.SPDesignData.GetRedrillTolerance(HoleType);

                return _DesignLength != null && this.Length < _DesignLength.Value - BlastContext.Context.SPDesignData.GetRedrillTolerance(HoleType);
            }
        }
        /// <summary>
        /// This mirrors the redrill check above but goes the other way. With design 10 and a
        /// backfill tolerance of 0.5, a Length of 10.6 is above 10.5, so a backfill is required.
        /// </summary>
        public bool HoleStateIsBackfillRequired
        {
            get
            {
                // no tolerance then no backfill required
                var tolerance = BlastContext.Context.SPDesignData.HoleDefaults.HoleTypes[HoleType].BackfillTolerance;
                if (tolerance == null)
                    return false;

                if (BlastContext.Context.SPDesignData.CalcTolerancesUsingAdjDesignLength && AdjustedDesignLength != null)
                    return this.Length > this.AdjustedDesignLength.Value + BlastContext.Context.SPDesignData.GetBackfillTolerance(HoleType);

                return _DesignLength != null && this.Length > _DesignLength.Value + BlastContext.Context.SPDesignData.GetBackfillTolerance(HoleType);
            }
        }
        /// <summary>
        /// The fallback reports backfilled when the deck at index NumDecks - 1 uses the backfill
        /// explosive. The NumDecks &gt; 0 guard comes first so the index is never -1.
        /// </summary>
        public bool HoleStateIsBackfilled => _CosmosMeasurements?.IsBackfilled
                ?? ActualLoading.NumDecks > 0 && ActualLoading.Decks[ActualLoading.NumDecks - 1].Explosive.GetGRID() == ExplResource.GRID_BACKFILL;

        /// <summary>
        /// This fallback checks NumDecks before reading Decks[0], as the backfilled check above
        /// does.
        /// </summary>
        public bool HoleStateIsStemmed => _CosmosMeasurements?.IsStemmed
                ?? ActualLoading.NumDecks > 0 && ActualLoading.Decks[0].ActualsEnteredForProperties.HasFlag(DeckProperties.Stemming)
                && ActualLoading.Decks[0].IsStemming && ActualLoading.Decks[0].ExplosiveGRID != ExplResource.GRID_AIR;

        public bool HoleStateIsWet => IsWet;

        /// <summary>
        /// Uses the best known length, in the order drilled, then measured, then planned Length.
        /// The result is true when that length is below the design length less the redrill
        /// tolerance. Unlike HoleStateIsRedrillRequired, it neither needs a configured tolerance
        /// nor considers the adjusted design length. With no design length, the lifted comparison
        /// against null gives false.
        /// </summary>
        public bool HoleStateUnderdrilled
        {
            get
            {
                var l = DrilledLength ?? MeasuredLength ?? Length;
                var tol = _DesignLength - BlastContext.Context.SPDesignData.GetRedrillTolerance(HoleType);
                return l < tol == true;
            }
        }
        public bool HoleStateOverdrilled
        {
            get
            {
                var l = DrilledLength ?? MeasuredLength ?? Length;
                var tol = _DesignLength + BlastContext.Context.SPDesignData.GetBackfillTolerance(HoleType);
                // As with under-drill, a missing design length makes this false. Over-drill uses
                // the backfill tolerance, under-drill the redrill tolerance.
                return l > tol == true;
            }
        }

        /// <summary>
        /// These read only the Cosmos measurements and give false when there are none, whereas the
        /// HoleState properties above fall back to hole data.
        /// </summary>
        public bool CosmosIsDesigned => _CosmosMeasurements?.IsDesigned ?? false;
        public bool CosmosIsDrilled => _CosmosMeasurements?.IsDrilled ?? false;
        public bool CosmosIsNotDrilled => _CosmosMeasurements?.IsNotDrilled ?? false;
        public bool CosmosIsDipped => _CosmosMeasurements?.IsDipped ?? false;
        public bool CosmosIsPartiallyLoaded => _CosmosMeasurements?.IsPartiallyLoaded ?? false;
        public bool CosmosIsFullyLoaded => _CosmosMeasurements?.IsFullyLoaded ?? false;
        public bool CosmosIsRedrilled => _CosmosMeasurements?.IsRedrilled ?? false;
        public bool CosmosIsRedrillRequired => _CosmosMeasurements?.IsRedrillRequired ?? false;
        public bool CosmosIsBackfillRequired => _CosmosMeasurements?.IsBackfillRequired ?? false;
        public bool CosmosIsBackfilled => _CosmosMeasurements?.IsBackfilled ?? false;
        public bool CosmosIsStemmed => _CosmosMeasurements?.IsStemmed ?? false;
        public bool CosmosIsWet => _CosmosMeasurements?.IsWet ?? false;

        /// <summary>
        /// Maps the hole's state to a bitmap index. The base states run from 0 to 10, and
        /// WetStateOffset is added when the hole is wet. The local not-drilled, abandoned and
        /// potential-misfire flags win first and use the indices at 2 * WetStateOffset and just
        /// after it, ignoring wetness. The remaining checks run from most to least advanced, so a
        /// hole that is both stemmed and fully loaded gets 10. Because designed is tested before
        /// drilled, a measurement that is both maps to designed. For example, a wet, partially
        /// loaded hole gets 8 + WetStateOffset.
        /// </summary>
        public int GetCosmosStateIndex()
        {
            // Add in wet as needed
            if (_NotDrilled)
                return 2 * SPHoleBitmaps.WetStateOffset + 1;
            if (_IsAbandoned)
                return 2 * SPHoleBitmaps.WetStateOffset;
            if (_IsPotentialMisfire)
                return 2 * SPHoleBitmaps.WetStateOffset + 2;

            var wetOffset = CosmosIsWet ? SPHoleBitmaps.WetStateOffset : 0;

            if (CosmosIsNotDrilled)
                return 2 + wetOffset;
            if (CosmosIsStemmed)
                return 10 + wetOffset;
            if (CosmosIsFullyLoaded)
                return 9 + wetOffset;
            if (CosmosIsPartiallyLoaded)
                return 8 + wetOffset;
            if (CosmosIsRedrilled)
                return 5 + wetOffset;
            if (CosmosIsRedrillRequired)
                return 4 + wetOffset;
            if (CosmosIsBackfilled)
                return 7 + wetOffset;
            if (CosmosIsBackfillRequired)
                return 6 + wetOffset;
            if (CosmosIsDipped)
                return 3 + wetOffset;
            if (CosmosIsDesigned)
                return wetOffset;//if is designed and normal wet state
            if (CosmosIsDrilled)
                return 1 + wetOffset;

            return wetOffset;
        }

        /// <summary>
        /// Each of these three returns -1 when its flag is clear. Otherwise it returns the same
        /// index that GetCosmosStateIndex gives for that flag.
        /// </summary>
        public int GetNotDrilledStateIndex()
        {
            if (!_NotDrilled) return -1;
            return 2 * SPHoleBitmaps.WetStateOffset + 1;
        }

        public int GetAbandonedStateIndex()
        {
            if (!_IsAbandoned) return -1;
            return 2 * SPHoleBitmaps.WetStateOffset;
        }

        public int GetPotentialMisfireStateIndex()
        {
            if (!_IsPotentialMisfire) return -1;
            return 2 * SPHoleBitmaps.WetStateOffset + 2;
        }

        public override void ShowHistory()
        {
            frmHoleHistoryDlg.Execute(AppUtils.MainForm, this);
        }

        #region Design State Functions

        /// <summary>
        /// A measured length takes precedence over a drilled length. The value is null when neither
        /// has been recorded.
        /// </summary>
        public double? ActualLength => MeasuredLength ?? DrilledLength;

        /// <summary>
        /// DesignAndActuals uses the actual loading only when it is non-empty and the actuals are
        /// complete. Otherwise it uses the updated design loading, which is also what any other
        /// enum value returns.
        /// </summary>
        public HoleLoading GetDesignStateLoading(DesignStateType designState)
        {
            switch (designState)
            {
                case DesignStateType.Design: return this.DesignLoading;
                case DesignStateType.UpdatedDesign: return this.Loading;
                case DesignStateType.DesignAndActuals: return !this.ActualLoading.IsEmpty && !this.IncompleteActuals ? this.ActualLoading : this.Loading;
            }
            return this.Loading; // this 'should' be an error but needed to stop warnings for now.
        }

        /// <summary>
        /// This applies the same actuals test as GetDesignStateLoading, so the length matches the
        /// loading picked for the state. Even when actuals apply, it falls back to Length if no
        /// actual length exists.
        /// </summary>
        public double GetDesignStateLength(DesignStateType designState)
        {
            switch (designState)
            {
                case DesignStateType.Design: return this.DesignLength ?? this.Length;
                case DesignStateType.UpdatedDesign: return this.Length;
                case DesignStateType.DesignAndActuals: return !this.ActualLoading.IsEmpty && !this.IncompleteActuals ? (this.ActualLength ?? this.Length) : this.Length;
            }
            return this.Length; // this 'should' be an error but needed to stop warnings for now.
        }

        /// <summary>
        /// The collar is chosen by the same rule as the loading. Design falls back to the current
        /// coordinates when no design coordinates are stored.
        /// </summary>
        public T3DVector GetDesignStateCollar(DesignStateType designState)
        {
            switch (designState)
            {
                case DesignStateType.Design: return this.DesignCoords ?? this.Coords;
                case DesignStateType.UpdatedDesign: return this._Coords;
                case DesignStateType.DesignAndActuals: return !this.ActualLoading.IsEmpty && !this.IncompleteActuals ? (this.GetActualCoords() ??  this._Coords) : this._Coords;
            }
            return this._Coords; // this 'should' be an error but needed to stop warnings for now.
        }

        /// <summary>
        /// The toe is chosen by the same rule as the collar, so both ends of the hole come from one
        /// design state.
        /// </summary>
        public T3DVector GetDesignStateToe(DesignStateType designState)
        {
            switch (designState)
            {
                case DesignStateType.Design: return this.DesignToe ?? this.ToePt;
                case DesignStateType.UpdatedDesign: return base.ToePt;
                case DesignStateType.DesignAndActuals: return !this.ActualLoading.IsEmpty && !this.IncompleteActuals ? (this.GetActualToeCoords() ?? base.ToePt) : base.ToePt;
            }
            return base.ToePt; // this 'should' be an error but needed to stop warnings for now.
        }

        /// <summary>
        /// Places charge icharge on the straight line from the state's collar to its toe, at the
        /// fraction MidLocation. For example, with collar Z 100, toe Z 90 and MidLocation 0.25, az
        /// = 100 * 0.75 + 90 * 0.25 = 97.5. The charge length is EndDepth minus StartDepth. The
        /// charge is read by index, so icharge must be within the array.
        /// </summary>
        public void CalcNotionalChargeCoord(DesignStateType designState, ChargeInfo[] charges, int icharge, out double ax, out double ay, out double az, out double chargeLength)
        {
            var charge = charges[icharge];
            var midLoc = charge.MidLocation;
            var iMidLoc = 1 - midLoc;

            T3DVector coll = GetDesignStateCollar(designState);
            T3DVector toe = GetDesignStateToe(designState);

            ax = coll.X * iMidLoc + toe.X * midLoc;
            ay = coll.Y * iMidLoc + toe.Y * midLoc;
            az = coll.Z * iMidLoc + toe.Z * midLoc;

            chargeLength = charge.EndDepth - charge.StartDepth;
        }

        public override bool ContainsEBS(DesignStateType designState)
        {
            HoleLoading loading = this.GetDesignStateLoading(designState);
            return loading.ContainsEBS();
        }

        /// <summary>
        /// Returns true when the state's loading holds a programmed EBS or the collar is firing.
        /// </summary>
        public override bool HasFiringEvent(DesignStateType designState)
        {
            // Whilst we really should be checking all other possible firing events as well, this api is only used to display RowNumber while sliced
            HoleLoading loading = this.GetDesignStateLoading(designState);
            return BaseHole.ContainsProgrammedEBS(loading) || this.IsCollarIsFiring();
        }

        /// <summary>
        /// The hole's mean time, nominal time and variance are passed by ref, so CalcInholeTiming
        /// can change them. The result is true only when at least one charge's nominal in-hole time
        /// is below MAX_FIRING_TIME and the loading has a firing event at the updated mean time.
        /// </summary>
        public override bool HasInHoleFiringEvent(DesignStateType designState)
        {
            var loading = this.GetDesignStateLoading(designState);
            double designMeanTime = this.MeanTime;
            double designNominalTime = this.NominalTime;
            double designVariance = this.Variance;
            ChargeInfo[] charges;
            InitPointInfo[] inits;
            double firstCommFiring;
            double firstCommIh;
            double firstHhFiring;
            double firstHhIh;
            int firstCommInitNum;
            BaseHole.CalcInholeTiming(loading, this.HasIntercepts(), this.HorizonProgramState, ref designMeanTime, ref designNominalTime, ref designVariance, out charges, out inits, out firstCommFiring, out firstCommIh, out firstHhFiring, out firstHhIh, out firstCommInitNum);
            return charges.Any(x => x.NomInholeTime < BaseNode.MAX_FIRING_TIME) && BaseHole.HasFiringEvent(loading, designMeanTime);
        }

        #endregion

        #region Encoder Link Code
        /// <summary>
        /// Deletes every next link that matches encoder, horizon and charge exactly. The loop runs
        /// from the end so that, if Delete removes a link from this list, the indices still to be
        /// visited stay valid.
        /// </summary>
        public void ClearNextEncoderLinks(int horizon, int encoder, int chargeNum)
        {
            for (int i = _NextEncoderLinks.Count - 1; i >= 0; i--)
            {
                if (_NextEncoderLinks[i].Encoder == encoder)
                    if (_NextEncoderLinks[i].Horizon == horizon)
                        if (_NextEncoderLinks[i].ChargeNum == chargeNum)
                            _NextEncoderLinks[i].Delete(true, false);
            }
        }

        /// <summary>
        /// outenc is set to the encoder of the first matching next link, or stays -1 when there is
        /// none. Here only the encoder accepts -1 as a wildcard. A hole starts a path if its
        /// matching next link leads nowhere (Node2 is null) or if no matching previous link points
        /// into it.
        /// </summary>
        public bool IsEncodingPathStart(int encoder, int horizon, int charge, out int outenc)
        {
            outenc = -1;

            var nextEncoderLink = _NextEncoderLinks.Where(e => (encoder == -1 || e.Encoder == encoder) && e.Horizon == horizon && e.ChargeNum == charge).FirstOrDefault();

            if (nextEncoderLink != null)
            {
                outenc = nextEncoderLink.Encoder;

                if (nextEncoderLink.Node2 == null)
                    return true;

                return _PrevEncoderLinks.Where(e => (encoder == -1 || e.Encoder == encoder) && e.Horizon == horizon && e.ChargeNum == charge).FirstOrDefault() == null;
            }
            return false;
        }

        /// <summary>
        /// Walks the path forward from this hole through Node2, adding up each hole's init points
        /// that match the horizon (-1 means any) and the charge (0 means any). For example, three
        /// linked holes with 2, 1 and 1 matching init points give 4. The walk stops at the first
        /// hole that has no matching next link or whose link has a null Node2.
        /// </summary>
        public int EncodingPathCount(int encoder, int horizon, int charge)
        {
            var hole = this;
            int count = hole.InitPoints.Count(x => (horizon == -1 || x.InitPt.Horizon == horizon) && (charge == 0 || x.DisplayChargeNum == charge));//Only count inits on valid horizons

            var nextEncoder = hole.NextEncoderLinks.Where(e => (encoder == -1 || e.Encoder == encoder) && (horizon == -1 || e.Horizon == horizon) && (charge == 0 || e.ChargeNum == charge)).FirstOrDefault();
            while (nextEncoder != null && nextEncoder.Node2 != null)
            {
                hole = nextEncoder.Node2;
                count += hole.InitPoints.Count(x => (horizon == -1 || x.InitPt.Horizon == horizon) && (charge == 0 || x.DisplayChargeNum == charge));//Only count inits on valid horizons
                nextEncoder = hole.NextEncoderLinks.Where(e => (encoder == -1 || e.Encoder == encoder) && (horizon == -1 || e.Horizon == horizon) && (charge == 0 || e.ChargeNum == charge)).FirstOrDefault();
            }

            return count;
        }

        /// <summary>
        /// This is the previous-link counterpart of ClearNextEncoderLinks and uses the same reverse
        /// loop.
        /// </summary>
        public void ClearPrevEncoderLinks(int horizon, int encoder, int chargeNum)
        {
            for (int i = _PrevEncoderLinks.Count - 1; i >= 0; i--)
            {
                if (_PrevEncoderLinks[i].Encoder == encoder)
                    if (_PrevEncoderLinks[i].Horizon == horizon)
                        if (_PrevEncoderLinks[i].ChargeNum == chargeNum)
                            _PrevEncoderLinks[i].Delete(true, false);
            }
        }

        public void ClearPrevEncoderLink(int horizon, int encoder, int chargeNum)
        {

        }

        /// <summary>
        /// Checks whether the encoding path leading back from the given node reaches this hole.
        /// </summary>
        /// <param name="node">The "end" node: where we start checking from</param>
        /// <param name="horizon">The current horizon: All paths must match this</param>
        /// <param name="charge">The current charge: All paths must match this</param>
        /// <param name="encoder">The current encoder: All paths must match this</param>
        /// <returns></returns>
        public bool IsConnected(SPHole node, int horizon, int charge, int encoder)
        {
            // Each step moves to Node1 of the first matching previous link, and the loop ends on a
            // null. The node passed in is never compared with this hole, so passing this hole
            // itself returns true only when the path loops back to it.
            while (node != null)
            {
                node = node.PrevEncoderLinks.Where(e => e.Encoder == encoder && e.Horizon == horizon && e.ChargeNum == charge)
                    .FirstOrDefault()?.Node1;

                if (node == this)
                    return true;
            }
            return false;// NOT a valid path!!!
        }

        /// <summary>
        /// True only for a middle node, meaning one with a matching next link that has a real Node2
        /// and also a matching previous link. Both start and end nodes return false.
        /// </summary>
        public bool IsNotEndPath(int horizon, int charge, int encoder)
        {
            return
                // This is not an end node
                _NextEncoderLinks.FirstOrDefault(x => x.Horizon == horizon && x.ChargeNum == charge && x.Encoder == encoder && x.Node2 != null) != null &&
                // This is not a start node
                _PrevEncoderLinks.FirstOrDefault(x => x.Horizon == horizon && x.ChargeNum == charge && x.Encoder == encoder) != null;
        }

        /// <summary>
        /// Reverses the whole path for one encoder, whichever hole it is called on. The first pass
        /// follows next links to the last hole, marking each link it crosses for edit undo. The
        /// second pass walks back through previous links and flips each one. Each pass is capped at
        /// 1000 steps.
        /// </summary>
        public void ReverseEncoderPath(int encoder)
        {
            var hole = this;
            SPHole last = null;
            int safe = 1000;//to avoid infinite loops

            while (true)
            {
                // Follow the next links until we reach the end
                var link = hole.NextEncoderLinks.Where(l => l.Encoder == encoder).FirstOrDefault();
                if (link == null || safe <= 0 || link.Node2 == null) break; // Break if there is no link, we are looping, or the path ends
                hole = link.Node2;
                Owner.UndoManager.MarkForEditUndo(link);
                safe--;
            }

            // Now reverse all the links
            safe = 1000;
            do
            {
                // The Node1 != last filter skips the link that was just flipped, in case it now
                // appears among this hole's previous links with Node1 pointing back at the hole
                // just left.
                var link = hole.PrevEncoderLinks.Where(l => l.Encoder == encoder && l.Node1 != last).FirstOrDefault();
                if (link != null)
                {
                    last = hole;
                    hole = link.Node1;
                    link.Flip();
                }
                else
                {
                    hole = null;
                }
                safe--;
            } while (hole != null && safe > 0);
        }

        /// <summary>
        /// Gathers the charges on the given horizon. The hole is visible when there is no charge
        /// filter (0), or when it has at least chargeFilter charges on that horizon. For example, a
        /// filter of 3 with only two charges on the horizon gives false.
        /// </summary>
        public bool IsVisibleForEncoding(int horizonFilter, int chargeFilter)
        {
            List<ChargeInfo> charges = new List<ChargeInfo>();

            foreach (var c in base.Charges)
            {
                if (c.Horizon == horizonFilter)
                    charges.Add(c);
            }

            if (chargeFilter == 0 || charges.Count >= chargeFilter)
                return true;

            return false;
        }

        /// <summary>
        /// True when either list has a link on the same horizon and charge but a different encoder.
        /// </summary>
        public bool HasOtherEncoderLinks(int horizon, int charge, int encoder)
        {
            return _NextEncoderLinks.FirstOrDefault(x => x.Horizon == horizon && x.ChargeNum == charge && x.Encoder != encoder) != null
                || _PrevEncoderLinks.FirstOrDefault(x => x.Horizon == horizon && x.ChargeNum == charge && x.Encoder != encoder) != null;
        }



        #endregion
    }
}
