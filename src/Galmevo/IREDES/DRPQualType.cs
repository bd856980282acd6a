/*
 * Reads and writes a drill plan quality report made of reference data, position quality and
 * per-hole drill quality, and converts report points to world coordinates. Create fills each part
 * from XML, and Generate appends the parts in a fixed order. PointToWorld uses a transform that is
 * built once from the position quality's coordinate-system matrix and then cached in _Transform.
 */
using Galmevo.EVLibrary;
using System.Xml;

namespace Galmevo.IREDES
{
    public class DRPQualType : IRpQualGenType
    {
        private T3DTransform _Transform;
        private DRigRefType _ReferenceData = new DRigRefType();
        private DRPositionType _PositionQuality = new DRPositionType();
        public DrillQuality _DrillQuality = new DrillQuality();

        public DRPQualType()
        {
        }

        public static DRPQualType Create(XmlElement parent)
        {
            DRPQualType dppr = new DRPQualType();
            dppr.PopulateFrom(parent);
            dppr._ReferenceData = DRigRefType.Create(parent);
            dppr._PositionQuality = DRPositionType.Create(parent, "PositionQuality", new DocumentVersion(dppr._IRVersion.ToString()));
            dppr._DrillQuality = DrillQuality.Create(parent);
            return dppr;

        }

        public override void Generate(XmlDocument doc, XmlNode target, DocumentVersion version)
        {
            base.Generate(doc, target, version);
            // Reference data and position quality are written only for versions other than 1.0;
            // drill quality and the trailer are always appended, with the trailer last.
            if (!Versions.IsVersion1_0().OK(version))
            {
                _ReferenceData.Generate(doc, target, version);
                _PositionQuality.Generate(doc, target, version);
            }
            _DrillQuality.Generate(doc, target, version);

            GenTrailer gentrailer = new GenTrailer();
            gentrailer.Generate(doc, target, version);
        }

        private T3DTransMatrix GetMatrix()
        {
            T3DTransMatrix mat = new T3DTransMatrix();
            // Row i of the matrix is the coordinate system's i-th 4D vector, with X, Y, Z and W as
            // its four columns.
            for (int i = 0; i < 4; i++)
            {
                IR4DVector vec = _PositionQuality._CoordSystem._TMatrix._Data[i];
                mat._Coef[i, 0] = vec._X;
                mat._Coef[i, 1] = vec._Y;
                mat._Coef[i, 2] = vec._Z;
                mat._Coef[i, 3] = vec._W;
            }
            return mat;
        }

        private T3DTransform GetTransform()
        {
            // Built on first use and then reused, so later changes to _PositionQuality do not
            // reach the cached transform.
            if (_Transform == null)
            {
                _Transform = new T3DTransform();
                _Transform.AssignMatrix(GetMatrix());
            }
            return _Transform;
        }


        public T3DVector PointToWorld(IRPointType pt)
        {
            //
            // Some minor stuff about the orientation of X and Y
            //
            T3DVector wp;
            wp = GetTransform().Transform(new T3DVector(pt._PointX, pt._PointY, pt._PointZ));
            // The transformed X and Y are swapped, e.g. a transformed (1, 2, 3) is returned as (2,
            // 1, 3).
            return new T3DVector(wp.Y, wp.X, wp.Z);
        }

    }
}
