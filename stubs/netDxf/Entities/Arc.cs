// Stand-in for netDxf's Arc (netDxf is not served): the DXF ARC entity, angles in degrees.
namespace netDxf.Entities
{
    public class Arc : EntityObject
    {
        public Vector3 Center { get; set; }
        public double Radius { get; set; }
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }
        public Vector3 Normal { get; set; } = new Vector3(0, 0, 1);

        internal override void Write(DxfWriter writer)
        {
            WriteCommon(writer, "ARC");
            writer.Write(10, Ocs.ToOcs(Center, Normal));
            writer.Write(40, Radius);
            writer.Write(210, Normal);
            writer.Write(50, StartAngle);
            writer.Write(51, EndAngle);
        }
    }
}
