using Galmevo.CommonDesign.Classes;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.RMLibrary;
using QuateLio;

namespace Galmevo.CommonDesign
{
    /// <summary>
    /// Everything a design view needs from an open blast: resources, undo, design data, defaults,
    /// attachments and surfaces.
    /// </summary>
    public interface IBlastContext : Galmevo.RMLibrary.IBaseBlastContext
    {
        RMSelectorMgr Resources { get; set; }

        RMPickListMgr PickLists { get; set; }

        IUndoManager UndoManager { get; }

        /// <summary>
        /// The header section of the blast
        /// </summary>
        IBlastHeaderContext BlastHeader { get; }

        IBaseDesignContext BaseDesignData { get; }

        ISPDesignContext SPDesignData { get; }

        IDefaultsContext SPDefaultValues { get; }

        IAttachmentsContext FileAttachments { get; }

        IFileHeader FileHeader { get; }

        ISurfaceMgr SurfaceMgr { get; }

        MwdRockStrataDefinition RockStrataDefinition { get; }

        /// <summary>
        /// Invalidate method notifies the invalidation listeners that the data has changed and provides a flag
        /// to set that denotes what has changed.
        /// </summary>
        void Invalidate(IInvalidationSet mask);

        string FileName { get; }

        void RefreshViews(bool inUndo = false);

        bool Readonly { get; }

        void SetModified();

        /// <summary>
        /// Active horizon filters
        /// </summary>
        int ActiveHorizon { get; set; }

        /// <summary>
        /// Determines the types of calculations that are done by horizons
        /// </summary>
        int HorizonCalculationMask { get; set; }


        int GetLastEBSLeadinID();

        bool IsEBSLeadinInUse(int id);

        bool IsEBSLIILeadinInUse();

        bool IsEBSNoneLIILeadinInUse();

        double HoleTargetRadius { get; set; }

        double VisualiseToTime { get; set; }

        string[] HoleTypeNames { get; }

        /// <summary>
        /// Whether the volume includes the part below grade is chosen by includeSubdrill.
        /// </summary>
        double CalculateBlastVolume(bool includeSubdrill);

        bool DoSubMSLIILoggersExist();

        void RemoveSubMSModeForAllLIILoggers();

        bool IsNonWirelessInUse();

        bool IsWirelessInUse();

        void RemoveNonWireless();

        void RemoveWireless();

        int MaxChargesInHorizon(int horizon);

        void SetEncoderDisplayFilter(int encoder, int horizon, int charge);

        int LastInterceptInBlast();

        /// <summary>
        /// Null when no MWD values are available.
        /// </summary>
        double? MinMWDValue { get; }
        double? MaxMWDValue { get; }

        string GIDName { get; }
    }
}
