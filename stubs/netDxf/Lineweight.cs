// Stand-in for netDxf's Lineweight (netDxf is not served): DXF line weights in hundredths of a
// millimetre (group code 370).
namespace netDxf
{
    public enum Lineweight : short
    {
        Default = -3,
        W0 = 0,
        W50 = 50,
        W100 = 100,
        W158 = 158,
    }
}
