/*
 * Merges a deserialised plan into the blast's holes inside one undo transaction. Tolerances and
 * loading rules come first when the flags ask for them, then plan notes and accessories. Each
 * named plan hole is then matched to an existing hole by its Cosmos GUID or name, updated or
 * created, and given its actual measurements and decks, after which holes absent from the plan may
 * be deleted. A collar plane fitted from the known collars is kept in a field, so the position
 * helpers can give an elevation to collars that lack Z. Unresolved products collect in a set that
 * lasts across calls, and the returned notification carries the outcome counts that decide whether
 * the transaction is committed or aborted.
 */
using Newtonsoft.Json;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.RMLibrary;
using Galmevo.SPCommon;
using QuateLio;
using Cosmos.Holes.Contracts;
using Cosmos.Holes.Contracts.Get;
using Cosmos.HoleLogic.Abstractions.Rules;
using Cosmos.HoleLogic.DesignAdjustments;
using Cosmos.HoleLogic.DesignAdjustments.Json;
using Cosmos.Products.Contracts.Serialization;
using Galmevo.SPCommon.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using HoleTypeTolerances = Cosmos.Holes.Contracts.HoleTypeTolerances;
namespace Cosmos.XApi;

/// <summary>
/// Wraps one blast. Two pieces of instance state outlive a single call: the fitted collar plane and
/// the missing-product set. Reusing an instance for several imports therefore carries both forward.
/// </summary>
public class CosmosImportPlan
{
    /// <summary>
    /// The blast that every import path reads from and writes to, including its undo manager,
    /// design data, surfaces and resources.
    /// </summary>
    private readonly SPBlast Blast;

    /// <summary>
    /// Set inside ImportPlan before any hole is positioned, and read by BestPosition to give a
    /// collar with no Z a height. When the plan and the blast together give no collar coordinates,
    /// it is not assigned, so it keeps whatever an earlier call on this instance left.
    /// </summary>
    private SimplePlane? _FitCollarPlane;

    /// <summary>
    /// Filled by GetProduct when a product or variant is not in the resource manager, and by the
    /// initiator merge. Nothing in this class clears it, so it grows across imports on the same
    /// instance. Duplicates are decided by MissingProduct's own equality.
    /// </summary>
    public readonly HashSet<MissingProduct> _MissingProducts;

    public CosmosImportPlan(SPBlast blast)
    {
        _MissingProducts = new HashSet<MissingProduct>();
        Blast = blast;
    }

    /// <summary>
    /// Public entry point taking raw JSON. FromJson runs before the delegated overload begins its
    /// undo transaction, so a deserialisation failure leaves the blast untouched and opens no
    /// transaction.
    /// </summary>
    public NotifyCosmosImport ImportPlan(string json, HoleMeasurementArray meas = null, PlanNoteArray planNotes = null, PlanAccessoryPlacementArray planAccessories = null, HoleCommentArray holeComments = null, bool importActualsWherePresent = true, bool importTolerancesWherePresent = false, bool importLoadingRulesWherePresent = false, RemoveHoles removeHolesNotPresentInPlan = RemoveHoles.All, bool overwriteShotplusHoleType = false, bool overwriteShotplusMaterialType = false, string undoTransactionTitle = "")
    {
        return ImportPlan(FromJson(json), meas, planNotes, planAccessories, holeComments, importActualsWherePresent, importTolerancesWherePresent, importLoadingRulesWherePresent, removeHolesNotPresentInPlan, overwriteShotplusHoleType, overwriteShotplusMaterialType, undoTransactionTitle);
    }

