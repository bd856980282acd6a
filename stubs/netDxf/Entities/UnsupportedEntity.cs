// Part of the netDxf stand-in (netDxf is not served): an entity this stand-in reads only by its
// type name (DIMENSION, ELLIPSE, MLINE, MTEXT, SHAPE, SPLINE), so that callers can count it.
namespace netDxf.Entities
{
    public class UnsupportedEntity : EntityObject
    {
        internal UnsupportedEntity(string dxfName)
        {
            DxfName = dxfName;
        }

        public string DxfName { get; }

        internal override void Write(DxfWriter writer)
        {
        }
    }
}
