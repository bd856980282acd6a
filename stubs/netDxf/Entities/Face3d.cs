// Stand-in for netDxf's Face3d (netDxf is not served): the DXF 3DFACE entity, three or four
// corners (group codes 10..13); a triangle repeats its third corner as the fourth.
namespace netDxf.Entities
{
    public class Face3d : EntityObject
    {
        public Vector3 FirstVertex { get; set; }
        public Vector3 SecondVertex { get; set; }
        public Vector3 ThirdVertex { get; set; }
        public Vector3 FourthVertex { get; set; }

        internal override void Write(DxfWriter writer)
        {
            WriteCommon(writer, "3DFACE");
            writer.Write(10, FirstVertex);
            writer.Write(11, SecondVertex);
            writer.Write(12, ThirdVertex);
            writer.Write(13, FourthVertex);
        }
    }
}