    /// <summary>
    /// Core import. The flags choose which parts of the plan are applied: actuals, tolerances,
    /// loading rules, overwriting hole and material types on holes that already exist, and which
    /// holes absent from the plan are deleted. The optional arrays are merged per hole
    /// (measurements by hole name, comments by GUID) or at plan level (notes, accessories). Any
    /// exception aborts the transaction, rolls back tolerance and hole-type settings, and is
    /// rethrown to the caller.
    /// </summary>
    internal NotifyCosmosImport ImportPlan(Plan plan, HoleMeasurementArray? holeMeasurements = null, PlanNoteArray? planNotes = null, PlanAccessoryPlacementArray? planAccessories = null, HoleCommentArray? holeComments = null, bool importActualsWherePresent = true, bool importTolerancesWherePresent = false, bool importLoadingRulesWherePresent = false, RemoveHoles removeHolesNotPresentInPlan = RemoveHoles.All, bool overwriteShotplusHoleType = false, bool overwriteShotplusMaterialType = false, string undoTransactionTitle = "")
    {
        // Becomes true when any hole's intercept import reports a change, and the loop never sets
        // it back. Every later changed hole therefore also gets the strata and intercept
        // invalidation when the joint flag is set.
        bool recalculateMissingStrata = false;
        // Tri-state shared by reference with ImportIntercepts across all holes. Null means not yet
        // decided and true means keep importing. Once a call sets it to false, intercept import is
        // skipped for every remaining hole.
        bool? didCalculate = null;
        bool outIsJoint = false;
        NotifyCosmosImport result = new NotifyCosmosImport();
        bool hasStrataSurfaces = Blast.HasStrataSurfaces();
        int waterConflictHoleCount = 0;
        // Captured before anything changes, so ResetSettings can put the backfill resource back if
        // LoadTolerances or a later step throws.
        string originalBackfillRID = ((IBaseDesignContext)Blast.SPDesignData).BackfillRID;
        // Snapshot of each hole type's name, tolerances and primary flag, keyed by its index in
        // HoleTypes. ResetSettings writes these back by the same index after a failure.
        var originalSPHoleTypes = Blast.SPDesignData.HoleDefaults.HoleTypes.Select((HoleDesignData x, int i) => new SpHoleType
        {
            ID = i,
            Name = x.Name,
            BackfillTolerance = x.BackfillTolerance,
            RedrillTolerance = x.RedrillTolerance,
            UseBackfill = x.UseBackfill,
            WetStateTolerance = x.WetStateTolerance,
            IsDefault = x.Primary
        }).ToDictionary(x => x.ID, x => x);
        // The transaction begins outside the try block. Every path inside closes it exactly once:
        // commit or abort at the end of the try, or abort in the catch.
        Blast.UndoManager.BeginTransaction(undoTransactionTitle);
        try
        {
            // Maps each hole type name to its index, using the lowest index when names repeat. For
            // example, types named A, B and A give A→0 and B→1. The lookup is exact and
            // case-sensitive on the dictionary key.
            Dictionary<string, int> spHoleTypes = (from x in Blast.SPDesignData.HoleDefaults.HoleTypes.Select((HoleDesignData x, int i) => new
                    {
                        ID = i,
                        Name = x.Name
                    })
                         group x by x.Name into x
                         select x).ToDictionary((x) => x.Key, (x) => (from y in x
                                                                      select y.ID).Min());
            // Same name-to-lowest-index map for material types. For example, a list of Rock, Ore,
            // Rock maps Rock to 0.
            Dictionary<string, int> spMaterialTypes = (from x in Blast.SPDefaultValues.MaterialTypes.Select((string x, int i) => new
                    {
                        ID = i,
                        Name = x
                    })
                                                       group x by x.Name into x
                                                       select x).ToDictionary((x) => x.Key, (x) => (from y in x
                                                                                                    select y.ID).Min());
            // The drill bench surface, or null when none is available. It is used only to count
            // how collars lacking Z would be draped.
            ISurface surface = (Blast.SurfaceMgr.BenchSurfaceAvailable ? Blast.SurfaceMgr.SurfaceByID(SPSurfaceType.DrillBench) : null);
            // Pools collars from both sides to fit the plane: every existing hole's coordinates
            // plus each plan hole's best location. Plan holes whose BestLocation is null are
            // dropped.
            List<T3DVector> collarCoords = (from x in Blast.Nodes.OfType<SPHole>()
                                            select ((BasePoint)x).Coords).Concat(from x in plan.Holes.Select((Hole x) => x.BestLocation())
                                                                    where x != null
                                                                    select x).ToList();
            // With four or more points a least-squares plane is fitted. With one to three points a
            // horizontal plane through their 3D centre is used, because its normal is fixed at (0,
            // 0, 1). With none, the field keeps its previous value.
            if (collarCoords.Count > 3)
            {
                EVGeometricAlgor.OrthogonalPlaneFit(collarCoords, out var normal, out var basePoint);
                _FitCollarPlane = new SimplePlane(normal, basePoint);
            }
            else if (collarCoords.Count > 0)
            {
                _FitCollarPlane = new SimplePlane(new T3DVector(0.0, 0.0, 1.0), EVGeometricAlgor.Centre3D(collarCoords));
            }
            // A null plan gives false here.
            Blast.BlastHeader.CosmosSettings.IsFired = plan?.IsFired ?? false;
            if (importTolerancesWherePresent)
            {
                // Runs before any hole is touched. A non-stemming backfill product makes
                // GetProduct throw, which sends control to the catch and rolls back the tolerance
                // settings.
                LoadTolerances(plan, result);
            }
            if (importLoadingRulesWherePresent)
            {
                // Rules are set on the blast before the hole loop, so every ReapplyRules call
                // below runs against the imported rules.
                LoadHoleLoadingRules(plan, spHoleTypes, spMaterialTypes, result);
            }
            // Plan notes and accessories are merged even when the plan has no named holes.
            BuildPlanNotes(planNotes);
            BuildPlanAccessories(planAccessories);
            result.HolesImported = new NotifyHolesImported();
            // Only plan holes with a name take part. A null plan, null hole list or no named holes
            // skips per-hole import and deletion, but still reaches the flag reset and the commit
            // or abort decision.
            if (plan?.Holes?.Where((Hole x) => x?.Name != null) is { } namedPlanHoles && namedPlanHoles.Any())
            {
                // Existing holes grouped by HoleID, ignoring case. It is built once, so holes
                // added during this loop are not in it. That means a second plan hole with the
                // same name cannot name-match a new hole, and the deletion list only ever draws
                // from holes that existed beforehand.
                Dictionary<string, List<SPHole>> spHoles = (from x in Blast.NodesOfType<SPHole>(selectedOnly: false)
                                                            group x by x.HoleID).ToDictionary((x) => x.Key, (x) => x.ToList(), StringComparer.OrdinalIgnoreCase);
                // These counters are reset only on this path. They stay at their default when no
                // named holes are present.
                result.HolesImported.HolesMissingCollarZDraped = 0;
                result.HolesImported.HolesMissingCollarZPlane = 0;
                result.HolesImported.HolesMissingCollarZNoElevation = 0;
                foreach (Hole cosHole in namedPlanHoles)
                {
                    // One timestamp per plan hole, used as the design time for both the design and
                    // the adjusted-design loadings built for it.
                    DateTime now = DateTime.Now;
                    // Fixed client name appended to the added-by comment further down.
                    string remoteClientName = "BIQUSR";
                    // A newly added hole suppresses the update snapshot, the modified count and
                    // rule reapplication for manual loading.
                    bool holeAdded = false;
                    bool holeChanged = false;
                    // When true, the final Verify check is skipped, so a hole already invalid
                    // before the import, or counted invalid on creation, is not counted twice.
                    bool alreadyInvalid = false;
                    // Matches measurements by exact, case-sensitive name, unlike the
                    // case-insensitive name lookup used to find holes.
                    bool HasHoleMeasurements()
                    {
                        return holeMeasurements?.Measurements?.Any((HoleMeasurement x) => x.HoleName == cosHole.Name) ?? false;
                    }
                    // Only collars flagged approximate and lacking Z are counted. The
                    // adjusted-design collar is preferred when both qualify.
                    bool actualCollarMissingZ = cosHole.Actual?.Collar != null && !cosHole.Actual.Collar.Z.HasValue && cosHole.Actual.Collar.IsApproximate;
                    bool adjustedCollarMissingZ = cosHole.AdjustedDesign?.Collar != null && !cosHole.AdjustedDesign.Collar.Z.HasValue && cosHole.AdjustedDesign.Collar.IsApproximate;
                    // The drape results only classify the hole for the three counters: draped onto
                    // the bench surface, draped onto the fitted plane, or no elevation. The collar
                    // actually stored later comes from BestPosition, which tries the same sources
                    // in the same order.
                    if (actualCollarMissingZ || adjustedCollarMissingZ)
                    {
                        T3DVector vector = (adjustedCollarMissingZ ? cosHole.AdjustedDesign.Collar.ToT3DVector() : cosHole.Actual.Collar.ToT3DVector());
                        if (surface != null && surface.DrapePointOnSurface(vector))
                        {
                            result.HolesImported.HolesMissingCollarZDraped++;
                        }
                        else if (_FitCollarPlane != null && _FitCollarPlane.DrapePointVertically(vector))
                        {
                            result.HolesImported.HolesMissingCollarZPlane++;
                        }
                        else
                        {
                            result.HolesImported.HolesMissingCollarZNoElevation++;
                        }
                    }
                    // The GUID match scans all holes in the blast, so a hole added earlier in this
                    // same import can be matched here by its new GUID.
                    SPHole spHole = Blast.NodesOfType<SPHole>(selectedOnly: false).FirstOrDefault((SPHole x) => x.CosmosGuid == cosHole.Id);
                    if (spHole == null)
                    {
                        // The name fallback takes the first hole in that name group.
                        if (spHoles.TryGetValue(cosHole.Name, out var sameNamedHoles))
                        {
                            spHole = sameNamedHoles.First();
                        }
                        // When the name-matched hole is already bound to a different GUID, the
                        // plan hole is skipped entirely. It is neither updated nor added, and no
                        // counter records it.
                        if (spHole?.CosmosGuid != null && spHole.CosmosGuid != cosHole.Id)
                        {
                            continue;
                        }
                    }
                    // Update path for a hole that already exists. The GUID is bound first so that
                    // later lookups by GUID find this hole.
                    if (spHole != null)
                    {
                        spHole.CosmosGuid = cosHole.Id;
                        // Verify runs before any edit, so alreadyInvalid reflects the hole's state
                        // as it was before the import.
                        alreadyInvalid = !((BaseEntity)spHole).Verify(new List<string>());
                        // Registers the hole for undo before any property below changes, so an
                        // abort or undo restores its prior values.
                        Blast.UndoManager.MarkForEditUndo(spHole);
                        spHole.CosmosGuid = cosHole.Id;
                        // Paired with RestoreIkonProperties after the rule step, so the properties
                        // saved here survive whatever rule reapplication changes.
                        spHole.SaveIkonProperties();
                        // The plan's hole type is applied only when the flag is set, the name is a
                        // known key (not trimmed here, unlike the new-hole path) and it differs
                        // from the current index. The same guard applies to the material type
                        // below.
                        if (overwriteShotplusHoleType && !string.IsNullOrEmpty(cosHole.HoleType) && spHoleTypes.ContainsKey(cosHole.HoleType) && spHole.HoleType != spHoleTypes[cosHole.HoleType])
                        {
                            spHole.HoleType = spHoleTypes[cosHole.HoleType];
                            holeChanged = true;
                        }
                        if (overwriteShotplusMaterialType && !string.IsNullOrEmpty(cosHole.MaterialType) && spMaterialTypes.ContainsKey(cosHole.MaterialType) && spHole.MaterialType != spMaterialTypes[cosHole.MaterialType])
                        {
                            spHole.MaterialType = spMaterialTypes[cosHole.MaterialType];
                            holeChanged = true;
                        }
                        // Holds for the rest of this hole's processing. It is cleared after the
                        // actuals step and again for every hole once the loop ends.
                        spHole._CosmosPreventReapplyRules = spHole.CosmosDisableChangeDesignRules || spHole.Loading.IsInvalidCosmosRule();
                        // Each drill actual replaces the stored value only when the stored value
                        // is missing or differs by more than 0.1 after angle values are converted
                        // from external units. For example, a stored drilled length of 15.05
                        // against a plan value of 15.0 is left as it is.
                        if (cosHole.DrillActual != null)
                        {
                            bool drillDataChanged = false;
                            if (cosHole.DrillActual.Angle.HasValue && (!spHole.DrilledAngle.HasValue || Math.Abs(spHole.DrilledAngle.Value - UnitsMgr.ConvertExternal((double)cosHole.DrillActual.Angle.Value, UnitType.Angle)) > 0.1))
                            {
                                spHole.DrilledAngle = UnitsMgr.ConvertExternal((double)cosHole.DrillActual.Angle.Value, UnitType.Angle);
                                drillDataChanged = true;
                            }
                            if (cosHole.DrillActual.Bearing.HasValue && (!spHole.DrilledBearing.HasValue || Math.Abs(spHole.DrilledBearing.Value - UnitsMgr.ConvertExternal((double)cosHole.DrillActual.Bearing.Value, UnitType.Angle)) > 0.1))
                            {
                                spHole.DrilledBearing = UnitsMgr.ConvertExternal((double)cosHole.DrillActual.Bearing.Value, UnitType.Angle);
                                drillDataChanged = true;
                            }
                            if (cosHole.DrillActual.Collar != null && (spHole.DrilledCoords == null || T3DVector.Distance3D(cosHole.DrillActual.Collar.ToT3DVector(), spHole.DrilledCoords) > 0.1))
                            {
                                // A drilled collar locks the collar. Holes with manual intercepts
                                // also get their strata-surface results invalidated, because the
                                // collar has moved.
                                spHole.CollarLocked = true;
                                spHole.DrilledCoords = cosHole.DrillActual.Collar.ToT3DVector();
                                if (spHole.UseManualIntercepts)
                                {
                                    ((BaseEntity)spHole).Invalidate(SPInvalidationSet.INVLD_STRATA_SURF);
                                }
                                drillDataChanged = true;
                            }
                            if (cosHole.DrillActual.Diameter.HasValue && (!spHole.DrilledDiameter.HasValue || Math.Abs(spHole.DrilledDiameter.Value - cosHole.DrillActual.DiameterMM()) > 0.1))
                            {
                                spHole.DrilledDiameter = cosHole.DrillActual.DiameterMM();
                                drillDataChanged = true;
                            }
                            // The drill-actual length is not nullable, so it is compared on every
                            // import.
                            if (!spHole.DrilledLength.HasValue || Math.Abs(spHole.DrilledLength.Value - (double)cosHole.DrillActual.Length) > 0.1)
                            {
                                spHole.DrilledLength = (double)cosHole.DrillActual.Length;
                                drillDataChanged = true;
                            }
                            // The penetration rate counts as a change whenever it is present, even
                            // when the value is unchanged.
                            if (cosHole.DrillActual.AveragePenetrationRate.HasValue)
                            {
                                spHole.PenetrationRate = (double)cosHole.DrillActual.AveragePenetrationRate.Value;
                                drillDataChanged = true;
                            }
                            // The UTC drill timestamp and the best-available-data refresh happen
                            // only once per hole, after all the drill fields have been compared.
                            if (drillDataChanged)
                            {
                                spHole.DrillDataUtc = DateTime.UtcNow;
                                spHole.UpdateBestAvailableData(withUpdate: false, alwaysUpdate: false);
                                holeChanged = true;
                            }
                        }
                        // The redrill parent is looked up by GUID among the blast's holes. An
                        // unknown parent id is ignored, and the link is rewritten only when it
                        // points elsewhere.
                        if (cosHole.RedrillOfHoleId.HasValue && Blast.Holes().OfType<SPHole>().FirstOrDefault((SPHole x) => x.CosmosGuid == cosHole.RedrillOfHoleId) is SPHole redrillParent && spHole.RedrillOf != redrillParent)
                        {
                            spHole.RedrillOf = redrillParent;
                        }
                        // The adjusted design is applied to an existing hole only when the plan
                        // supplied measurements for that hole name. Each value is written only
                        // where the hole has no design-side value, so original design values
                        // always win.
                        if (cosHole.AdjustedDesign != null && HasHoleMeasurements())
                        {
                            spHole.EnterUpdatedMode(reapplyrules: true);
                            if (!spHole.DesignAngle.HasValue)
                            {
                                spHole.Angle = UnitsMgr.ConvertExternal((double)cosHole.AdjustedDesign.Angle, UnitType.Angle);
                            }
                            if (!spHole.DesignDiameter.HasValue)
                            {
                                spHole.DesignDiameter = cosHole.AdjustedDesign.DiameterMM();
                            }
                            if (!spHole.DesignBearing.HasValue)
                            {
                                spHole.Bearing = UnitsMgr.ConvertExternal((double)cosHole.AdjustedDesign.Bearing, UnitType.Bearing);
                            }
                            // The length is replaced only beyond 0.1. For example, a length of
                            // 12.0 against an adjusted 12.05 is kept.
                            if (!spHole.DesignLength.HasValue && Math.Abs(spHole.Length - (double)cosHole.AdjustedDesign.Length) > 0.1)
                            {
                                spHole.Length = (double)cosHole.AdjustedDesign.Length;
                            }
                            // A non-null adjusted comment replaces the hole comment. A null one
                            // leaves it.
                            if (cosHole.AdjustedDesign.Comment != null)
                            {
                                spHole.Comment = cosHole.AdjustedDesign.Comment;
                            }
                            // The collar is moved only when the hole has no design coordinates. A
                            // missing adjusted Z is compared using the current Z, so a pure XY
                            // shift within 0.01 does not trigger strata invalidation. The new
                            // coordinates are written in place from BestPosition.
                            if (cosHole.AdjustedDesign.Collar != null && spHole.DesignCoords == null)
                            {
                                if (!((BasePoint)spHole).Coords.Equals(new T3DVector((double)cosHole.AdjustedDesign.Collar.X, (double)cosHole.AdjustedDesign.Collar.Y, (double?)cosHole.AdjustedDesign.Collar.Z ?? ((BasePoint)spHole).Coords.Z), 0.01) && spHole.UseManualIntercepts)
                                {
                                    ((BaseEntity)spHole).Invalidate(SPInvalidationSet.INVLD_STRATA_SURF);
                                }
                                ((BasePoint)spHole).Coords.AssignValues(BestPosition(cosHole.AdjustedDesign.Collar));
                            }
                        }
                    }
                    else
                    {
                        // New-hole path. The collar is taken from the design collar as given,
                        // otherwise the adjusted collar, otherwise the actual collar, both through
                        // BestPosition so a missing Z is draped. With none of these it stays a
                        // default-constructed vector.
                        T3DVector collarPosition = new T3DVector();
                        if (cosHole.Design != null && cosHole.Design.Collar != null)
                        {
                            collarPosition = cosHole.Design.Collar.ToT3DVector();
                        }
                        else if (cosHole.AdjustedDesign?.Collar != null)
                        {
                            collarPosition = BestPosition(cosHole.AdjustedDesign.Collar);
                        }
                        else if (cosHole.Actual?.Collar != null)
                        {
                            collarPosition = BestPosition(cosHole.Actual.Collar);
                        }
                        HoleDesignData holeDesignData = new HoleDesignData
                        {
                            Angle = UnitsMgr.ConvertExternal(Convert.ToDouble(cosHole.Design?.Angle ?? cosHole.AdjustedDesign?.Angle ?? 0m), UnitType.Angle),
                            DrillDiameter = Convert.ToDouble(cosHole.Design?.DiameterMM() ?? cosHole.AdjustedDesign?.DiameterMM()),
                            Bearing = UnitsMgr.ConvertExternal(Convert.ToDouble(cosHole.Design?.Bearing ?? cosHole.AdjustedDesign?.Bearing ?? 0m), UnitType.Angle),
                            Length = (double)(cosHole.Design?.Length ?? cosHole.AdjustedDesign?.Length ?? cosHole.DrillActual?.Length ?? cosHole.Actual?.Length ?? 0m)
                        };
                        // The hole type starts as the primary type. A known trimmed name overrides
                        // it, an unknown name silently keeps the primary type, and an empty name
                        // is reported in HasEmptyHoleType.
                        holeDesignData.HoleType = Blast.SPDesignData.HoleDefaults.PrimaryHoleType;
                        if (!string.IsNullOrEmpty(cosHole.HoleType))
                        {
                            if (spHoleTypes.ContainsKey(cosHole.HoleType.Trim()))
                            {
                                holeDesignData.HoleType = spHoleTypes[cosHole.HoleType.Trim()];
                            }
                        }
                        else
                        {
                            result.HasEmptyHoleType.Add(cosHole.Name);
                        }
                        if (!string.IsNullOrEmpty(cosHole.MaterialType))
                        {
                            if (spMaterialTypes.ContainsKey(cosHole.MaterialType.Trim()))
                            {
                                holeDesignData.MaterialType = spMaterialTypes[cosHole.MaterialType.Trim()];
                            }
                        }
                        else
                        {
                            result.HasEmptyMaterialType.Add(cosHole.Name);
                        }
                        // The invalid_hole tag is checked after the empty-type lists are filled,
                        // so such a hole can be reported there even though no hole is created for
                        // it.
                        if (cosHole.Tags.Contains("invalid_hole"))
                        {
                            continue;
                        }
                        // The grade RL from the hole defaults is cleared, so only the plan's
                        // GradeZ sets it below.
                        spHole = SPHole.AddHole(Blast, collarPosition, holeDesignData, Guid.NewGuid(), false);
                        spHole.DesignGradeRL = null;
                        spHole.HoleID = cosHole.Name;
                        spHole.CosmosGuid = cosHole.Id;
                        // Marks holes whose plan entry has no original design.
                        spHole.CosmosMeasurements.AddedByCosmos = cosHole.Design == null;
                        spHole.DrillMethod = DrillingMethodType.DrillToLength;
                        // Starts from an empty loading, so only the plan's decks define it.
                        spHole.Loading.EmptyHole();
                        // With a design, its angle, bearing, length, diameter and decks become the
                        // hole's design baseline. Without one, every design-side field is nulled,
                        // so the hole carries no design values at all.
                        if (cosHole.Design != null)
                        {
                            spHole.DesignAngle = UnitsMgr.ConvertExternal((double)cosHole.Design.Angle, UnitType.Angle);
                            spHole.DesignBearing = UnitsMgr.ConvertExternal((double)cosHole.Design.Bearing, UnitType.Angle);
                            spHole.Comment = cosHole.Design.Comment;
                            spHole.DesignLength = (double)cosHole.Design.Length;
                            spHole.DesignDiameter = cosHole.Design.DiameterMM();
                            BuildLoading(cosHole.Design, spHole.Loading);
                            spHole.Loading.DesignTime = now;
                            spHole.Loading.UpdateLoading();
                        }
                        else
                        {
                            spHole.DesignCoords = null;
                            spHole.DesignAngle = null;
                            spHole.DesignBearing = null;
                            spHole.DesignLength = null;
                            spHole.DesignDiameter = null;
                            spHole.DesignBenchHeight = null;
                            spHole.DesignSubDrill = null;
                        }
                        // An empty loading is forced into the manually edited state. A non-empty
                        // one is marked manual without forcing. Both cases keep template rules
                        // from rebuilding the plan's decks.
                        if (spHole.Loading.IsEmpty)
                        {
                            spHole.Loading.ForceManualEditted();
                        }
                        else
                        {
                            spHole.Loading.SetManualLoading(force: false);
                        }
                        if (cosHole.RedrillOfHoleId.HasValue && Blast.Holes().OfType<SPHole>().FirstOrDefault((SPHole x) => x.CosmosGuid == cosHole.RedrillOfHoleId) is SPHole redrillParent && spHole.RedrillOf != redrillParent)
                        {
                            spHole.RedrillOf = redrillParent;
                        }
                        // Sub-drill is derived from how far the collar sits above grade, but only
                        // for heights above 0 and below 100. For example, a collar Z of 105, grade
                        // 100, angle 0 and length 6 gives -5 / cos 0 + 6 = 1.
                        if (cosHole.GradeZ.HasValue)
                        {
                            spHole.DesignGradeRL = (double)cosHole.GradeZ.Value;
                            double heightAboveGrade = ((BasePoint)spHole).Coords.Z - (double)cosHole.GradeZ.Value;
                            if (heightAboveGrade > 0.0 && heightAboveGrade < 100.0)
                            {
                                spHole.DesignSubDrill = -heightAboveGrade / Math.Cos(spHole.Angle) + spHole.Length;
                            }
                        }
                        // The first snapshot records the design as imported, before any actuals
                        // are applied.
                        spHole.MakeSnapshot(HoleUpdateSource.CosmosDesign, null, null, null, true);
                        spHole.UpdateBestAvailableData(withUpdate: true, alwaysUpdate: false);
                        // Same drill-actual merge as for existing holes. holeChanged is not set
                        // here because this path sets it unconditionally further on.
                        if (cosHole.DrillActual != null)
                        {
                            bool drillDataChanged = false;
                            if (cosHole.DrillActual.Angle.HasValue && (!spHole.DrilledAngle.HasValue || Math.Abs(spHole.DrilledAngle.Value - UnitsMgr.ConvertExternal((double)cosHole.DrillActual.Angle.Value, UnitType.Angle)) > 0.1))
                            {
                                spHole.DrilledAngle = UnitsMgr.ConvertExternal((double)cosHole.DrillActual.Angle.Value, UnitType.Angle);
                                drillDataChanged = true;
                            }
                            if (cosHole.DrillActual.Bearing.HasValue && (!spHole.DrilledBearing.HasValue || Math.Abs(spHole.DrilledBearing.Value - UnitsMgr.ConvertExternal((double)cosHole.DrillActual.Bearing.Value, UnitType.Angle)) > 0.1))
                            {
                                spHole.DrilledBearing = UnitsMgr.ConvertExternal((double)cosHole.DrillActual.Bearing.Value, UnitType.Angle);
                                drillDataChanged = true;
                            }
                            if (cosHole.DrillActual.Collar != null && (spHole.DrilledCoords == null || T3DVector.Distance3D(cosHole.DrillActual.Collar.ToT3DVector(), spHole.DrilledCoords) > 0.1))
                            {
                                spHole.CollarLocked = true;
                                spHole.DrilledCoords = cosHole.DrillActual.Collar.ToT3DVector();
                                if (spHole.UseManualIntercepts)
                                {
                                    ((BaseEntity)spHole).Invalidate(SPInvalidationSet.INVLD_STRATA_SURF);
                                }
                                drillDataChanged = true;
                            }
                            if (cosHole.DrillActual.Diameter.HasValue && (!spHole.DrilledDiameter.HasValue || Math.Abs(spHole.DrilledDiameter.Value - cosHole.DrillActual.DiameterMM()) > 0.1))
                            {
                                spHole.DrilledDiameter = cosHole.DrillActual.DiameterMM();
                                drillDataChanged = true;
                            }
                            if (!spHole.DrilledLength.HasValue || Math.Abs(spHole.DrilledLength.Value - (double)cosHole.DrillActual.Length) > 0.1)
                            {
                                spHole.DrilledLength = (double)cosHole.DrillActual.Length;
                                drillDataChanged = true;
                            }
                            if (cosHole.DrillActual.AveragePenetrationRate.HasValue)
                            {
                                spHole.PenetrationRate = (double)cosHole.DrillActual.AveragePenetrationRate.Value;
                                drillDataChanged = true;
                            }
                            if (drillDataChanged)
                            {
                                spHole.DrillDataUtc = DateTime.UtcNow;
                                spHole.UpdateBestAvailableData(withUpdate: false, alwaysUpdate: false);
                            }
                        }
                        // When the adjusted design has decks, it replaces the design loading and
                        // comment, and its initiators are rebuilt. The comment is copied even when
                        // null.
                        if (cosHole.AdjustedDesign != null && cosHole.AdjustedDesign.Decks != null && cosHole.AdjustedDesign.Decks.Count > 0)
                        {
                            spHole.Comment = cosHole.AdjustedDesign.Comment;
                            BuildLoading(cosHole.AdjustedDesign, spHole.Loading);
                            spHole.Loading.DesignTime = now;
                            BuildInitiationLoading(cosHole.AdjustedDesign, spHole.Loading);
                            spHole.Loading.UpdateLoading();
                        }
                        if (spHole.Loading.IsEmpty)
                        {
                            spHole.Loading.ForceManualEditted();
                        }
                        else
                        {
                            spHole.Loading.SetManualLoading(force: false);
                        }
                        // A second snapshot is taken only when the hole has ended up in actual
                        // mode.
                        if (spHole.DesignMode == DesignModeType.Actual)
                        {
                            spHole.MakeSnapshot(HoleUpdateSource.Cosmos, null, null, null, true);
                        }
                        // holeAdded marks a hole added by this import. It suppresses the update
                        // snapshot, the modified count and the rule reapplication for manual
                        // loading. holeChanged marks a change.
                        holeAdded = true;
                        holeChanged = true;
                        result.HolesImported.HolesAdded++;
                        // Counted as added with loading when either the design or the adjusted
                        // design has at least one deck.
                        if (cosHole.Design?.Decks?.Count > 0 || cosHole.AdjustedDesign?.Decks?.Count > 0)
                        {
                            result.HolesImported.HolesAddedWithLoading++;
                        }
                        // "No location" means there is no design collar and neither the adjusted
                        // nor the actual collar has a Z.
                        if (!PositionIsValid(cosHole?.Design?.Collar) && !PositionIsValidOptionalZ(cosHole?.AdjustedDesign?.Collar) && !PositionIsValidOptionalZ(cosHole?.Actual?.Collar))
                        {
                            result.HolesImported.HolesAddedWithNoLocation++;
                        }
                        // A hole with no design, no adjusted design and no actual diameter is
                        // counted invalid here. alreadyInvalid then stops it from being counted a second
                        // time at line 822.
                        if (cosHole.Design == null && cosHole.AdjustedDesign == null && (cosHole.Actual == null || !cosHole.Actual.Diameter.HasValue))
                        {
                            result.HolesImported.HolesGivenInvalidPropertyValues++;
                            alreadyInvalid = true;
                        }
                    }
                    // Set when the actual accessories add initiators. It then forces the hole to
                    // count as updated even when the snapshot finds no change.
                    bool initiatorsAdded = false;
                    // The actuals step applies to both matched and newly added holes. The
                    // water-after and water-start values are reset each time, so only this
                    // import's deck data can set them again.
                    if (importActualsWherePresent && cosHole.Actual != null)
                    {
                        spHole.WaterAfter = null;
                        spHole.WaterStart = 0.0;
                        // Only the first-intercept depth is imported, in slot 0 of an array sized
                        // to the strata maximum. The call may change both shared flags for later
                        // holes.
                        if (cosHole.Actual.DepthToFirstIntercept.HasValue && (!didCalculate.HasValue || didCalculate.Value))
                        {
                            spHole.EnterUpdatedMode(reapplyrules: false);
                            double?[] intercepts = new double?[CDDefinitions.MAX_STRATA];
                            intercepts[0] = (double)cosHole.Actual.DepthToFirstIntercept.Value;
                            if (spHole.ImportIntercepts(intercepts, ref didCalculate, ref outIsJoint))
                            {
                                holeChanged = true;
                                recalculateMissingStrata = true;
                            }
                        }
                        if (cosHole.Actual?.Comment != null && spHole.LoadingComment != cosHole.Actual.Comment)
                        {
                            spHole.LoadingComment = cosHole.Actual.Comment;
                            holeChanged = true;
                        }
                        // The measured diameter is written without a comparison and does not mark
                        // the hole changed on its own.
                        if (cosHole.Actual.DiameterMM().HasValue)
                        {
                            spHole.EnterUpdatedMode(reapplyrules: false);
                            spHole.MeasuredDiameter = cosHole.Actual.DiameterMM().Value;
                        }
                        spHole.IsPotentialMisfire = cosHole.Actual.PotentialMisfire;
                        // A not-drilled flag or tag empties the design loading. The flag set just
                        // before is overwritten on the next statement by the combined flag-or-tag
                        // result.
                        if (cosHole.Actual.NotDrilled || HoleTags.Contains(cosHole.Tags, HoleTagsEnum.not_drilled))
                        {
                            spHole.NotDrilled = cosHole.Actual.NotDrilled;
                            spHole.EnterUpdatedMode(reapplyrules: false);
                            spHole.Loading.EmptyHole();
                        }
                        spHole.NotDrilled = cosHole.Actual.NotDrilled || HoleTags.Contains(cosHole.Tags, HoleTagsEnum.not_drilled);
                        // An abandoned flag or tag empties the loading in the same way, then
                        // IsAbandoned takes the combined value.
                        if (cosHole.Actual.Abandoned || HoleTags.Contains(cosHole.Tags, HoleTagsEnum.abandoned))
                        {
                            spHole.EnterUpdatedMode(reapplyrules: false);
                            spHole.Loading.EmptyHole();
                        }
                        spHole.IsAbandoned = cosHole.Actual.Abandoned || HoleTags.Contains(cosHole.Tags, HoleTagsEnum.abandoned);
                        if (cosHole.Actual.FirstLength.HasValue)
                        {
                            spHole.EnterUpdatedMode(reapplyrules: false);
                            spHole.FirstLength = (double?)cosHole.Actual.FirstLength;
                        }
                        // Everything below is skipped for not-drilled holes: water, wet sides,
                        // collar, measured length, decks, water conflicts, temperature,
                        // initiators, design mode and tags.
                        if (!spHole.NotDrilled)
                        {
                            // The depth to water is always written when present, but marks a
                            // change only beyond 0.01. An absent value clears a stored one.
                            if (cosHole.Actual.DepthToWater.HasValue)
                            {
                                if (!spHole.DepthToWater.HasValue || Math.Abs(spHole.DepthToWater.Value - (double)cosHole.Actual.DepthToWater.Value) > 0.01)
                                {
                                    holeChanged = true;
                                }
                                spHole.EnterUpdatedMode(reapplyrules: false);
                                spHole.DepthToWaterEx = (double)cosHole.Actual.DepthToWater.Value;
                                spHole.AssumeWetEx = false;
                            }
                            else if (spHole.DepthToWaterEx.HasValue)
                            {
                                spHole.DepthToWaterEx = null;
                                holeChanged = true;
                            }
                            if (cosHole.Actual.DepthToWetSides.HasValue)
                            {
                                // The stored wet-sides length is turned into a depth for the
                                // comparison: Length minus WetSides, clamped to the range
                                // 0..Length. For example, length 10 with wet sides 3 gives depth
                                // 7, which is compared with DepthToWetSides.
                                if (!spHole.WetSides.HasValue || Math.Abs(Math.Min(Math.Max(0.0, spHole.Length - spHole.WetSides.Value), spHole.Length) - (double)cosHole.Actual.DepthToWetSides.Value) > 0.01)
                                {
                                    holeChanged = true;
                                }
                                spHole.EnterUpdatedMode(reapplyrules: false);
                                spHole.WetSidesEx = (double)cosHole.Actual.LengthOfWetSides;
                            }
                            else if (spHole.WetSidesEx.HasValue)
                            {
                                spHole.WetSidesEx = null;
                                holeChanged = true;
                            }
                            // An actual collar always locks the collar and replaces the position,
                            // with a missing Z draped by BestPosition. Strata results are
                            // invalidated only for manual-intercept holes that moved by more than
                            // 0.01.
                            if (cosHole.Actual.Collar != null)
                            {
                                spHole.CollarLocked = true;
                                if (!((BasePoint)spHole).Coords.Equals(new T3DVector((double)cosHole.Actual.Collar.X, (double)cosHole.Actual.Collar.Y, (double?)cosHole.Actual.Collar.Z ?? ((BasePoint)spHole).Coords.Z), 0.01) && spHole.UseManualIntercepts)
                                {
                                    ((BaseEntity)spHole).Invalidate(SPInvalidationSet.INVLD_STRATA_SURF);
                                }
                                spHole.EnterUpdatedMode(reapplyrules: false);
                                spHole.SetCollar(BestPosition(cosHole.Actual.Collar), isDesign: false);
                            }
                            // A measured length beyond 0.1 updates both the measured length and
                            // the actual loading length. Otherwise the actual loading takes the
                            // hole's current length.
                            if (cosHole.Actual.Length.HasValue && (!spHole.MeasuredLength.HasValue || Math.Abs(spHole.MeasuredLength.Value - (double)cosHole.Actual.Length.Value) > 0.1))
                            {
                                spHole.EnterUpdatedMode(reapplyrules: false);
                                spHole.MeasuredLength = (double)cosHole.Actual.Length.Value;
                                spHole.ActualLoading.Length = (double)cosHole.Actual.Length.Value;
                                holeChanged = true;
                            }
                            else
                            {
                                spHole.ActualLoading.Length = spHole.Length;
                            }
                            bool firstDeckIsBackfill = false;
                            if (cosHole.Actual.Decks != null && cosHole.Actual.Decks.Any())
                            {
                                // Actual decks replace the actual loading completely. deckNumber is the
                                // 1-based number of the next deck to fill, and the first deck
                                // reuses the deck that EmptyHole leaves.
                                spHole.EnterActualsMode();
                                int deckNumber = 1;
                                spHole.ActualLoading.EmptyHole();
                                spHole.ActualLoading.Inconsistent = false;
                                spHole.ActualLoading.Diameter = spHole.Diameter;
                                // Fallback chain for the loaded length: actual length, adjusted
                                // length, design length, then the hole's own length.
                                double loadedLength = (double?)(cosHole.Actual.Length ?? cosHole.AdjustedDesign?.Length ?? cosHole.Design?.Length) ?? spHole.Length;
                                spHole.ActualLoading.Length = loadedLength;
                                // Starts from the first deck's backfill flag. The placeholder and
                                // not-loaded cases below can clear it.
                                firstDeckIsBackfill = cosHole.Actual.Decks[0].IsBackfill;
                                bool holeFilledToCollar = false;
                                double placedLength = 0.0;
                                foreach (DeckActual deckActual in cosHole.Actual.Decks)
                                {
                                    // A deck numbered 0 with no product, no variant and no
                                    // explicit length is a placeholder. It cancels backfill
                                    // handling and is skipped without using up a deck number.
                                    if (deckActual.Number == 0 && !deckActual.ProductId.HasValue && !deckActual.VariantId.HasValue && (!deckActual.Length.HasValue || deckActual.IsLengthInferred))
                                    {
                                        firstDeckIsBackfill = false;
                                    }
                                    else
                                    {
                                        // Decks that were not loaded are skipped without advancing
                                        // deckNumber. If the first deck is not loaded, backfill handling
                                        // is cancelled.
                                        if (deckActual.NotLoaded)
                                        {
                                            if (deckNumber == 1)
                                            {
                                                firstDeckIsBackfill = false;
                                            }
                                            continue;
                                        }
                                        // Once a deck reaches horizon 0, the hole is treated as
                                        // filled to the collar and the remaining plan decks are
                                        // ignored.
                                        if (!holeFilledToCollar)
                                        {
                                            // An unknown product yields null and is recorded in
                                            // the missing set. The deck is still created, with its
                                            // length.
                                            BaseResource product = GetProduct(deckActual?.ProductId, deckActual?.VariantId);
                                            // Deck 1 reuses the deck that EmptyHole left. Each
                                            // later deck comes from AddDeck at index 0.
                                            HoleLoadingDeck holeLoadingDeck = ((deckNumber == 1) ? spHole.ActualLoading.Decks[0] : spHole.ActualLoading.AddDeck(0, HoleDeckType.Standard));
                                            holeLoadingDeck.ActualsEnteredForProperties |= DeckProperties.Horizon;
                                            if (deckNumber == 1 && firstDeckIsBackfill)
                                            {
                                                holeLoadingDeck.DeckType = HoleDeckType.BackFill;
                                            }
                                            else
                                            {
                                                holeLoadingDeck.DeckType = HoleDeckType.Standard;
                                            }
                                            double? deckLength;
                                            // With backfill active, an explicit length wins, then
                                            // a horizon, then values taken from the design or
                                            // adjusted design by deck number. Without backfill the
                                            // same order applies, with the adjusted design as the
                                            // last resort.
                                            if (firstDeckIsBackfill)
                                            {
                                                if (deckActual.Length.HasValue && !deckActual.IsLengthInferred)
                                                {
                                                    deckLength = (double?)deckActual.Length;
                                                }
                                                else if (deckActual.Horizon.HasValue)
                                                {
                                                    // Length from a horizon subtracts both the horizon
                                                    // and what has already been placed. For example, a
                                                    // loaded length 12, horizon 3 and 4 already placed
                                                    // gives 12 - 3 - 4 = 5.
                                                    deckLength = loadedLength - (double)deckActual.Horizon.Value - placedLength;
                                                }
                                                else if (deckNumber == 1)
                                                {
                                                    // For deck 1 with no length or horizon, the backfill
                                                    // length is the actual length minus the design
                                                    // length, with a missing actual length read as 0.
                                                    deckLength = (double)cosHole.Actual.Length.GetValueOrDefault() - (double)cosHole.Design.Length;
                                                }
                                                else if (deckNumber == 2)
                                                {
                                                    deckLength = (double)cosHole.AdjustedDesign.Length - cosHole.AdjustedDesign.Horizon(deckNumber - 2);
                                                }
                                                else if (deckNumber > cosHole.AdjustedDesign.Decks.Count)
                                                {
                                                    deckLength = cosHole.AdjustedDesign.Horizon(deckNumber - 3);
                                                }
                                                else
                                                {
                                                    deckLength = cosHole.AdjustedDesign.Horizon(deckNumber - 2) - cosHole.AdjustedDesign.Horizon(deckNumber - 1);
                                                }
                                            }
                                            else if (deckActual.Length.HasValue && !deckActual.IsLengthInferred)
                                            {
                                                deckLength = (double?)deckActual.Length;
                                            }
                                            else if (deckActual.Horizon.HasValue)
                                            {
                                                double lengthFromHorizon;
                                                if (deckNumber == 1)
                                                {
                                                    // The first deck ignores placedLength, which is
                                                    // still 0 at that point. For example, loaded length
                                                    // 12 and horizon 8 give a first deck of 4.
                                                    lengthFromHorizon = loadedLength - (double)deckActual.Horizon.Value;
                                                }
                                                else
                                                {
                                                    lengthFromHorizon = loadedLength - (double)deckActual.Horizon.Value - placedLength;
                                                }
                                                deckLength = lengthFromHorizon;
                                            }
                                            else
                                            {
                                                // Last resort: lengths from consecutive
                                                // adjusted-design horizons. Deck 1 runs from the
                                                // adjusted length down to Horizon(1), and deck n
                                                // from Horizon(n-1) to Horizon(n).
                                                deckLength = ((deckNumber == 1) ? ((double)cosHole.AdjustedDesign.Length - cosHole.AdjustedDesign.Horizon(deckNumber)) : (cosHole.AdjustedDesign.Horizon(deckNumber - 1) - cosHole.AdjustedDesign.Horizon(deckNumber)));
                                            }
                                            // Negative derived lengths become 0. placedLength is the
                                            // running total of placed deck lengths, used by the
                                            // next horizon calculation.
                                            holeLoadingDeck.Length = Math.Max(deckLength.GetValueOrDefault(), 0.0);
                                            placedLength += holeLoadingDeck.Length;
                                            // Weight and item count are applied only when the
                                            // product resolved, and each is flagged as an entered
                                            // actual.
                                            if (product != null)
                                            {
                                                if (deckActual.Weight.HasValue)
                                                {
                                                    holeLoadingDeck.Weight = (double)deckActual.Weight.Value;
                                                    holeLoadingDeck.ActualsEnteredForProperties |= DeckProperties.Weight;
                                                    holeChanged = true;
                                                }
                                                if (deckActual.ItemCount.HasValue)
                                                {
                                                    holeLoadingDeck.NItems = (double)deckActual.ItemCount.Value;
                                                    holeLoadingDeck.ActualsEnteredForProperties |= DeckProperties.NItems;
                                                    holeChanged = true;
                                                }
                                            }
                                            if (deckActual.Horizon.HasValue)
                                            {
                                                if (!deckActual.IsHorizonInferred)
                                                {
                                                    holeLoadingDeck.ActualsEnteredForProperties |= DeckProperties.Horizon;
                                                }
                                                holeChanged = true;
                                            }
                                            if (product != null)
                                            {
                                                // A product that is not an explosive resource leaves
                                                // the deck's explosive null, while still flagging
                                                // the name as entered.
                                                holeLoadingDeck.Explosive = product as ExplResource;
                                                holeLoadingDeck.ActualsEnteredForProperties |= DeckProperties.NameExpl;
                                                holeChanged = true;
                                            }
                                            deckNumber++;
                                            if (deckActual.Horizon.HasValue)
                                            {
                                                holeFilledToCollar = deckActual.Horizon.Value == decimal.Zero;
                                            }
                                            // The per-deck loaded and measured flags are copied
                                            // from the plan deck as they are.
                                            holeLoadingDeck.CosmosNotLoaded = deckActual.NotLoaded;
                                            holeLoadingDeck.CosmosLoadedNotMeasured = deckActual.LoadedNotMeasured;
                                        }
                                    }
                                }
                                // When the placed decks fall short of the expected length by more
                                // than 0.001, one standard deck is added to cover the remainder.
                                double loadingLengthWithTolerance = spHole.ActualLoading.Length + 0.001;
                                double expectedLength = (double?)cosHole.Actual.Length ?? (double?)cosHole.AdjustedDesign?.Length ?? (double?)cosHole.Design?.Length ?? spHole.Length;
                                if (loadingLengthWithTolerance < expectedLength)
                                {
                                    spHole.ActualLoading.AddDeck(0, HoleDeckType.Standard).Length = expectedLength - spHole.ActualLoading.Length;
                                }
                            }
                            // Any one of the three water-after-deck conflict tags marks the hole,
                            // and each marked hole adds to the count reported at the end.
                            spHole.WaterConflict = HoleTags.Contains(cosHole.Tags, HoleTagsEnum.conflict_water_after_deck_horizon_above_water) || HoleTags.Contains(cosHole.Tags, HoleTagsEnum.conflict_water_after_deck_no_deck) || HoleTags.Contains(cosHole.Tags, HoleTagsEnum.conflict_water_after_deck_no_horizon);
                            if (spHole.WaterConflict)
                            {
                                waterConflictHoleCount++;
                            }
                            // For a conflicting hole, the plan's deck number is kept with a water
                            // start of 0. Otherwise the number becomes an index, one lower when
                            // the first deck is not backfill, counted from the end of the deck
                            // list. For example, deck 2, no backfill and 3 decks gives index 1, so
                            // the water start is the loading length minus the start of Decks[1].
                            // An index outside the deck count leaves the reset values.
                            if (cosHole.Actual.WaterAfterDeck.HasValue)
                            {
                                if (spHole.WaterConflict)
                                {
                                    spHole.WaterAfter = cosHole.Actual.WaterAfterDeck;
                                    spHole.WaterStart = 0.0;
                                }
                                else
                                {
                                    int waterDeckIndex = cosHole.Actual.WaterAfterDeck.Value;
                                    if (!firstDeckIsBackfill)
                                    {
                                        waterDeckIndex--;
                                    }
                                    if (waterDeckIndex < spHole.ActualLoading.Decks.Count)
                                    {
                                        spHole.WaterAfter = cosHole.Actual.WaterAfterDeck;
                                        spHole.WaterStart = spHole.ActualLoading.Length - spHole.ActualLoading.Decks[spHole.ActualLoading.Decks.Count - 1 - waterDeckIndex].DeckStart;
                                    }
                                }
                            }
                            // A water depth within 0.01 of the hole length or deeper is cleared.
                            // For example, length 10 and water at 9.995 clears it.
                            if (spHole.DepthToWaterEx.HasValue && spHole.DepthToWaterEx.Value > spHole.Length - 0.01)
                            {
                                spHole.DepthToWaterEx = null;
                            }
                            // The temperature changes when one side has a value and the other does
                            // not, or when both have values more than 0.1 apart.
                            if (cosHole.Actual.Temperature.HasValue != spHole.Temperature.HasValue || (cosHole.Actual.Temperature.HasValue && spHole.Temperature.HasValue && Math.Abs(spHole.Temperature.Value - (double)cosHole.Actual.Temperature.Value) > 0.1))
                            {
                                spHole.EnterUpdatedMode(reapplyrules: false);
                                spHole.Temperature = (double?)cosHole.Actual.Temperature;
                                holeChanged = true;
                            }
                            if (cosHole.Actual?.Accessories != null)
                            {
                                // The missing products found while adding initiators are merged
                                // into the shared set.
                                if (spHole.CosmosMeasurements.AddInitiators(cosHole.Actual.Accessories, out var missingProducts))
                                {
                                    initiatorsAdded = true;
                                }
                                foreach (MissingProduct missingProduct in missingProducts)
                                {
                                    if (missingProduct != null && !_MissingProducts.Contains(missingProduct))
                                    {
                                        _MissingProducts.Add(missingProduct);
                                    }
                                }
                            }
                            // Only holes not in design mode switch to actual mode, and only when
                            // there are measurements or drill actuals for them.
                            if (spHole.DesignMode != DesignModeType.Design && (HasHoleMeasurements() || cosHole.DrillActual != null))
                            {
                                spHole.DesignMode = DesignModeType.Actual;
                            }
                            // The plan tags replace the stored tags on each import. The
                            // not-drilled and abandoned flags are then taken from the tags alone.
                            spHole.CosmosMeasurements.HoleTags = cosHole.Tags.ToArray();
                            spHole.NotDrilled = HoleTags.Contains(cosHole.Tags, HoleTagsEnum.not_drilled);
                            if (spHole.NotDrilled)
                            {
                                spHole.EnterUpdatedMode(reapplyrules: false);
                            }
                            spHole.IsAbandoned = HoleTags.Contains(cosHole.Tags, HoleTagsEnum.abandoned);
                            if (spHole.IsAbandoned)
                            {
                                spHole.EnterUpdatedMode(reapplyrules: false);
                            }
                        }
                    }
                    // Invalidation is done once per changed hole. Strata and intercepts are
                    // invalidated only when intercepts were recalculated, strata surfaces exist
                    // and the joint flag is set. Drill surfaces are invalidated only for
                    // drill-to-floor holes whose drill surface is a strata surface.
                    if (holeChanged)
                    {
                        if (recalculateMissingStrata && hasStrataSurfaces && outIsJoint)
                        {
                            ((BaseEntity)spHole).Invalidate(SPInvalidationSet.INVLD_STRATA_SURF);
                            ((BaseEntity)spHole).Invalidate(SPInvalidationSet.INVLD_INTERCEPTS);
                        }
                        ((BaseEntity)spHole).InvalidateDisplay();
                        ((BaseEntity)spHole).InvalidateCalculations();
                        if (spHole.DrillMethod == DrillingMethodType.DrillToFloor && SPSurfaceMgr.IsStrataSurface(SPSurfaceMgr.DrillSurfIndexToID(spHole.DrillSurface)))
                        {
                            ((BaseEntity)spHole).Invalidate(SPInvalidationSet.INVLD_DRILLSURFACES);
                        }
                    }
                    // Logged detonators are copied into the actual loading, and the prevent flag
                    // is cleared before the rule step below.
                    spHole.AddLoggedDetsToActual();
                    spHole._CosmosPreventReapplyRules = false;
                    spHole.UpdateBestAvailableData(withUpdate: false, alwaysUpdate: false);
                    // A manually loaded hole is counted as exported manually loaded, and its rules
                    // are reapplied only when it already existed. A hole with design rules
                    // disabled is reported by GUID and by count with no reapplication. Every other
                    // hole has its rules reapplied.
                    if (spHole.Loading.ManuallyEditted)
                    {
                        result.HolesImported.HolesExportedAsManuallyLoaded++;
                        if (!holeAdded)
                        {
                            spHole.ReapplyRules(true, true);
                        }
                    }
                    else if (spHole.CosmosDisableChangeDesignRules)
                    {
                        if (spHole.CosmosGuid.HasValue)
                        {
                            result.HolesImported.HolesWithDisableRulesTrueIds.Add(spHole.CosmosGuid.Value);
                        }
                        result.HolesImported.HolesWithDisableRulesTrue++;
                    }
                    else
                    {
                        spHole.ReapplyRules(true, true);
                    }
                    // Restores the properties saved at the start of the update path after rules
                    // and timing may have changed them.
                    spHole.RestoreIkonProperties();
                    spHole.CalcInholeTiming();
                    bool holeUpdated = false;
                    // New holes skip the update snapshot. For existing holes, the
                    // non-short-circuit OR still takes the snapshot when initiators were added.
                    if (!holeAdded)
                    {
                        holeUpdated = spHole.MakeSnapshot(HoleUpdateSource.CosmosUpdated, null, null, null, false) | initiatorsAdded;
                    }
                    if (holeUpdated)
                    {
                        ((BaseEntity)spHole).Invalidate(SPInvalidationSet.INVLD_VOLUME_CALC);
                    }
                    // Measurements are merged by the hole's own HoleID. Manually loaded holes are
                    // then listed by GUID as having received a measurement or not. The GUID always
                    // has a value here, because both paths bind it.
                    if (holeMeasurements != null && spHole.CosmosMeasurements.MergeMeasurements(from x in holeMeasurements.Measurements
                                                                                                where x.HoleName == spHole.HoleID
                                                                                                select x))
                    {
                        holeUpdated = true;
                        if (spHole.Loading.ManuallyEditted)
                        {
                            result.HolesImported.HolesReceiveMeasurement.Add(spHole.CosmosGuid.Value);
                        }
                    }
                    else if (spHole.Loading.ManuallyEditted)
                    {
                        result.HolesImported.HolesNotReceiveMeasurement.Add(spHole.CosmosGuid.Value);
                    }
                    // Comments are merged by GUID, and a successful merge also marks the hole
                    // updated.
                    if (holeComments != null && spHole.HoleComments.MergeComments(from x in holeComments.Comments
                                                                                  where x.HoleId == spHole.CosmosGuid
                                                                                  select x))
                    {
                        holeUpdated = true;
                    }
                    // Only holes that already existed count as modified. New holes are counted as
                    // added instead.
                    if ((holeUpdated || holeChanged) && !holeAdded)
                    {
                        result.HolesImported.HolesModified++;
                    }
                    // Added holes get an added-by comment when the user setting asks for it and
                    // the actual has no comment. The wording depends on whether there is a design
                    // collar or an actual collar with Z, and the comment replaces whatever comment
                    // was set earlier.
                    if (holeAdded && Blast.UserSettings.DipImportHoleComment && cosHole.Actual?.Comment == null)
                    {
                        string addedByText = (PositionIsValid(cosHole.Design?.Collar) || PositionIsValidOptionalZ(cosHole.Actual?.Collar) ? Galmevo.SPCommon.Properties.StrResources.stDipHoleAddedByRemoteClient : Galmevo.SPCommon.Properties.StrResources.stDipHoleAddedByRemoteClientWithoutLocation);
                        string comment = addedByText + " " + remoteClientName;
                        spHole.Comment = comment;
                    }
                    // Only added or changed holes are checked, and only those not already invalid
                    // are counted.
                    if ((holeAdded || holeChanged) && !alreadyInvalid && !((BaseEntity)spHole).Verify(new List<string>()))
                    {
                        result.HolesImported.HolesGivenInvalidPropertyValues++;
                    }
                }
                // Existing holes whose HoleID, ignoring case, matches no named plan hole. Every
                // hole in a matching name group is included.
                List<SPHole> holesNotInPlan = (from x in spHoles.Keys.Except(from x in namedPlanHoles
                                                                    select x.Name, StringComparer.OrdinalIgnoreCase).SelectMany((string x) => spHoles[x])
                                      select x).ToList();
                // RemoveHoles.None is 0, so this excludes only the None choice.
                if (holesNotInPlan.Any() && removeHolesNotPresentInPlan != 0)
                {
                    if (removeHolesNotPresentInPlan == RemoveHoles.WithoutActuals)
                    {
                        // With WithoutActuals, partially loaded holes are kept and the rest are
                        // deleted.
                        holesNotInPlan.RemoveAll((SPHole x) => ((BaseNode)x).IsPartiallyLoaded());
                    }
                    foreach (SPHole holeToRemove in holesNotInPlan)
                    {
                        ((BaseEntity)holeToRemove).Delete(true, true);
                        result.HolesImported.HolesRemoved++;
                    }
                }
            }
            // Runs on every path through the try block, so no hole keeps the prevent flag after an
            // import, including holes not in the plan.
            foreach (BaseHole hole in Blast.Holes())
            {
                hole._CosmosPreventReapplyRules = false;
            }
            // The transaction is committed only when the result reports changes. Otherwise it is
            // aborted, so an import that changes nothing leaves no undo entry.
            if (result.AnyChanges())
            {
                Blast.UndoManager.CommitTransaction();
            }
            else
            {
                Blast.UndoManager.AbortTransaction();
            }
        }
        catch (Exception exception)
        {
            Blast.UndoManager.AbortTransaction();
            ResetSettings(result, originalBackfillRID, originalSPHoleTypes);
            Console.WriteLine(exception.ToString());
            throw;
        }
        // A collar counts as a location only when it exists and has a Z.
        bool PositionIsValidOptionalZ(PositionOptionalZ position)
        {
            if (position == null)
            {
                return false;
            }
            return position.Z.HasValue;
        }
        bool PositionIsValid(Position position)
        {
            return position != null;
        }
        // The conflict count is reported only when at least one hole had a water conflict.
        if (waterConflictHoleCount > 0)
        {
            result.NumHoleWaterConflict = waterConflictHoleCount;
        }
        return result;
    }

