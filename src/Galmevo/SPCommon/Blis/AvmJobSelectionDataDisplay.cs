/*
 * Copies a web service job selection list item's global ID, description and air and vibration
 * calculation flags into read-only properties for display.
 */
using Utils = QuateLio;
using QuateLio.BlueBlisWebService;

namespace Galmevo.SPCommon.Blis
{
    /// <summary>
    /// Data class for formatted job selection info
    /// </summary>
    public class AVMJobSelectionDataDisplay
    {
        public string _GlobalID { get; }
        public string _Description { get; }
        public bool _AirCalc { get; }
        public bool _VibCalc { get; }

        /// <summary>
        /// Values are read once here, so later changes to the list item are not shown; a null item
        /// throws.
        /// </summary>
        public AVMJobSelectionDataDisplay(AVMJobSelectionListItem job)
        {
            _GlobalID = job._GlobalID;
            _Description = job._Description;
            _AirCalc = job._AirCalc;
            _VibCalc = job._VibCalc;
        }
    }
}
