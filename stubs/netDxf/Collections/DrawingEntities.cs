// Stand-in for netDxf's DrawingEntities (netDxf is not served): the entities of a DXF document,
// by kind.
using System.Collections.Generic;
using System.Linq;
using netDxf.Entities;

namespace netDxf.Collections
{
    public class DrawingEntities
    {
        private readonly List<EntityObject> _All = new List<EntityObject>();

        internal IEnumerable<EntityObject> All => _All;

        public void Add(IEnumerable<EntityObject> entities)
        {
            _All.AddRange(entities);
        }

        internal void Add(EntityObject entity)
        {
            _All.Add(entity);
        }

        public IEnumerable<Point> Points => _All.OfType<Point>();
        public IEnumerable<Line> Lines => _All.OfType<Line>();
        public IEnumerable<Text> Texts => _All.OfType<Text>();
        public IEnumerable<Circle> Circles => _All.OfType<Circle>();
        public IEnumerable<Arc> Arcs => _All.OfType<Arc>();
        public IEnumerable<Polyline2D> Polylines2D => _All.OfType<Polyline2D>();
        public IEnumerable<Polyline3D> Polylines3D => _All.OfType<Polyline3D>();
        public IEnumerable<PolyfaceMesh> PolyfaceMeshes => _All.OfType<PolyfaceMesh>();
        public IEnumerable<PolygonMesh> PolygonMeshes => _All.OfType<PolygonMesh>();
        public IEnumerable<Mesh> Meshes => _All.OfType<Mesh>();
        public IEnumerable<Solid> Solids => _All.OfType<Solid>();
        /// <summary>
        /// These six lists yield bare UnsupportedEntity records that keep only their DXF name and
        /// no geometry, whereas netDxf returns Dimension, Ellipse, MLine, MText, Shape and Spline
        /// objects.
        /// </summary>
        public IEnumerable<EntityObject> Dimensions => Unsupported("DIMENSION");
        public IEnumerable<EntityObject> Ellipses => Unsupported("ELLIPSE");
        public IEnumerable<EntityObject> MLines => Unsupported("MLINE");
        public IEnumerable<EntityObject> MTexts => Unsupported("MTEXT");
        public IEnumerable<EntityObject> Shapes => Unsupported("SHAPE");
        public IEnumerable<EntityObject> Splines => Unsupported("SPLINE");

        private IEnumerable<EntityObject> Unsupported(string dxfName)
        {
            return _All.OfType<UnsupportedEntity>().Where(x => x.DxfName == dxfName);
        }
    }
}
