/*
 * Holds one immutable size class of a distribution: its size, its quantity, and a percentage value
 * that defaults to zero.
 */
namespace Galmevo.Fragmentation.BinAggregation
{
    public class Bin
    {
        public double Size { get; }
        public double Quantity { get; }
        public double PercentageInBin { get; }

        public Bin(double size, double quantity, double percentageInBin = 0)
        {
            Size = size;
            Quantity = quantity;
            PercentageInBin = percentageInBin;
        }
    }
}
