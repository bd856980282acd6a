// Stand-in for netDxf's Point (netDxf is not served): the DXF POINT entity.
namespace netDxf.Entities
{
    public class Point : EntityObject
    {
        public Vector3 Position { get; set; }

        internal override void Write(DxfWriter writer)
        {
            WriteCommon(writer, "POINT");
            writer.Write(10, Position);
        }
    }
}
