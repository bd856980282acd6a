using System.Linq;
using Galmevo.RMLibrary;

namespace Galmevo.CommonDesign
{
    /// <summary>
    /// The density an explosive has at a depth in the hole. A compressible product (one with
    /// compression records) is denser deeper down: its average density and the smallest hole
    /// diameter it may be loaded into are interpolated between the records either side of the
    /// depth and held at the end records beyond them. Other products keep their density.
    /// </summary>
    public static class ExplResourceDensity
    {
        public static double AverageDensity(this ExplResource explosive, double depth, out double lowerDiameterLimit)
        {
            lowerDiameterLimit = 0;
            if (!explosive.IsCompressible())
            {
                return explosive.Density;
            }

            var records = explosive.CompressData.OrderBy(r => r.Depth).ToList();
            if (depth <= records[0].Depth)
            {
                lowerDiameterLimit = records[0].MinDia;
                return records[0].AvDensity;
            }
            for (int i = 1; i < records.Count; i++)
            {
                if (depth <= records[i].Depth)
                {
                    double f = (depth - records[i - 1].Depth) / (records[i].Depth - records[i - 1].Depth);
                    lowerDiameterLimit = records[i - 1].MinDia + f * (records[i].MinDia - records[i - 1].MinDia);
                    return records[i - 1].AvDensity + f * (records[i].AvDensity - records[i - 1].AvDensity);
                }
            }
            lowerDiameterLimit = records[records.Count - 1].MinDia;
            return records[records.Count - 1].AvDensity;
        }
    }
}
