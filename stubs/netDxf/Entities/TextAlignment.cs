// Stand-in for netDxf's TextAlignment (netDxf is not served): the DXF TEXT justification
// (group codes 72 and 73).
namespace netDxf.Entities
{
    public enum TextAlignment
    {
        BaselineLeft,
        BottomCenter,
    }
}
