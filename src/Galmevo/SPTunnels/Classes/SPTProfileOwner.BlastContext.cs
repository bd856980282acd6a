/*
 * Implements the blast-context interface on the profile owner by forwarding each member to the
 * current context. Code that holds the profile as its context can therefore still reach the
 * enclosing blast's resources, design data and settings. Every member goes through Current, which
 * is null while the profile itself is the context. In that case getters return null, false, 0 or
 * -1, setters drop the value and void methods do nothing. SiteCosmosId alone is answered from the
 * profile's own SiteId.
 */
using System;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.EVLibrary.Classes;
using Galmevo.RMLibrary;

namespace Galmevo.SPTunnels.Classes
{
    /// <summary>
    /// A profile is edited inside the cut or blast that is the current blast context, so the
    /// blast-context members a profile has no data of its own for are answered by that context,
    /// as CosmosSettings already is. While the profile is itself the context (the custom profile
    /// editor makes it so) there is no such context: those members answer empty.
    /// </summary>
    public partial class SPTProfileOwner
    {
        /// <summary>
        /// Returning null when the context is this object stops the forwarding from calling back
        /// into these same explicit members, which would recurse without end.
        /// </summary>
        private IBlastContext Current => BlastContext.Context == this ? null : BlastContext.Context;

        Guid? Galmevo.RMLibrary.IBaseBlastContext.SiteCosmosId => SiteId;

        /// <summary>
        /// With no current context the setter discards the assignment, so a later get still returns
        /// null rather than the value just set.
        /// </summary>
        RMSelectorMgr IBlastContext.Resources { get => Current?.Resources; set { if (Current != null) Current.Resources = value; } }
        RMPickListMgr IBlastContext.PickLists { get => Current?.PickLists; set { if (Current != null) Current.PickLists = value; } }
        IBlastHeaderContext IBlastContext.BlastHeader => Current?.BlastHeader;
        IBaseDesignContext IBlastContext.BaseDesignData => Current?.BaseDesignData;
        ISPDesignContext IBlastContext.SPDesignData => Current?.SPDesignData;
        IDefaultsContext IBlastContext.SPDefaultValues => Current?.SPDefaultValues;
        IAttachmentsContext IBlastContext.FileAttachments => Current?.FileAttachments;
        ISurfaceMgr IBlastContext.SurfaceMgr => Current?.SurfaceMgr;
        MwdRockStrataDefinition IBlastContext.RockStrataDefinition => Current?.RockStrataDefinition;
        bool IBlastContext.Readonly => Current?.Readonly ?? false;
        /// <summary>
        /// With no context the getter answers -1, which is distinct from horizon 0;
        /// HorizonCalculationMask falls back to 0.
        /// </summary>
        int IBlastContext.ActiveHorizon { get => Current?.ActiveHorizon ?? -1; set { if (Current != null) Current.ActiveHorizon = value; } }
        int IBlastContext.HorizonCalculationMask { get => Current?.HorizonCalculationMask ?? 0; set { if (Current != null) Current.HorizonCalculationMask = value; } }
        int IBlastContext.GetLastEBSLeadinID() => Current?.GetLastEBSLeadinID() ?? 0;
        bool IBlastContext.IsEBSLeadinInUse(int id) => Current?.IsEBSLeadinInUse(id) ?? false;
        bool IBlastContext.IsEBSLIILeadinInUse() => Current?.IsEBSLIILeadinInUse() ?? false;
        bool IBlastContext.IsEBSNoneLIILeadinInUse() => Current?.IsEBSNoneLIILeadinInUse() ?? false;
        double IBlastContext.VisualiseToTime { get => Current?.VisualiseToTime ?? 0; set { if (Current != null) Current.VisualiseToTime = value; } }
        /// <summary>
        /// May be null, not an empty array, when there is no context.
        /// </summary>
        string[] IBlastContext.HoleTypeNames => Current?.HoleTypeNames;
        /// <summary>
        /// With no context the volume is 0 whatever includeSubdrill is.
        /// </summary>
        double IBlastContext.CalculateBlastVolume(bool includeSubdrill) => Current?.CalculateBlastVolume(includeSubdrill) ?? 0;
        bool IBlastContext.DoSubMSLIILoggersExist() => Current?.DoSubMSLIILoggersExist() ?? false;
        void IBlastContext.RemoveSubMSModeForAllLIILoggers() => Current?.RemoveSubMSModeForAllLIILoggers();
        bool IBlastContext.IsNonWirelessInUse() => Current?.IsNonWirelessInUse() ?? false;
        bool IBlastContext.IsWirelessInUse() => Current?.IsWirelessInUse() ?? false;
        void IBlastContext.RemoveNonWireless() => Current?.RemoveNonWireless();
        void IBlastContext.RemoveWireless() => Current?.RemoveWireless();
        int IBlastContext.MaxChargesInHorizon(int horizon) => Current?.MaxChargesInHorizon(horizon) ?? 0;
        void IBlastContext.SetEncoderDisplayFilter(int encoder, int horizon, int charge) => Current?.SetEncoderDisplayFilter(encoder, horizon, charge);
        /// <summary>
        /// Falls back to -1, like ActiveHorizon, while counts such as MaxChargesInHorizon and
        /// GetLastEBSLeadinID fall back to 0.
        /// </summary>
        int IBlastContext.LastInterceptInBlast() => Current?.LastInterceptInBlast() ?? -1;
        double? IBlastContext.MinMWDValue => Current?.MinMWDValue;
        double? IBlastContext.MaxMWDValue => Current?.MaxMWDValue;
        string IBlastContext.GIDName => Current?.GIDName;
    }
}