    /// <summary>
    /// Returns points only, without changing the blast. The collar comes from the actual collar,
    /// then the adjusted collar, then the design collar. The toe comes from the actual collar and
    /// length, then the adjusted design, then the design. Angle and bearing are passed as plan
    /// values with no unit conversion, and a missing adjusted design falls back to the design.
    /// </summary>
    internal List<T3DVector> ImportPlanHolesOnly(Plan plan, bool importCollars, bool importToes)
    {
        List<T3DVector> results = new List<T3DVector>();
        foreach (Hole cosHole in plan?.Holes?.Where((Hole x) => x?.Name != null))
        {
            if (importCollars)
            {
                if (cosHole.Actual?.Collar != null)
                {
                    results.Add(PositionToVector(cosHole.Actual.Collar));
                }
                else if (cosHole.AdjustedDesign?.Collar != null)
                {
                    results.Add(PositionToVector(cosHole.AdjustedDesign?.Collar));
                }
                else if (cosHole.Design != null)
                {
                    results.Add(PositionToVector(cosHole.Design.Collar));
                }
            }
            if (!importToes)
            {
                continue;
            }
            if (cosHole.Actual?.Collar != null && cosHole.Actual.Length.HasValue)
            {
                results.Add(ToeFromHole(cosHole.Actual.Collar, (double)cosHole.Actual.Length.Value, (double)(cosHole.AdjustedDesign?.Angle ?? cosHole.Design.Angle), (double)(cosHole.AdjustedDesign?.Bearing ?? cosHole.Design.Bearing)));
            }
            else if (cosHole.AdjustedDesign != null)
            {
                results.Add(ToeFromHole(cosHole.AdjustedDesign.Collar, (double)cosHole.AdjustedDesign.Length, (double)(cosHole.AdjustedDesign?.Angle ?? cosHole.Design.Angle), (double)(cosHole.AdjustedDesign?.Bearing ?? cosHole.Design.Bearing)));
            }
            else if (cosHole.Design != null)
            {
                results.Add(ToeFromHole(cosHole.Design.Collar, (double)cosHole.Design.Length, (double)cosHole.Design.Angle, (double)cosHole.Design.Bearing));
            }
        }
        return results;
    }

