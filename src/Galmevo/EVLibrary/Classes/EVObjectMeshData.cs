using System.Collections.Generic;
using System.Drawing;

namespace Galmevo.EVLibrary.Classes
{
    /// <summary>
    /// The arrays of a mesh read from an OBJ file: de-duplicated corner vertices, triangles and quads
    /// that index them, and one texture image per material with the first triangle it covers.
    /// </summary>
    public class EVObjectMesh
    {
        public ObjVertex[] Vertices = new ObjVertex[0];
        public ObjTriangle[] Triangles = new ObjTriangle[0];
        public ObjQuad[] Quads = new ObjQuad[0];

        /// <summary>One image per usemtl line (null where the material's file was not usable).</summary>
        public List<Bitmap> TextureImages = new List<Bitmap>();

        /// <summary>For each image, the index of the first triangle drawn with it.</summary>
        public List<int> TextureOffsets = new List<int>();

        /// <summary>The point the vertices are relative to when the file was read with an offset; else null.</summary>
        public T3DVector Origin;

        /// <summary>The number of texture images that could be loaded.</summary>
        public int ValidImageCount
        {
            get
            {
                int count = 0;
                foreach (Bitmap image in TextureImages)
                    if (image != null)
                        count++;
                return count;
            }
        }
    }
}
