// Stand-in for netDxf's EntityObject (netDxf is not served): the layer, colour and line weight
// every DXF entity carries (group codes 8, 62/420, 370), and its own group codes.
using netDxf.Tables;

namespace netDxf.Entities
{
    public abstract class EntityObject
    {
        public Layer Layer { get; set; } = new Layer("0");
        public AciColor Color { get; set; } = AciColor.ByLayer;
        public Lineweight Lineweight { get; set; } = Lineweight.Default;

        internal abstract void Write(DxfWriter writer);

        /// <summary>Writes the entity's type name and its common group codes.</summary>
        internal void WriteCommon(DxfWriter writer, string dxfName)
        {
            writer.Write(0, dxfName);
            writer.Write(8, Layer.Name);
            writer.Write(62, Color.Index);
            if (Color.UseTrueColor)
                writer.Write(420, Color.TrueColorValue);
            if (Lineweight != Lineweight.Default)
                writer.Write(370, (short)Lineweight);
        }
    }
}
