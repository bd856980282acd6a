/*
 * Stores a triangle mesh as a vertex list plus index triples and draws it as filled triangles in
 * OpenGL immediate mode. Facet indices are positions in the vertex list, so once facets exist the
 * vertices must keep their order and count. Vertices returns the list itself, not a copy.
 */
using Calnoza.Utils;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Galmevo.EVLibrary.Classes
{
    public class SimpleMesh
    {
        private class Facet
        {
            public int[] _Indices = new int[3];
            public Facet(int i1, int i2, int i3)
            {
                _Indices[0] = i1;
                _Indices[1] = i2;
                _Indices[2] = i3;
            }

            public Facet(BaseTriangle tri)
            {
                tri.GetAllV(out _Indices[0], out _Indices[1], out _Indices[2]);
            }
        }

        readonly List<T3DVector> _Vertices = new List<T3DVector>();
        public List<T3DVector> Vertices
        {
            get { return _Vertices; }
        }

        readonly List<Facet> _Facets = new List<Facet>();

        public SimpleMesh() { }

        /// <summary>
        /// Vertices come from WorldPoints, and facets only from triangles passing IsValid, so each
        /// triangle's indices must follow WorldPoints order.
        /// </summary>
        public SimpleMesh(EVDelaunay delaunay)
        {
            _Vertices.AddRange(delaunay.WorldPoints());
            _Facets.AddRange(delaunay.Triangles.Where(x => x.IsValid()).Select(x => new Facet(x)));
        }

        /// <summary>
        /// Fills both faces in the given colour, converting each vertex through
        /// glControl.WorldToVector3; an empty mesh issues nothing between Begin and End.
        /// </summary>
        public void Render(EVOpenGLControl glControl, Color color)
        {
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
            GL.Color3(glControl.GetColor(color));
            GL.LineWidth(1);

            GL.Begin(PrimitiveType.Triangles);
            foreach (Facet f in _Facets)
            {
                GL.Vertex3(glControl.WorldToVector3(_Vertices[f._Indices[0]]));
                GL.Vertex3(glControl.WorldToVector3(_Vertices[f._Indices[1]]));
                GL.Vertex3(glControl.WorldToVector3(_Vertices[f._Indices[2]]));
            }
            GL.End();
        }
    }
}
