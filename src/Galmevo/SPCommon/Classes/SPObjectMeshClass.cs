/*
 * Lets an imported object mesh act as a blast surface. Draping, segment cutting, line intercepts
 * and above/below tests all go through a Delaunay triangulation, built on first use from the mesh
 * vertices after the manual rotation and translation. The triangulation is cached until AssignData
 * drops it. The surface id links the mesh to the blast's surface manager: it decides which
 * calculations are invalidated on change and causes unregistration on delete.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Calnoza.Utils.IO;
using System.Collections;

namespace Galmevo.SPCommon.Classes
{
	[XSerializable]
	public class SPObjectMeshClass : EVLibrary.Classes.EVObjectMeshClass, EVLibrary.ISurface, ICloneable, System.Xml.Serialization.IXmlSerializable
	{
		#region Surface specific members variables and methods
		/// <summary>
		/// None means the mesh is not registered as any blast surface.
		/// </summary>
		protected EVLibrary.SPSurfaceType _SurfaceID = EVLibrary.SPSurfaceType.None;
        /// <summary>
        /// Passed to EVRotatedDelaunay when the triangulation is built.
        /// </summary>
        private double CLOSEST_POINT_TOLERANCE = 0.5;
		private EVLibrary.EVRotatedDelaunay _Delaunay ;
		
		#endregion Surface specific members variables and methods

		#region object members (constructors & destructors, access methods)
		public SPObjectMeshClass():base()
		{
		}

		public SPObjectMeshClass(EVLibrary.Classes.EVObjectMesh objectMesh):base(objectMesh)
		{

		}

		public SPObjectMeshClass(EVLibrary.ILayer alayer) : base(alayer)
		{
		}

		public SPObjectMeshClass(EVLibrary.Classes.EVObjectMesh objectMesh, EVLibrary.ILayer alayer):base(objectMesh, alayer)
		{
		}
		#endregion object members (constructors & destructors, access methods)

		#region Surface specific members methods
		/// <summary>
		/// Builds the triangulation on first use; every surface method calls this rather than
		/// reading _Delaunay directly.
		/// </summary>
		private EVLibrary.EVRotatedDelaunay GetDelaunay()
		{
			if (_Delaunay == null)
				DelaunayFromMesh(CLOSEST_POINT_TOLERANCE);
			return _Delaunay;
		}

		private void DelaunayFromMesh(double tolerance)
		{
			// Combines a rotation about Z by minus ManualAngle with the manual translation;
			// ReadyToUse is called before any vertex is transformed.
			var combinedTransform = new EVLibrary.T3DTransform();
			combinedTransform.RotateAboutZ(-ManualAngle);
			combinedTransform.Translate(ManualTranslate.X, ManualTranslate.Y, ManualTranslate.Z);
			combinedTransform.ReadyToUse();
			var pList = new List<EVLibrary.T3DVector>();
			foreach (EVLibrary.Classes.ObjVertex oVert in ObjectMesh.Vertices)
				pList.Add(combinedTransform.Transform(new EVLibrary.T3DVector(oVert.Vertex.X, oVert.Vertex.Y, oVert.Vertex.Z)));			
			_Delaunay = new EVLibrary.EVRotatedDelaunay(pList, tolerance);
		}

		#region ISurface Members
		public EVLibrary.SPSurfaceType SurfaceID 
		{
			get { return _SurfaceID; }
			set { _SurfaceID = value; }
		}

        public List<EVLibrary.T3DVector> CreatePolySegment(List<EVLibrary.T3DVector> poly, bool closePoly)
		{
			List<EVLibrary.T3DVector> resultCol = null;
			GetDelaunay().CreatePolySegment(poly, out resultCol, closePoly);
			return resultCol;
		}

        public void CreatePolySegment(List<EVLibrary.T3DVector> poly, out List<EVLibrary.T3DVector> resultCol, bool closePoly)
		{
			GetDelaunay().CreatePolySegment(poly, out resultCol, closePoly);
		}

        public int CreateSegment(EVLibrary.T3DVector P1, EVLibrary.T3DVector P2, out List<EVLibrary.T3DVector> resultCol)
		{
			return GetDelaunay().CreateSegment(P1, P2, out resultCol);
		}

        /// <summary>
        /// p itself is passed, so the elevation found goes into the caller's point; the result is
        /// false when CalcElevation finds no triangle.
        /// </summary>
        public bool DrapePointOnSurface(EVLibrary.T3DVector p)
        {
            int triIndex = -1;
            return GetDelaunay().CalcElevation(p, ref triIndex);
        }

        public int FindLineIntercept(EVLibrary.PolarVector Vec, bool forwardOnly, out EVLibrary.T3DVector intP, ref int triFound)
        {
            // intP starts as null and is filled in by the triangulation through ref.
            intP = null; return GetDelaunay().FindLineIntercept(Vec,  forwardOnly, ref intP, ref triFound);
        }

        public bool IsActual()
        {
            return true;
        }

        /// <summary>
        /// Works on a copy so p keeps its own height; e.g. p at Z 12 over surface height 10 gives
        /// true.
        /// </summary>
        public bool IsAbove(EVLibrary.T3DVector p, out bool isOutside)
        {
            int triIndex = -1;
            EVLibrary.T3DVector surfacePt = new EVLibrary.T3DVector(p);
            isOutside = !GetDelaunay().CalcElevation(surfacePt, ref triIndex);
            return p.Z > surfacePt.Z;
        }

        /// <summary>The point of the mesh straight below (or above) p and its triangle; 0 when found, -1 outside.</summary>
        public int FindDownHoleGridIntercept(EVLibrary.T3DVector p, ref EVLibrary.T3DVector intercept, ref int triFaceIndex)
        {
            EVLibrary.T3DVector v = new EVLibrary.T3DVector(p);
            if (!GetDelaunay().CalcElevation(v, ref triFaceIndex)) return -1;
            intercept = v;
            return 0;
        }

        public bool SkipCalculation { get; set; }
		#endregion
		#endregion Surface Methods

		#region Implement Interface ICloneable
		public override object Clone()
		{
			var newObj = new SPObjectMeshClass();
			newObj.AssignData(this);
			return newObj;
		}

		/// <summary>
		/// Throws before anything is copied when the source is not an SPObjectMeshClass. The cached
		/// triangulation is dropped afterwards so the next query rebuilds it from the copied mesh
		/// and transform.
		/// </summary>
		public override void AssignData(object anObj, QuateLio.UndoManager.AssignDataType assignType)
		{
            var mObj = anObj as SPObjectMeshClass;
            if (mObj == null)
                throw new ArgumentException("Attempted AssignData from non SPObjectMeshClass object");
			base.AssignData(anObj, assignType);
			_Delaunay = null;
		}
		#endregion Implement Interface ICloneable;

		#region Implement Interface IXmlSerializable
		public override void ReadXml(XmlReader reader)
		{
			base.ReadXml (reader);
			XmlExtendedReader nReader = reader as XmlExtendedReader;
		}

		public override void WriteXml(XmlWriter writer)
		{
			base.WriteXml(writer);
			XmlExtendedWriter nWriter = writer as XmlExtendedWriter;
		}
		#endregion Implement IXmlSerializable
		#region Implement Interface BaseEntity
		public override bool Edit(EVLibrary.ToolManager manager,  List<EVLibrary.BaseEntity> group, EVLibrary.IViewObject editViewObj, int grip)
		{
			return Forms.frmEditObjectMeshDlg.Execute(Calnoza.WinForms.AppUtils.MainForm, _Owner, group);
		}

		public override EVLibrary.IViewObject GetViewObject(EVLibrary.IDataView viewer)
		{
			if (viewer is EVLibrary.EVOpenGLControl)
				return new ViewObjects.SPObjectMeshViewObject(this, viewer);
			return null;
		}


		/// <summary>
		/// Strata surfaces invalidate intercepts and drill surfaces invalidate drill surface
		/// results; a surface id that counts as both triggers both.
		/// </summary>
		public override void InvalidateCalculations()
		{					
			base.InvalidateCalculations();
			if (SPSurfaceMgr.IsStrataSurface(_SurfaceID)){
                    
				base.Invalidate(EVLibrary.SPInvalidationSet.INVLD_INTERCEPTS);
            }
            if (SPSurfaceMgr.IsDrillSurface(_SurfaceID))
                base.Invalidate(EVLibrary.SPInvalidationSet.INVLD_DRILLSURFACES);		
		}

		public override bool Delete(bool withUndo, bool massive)
		{			
			// Registering None with the surface manager removes this mesh from its slot, and the
			// id is saved and restored around the call so the deleted entity still carries it.
			// With undo, the surface manager is marked first so its registrations can be restored.
			if (_SurfaceID != EVLibrary.SPSurfaceType.None)
			{
				if (withUndo)
					_Owner.UndoManager.MarkForEditUndo((_Owner as SPBlast).SurfaceMgr as QuateLio.IUndoDataObject); // save the surfaces
				EVLibrary.SPSurfaceType id = _SurfaceID ;
				(_Owner as SPBlast).SurfaceMgr.RegisterSurface( EVLibrary.SPSurfaceType.None , this, null) ;
				_SurfaceID = id;
			}
			return base.Delete(withUndo, massive);			
		}

		protected override int GetRank()
		{
			return 10;
		}

		/// <summary>
		/// Calculate memory size required by this entity.
		/// NB this is only included for entities that have large memory requirements
		/// and which need to be considered by undo
		/// </summary>
		public override int UndoSize()
		{
			// Size estimate weighting vertices by 8, triangles by 3 and quads by 4; e.g. 100
			// vertices and 50 triangles with no quads give 950.
			return _ObjectMesh.Vertices.Length*8 + _ObjectMesh.Triangles.Length*3 + _ObjectMesh.Quads.Length*4;
		}

		#endregion Implement Interface BaseEntity

		#region Implement virtual methods from BaseEntity and mask

		public override string GetStatusString()
		{
			return Properties.StrResources.stSPObjectMeshClass;
		}

		public override void AddInformation(List<string> info, int grip)
		{
			info.Add(Properties.StrResources.stSPObjectMeshClass);
			if (_SurfaceID == EVLibrary.SPSurfaceType.None)
				info.Add(Properties.StrResources.stNotSurfaceRegistered);
			else
				info.Add(String.Format(Properties.StrResources.stRegisteredSurfAs,
						SPSurfaceMgr.SurfaceName( _SurfaceID)));
			base.AddInformation(info, grip);
		}

		public override string CopyText()
		{
			return Properties.StrResources.stSPObjectMeshClass;
		}
		#endregion

        /// <summary>
        /// Inside an SPBlast the mesh belongs to the blast's survey entity list rather than the
        /// default collection.
        /// </summary>
        protected override System.Collections.IList GetCollection()
        {
            var spBlast = (_Owner as SPBlast);
            if (spBlast != null)
            {
                return spBlast.SurveyEntities;
            }

            return base.GetCollection();
        }
	}
}
