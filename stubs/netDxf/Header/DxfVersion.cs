// Stand-in for netDxf's DxfVersion (netDxf is not served): the $ACADVER of a DXF file, in release
// order so that versions compare.
namespace netDxf.Header
{
    public enum DxfVersion
    {
        Unknown = 0,
        AutoCad12,
        AutoCad2000,
        AutoCad2004,
        AutoCad2007,
        AutoCad2010,
        AutoCad2013,
        AutoCad2018,
    }
}
