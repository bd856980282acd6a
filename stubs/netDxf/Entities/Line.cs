// Stand-in for netDxf's Line (netDxf is not served): the DXF LINE entity.
namespace netDxf.Entities
{
    public class Line : EntityObject
    {
        public Vector3 StartPoint { get; set; }
        public Vector3 EndPoint { get; set; }

        internal override void Write(DxfWriter writer)
        {
            WriteCommon(writer, "LINE");
            writer.Write(10, StartPoint);
            writer.Write(11, EndPoint);
        }
    }
}
