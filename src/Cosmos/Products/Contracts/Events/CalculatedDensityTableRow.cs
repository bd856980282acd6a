namespace Cosmos.Products.Contracts.Events
{
    /// <summary>
    /// Same fields as Get.CalculatedDensityTableRow, and the type is not hidden from the customer
    /// API document.
    /// </summary>
    public class CalculatedDensityTableRow
    {
        /// <summary>
        /// In meters
        /// </summary>
        public decimal DeckHeight { get; set; }

        public decimal Density { get; set; }

        /// <summary>
        /// In millimeters
        /// </summary>
        public decimal MinimumDiameter { get; set; }
    }
}
