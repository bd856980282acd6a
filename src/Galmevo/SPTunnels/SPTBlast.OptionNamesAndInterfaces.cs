/*
 * Part of the blast model that keeps option-page and report names and forwards several context
 * interfaces to the blast's own members. It also adds three kinds of work: a powder-factor
 * estimate from a convex hull, bulk setting of hole angles and bearings on the current selection,
 * and product substitution across resources, nodes, ties and loading rules. The angle setters
 * change each selected hole inside one undo transaction, then set IsDirty. Substitution is checked
 * first through CheckForBMSProductSubstitution and applied afterwards through
 * ApplyProductSubstitutions.
 */
using C5;
using Newtonsoft.Json;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary.Classes;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Reporting;
using Galmevo.SPCommon.Vibration;
using Galmevo.SPReporting;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Forms;
using QuateLio;
using Calnoza.Utils;
using Calnoza.WinForms;
using System;
using System.Collections.Generic;
using System.Linq;
using Galmevo.RMLibrary;
using Galmevo.CommonDesign.Classes;
using SPTunnels.Classes;
using Point = System.Drawing.Point;
using Path = System.IO.Path;
using Calnoza.Utils.IO;

namespace Galmevo.SPTunnels;

public partial class SPTBlast
{
    /// <summary>
    /// Effort to consolidate these property names in a common place such that one doesn't miss when upgrading/converting serialisation versions
    /// </summary>
    public static string OPTION_PAGE_HEADER = "Project header";
    public static string OPTION_PAGE_HOLE_TYPES = "SPTHoleTypes"; // This was previously a string in the Options Dialogue Page Config element - don't want to change as would play havoc in user's previous version of SHOTPlus / currently running. But have changed it to not be shown in UI
    public static string OPTION_PAGE_IREDES_HOLE_TYPES = "IredesHoleTypes";
    public static string OPTION_PAGE_TUNNELSETTINGS = "TunnelSettings";
    public static string OPTION_PAGE_ROUND_NOTES = "RoundNotes";

    public static double DEFAULT_REQUIRED_ADVANCE = 5.0;
    public static double DEFAULT_DRILL_DIAMETER = 56.0;

    private static readonly string[] REPORT_SOURCE_NAMES = { "RPTHeader", "RPTTunHole", "RPTConsumption", "RPTTunBlastSummary", "RPTProjectHeader", "RPTTunHoleSummary", "RPTTunnelScan" };

    /// <summary>
    /// These explicit interface members pass straight through to the blast's own properties and
    /// methods of the same names, so code holding IBlastContext reads and writes the same state as
    /// code holding SPTBlast.
    /// </summary>
    RMSelectorMgr IBlastContext.Resources
    {
        get => Resources;
        set => Resources = value;
    }

    RMPickListMgr IBlastContext.PickLists
    {
        get => this.PickLists;
        set => this.PickLists = value;
    }

    IBlastHeaderContext IBlastContext.BlastHeader => BlastHeader;

    IBaseDesignContext IBlastContext.BaseDesignData => BaseDesignData;

    ISPDesignContext IBlastContext.SPDesignData => SPDesignData;

    IDefaultsContext IBlastContext.SPDefaultValues => SPDefaultValues;


    IAttachmentsContext IBlastContext.FileAttachments => this.FileAttachments;

    IFileHeader IBlastContext.FileHeader => FileHeader;

    string IBlastContext.FileName => FileName;

    bool IBlastContext.Readonly => this.Readonly;

    void IBlastContext.SetModified() => SetModified();

    int IBlastContext.HorizonCalculationMask
    {
        get => this.HorizonCalculationMask;
        set => this.HorizonCalculationMask = value;
    }

    int IBlastContext.GetLastEBSLeadinID() => GetLastEBSLeadinID();

    bool IBlastContext.IsEBSLeadinInUse(int id) => IsEBSLeadinInUse(id);

    bool IBlastContext.IsEBSLIILeadinInUse() => IsEBSLIILeadinInUse();

