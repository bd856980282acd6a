/*
 * An entity holding a list of coloured 3D points and a Delaunay triangulation built over them. The
 * triangulation is rebuilt whenever the point list is filled or replaced: by the list constructor,
 * by ReadXml, and by AssignData. The parameterless constructor leaves Delaunay null until one of
 * those runs. XML stores only the points, and the triangulation is recomputed after reading. The
 * points serve as both extent points and grips, and only an OpenGL viewer gets a view object.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Xml;

using Calnoza.Utils;
using Calnoza.Utils.IO;
using Galmevo.EVLibrary.Classes;
using Galmevo.EVLibrary.Properties;
using QuateLio;
using static QuateLio.UndoManager;
using Galmevo.WinForms;

namespace Galmevo.EVLibrary.Entities
{
    [XSerializable]
    public class ColouredPoints : BaseEntity, ICoordinateList, System.Xml.Serialization.IXmlSerializable
    {
        protected List<T3DVectorColor> _Coords = new List<T3DVectorColor>();

        public ColouredPoints()
        {
        }

        public ColouredPoints(IEnumerable<T3DVectorColor> coords)
            : this()
        {
            _Coords.AddRange(coords);
            MakeDelaunay();
        }

        /// <summary>
        /// Builds a new list on every access, holding the entries that are T3DVector instances.
        /// Adding to or removing from it does not change the entity.
        /// </summary>
        public List<T3DVector> CoordsList => _Coords.OfType<T3DVector>().ToList();

        private EVDelaunay _Delaunay;
        public EVDelaunay Delaunay => _Delaunay;

        private void MakeDelaunay()
        {
            // Each point is passed as both the position and the payload of its triangulation
            // vertex.
            _Delaunay = new EVDelaunay(_Coords.Select(x => new Tagged3DVectorPayload(x, x)).ToList());
        }

        public override IEnumerable<T3DVector> GetExtentPoints()
        {
            foreach (T3DVector aCoord in _Coords)
            {
                yield return aCoord;
            }
        }

        /// <summary>
        /// Returns a copy of the first point, or a default vector when the list is empty.
        /// </summary>
        public override T3DVector GetOrigin()
        {
            if (CoordsList.Count > 0)
            {
                return new T3DVector(CoordsList[0]);
            }
            else
            {
                return new T3DVector();
            }
        }

        public override IEnumerable<T3DVector> Grips()
        {
            foreach (T3DVector aCoord in _Coords)
            {
                yield return aCoord;
            }
        }

        /// <summary>
        /// Any viewer other than EVOpenGLControl gets null, so the points are not drawn there.
        /// </summary>
        public override IViewObject GetViewObject(IDataView viewer)
        {
            if (viewer is EVOpenGLControl)
            {
                return new ColouredPointsViewObj(this, viewer);
            }
            else
            {
                return null;
            }
        }

        /* IXmlSerializable implementation */

        public override void ReadXml(XmlReader reader)
        {
            // The reader must be an XmlExtendedReader, because ReadList is called on the cast
            // result.
            XmlExtendedReader aReader = reader as XmlExtendedReader;

            base.ReadXml(reader);
            aReader.ReadList("Coords", _Coords);
            MakeDelaunay();
        }

        public override void WriteXml(XmlWriter writer)
        {
            // The writer must be an XmlExtendedWriter; the triangulation is not written.
            XmlExtendedWriter aWriter = writer as XmlExtendedWriter;

            base.WriteXml(writer);
            aWriter.WriteList("Coords", _Coords);
        }

        /* ICloneable Implementation */

        public override void AssignData(Object anObj, AssignDataType assignType)
        {
            // The type is checked before base.AssignData so that a wrong type throws before
            // anything is copied.
            ColouredPoints aPts = anObj as ColouredPoints;
            if (aPts == null)
            {
                throw new ArgumentException("Attempted AssignData from non ColouredPoints object");
            }

            base.AssignData(anObj, assignType);
            // Coordinates are deep copied, and the triangulation is rebuilt from the copied
            // coordinates.
            _Coords = CalnozaUtils.DeepCloneList(aPts._Coords);
            MakeDelaunay();
        }

        public override Object Clone()
        {
            // Cloning builds an empty entity and fills it through AssignData, which deep copies
            // the points.
            ColouredPoints aPts = new ColouredPoints();
            aPts.AssignData(this, AssignDataType.Clone);
            return aPts;
        }
    }
}