    private double BestElevation(PositionOptionalZ pos)
    {
        if (pos.Z.HasValue)
        {
            return (double)pos.Z.Value;
        }
        T3DVector tp = new T3DVector((double)pos.X, (double)pos.Y, 0.0);
        if (Blast.SurfaceMgr.BenchSurfaceAvailable)
        {
            ISurface iSurface = Blast.SurfaceMgr.SurfaceByID(SPSurfaceType.DrillBench);
            if (iSurface != null && iSurface.DrapePointOnSurface(tp))
            {
                return tp.Z;
            }
        }
        if (_FitCollarPlane != null && _FitCollarPlane.DrapePointVertically(tp))
        {
            return tp.Z;
        }
        return 0.0;
    }

    /// <summary>
    /// A Z that is present is used as given. Otherwise the point is draped onto the drill bench
    /// surface, then vertically onto the fitted collar plane; each drape fills in the point's Z.
    /// When neither succeeds, Z is 0.
    /// </summary>
    private T3DVector BestPosition(PositionOptionalZ pos)
    {
        if (pos.Z.HasValue)
        {
            return pos.ToT3DVector();
        }
        T3DVector tp = new T3DVector((double)pos.X, (double)pos.Y, 0.0);
        if (Blast.SurfaceMgr.BenchSurfaceAvailable)
        {
            ISurface iSurface = Blast.SurfaceMgr.SurfaceByID(SPSurfaceType.DrillBench);
            if (iSurface != null && iSurface.DrapePointOnSurface(tp))
            {
                return tp;
            }
        }
        if (_FitCollarPlane != null && _FitCollarPlane.DrapePointVertically(tp))
        {
            return tp;
        }
        return new T3DVector((double)pos.X, (double)pos.Y, 0.0);
    }