    bool IBlastContext.IsEBSNoneLIILeadinInUse() => IsEBSNoneLIILeadinInUse();

    double IBlastContext.HoleTargetRadius
    {
        get => this.HoleTargetRadius;
        set => this.HoleTargetRadius = value;
    }

    double IBlastContext.VisualiseToTime
    {
        get => this.VisualiseToTime;
        set => this.VisualiseToTime = value;
    }

    bool IBlastContext.DoSubMSLIILoggersExist() => DoSubMSLIILoggersExist();

    void IBlastContext.RemoveSubMSModeForAllLIILoggers() => RemoveSubMSModeForAllLIILoggers();

    bool IBlastContext.IsNonWirelessInUse() => IsNonWirelessInUse();

    bool IBlastContext.IsWirelessInUse() => IsWirelessInUse();

    void IBlastContext.RemoveNonWireless() => RemoveNonWireless();

    void IBlastContext.RemoveWireless() => RemoveWireless();

    SPISDelaunayCalc ITimingCalculation.DelaunayCalc => DelaunayCalc;

    /// <summary>
    /// Both hole-visibility interfaces return the same HoleVisibilityMgr instance, so visibility
    /// changes made through either are shared.
    /// </summary>
    SPHoleVisibility IBaseTunnelOwner.HoleVisibilityMgr => HoleVisibilityMgr;

    SPHoleVisibility IHoleVisibilityOwner.HoleVisibilityMgr => HoleVisibilityMgr;

    void ITieOwner.DeleteAllTies(bool performUndo) => DeleteAllTies(performUndo);

    void ITieOwner.DeleteAllPyroLeadins(bool performUndo) => DeleteAllPyroLeadins(performUndo);

    /// <summary>
    /// Rock volume is the hull's plan area times RequiredAdvance, and explosive mass is the summed
    /// ExplWeight of holes judged inside the hull. With fewer than three points both outputs stay
    /// zero and the hull list is left untouched.
    /// </summary>
    public void PowderFactorCalculator(IEnumerable<T3DVector> poly, List<T3DVector> hull, out double rockVolume, out double explosiveMass)
    {
        rockVolume = 0.0;
        explosiveMass = 0.0;

        if (poly.Count() < 3)
            return;

        // Calculate the volume based upon the 3D convex Hull - Put Hull Into 2D - Area * Length
        EVGeometricAlgor.CreateConvexHull(poly.ToList(), hull);

        var centroid = EVGeometricAlgor.Centroid(hull);

        // is each hole inside the poly
        foreach (BaseHole hole in Holes())
        {
            // Only holes that VoidCalc_CheckHoleInside accepts for this hull and its centroid add
            // their explosive weight.
            if (VoidCalc_CheckHoleInside(hole, centroid, hull))
            {
                explosiveMass += hole.ExplWeight;
            }
        }
        // Abs makes the volume independent of the hull's winding direction; a hull area of 20 with
        // an advance of 5 gives a rock volume of 100.
        rockVolume = Math.Abs(GeometricCalculations.PolygonArea(hull)) * RequiredAdvance;
    }

