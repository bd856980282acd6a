using OpenTK;

namespace Galmevo.EVLibrary.Classes
{
    /// <summary>
    /// One corner of an OBJ mesh as it goes to the graphics card: texture coordinate, normal, then
    /// position, in that order, so the sequential layout matches the T2fN3fV3f interleaved format.
    /// </summary>
    public struct ObjVertex
    {
        public Vector2 TexCoord;
        public Vector3 Normal;
        public Vector3 Vertex;
    }
}
