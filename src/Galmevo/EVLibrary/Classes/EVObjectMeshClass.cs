/*
 * Places a mesh read from an OBJ file in the design and saves it in a document. Each mesh vertex
 * stays in its own coordinates. ToWorld turns it clockwise by ManualAngle about Z and then adds
 * ManualTranslate, and the extents and extent points go through that mapping, so Move only changes
 * the translation. The constructors and the ObjectMesh setter all go through SetMesh, which takes
 * the starting translation from the mesh origin. ReadXml must read values in exactly the order
 * WriteXml writes them: wrapper, angle, translation, image flag, vertices, triangles, quads,
 * texture offsets, then one image block per offset.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Xml;
using Calnoza.Utils.IO;
using OpenTK;
using static QuateLio.UndoManager;

namespace Galmevo.EVLibrary.Classes
{
    /// <summary>
    /// An entity holding a mesh read from an OBJ file. The mesh keeps its own local coordinates;
    /// ManualAngle (radians, clockwise about Z) and then ManualTranslate place it in the design.
    /// </summary>
    [XSerializable]
    public class EVObjectMeshClass : BaseEntity
    {
        /// <summary>
        /// Never null: SetMesh swaps a null mesh for an empty one, AssignData copies a mesh from
        /// another entity kept by the same rule, and ReadXml builds its own.
        /// </summary>
        protected EVObjectMesh _ObjectMesh = new EVObjectMesh();
        /// <summary>
        /// Never null either, because the ManualTranslate setter replaces null with the zero
        /// vector.
        /// </summary>
        private T3DVector _ManualTranslate = new T3DVector(0, 0, 0);

        public EVObjectMeshClass()
        {
        }

        public EVObjectMeshClass(EVObjectMesh objectMesh)
        {
            SetMesh(objectMesh);
        }

        public EVObjectMeshClass(ILayer alayer)
        {
            Layer = alayer;
        }

        public EVObjectMeshClass(EVObjectMesh objectMesh, ILayer alayer)
        {
            SetMesh(objectMesh);
            Layer = alayer;
        }

        /// <summary>A mesh read with an offset starts placed at its origin.</summary>
        private void SetMesh(EVObjectMesh objectMesh)
        {
            _ObjectMesh = objectMesh ?? new EVObjectMesh();
            // Setting ObjectMesh after construction replaces any translation made so far with the
            // new mesh's origin when it has one; with no origin the old translation stays.
            if (_ObjectMesh.Origin != null)
                _ManualTranslate = new T3DVector(_ObjectMesh.Origin);
        }

        public EVObjectMesh ObjectMesh
        {
            get { return _ObjectMesh; }
            set { SetMesh(value); }
        }

        /// <summary>Rotation about Z in radians, applied before the translation.</summary>
        public double ManualAngle { get; set; }

        public T3DVector ManualTranslate
        {
            get { return _ManualTranslate; }
            // A null value becomes the zero vector, so ToWorld and GetOrigin always have a vector
            // to read.
            set { _ManualTranslate = value ?? new T3DVector(0, 0, 0); }
        }

        /// <summary>True to flip the texture images vertically when they are drawn.</summary>
        public bool InvertImages { get; set; }

        /// <summary>A mesh vertex in design coordinates.</summary>
        public T3DVector ToWorld(Vector3 v)
        {
            // The angle is negated so that a positive ManualAngle turns clockwise. With
            // ManualAngle = π/2, cos = 0 and sin = −1, so the vertex (1, 0, 0) maps to (0, −1, 0)
            // before the translation is added. Z is never rotated, only shifted.
            double cos = Math.Cos(-ManualAngle), sin = Math.Sin(-ManualAngle);
            return new T3DVector(v.X * cos - v.Y * sin + _ManualTranslate.X,
                                 v.X * sin + v.Y * cos + _ManualTranslate.Y,
                                 v.Z + _ManualTranslate.Z);
        }

        public override T3DVector GetOrigin()
        {
            // The origin is the placement point, not a corner of the mesh's box; it equals the
            // mesh origin taken at SetMesh time until the entity is moved.
            return new T3DVector(_ManualTranslate);
        }

        public override void GetExtents(T3DRectPrism extents)
        {
            // Grows the extents by every vertex in world position, so a mesh with no vertices
            // leaves the extents unchanged.
            foreach (ObjVertex v in _ObjectMesh.Vertices)
                extents.Include(ToWorld(v.Vertex));
        }

        public override IEnumerable<T3DVector> GetExtentPoints()
        {
            // Yields lazily, so each enumeration recomputes world positions from the current angle
            // and translation.
            foreach (ObjVertex v in _ObjectMesh.Vertices)
                yield return ToWorld(v.Vertex);
        }

        public override void Move(T3DVector offset, int grip)
        {
            // Only the translation changes and the grip is ignored, so every grip moves the whole
            // mesh and the vertices themselves are never edited.
            _ManualTranslate = new T3DVector(_ManualTranslate.X + offset.X, _ManualTranslate.Y + offset.Y, _ManualTranslate.Z + offset.Z);
            InvalidateDisplay();
        }

        public override int UndoSize()
        {
            // A weight for the undo store that grows with the mesh. For example, 100 vertices, 50
            // triangles and no quads give 100·8 + 50·3 = 950.
            return _ObjectMesh.Vertices.Length * 8 + _ObjectMesh.Triangles.Length * 3 + _ObjectMesh.Quads.Length * 4;
        }

        #region Undo

        /// <summary>The mesh arrays are shared, not copied: the mesh itself is never edited in place.</summary>
        public override void AssignData(object anObj, AssignDataType assignType)
        {
            base.AssignData(anObj, assignType);
            if (anObj is EVObjectMeshClass other)
            {
                _ObjectMesh = other._ObjectMesh;
                ManualAngle = other.ManualAngle;
                _ManualTranslate = new T3DVector(other._ManualTranslate);
                InvertImages = other.InvertImages;
            }
        }

        public override object Clone()
        {
            // The new entity starts empty and takes both base data and this class's fields through
            // AssignData with the Clone type, so cloning and undo share one copy path.
            var newObj = new EVObjectMeshClass();
            newObj.AssignData(this, AssignDataType.Clone);
            return newObj;
        }

        #endregion

        #region XML

        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            XmlExtendedReader xr = reader as XmlExtendedReader;
            // Everything below lies inside the wrapper that WriteXml opens with the class name;
            // EndWrapper closes it.
            xr.ReadWrapper();
            ManualAngle = xr.ReadDouble("ManualAngle", 0);
            // When no vector is read, the translation keeps its current value rather than being
            // reset.
            if (xr.ReadObjectValue("ManualTranslate") is T3DVector t) _ManualTranslate = t;
            InvertImages = xr.ReadBool("InvertImages", false);

            // The mesh is built here and assigned directly at the end, not through SetMesh, so the
            // translation just read is not overwritten by a mesh origin.
            var mesh = new EVObjectMesh();
            var vertices = new List<ObjVertexClass>();
            // The serializable vertex objects are copied field by field into the mesh's ObjVertex
            // array.
            xr.ReadList("Vertices", vertices);
            mesh.Vertices = new ObjVertex[vertices.Count];
            for (int i = 0; i < vertices.Count; i++)
                mesh.Vertices[i] = new ObjVertex { TexCoord = vertices[i].TexCoord, Normal = vertices[i].Normal, Vertex = vertices[i].Vertex };

            var triangles = new ObjTriangleClassList();
            // Triangles are stored as one object value rather than a list; when none is read, the
            // empty list gives a mesh with no triangles.
            if (xr.ReadObjectValue("Triangles") is ObjTriangleClassList tl) triangles = tl;
            mesh.Triangles = new ObjTriangle[triangles._List.Count];
            for (int i = 0; i < triangles._List.Count; i++)
                mesh.Triangles[i] = new ObjTriangle(triangles._List[i].Index0, triangles._List[i].Index1, triangles._List[i].Index2);

            var quads = new List<ObjQuadClass>();
            xr.ReadList("Quads", quads);
            mesh.Quads = new ObjQuad[quads.Count];
            for (int i = 0; i < quads.Count; i++)
                mesh.Quads[i] = new ObjQuad { Index0 = quads[i].Index0, Index1 = quads[i].Index1, Index2 = quads[i].Index2, Index3 = quads[i].Index3 };

            // The number of offsets decides how many image blocks follow, named Image0, Image1 and
            // so on; a missing offsets array reads as zero images.
            int[] offsets = xr.ReadBinaryArray<int>("TextureOffsets") ?? new int[0];
            mesh.TextureOffsets.AddRange(offsets);
            for (int i = 0; i < offsets.Length; i++)
            {
                byte[] data = xr.ReadBinaryArray<byte>("Image" + i);
                // An empty block stands for a missing image and becomes a null entry, which keeps
                // TextureImages the same length as TextureOffsets.
                mesh.TextureImages.Add(data == null || data.Length == 0 ? null : new Bitmap(new MemoryStream(data)));
            }
            _ObjectMesh = mesh;
            xr.EndWrapper();
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            XmlExtendedWriter xw = writer as XmlExtendedWriter;
            // The wrapper name and the order of every write below must match what ReadXml expects.
            xw.WriteWrapper("EVObjectMeshClass");
            xw.WriteValue("ManualAngle", ManualAngle);
            xw.WriteValue("ManualTranslate", _ManualTranslate);
            xw.WriteValue("InvertImages", InvertImages);

            var vertices = new List<ObjVertexClass>();
            foreach (ObjVertex v in _ObjectMesh.Vertices)
                vertices.Add(new ObjVertexClass(v.TexCoord, v.Normal, v.Vertex));
            xw.WriteList("Vertices", vertices);
            // Written as a single object, which ReadXml reads back with ReadObjectValue.
            xw.WriteValue("Triangles", new ObjTriangleClassList(_ObjectMesh.Triangles));
            var quads = new List<ObjQuadClass>();
            foreach (ObjQuad q in _ObjectMesh.Quads)
                quads.Add(new ObjQuadClass(q.Index0, q.Index1, q.Index2, q.Index3));
            xw.WriteList("Quads", quads);

            xw.WriteValue("TextureOffsets", _ObjectMesh.TextureOffsets.ToArray());
            // One image block is written per offset even when there are fewer images. A missing or
            // null image is written as an empty array, so the reader's count stays aligned.
            for (int i = 0; i < _ObjectMesh.TextureOffsets.Count; i++)
            {
                Bitmap image = i < _ObjectMesh.TextureImages.Count ? _ObjectMesh.TextureImages[i] : null;
                byte[] data = new byte[0];
                if (image != null)
                    using (var ms = new MemoryStream())
                    {
                        // Images are saved as PNG whatever format they were loaded in, and ReadXml
                        // decodes them through the Bitmap stream constructor.
                        image.Save(ms, ImageFormat.Png);
                        data = ms.ToArray();
                    }
                xw.WriteBinaryArray("Image" + i, data);
            }
            xw.EndWrapper();
        }

        #endregion
    }
}