    public void SetFloorHoleAngles(double vStart, double vEnd,double hStart, double hEnd)
    {
        // Sorting by X lets the first and last holes give the span that every hole's interpolation
        // fraction is measured against.
        var holes = Selected().OfType<BaseHole>().OrderBy(x => x.Coords.X).ToList();

        var startX = holes[0].Coords.X;
        var endX = holes[holes.Count - 1].Coords.X;

        // A span under 0.01, such as one hole or holes sharing an X, returns before any undo
        // transaction is opened, so nothing changes.
        if (Math.Abs(endX - startX) < 0.01)
            return;

        UndoManager.BeginTransaction(global::Galmevo.SPTunnels.Properties.strResources.stSetHoleAngles);

        foreach (var hole in holes)
        {
            UndoManager.MarkForEditUndo(hole);
            // Alpha runs from 0 at the leftmost hole to 1 at the rightmost; with startX 0, endX 10
            // and a hole at X 5, alpha is 0.5 and v is halfway between vStart and vEnd.
            var alpha = (hole.Coords.X - startX) / (endX - startX);
            var v = vStart + (vEnd - vStart) * alpha;
            var h = hStart + (hEnd - hStart) * alpha;

            var siny = Math.Sin(h);
            var sinv = Math.Sin(v);

            // Both tilts are folded into one angle and bearing. With h 0 and v 0.1, siny is 0, so
            // the bearing is 0 and the angle is asin(sin 0.1), which is 0.1. With v 0 instead, the
            // bearing is PI/2.
            var bear = Math.PI / 2 - Math.Atan2(sinv, siny);
            var angle = Math.Asin(Math.Sqrt(siny * siny + sinv * sinv));

            hole.Angle = angle;
            hole.Bearing = bear;

            hole.InvalidateDisplay();
        }

        UndoManager.CommitTransaction();
        // The blast is marked dirty only after the transaction commits, so one undo step reverts
        // every hole together.
        IsDirty = true;
    }

    public void SetHoleAngles(double originX, double originY, double angle)
    {
        UndoManager.BeginTransaction(global::Galmevo.SPTunnels.Properties.strResources.stSetHoleAngles);
        foreach (var hole in Selected().OfType<BaseHole>())
        {
            UndoManager.MarkForEditUndo(hole);
            // The bearing is measured from the +Y axis toward +X; a hole straight to the right of
            // the origin gives PI/2, and one straight above gives 0.
            var b = Math.PI / 2 - Math.Atan2(hole.Coords.Y - originY, hole.Coords.X - originX);
            if (angle > 0.0)
            {
                hole.Angle = angle;
                hole.Bearing = EVGeometricAlgor.LimitAngle(b);
            }
            else
            {
                // A negative angle is stored as its magnitude with the bearing turned by PI, so
                // those holes lean toward the origin instead of away from it.
                hole.Angle = -angle;
                hole.Bearing = EVGeometricAlgor.LimitAngle(b + Math.PI);
            }
            hole.InvalidateDisplay();
        }
        UndoManager.CommitTransaction();
        IsDirty = true;
    }

    /// <summary>
    /// Resources, each node and the loading rules add their findings to the manager passed in, and
    /// that same instance is returned.
    /// </summary>
    public RMProductSubstitutions CheckForBMSProductSubstitution(RMProductSubstitutions SubstitutionMgr)
    {
        // Check the Blast,
        // Check the _Holes
        // Check The _Ties
        // Check the _Exploders

        Resources.FindProductSubstitutions(SubstitutionMgr);

        foreach (var n in _Nodes)
            n.FindProductSubstitutions(SubstitutionMgr);

        LoadingRules.FindProductSubstitutions(SubstitutionMgr);

        return SubstitutionMgr;
    }

    public void EnsureResourcesFromBlast()
    {
        // Each node and then the loading rules are handed the blast's Resources.
        foreach (var n in _Nodes)
            n.EnsureResourcesFromBlast(Resources);

        LoadingRules.EnsureResourcesFromBlast(Resources);
    }

    public void ApplyProductSubstitutions(RMProductSubstitutions substitutions)
    {
        // Check the Blast,
        // Check the _Holes
        // Check The _Ties
        // Check the _Exploders

        _RMSelectorMgr.ApplyProductSubstitutions(substitutions);

        foreach (var n in _Nodes)
            n.ApplyProductSubstitutions(substitutions);

        // Tie product lengths are recalculated after the selector and node substitutions have been
        // applied.
        foreach (BaseTie tie in _Ties)
            tie.UpdateProductLength();

        // The loading rules swap their products after the selectors and nodes have.
        LoadingRules.ApplyProductSubstitutions(substitutions);

        // Everything is invalidated because substitutions can touch any node, tie or rule.
        Invalidate(SPInvalidationSet.INVLD_ALL);
    }
}