    /// <summary>
    /// Converts the position and delegates to the vector form.
    /// </summary>
    private T3DVector ToeFromHole(Position pos, double length, double angle, double bearing)
    {
        return ToeFromHole(pos.ToT3DVector(), length, angle, bearing);
    }

    /// <summary>
    /// Converts through PositionDto and delegates to the vector form.
    /// </summary>
    private T3DVector ToeFromHole(PositionOptionalZ pos, double length, double angle, double bearing)
    {
        return ToeFromHole(PositionDto.FromPositionOptionalZ(pos), length, angle, bearing);
    }

    /// <summary>
    /// The angle is in degrees from vertical and the bearing in degrees clockwise from +Y. For
    /// example, length 10, angle 30 and bearing 90 give a horizontal run of 5, so the toe is X+5,
    /// Y+0, Z-8.66.
    /// </summary>
    private T3DVector ToeFromHole(T3DVector pos, double length, double angle, double bearing)
    {
        double angleRadians = angle * Math.PI / 180.0;
        double bearingRadians = bearing * Math.PI / 180.0;
        double horizontalLength = length * Math.Sin(angleRadians);
        return new T3DVector(pos.X + horizontalLength * Math.Sin(bearingRadians), pos.Y + horizontalLength * Math.Cos(bearingRadians), pos.Z - length * Math.Cos(angleRadians));
    }

