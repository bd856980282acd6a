namespace Galmevo.CommonDesign
{
    /// <summary>
    /// Surface design settings: tolerances per hole type, loading rules, EBS timing and the
    /// charging tool, and hole labelling.
    /// </summary>
    public interface ISPDesignContext : IBaseDesignContext
    {
        HoleDesignDefaults HoleDefaults { get; set; }

        /// <summary>
        /// The tolerances depend on the hole type index given by the caller.
        /// </summary>
        double GetWetHoleTolerance(int holeType);

        double GetBackfillTolerance(int holeType);

        double GetRedrillTolerance(int holeType);

        bool UseBackfillTolerance { get; set; }

        ILoadingRules LoadingRules { get; }

        double EBSInterDeckDelay { get; set; }

        DelayFiringMethod EBSInterDeckMethod { get; set; }

        double EBSIntraDeckDelay { get; set; }

        DelayFiringMethod EBSIntraDeckMethod { get; set; }

        bool UseNomTimesOnly { get; set; }

        bool ShowFirstTimeOnly { get; set; }

        bool EnableHybridIS { get; set; }

        bool EBSUseOffsets { get; set; }

        bool EBSStrataTiming { get; set; }

        bool EBSApplyIDsAndDelaysFromUploads { get; set; }

        /// <summary>
        /// The three delay increments and the three sub-ms increments sit side by side; the sub-ms
        /// ones only matter when AllowSubMSTiming is set.
        /// </summary>
        double EBSDelayInc1 { get; set; }

        double EBSDelayInc2 { get; set; }

        double EBSDelayInc3 { get; set; }

        double EBSSubMSDelayInc1 { get; set; }

        double EBSSubMSDelayInc2 { get; set; }

        double EBSSubMSDelayInc3 { get; set; }

        double EBSMaxFiringTime { get; set; }

        double EBSHoleSpacing { get; set; }

        double EBSSpacingDelay { get; set; }

        double EBSHoleBurden { get; set; }

        double EBSBurdenDelay { get; set; }

        // Point to start charging in blasthole
        double EBSToolStartOffset { get; set; }

        // How much charging well progresses
        double EBSToolProgress { get; set; }

        // How much of stemming fill gets replaced by each primer
        double EBSToolRelief { get; set; }

        // Rate of adding additional primers to std in m/sec
        double EBSToolBurnRate { get; set; }

        // Turns charges blue in DV that are not supposed to fire e.g.Backfill / All standard blue or brown
        bool EBSEnableAllCharges { get; set; }

        string NextHoleID { get; set; }

        bool LabelFromRight { get; set; }

        bool RedrillOnSurfaceUpdate { get; set; }

        // Required for versions prior to PAS7 to support existing EBS 2det designs in EBS
        bool SupportIkon2dets { get; set; }

        bool SupportIkonReload { get; set; }

        bool MarkManualTimes { get; set; }

        /// <summary>
        /// Whether or not submillisecond timing is allowed.
        /// </summary>
        bool AllowSubMSTiming { get; set; }

        /// <summary>
        /// Step to use when labelling holes
        /// </summary>
        int LabelStep { get; set; }

        /// <summary>
        /// Whether or not to calculate the difference in tolerances using the design length that 
        /// has been adjusted by for the slip plane instead of the design length
        /// </summary>
        bool CalcTolerancesUsingAdjDesignLength { get; set; }
    }
}
