/*
 * Declares enums for resource reads, consumption methods, resource types and selector palettes,
 * mixing explicit and implicit numbering. The numbering decides each member's integer value.
 */
namespace Galmevo.RMLibrary
{
    /// <summary>
    /// Types of resources read
    /// </summary>
    public enum ResourceRead { Explosives, Initiating, Rocks, Extras, Drills}

    /// <summary>
    /// Represents the different methodologies that can be used for each consumption
    /// </summary>
    public enum RMConsumptionType 
    { 
        /// <summary>
        /// Values are not in declaration order: DrillLength is 6 and ExplVolume is 7.
        /// </summary>
        ISItems = 1, 
        ISLength = 2, 
        ExplItems = 3, 
        ExplWeight = 4, 
        ExplLength = 5,
        ExplVolume = 7,
        DrillLength = 6, 
        Items = 8,
        /// <summary>
        /// Members from Connector on are numbered implicitly after Items = 8, so Connector is 9 and
        /// DetTieLeadIn is 24. Inserting a member changes the value of every later one.
        /// </summary>
        Connector,
        Mesh,
        Stemming,
        Primer,
        Base,
        DueExplosives,
        TIE_INIT,
        TIE_FEEDER,
        POWDER,
        BULK_EMULSION,
        EMULSION_CARTRIDGE,
        CHARGE_WATER,
        DetTieSurface,
        Emulsion,
        GrainLoaded,
        DetTieLeadIn 
    }

    /// <summary>
    /// Types of resources
    /// </summary>
    public enum ResourceType
    {
        /// <summary>
        /// Numbering starts at 1, so default(ResourceType), which is 0, matches no named member.
        /// </summary>
        Explosives = 1,
        ISProds = 2,
        Extras = 3,
        Rocks = 4,
        Drills = 5
    }

    /// <summary>
    /// Initiation system selector palettes
    /// </summary>
    public enum SelectorType
    {
        ISPAL_SIGTUBE = 0,
        ISPAL_GOLDDET = 1,
        ISPAL_CORD = 2,
        ISPAL_CORDDEL = 3,
        ISPAL_WIRE = 4,
        ISPAL_INSTANT = 5,
        ISPAL_EBS = 6,
        ISPAL_USERDEF = 7,
        ISPAL_ELECTRIC = 8,
        ISPAL_CORDINIT = 9,
        ISPAL_WIRELESS = 10,
        ISPAL_OTHER = 11,
        /// <summary>
        /// MSR_CUSTOM continues implicitly after ISPAL_OTHER = 11 as 12, up to WarningSign at 50.
        /// Adding a member mid-list shifts every value after it.
        /// </summary>
        MSR_CUSTOM,
        SEPRA_CUSTOM,
        BlastMachine,
        BlankDetonator,
        PyroDet,
        MultiSelect,
        FibreOpticCable,
        edmNonelControlled,
        edmCustomTime,
        BazookaSelector,
        JumperSelector,
        HarnessSelector,
        EBS_Multi,
        EBS_WiFi,
        Surface,
        Detonator,
        Inhole,
        AMFC,
        Sequence,
        Timing,
        EBSDetBackup,
        Encoder,
        EncoderQC,
        ET100Tie,
        ET500Tie,
        ETChan,
        Kernel,
        Shockwave,
        Safety,
        OrigOnTrunk,
        ET100Det,
        eDET,
        eIKON,
        eNONEL_RELAY,
        eCORD_RELAY,
        eCORD_NONEL,
        eRCORD,
        STHole,
        WarningSign
    }
}