    private T3DVector PositionToVector(Position position)
    {
        return new T3DVector((double)position.X, (double)position.Y, (double)position.Z);
    }

    /// <summary>
    /// A missing Z becomes 0.
    /// </summary>
    private T3DVector PositionToVector(PositionOptionalZ position)
    {
        return new T3DVector((double)position.X, (double)position.Y, (double)(position.Z ?? 0m));
    }

    private void AddBackfillDeck(SPHole spHole, Hole cosHole, double deckLength)
    {
        string text = spHole.Loading.TemplateName;
        HoleLoadingDeck holeLoadingDeck;
        if (spHole.Loading.Decks[spHole.Loading.NumDecks - 1].IsStemming && spHole.Loading.Decks[spHole.Loading.NumDecks - 1].DeckType == HoleDeckType.BackFill)
        {
            holeLoadingDeck = spHole.Loading.Decks[spHole.Loading.NumDecks - 1];
        }
        else
        {
            holeLoadingDeck = spHole.Loading.AddDeck(spHole.Loading.NumDecks, HoleDeckType.BackFill);
            if (BlastContext.Context.BaseDesignData.BackfillRID != "")
            {
                holeLoadingDeck.Explosive = ((RMResourceMgr)BlastContext.Context.Resources).GetResource(BlastContext.Context.BaseDesignData.BackfillRID) as ExplResource;
            }
        }
        spHole.LoadingTemplate.EmptyHole();
        spHole.MeasuredLength = (double)cosHole.Actual.Length.Value;
        spHole.Length = (double)cosHole.Actual.Length.Value;
        holeLoadingDeck.Length = deckLength;
        spHole.Loading.TemplateName = text;
        spHole.Loading.UpdatePositions();
        spHole.LoadingTemplate.AssignData(spHole.Loading);
    }

    private bool IsHoleDry(Hole hole, int spHoleType)
    {
        decimal? amountOfWater = hole.Actual?.AmountOfWater;
        if (amountOfWater.HasValue)
        {
            HoleDesignData holeDesignData = Blast.SPDesignData.HoleDefaults.HoleTypes[spHoleType];
            if ((double)amountOfWater.Value > holeDesignData.WetStateTolerance)
            {
                return false;
            }
        }
        return true;
    }

