/*
 * Lists KPI palettes; Unknown is -1, so default(KpiPalette), zero, is intervals_3_a rather than
 * Unknown.
 */
namespace Cosmos.SiteConfig.Contracts
{
    public enum KpiPalette
    {
        Unknown = -1,
        intervals_3_a = 0,
        intervals_3_b = 1,
        intervals_3_c = 2,
        intervals_5_a = 3,
        intervals_5_b = 4,
        intervals_5_c = 5,
        scale_a = 6,
        scale_b = 7
    }
}
