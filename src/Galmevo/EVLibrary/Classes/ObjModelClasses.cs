using OpenTK;
using Galmevo.EVLibrary;

namespace Galmevo.EVLibrary.Classes
{
    /// <summary>Specifies a function that returns the elevation for a given (X, Y) position.</summary>
    public delegate double GetZ(double x, double y);

    /// <summary>A simple OBJ 3D model vertex.</summary>
    public struct ObjSimpleVertex
    {
        /// <summary>
        /// Fields use sequential layout, Normal first, then Vertex: two Vector3 values of 12 bytes
        /// each, 24 bytes in all.
        /// </summary>
        public Vector3 Normal;
        public Vector3 Vertex;
    }

    /// <summary>A quad index.</summary>
    public struct ObjQuad
    {
        /// <summary>
        /// Four int indices, 16 bytes with sequential layout, in the order the fields are declared.
        /// </summary>
        public int Index0;
        public int Index1;
        public int Index2;
        public int Index3;
    }
}