    private bool IsWetSidesHoleDry(Hole hole, int spHoleType)
    {
        decimal? lengthOfWetSides = hole.Actual?.LengthOfWetSides;
        if (lengthOfWetSides.HasValue)
        {
            HoleDesignData holeDesignData = Blast.SPDesignData.HoleDefaults.HoleTypes[spHoleType];
            if ((double)lengthOfWetSides.Value > holeDesignData.WetStateTolerance)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Resolves a product without the stemming-only check.
    /// </summary>
    private BaseResource GetProduct(Guid? productId, Guid? variantId)
    {
        return GetProduct(productId, variantId, stemmingOnly: false);
    }

    /// <summary>
    /// A null product id gives null. A grid the resource manager does not know is recorded once as
    /// a missing product marked unknown, and also gives null. With stemmingOnly, an explosive that
    /// is not stemming throws, naming the product's abbreviation.
    /// </summary>
    private BaseResource GetProduct(Guid? productId, Guid? variantId, bool stemmingOnly)
    {
        if (!productId.HasValue)
        {
            return null;
        }
        if (!((RMResourceMgr)BlastContext.Context.Resources).CheckResource(RMResourceMgr.BuildGrid(productId, variantId)))
        {
            MissingProduct item = new MissingProduct(productId, variantId, "unknown");
            if (!_MissingProducts.Contains(item))
            {
                _MissingProducts.Add(item);
            }
            return null;
        }
        BaseResource resource = ((RMResourceMgr)BlastContext.Context.Resources).GetResource(RMResourceMgr.BuildGrid(productId, variantId));
        if (stemmingOnly && resource is ExplResource explResource && !explResource.Stemming)
        {
            throw new InvalidOperationException(string.Format(Galmevo.SPCommon.Properties.StrResources.stTheSpecifiedProductIsNotValidToUseAsBackfill, resource.Abbrev));
        }
        return resource;
    }

    /// <summary>
    /// Acts only when tolerances were imported or hole types were modified. It restores the
    /// backfill resource and each hole type's name, backfill, redrill and wet tolerances by index,
    /// clears the result's tolerance and empty-type reports, and sets Primary only on types that
    /// were primary before.
    /// </summary>
    private void ResetSettings(NotifyCosmosImport result, string originalBackfillRID, Dictionary<int, SpHoleType> originalSPHoleTypes)
    {
        if (result.TolerancesImported || result.HoleTypesModified > 0)
        {
            ((IBaseDesignContext)Blast.SPDesignData).BackfillRID = originalBackfillRID;
            result.HoleTypesModified = 0;
            result.TolerancesImported = false;
            result.TolerancesChanged = false;
            result.HasEmptyHoleType.Clear();
            result.HasEmptyMaterialType.Clear();
            foreach (int key in originalSPHoleTypes.Keys)
            {
                SpHoleType spHoleType = originalSPHoleTypes[key];
                HoleDesignData holeDesignData = Blast.SPDesignData.HoleDefaults.HoleTypes[key];
                holeDesignData.Name = spHoleType.Name;
                holeDesignData.BackfillTolerance = spHoleType.BackfillTolerance;
                holeDesignData.RedrillTolerance = spHoleType.RedrillTolerance;
                holeDesignData.WetStateTolerance = spHoleType.WetStateTolerance;
                if (spHoleType.IsDefault)
                {
                    holeDesignData.Primary = true;
                }
            }
        }
    }

    /// <summary>
    /// Turns design decks into the neutral deck shape and builds the loading from the design length
    /// and diameter.
    /// </summary>
    private void BuildLoading(HoleDesign cosLoading, HoleLoading loading)
    {
        IEnumerable<CosmosLoadingDeck> decks = cosLoading.Decks.Select((DeckDesign x) => new CosmosLoadingDeck
        {
            ProductId = x.ProductId,
            VariantId = x.VariantId,
            Length = (double)x.Length,
            IsVariable = x.IsVariable,
            IsBackfill = x.IsBackfill
        });
        BuildLoading((double)cosLoading.Length, cosLoading.DiameterMM(), decks, loading);
    }

    /// <summary>
    /// Same as the design overload, taking the decks, length and diameter from the adjusted design.
    /// </summary>
    private void BuildLoading(HoleAdjustedDesign cosLoading, HoleLoading loading)
    {
        IEnumerable<CosmosLoadingDeck> decks = cosLoading.Decks.Select((DeckAdjustedDesign x) => new CosmosLoadingDeck
        {
            ProductId = x.ProductId,
            VariantId = x.VariantId,
            Length = (double)x.Length,
            IsVariable = x.IsVariable,
            IsBackfill = x.IsBackfill
        });
        BuildLoading((double)cosLoading.Length, cosLoading.DiameterMM(), decks, loading);
    }

    /// <summary>
    /// Rebuilds the loading from the plan decks. A null length becomes 10.0 and a null diameter
    /// 100.0. The manual-edit state, template name and cloned logged initiation points are captured
    /// before EmptyHole and put back afterwards.
    /// </summary>
    private void BuildLoading(double? length, double? diameterMM, IEnumerable<CosmosLoadingDeck> decks, HoleLoading loading)
    {
        int deckNumber = 1;
        HoleLoadingDeck variableDeck = null;
        loading.Length = length.GetValueOrDefault(10.0);
        loading.Diameter = diameterMM.GetValueOrDefault(100.0);
        bool manuallyEditted = loading.ManuallyEditted;
        string templateName = loading.TemplateName;
        List<InitiationPoint> loggedInitPoints = null;
        if (loading.ContainsLoggedDets())
        {
            loggedInitPoints = loading.InitPoints.Select((InitiationPoint x) => (InitiationPoint)x.Clone()).ToList();
        }
        loading.EmptyHole();
        foreach (CosmosLoadingDeck cosDeck in decks)
        {
            // The first deck reuses the deck left by EmptyHole. A backfill deck with no product,
            // variant or length stays as the empty stemming first deck and still advances deckNumber, so
            // the next deck is inserted rather than reusing it.
            HoleLoadingDeck deck = ((deckNumber == 1) ? loading.Decks[0] : loading.AddDeck(0, HoleDeckType.Standard));
            if (cosDeck.IsBackfill ?? false)
            {
                deck.DeckType = HoleDeckType.BackFill;
                if (!cosDeck.ProductId.HasValue && !cosDeck.VariantId.HasValue && !cosDeck.Length.HasValue)
                {
                    deckNumber++;
                    continue;
                }
            }
            // An unresolved or absent product gives an air deck, so every deck has a resource. A
            // resolved product has its reference count raised.
            BaseResource product = GetProduct(cosDeck?.ProductId, cosDeck?.VariantId);
            if (product != null)
            {
                deck.Explosive = product as ExplResource;
                deck.Explosive.AddRef();
            }
            else
            {
                deck.Explosive = ((RMResourceMgr)Blast.Resources).GetAirResource();
            }
            // Packaged products are marked decoupled.
            if (deck.Explosive.Packaged)
            {
                deck._Decoupled = true;
            }
            if (cosDeck.Length.HasValue)
            {
                deck.LengthSetter = cosDeck.Length.Value;
            }
            // Only the first deck marked variable becomes the variable deck.
            if ((cosDeck.IsVariable ?? false) && variableDeck == null)
            {
                variableDeck = deck;
            }
            deckNumber++;
            deck.UpdateDeckWeightNitems();
        }
        if (variableDeck != null)
        {
            loading.SetVariableDeck(variableDeck);
        }
        // In a mixed loading, a gap of more than 0.01 between the deck total and the loading
        // length is absorbed by the variable deck, provided it stays at least 0.1 long. Otherwise
        // the last deck that can absorb it takes it. For example, length 10 with decks totalling
        // 9.5 adds 0.5 to the variable deck.
        if (loading.LoadingType == HoleLoadingType.MIXED)
        {
            double deckTotal = loading.Decks.Sum((HoleLoadingDeck x) => x.Length);
            if (Math.Abs(deckTotal - loading.Length) > 0.01)
            {
                double amountToAdjust = loading.Length - deckTotal;
                HoleLoadingDeck absorbingDeck = loading.Decks.FirstOrDefault((HoleLoadingDeck x) => x.Variable);
                if (absorbingDeck != null && absorbingDeck.Length + amountToAdjust >= 0.1)
                {
                    absorbingDeck.LengthSetter = absorbingDeck.Length + amountToAdjust;
                }
                else
                {
                    absorbingDeck = loading.Decks.LastOrDefault((HoleLoadingDeck x) => x.Length + amountToAdjust >= 0.1);
                    if (absorbingDeck != null)
                    {
                        absorbingDeck.LengthSetter = absorbingDeck.Length + amountToAdjust;
                    }
                }
            }
        }
        // A manually edited loading stays manual. Otherwise the template name from before the
        // rebuild is restored.
        if (manuallyEditted)
        {
            loading.SetManualLoading(force: false);
        }
        else
        {
            loading.TemplateName = templateName;
        }
        if (loggedInitPoints != null)
        {
            OldHoleLoadingRules.RestoreIS(loading, loggedInitPoints);
        }
        loading.UpdatePositions();
    }

    /// <summary>
    /// Existing initiation points are cleared first, so a null initiator list leaves the loading
    /// with none. Only initiators whose product is an IS resource with a selector are added, each
    /// placed in the deck nearest its depth, with a custom position.
    /// </summary>
    private void BuildInitiationLoading(HoleAdjustedDesign cosLoading, HoleLoading loading)
    {
        loading.InitPoints.Clear();
        if (cosLoading.Initiators == null)
        {
            return;
        }
        foreach (InitiatorDesign initiator in cosLoading.Initiators)
        {
            if (GetProduct(initiator.InitiatorProductId, initiator.InitiatorVariantId) is ISResource isResource && Blast.Resources.GetSelector(isResource.GetGRID(), true) is RMISSelector selector)
            {
                loading.AddInitPt(new InitiationPoint
                {
                    Depth = Convert.ToDouble(initiator.Depth),
                    Position = InitPointPosition.Custom,
                    PercentageDepth = Convert.ToDouble(initiator.PercentageDepth),
                    DesignOffset = (double)initiator.EbsOffset,
                    PrimerCount = initiator.BoosterCount,
                    Drx = GetProduct(initiator.WirelessAssemblyId, null) as ISResource,
                    Primer = GetProduct(initiator.BoosterProductId, initiator.BoosterVariantId) as ExplResource,
                    Selector = selector
                }, loading.GetNearestDeckAtDepth(Convert.ToDouble(initiator.Depth)).DeckInx);
            }
        }
    }

    private InitPointPosition FromCosmosPosition(InitiatorPosition? pos)
    {
        if (pos.HasValue)
        {
            switch (pos.GetValueOrDefault())
            {
                case InitiatorPosition.Top:
                    return InitPointPosition.Top;
                case InitiatorPosition.Middle:
                    return InitPointPosition.Middle;
                case InitiatorPosition.Bottom:
                    return InitPointPosition.Bottom;
                case InitiatorPosition.Grade:
                    return InitPointPosition.Grade;
            }
        }
        return InitPointPosition.Custom;
    }

    /// <summary>
    /// Deserialises the plan with ISO dates read as UTC, null values included, non-public default
    /// constructors allowed, and the listed converters for time spans, hole actions, unknown enum
    /// strings and products.
    /// </summary>
    private static Plan FromJson(string json)
    {
        var settings = new JsonSerializerSettings
        {
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            DateFormatHandling = DateFormatHandling.IsoDateFormat,
            DateTimeZoneHandling = DateTimeZoneHandling.Utc,
            NullValueHandling = NullValueHandling.Include,
            ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
            ContractResolver = new Microsoft.Rest.Serialization.ReadOnlyJsonContractResolver(),
            Converters = new JsonConverter[] {
                new Microsoft.Rest.Serialization.Iso8601TimeSpanConverter(),
                new HoleActionConverter(),
                new Galmevo.SPCosmos.Classes.UnknownStringEnumConverter(),
                new ProductJsonCreationConverter()
            }
        };

        return Microsoft.Rest.Serialization.SafeJsonConvert.DeserializeObject<Plan>(json, settings);
    }

    /// <summary>
    /// Delegates to the blast's plan-note manager. The array may be null.
    /// </summary>
    private void BuildPlanNotes(PlanNoteArray planNotes)
    {
        Blast.CosmosPlanNoteMgr.MergeCosmosPlanNotes(planNotes);
    }

    private void BuildPlanAccessories(PlanAccessoryPlacementArray planAccessories)
    {
        Blast.CosmosPlanLevelAccessories.MergeCosmosAccessories(planAccessories);
    }

    /// <summary>
    /// Does nothing when the plan has no tolerances. Otherwise the first backfill product in any
    /// entry sets the blast's backfill resource; this can throw for a non-stemming product. Every
    /// hole type index up to the maximum then takes, per tolerance, the first non-null value from
    /// entries with the same name.
    /// </summary>
    private void LoadTolerances(Plan plan, NotifyCosmosImport result)
    {
        bool tolerancesChanged = true;
        if (plan.Tolerances.Any())
        {
            bool hasChange = false;
            Guid? firstBackfillProductId = plan.Tolerances.Select(delegate (HoleTypeTolerances x)
            {
                Guid? backfillProductId = x.BackfillProductId;
                return backfillProductId.HasValue ? new Guid?(backfillProductId.GetValueOrDefault()) : ((Guid?)null);
            }).FirstOrDefault((Guid? x) => x.HasValue);
            BaseResource product = GetProduct(firstBackfillProductId, null, stemmingOnly: true);
            string expectedBackfillRID;
            if (product == null)
            {
                expectedBackfillRID = null;
            }
            else
            {
                string gRID = product.GetGRID();
                expectedBackfillRID = ((gRID != null) ? gRID : null);
            }
            string backfillRID = expectedBackfillRID;
            if (backfillRID != null && !string.Equals(backfillRID, ((IBaseDesignContext)Blast.SPDesignData).BackfillRID))
            {
                ((IBaseDesignContext)Blast.SPDesignData).BackfillRID = backfillRID;
                hasChange = true;
            }
            for (int holeTypeIndex = 0; holeTypeIndex < CDDefinitions.MAX_HOLE_TYPES; holeTypeIndex++)
            {
                HoleDesignData holeType = Blast.SPDesignData.HoleDefaults.HoleTypes[holeTypeIndex];
                double? tolerance = plan.Tolerances.Where((HoleTypeTolerances x) => x.HoleType == holeType.Name).Select(delegate (HoleTypeTolerances x)
                {
                    decimal? backfill = x.Backfill;
                    return backfill.HasValue ? new double?((double)backfill) : ((double?)null);
                }).FirstOrDefault((double? x) => x.HasValue);
                // Backfill: a plan value is always written and marks the import as a change, but
                // counts as a tolerance change only when the stored value is missing or differs by
                // more than 0.09. When the plan has no value and the type uses backfill, the
                // stored value is cleared.
                if (tolerance.HasValue)
                {
                    if (!holeType.BackfillTolerance.HasValue || Math.Abs(holeType.BackfillTolerance.Value - tolerance.Value) > 0.09)
                    {
                        result.TolerancesChanged |= tolerancesChanged;
                    }
                    holeType.BackfillTolerance = tolerance.Value;
                    hasChange = true;
                }
                else if (holeType.UseBackfill)
                {
                    if (holeType.BackfillTolerance.HasValue)
                    {
                        result.TolerancesChanged |= tolerancesChanged;
                    }
                    holeType.BackfillTolerance = null;
                    hasChange = true;
                }
                tolerance = plan.Tolerances.Where((HoleTypeTolerances x) => x.HoleType == holeType.Name).Select(delegate (HoleTypeTolerances x)
                {
                    decimal? redrill = x.Redrill;
                    return redrill.HasValue ? new double?((double)redrill) : ((double?)null);
                }).FirstOrDefault((double? x) => x.HasValue);
                // The redrill, overdrill, underdrill, collar, weight and stemming tolerances
                // follow one pattern: they are written, including set to null, when
                // ValueDifferenceExceedsTolerance reports a difference. The underweight values use
                // a 0.009 threshold, the others 0.09.
                if (ValueDifferenceExceedsTolerance(tolerance, holeType.RedrillTolerance, 0.09))
                {
                    result.TolerancesChanged |= tolerancesChanged;
                    holeType.RedrillTolerance = tolerance;
                    hasChange = true;
                }
                else if (!tolerance.HasValue && holeType.RedrillTolerance.HasValue)
                {
                    result.TolerancesChanged |= tolerancesChanged;
                    holeType.RedrillTolerance = null;
                    hasChange = true;
                }
                tolerance = plan.Tolerances.Where((HoleTypeTolerances x) => x.HoleType == holeType.Name).Select(delegate (HoleTypeTolerances x)
                {
                    decimal? wet = x.Wet;
                    return wet.HasValue ? new double?((double)wet) : ((double?)null);
                }).FirstOrDefault((double? x) => x.HasValue);
                // The wet tolerance is only ever updated, never cleared, because the stored value
                // is not nullable.
                if (tolerance.HasValue && Math.Abs(tolerance.Value - holeType.WetStateTolerance) > 0.09)
                {
                    result.TolerancesChanged |= tolerancesChanged;
                    holeType.WetStateTolerance = tolerance.Value;
                    hasChange = true;
                }
                tolerance = plan.Tolerances.Where((HoleTypeTolerances x) => x.HoleType == holeType.Name).Select(delegate (HoleTypeTolerances x)
                {
                    decimal? overdrill = x.Overdrill;
                    return overdrill.HasValue ? new double?((double)overdrill) : ((double?)null);
                }).FirstOrDefault((double? x) => x.HasValue);
                if (ValueDifferenceExceedsTolerance(tolerance, holeType.OverdrillTolerance, 0.09))
                {
                    result.TolerancesChanged |= tolerancesChanged;
                    holeType.OverdrillTolerance = tolerance;
                    hasChange = true;
                }
                else if (!tolerance.HasValue && holeType.OverdrillTolerance.HasValue)
                {
                    result.TolerancesChanged |= tolerancesChanged;
                    holeType.OverdrillTolerance = null;
                    hasChange = true;
                }
                tolerance = plan.Tolerances.Where((HoleTypeTolerances x) => x.HoleType == holeType.Name).Select(delegate (HoleTypeTolerances x)
                {
                    decimal? underdrill = x.Underdrill;
                    return underdrill.HasValue ? new double?((double)underdrill) : ((double?)null);
                }).FirstOrDefault((double? x) => x.HasValue);
                if (ValueDifferenceExceedsTolerance(tolerance, holeType.UnderdrillTolerance, 0.09))
                {
                    result.TolerancesChanged |= tolerancesChanged;
                    holeType.UnderdrillTolerance = tolerance;
                    hasChange = true;
                }
                else if (!tolerance.HasValue && holeType.UnderdrillTolerance.HasValue)
                {
                    result.TolerancesChanged |= tolerancesChanged;
                    holeType.UnderdrillTolerance = null;
                    hasChange = true;
                }
                tolerance = plan.Tolerances.Where((HoleTypeTolerances x) => x.HoleType == holeType.Name).Select(delegate (HoleTypeTolerances x)
                {
                    decimal? collarXY = x.CollarXY;
                    return collarXY.HasValue ? new double?((double)collarXY) : ((double?)null);
                }).FirstOrDefault((double? x) => x.HasValue);
                if (ValueDifferenceExceedsTolerance(tolerance, holeType.CollarXYTolerance, 0.09))
                {
                    result.TolerancesChanged |= tolerancesChanged;
                    holeType.CollarXYTolerance = tolerance;
                    hasChange = true;
                }
                else if (!tolerance.HasValue && holeType.CollarXYTolerance.HasValue)
                {
                    result.TolerancesChanged |= tolerancesChanged;
                    holeType.CollarXYTolerance = null;
                    hasChange = true;
                }
                tolerance = plan.Tolerances.Where((HoleTypeTolerances x) => x.HoleType == holeType.Name).Select(delegate (HoleTypeTolerances x)
                {
                    decimal? overweight = x.Overweight;
                    return overweight.HasValue ? new double?((double)overweight) : ((double?)null);
                }).FirstOrDefault((double? x) => x.HasValue);
                if (ValueDifferenceExceedsTolerance(tolerance, holeType.OverweightKgTolerance, 0.09))
                {
                    result.TolerancesChanged |= tolerancesChanged;
                    holeType.OverweightKgTolerance = tolerance;
                    hasChange = true;
                }
                else if (!tolerance.HasValue && holeType.OverweightKgTolerance.HasValue)
                {
                    result.TolerancesChanged |= tolerancesChanged;
                    holeType.OverweightKgTolerance = null;
                    hasChange = true;
                }
                tolerance = plan.Tolerances.Where((HoleTypeTolerances x) => x.HoleType == holeType.Name).Select(delegate (HoleTypeTolerances x)
                {
                    decimal? underweight = x.Underweight;
                    return underweight.HasValue ? new double?((double)underweight) : ((double?)null);
                }).FirstOrDefault((double? x) => x.HasValue);
                if (ValueDifferenceExceedsTolerance(tolerance, holeType.UnderweightKgTolerance, 0.009))
                {
                    result.TolerancesChanged |= tolerancesChanged;
                    holeType.UnderweightKgTolerance = tolerance;
                    hasChange = true;
                }
                else if (!tolerance.HasValue && holeType.UnderweightKgTolerance.HasValue)
                {
                    result.TolerancesChanged |= tolerancesChanged;
                    holeType.UnderweightKgTolerance = null;
                    hasChange = true;
                }
                tolerance = plan.Tolerances.Where((HoleTypeTolerances x) => x.HoleType == holeType.Name).Select(delegate (HoleTypeTolerances x)
                {
                    decimal? overweightPercentage = x.OverweightPercentage;
                    return overweightPercentage.HasValue ? new double?((double)overweightPercentage) : ((double?)null);
                }).FirstOrDefault((double? x) => x.HasValue);
                if (ValueDifferenceExceedsTolerance(tolerance, holeType.OverweightPCTolerance, 0.009))
                {
                    result.TolerancesChanged |= tolerancesChanged;
                    holeType.OverweightPCTolerance = tolerance;
                    hasChange = true;
                }
                else if (!tolerance.HasValue && holeType.OverweightPCTolerance.HasValue)
                {
                    result.TolerancesChanged |= tolerancesChanged;
                    holeType.OverweightPCTolerance = null;
                    hasChange = true;
                }
                tolerance = plan.Tolerances.Where((HoleTypeTolerances x) => x.HoleType == holeType.Name).Select(delegate (HoleTypeTolerances x)
                {
                    decimal? underweightPercentage = x.UnderweightPercentage;
                    return underweightPercentage.HasValue ? new double?((double)underweightPercentage) : ((double?)null);
                }).FirstOrDefault((double? x) => x.HasValue);
                if (ValueDifferenceExceedsTolerance(tolerance, holeType.UnderweightPCTolerance, 0.09))
                {
                    result.TolerancesChanged |= tolerancesChanged;
                    holeType.UnderweightPCTolerance = tolerance;
                    hasChange = true;
                }
                else if (!tolerance.HasValue && holeType.UnderweightPCTolerance.HasValue)
                {
                    result.TolerancesChanged |= tolerancesChanged;
                    holeType.UnderweightPCTolerance = null;
                    hasChange = true;
                }
                tolerance = plan.Tolerances.Where((HoleTypeTolerances x) => x.HoleType == holeType.Name).Select(delegate (HoleTypeTolerances x)
                {
                    decimal? understemmed = x.Understemmed;
                    return understemmed.HasValue ? new double?((double)understemmed) : ((double?)null);
                }).FirstOrDefault((double? x) => x.HasValue);
                if (ValueDifferenceExceedsTolerance(tolerance, holeType.UnderstemmedTolerance, 0.09))
                {
                    result.TolerancesChanged |= tolerancesChanged;
                    holeType.UnderstemmedTolerance = tolerance;
                    hasChange = true;
                }
                else if (!tolerance.HasValue && holeType.UnderstemmedTolerance.HasValue)
                {
                    result.TolerancesChanged |= tolerancesChanged;
                    holeType.UnderstemmedTolerance = null;
                    hasChange = true;
                }
                tolerance = plan.Tolerances.Where((HoleTypeTolerances x) => x.HoleType == holeType.Name).Select(delegate (HoleTypeTolerances x)
                {
                    decimal? overstemmed = x.Overstemmed;
                    return overstemmed.HasValue ? new double?((double)overstemmed) : ((double?)null);
                }).FirstOrDefault((double? x) => x.HasValue);
                if (ValueDifferenceExceedsTolerance(tolerance, holeType.OverstemmedTolerance, 0.09))
                {
                    result.TolerancesChanged |= tolerancesChanged;
                    holeType.OverstemmedTolerance = tolerance;
                    hasChange = true;
                }
                else if (!tolerance.HasValue && holeType.OverstemmedTolerance.HasValue)
                {
                    result.TolerancesChanged |= tolerancesChanged;
                    holeType.OverstemmedTolerance = null;
                    hasChange = true;
                }
            }
            // Reports whether anything was written, which also makes ResetSettings act after a
            // later failure.
            result.TolerancesImported = hasChange;
        }
    }

    /// <summary>
    /// Drops null rules and rules with blank names, then converts the rest with the type maps,
    /// using GetProduct as the product lookup. When any result comes back, the blast's rules are
    /// set from the list, and the count reported is the blast's loading-rule count afterwards.
    /// </summary>
    private void LoadHoleLoadingRules(Plan plan, Dictionary<string, int> spHoleTypes, Dictionary<string, int> spMaterialTypes, NotifyCosmosImport result)
    {
        List<HoleRule> cosmosRulesList = plan?.Rules?.Where((HoleRule x) => x != null)?.Where((HoleRule x) => !string.IsNullOrWhiteSpace(x.Name))?.ToList();

        List<HoleLoadingRule> shotplusRulesFromCosmos = HoleRuleDto.GetShotplusRulesFromCosmos(cosmosRulesList, spHoleTypes, spMaterialTypes, GetProduct);
        if (shotplusRulesFromCosmos.Any())
        {
            Blast.SetRules(shotplusRulesFromCosmos);
            result.RulesImported = new NotifyLoadingRulesImported();
            result.RulesImported.RulesModified = Blast.LoadingRules.Count;
        }
    }

    /// <summary>
    /// Presence counts as a difference: (null, 1) gives true and (null, null) gives false.
    /// Otherwise the result is the absolute difference compared with the tolerance, so (1.0, 1.05,
    /// 0.09) gives false and (1.0, 1.2, 0.09) gives true.
    /// </summary>
    internal static bool ValueDifferenceExceedsTolerance(double? a, double? b, double tolerance)
    {
        if (a.HasValue != b.HasValue)
        {
            return true;
        }
        if (a.HasValue && Math.Abs(a.Value - b.Value) > tolerance)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Chooses which existing holes absent from the plan are deleted. None is 0, which the import
    /// tests directly.
    /// </summary>
    public enum RemoveHoles
    {
        None,
        WithoutActuals,
        All
    }

    /// <summary>
    /// Neutral deck shape, so the design and adjusted-design decks can share one loading builder.
    /// </summary>
    private class CosmosLoadingDeck
    {
        public Guid? ProductId { get; set; }

        public Guid? VariantId { get; set; }

        public double? Length { get; set; }

        public bool? IsVariable { get; set; }

        public bool? IsBackfill { get; set; }
    }

    /// <summary>
    /// Snapshot of one hole type's settings, keyed by its index, that ResetSettings writes back.
    /// </summary>
    private class SpHoleType
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public double? BackfillTolerance { get; set; }

        public double? RedrillTolerance { get; set; }

        public bool UseBackfill { get; set; }

        public double WetStateTolerance { get; set; }

        public bool IsDefault { get; set; }
    }

    public class DifferentHoleMaterialType
    {
        public Guid Id { get; set; }

        public int newType { get; set; }
    }
}
