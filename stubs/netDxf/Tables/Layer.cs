// Stand-in for netDxf's Layer (netDxf is not served): an entry of the DXF LAYER table (group
// codes 2 name, 62/420 colour, 6 linetype, 370 line weight).
namespace netDxf.Tables
{
    public class Layer : TableObject
    {
        public Layer(string name)
            : base(name)
        {
        }

        public AciColor Color { get; set; } = new AciColor(7);
        public Lineweight Lineweight { get; set; } = Lineweight.Default;
        public Linetype Linetype { get; set; } = Linetype.Continuous;
    }
}
