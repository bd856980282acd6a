// Stand-in for netDxf's TableObject (netDxf is not served): a named entry of a DXF table.
namespace netDxf.Tables
{
    public abstract class TableObject
    {
        protected TableObject(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
