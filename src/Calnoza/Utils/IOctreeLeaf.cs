/*
 * Point in 3D with settable X, Y, Z and a carried object.
 */
using System;

namespace Calnoza.Utils
{
    public interface IOctreeLeaf
    {
        Object LeafObject { get; }
        double X { get; set; }
        double Y { get; set; }
        double Z { get; set; }
   }
}
