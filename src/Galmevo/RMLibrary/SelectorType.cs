namespace Galmevo.RMLibrary {
    /// <summary>
    /// These names are stored and matched by value, so reordering them changes the numbers.
    /// </summary>
    public enum SelectorType {
        ISPAL_SIGTUBE,          // Surface SigTube Selector
        ISPAL_GOLDDET,          // Surface GoldDet Selector
        ISPAL_CORD,             // Surface CORD Selector
        ISPAL_CORDDEL,          // Surface CORDDEL Selector
        ISPAL_WIRE,             // Surface WIRE Selector
        ISPAL_INSTANT,          // Surface Instantaneous Selector

        ISPAL_EBS,              // Surface EBS Selector

        ISPAL_USERDEF,          // Surface User Defined
        ISPAL_ELECTRIC,         // Surface electric
        ISPAL_CORDINIT,         // Surface ldCord detonating relay blasting machine

        /// <summary>
        /// Wireless firing units are all grouped under one selector type.
        /// </summary>
        ISPAL_WIRELESS,         // Surface Wireless blasting machine (DRX, i-kon, Pentex[D]). Fireworks: Remora, 953x (due to RM641, 2022.5)

        ISPAL_OTHER
    }
}
