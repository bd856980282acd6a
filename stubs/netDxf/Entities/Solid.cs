// Stand-in for netDxf's Solid (netDxf is not served): the DXF SOLID entity, four corners in the
// plane at Elevation.
namespace netDxf.Entities
{
    public class Solid : EntityObject
    {
        public Vector2 FirstVertex { get; set; }
        public Vector2 SecondVertex { get; set; }
        public Vector2 ThirdVertex { get; set; }
        public Vector2 FourthVertex { get; set; }
        public double Elevation { get; set; }

        internal override void Write(DxfWriter writer)
        {
            WriteCommon(writer, "SOLID");
            writer.Write(10, new Vector3(FirstVertex.X, FirstVertex.Y, Elevation));
            writer.Write(11, new Vector3(SecondVertex.X, SecondVertex.Y, Elevation));
            writer.Write(12, new Vector3(ThirdVertex.X, ThirdVertex.Y, Elevation));
            writer.Write(13, new Vector3(FourthVertex.X, FourthVertex.Y, Elevation));
        }
    }
}
