namespace Galmevo.CommonDesign.Classes
{
    /// <summary>
    /// Screen drape operation modes
    /// </summary>
    public enum SDOBModeType
    {
        /// <summary>
        /// Off disables draping; Both applies the Top and Bottom modes together.
        /// </summary>
        Off,
        Top,
        Bottom,
        Both
    }
}
