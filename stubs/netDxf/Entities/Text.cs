// Stand-in for netDxf's Text (netDxf is not served): the DXF TEXT entity. Position is in world
// coordinates; the file holds it in the object coordinate system of Normal.
namespace netDxf.Entities
{
    public class Text : EntityObject
    {
        public Vector3 Position { get; set; }
        public string Value { get; set; } = string.Empty;
        public double Height { get; set; } = 1.0;
        /// <summary>Degrees, counter-clockwise.</summary>
        public double Rotation { get; set; }
        public Vector3 Normal { get; set; } = new Vector3(0, 0, 1);
        public TextAlignment Alignment { get; set; } = TextAlignment.BaselineLeft;

        internal override void Write(DxfWriter writer)
        {
            WriteCommon(writer, "TEXT");
            var ocs = Ocs.ToOcs(Position, Normal);
            writer.Write(10, ocs);
            writer.Write(40, Height);
            writer.Write(1, Value);
            writer.Write(50, Rotation);
            if (Alignment == TextAlignment.BottomCenter)
            {
                writer.Write(72, (short)1);
                writer.Write(11, ocs);
                writer.Write(210, Normal);
                writer.Write(73, (short)1);
            }
            else
            {
                writer.Write(210, Normal);
            }
        }
    }
}
