// Stand-in for netDxf's Linetype (netDxf is not served): a DXF line type, known by its name
// (group code 6 of a layer or entity).
using System;

namespace netDxf.Tables
{
    public class Linetype : TableObject
    {
        public Linetype(string name)
            : base(name)
        {
        }

        public static Linetype Continuous => new Linetype("Continuous");
        public static Linetype DashDot => new Linetype("DashDot");
        public static Linetype Dot => new Linetype("Dot");
        public static Linetype Dashed => new Linetype("Dashed");

        public static bool operator ==(Linetype a, Linetype b)
        {
            if (ReferenceEquals(a, b))
                return true;
            if (a is null || b is null)
                return false;
            return string.Equals(a.Name, b.Name, StringComparison.OrdinalIgnoreCase);
        }

        public static bool operator !=(Linetype a, Linetype b) => !(a == b);

        public override bool Equals(object obj) => obj is Linetype l && this == l;

        public override int GetHashCode() => Name.ToUpperInvariant().GetHashCode();
    }
}
