// Stand-in for netDxf's Circle (netDxf is not served): the DXF CIRCLE entity. Center is in world
// coordinates; the file holds it in the object coordinate system of Normal.
namespace netDxf.Entities
{
    public class Circle : EntityObject
    {
        public Vector3 Center { get; set; }
        public double Radius { get; set; }
        public Vector3 Normal { get; set; } = new Vector3(0, 0, 1);

        internal override void Write(DxfWriter writer)
        {
            WriteCommon(writer, "CIRCLE");
            writer.Write(10, Ocs.ToOcs(Center, Normal));
            writer.Write(40, Radius);
            writer.Write(210, Normal);
        }
    }
}
