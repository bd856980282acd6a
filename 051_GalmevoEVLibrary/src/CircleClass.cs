/*
 * Models a circle or arc from a centre, a unit normal, a radius and start and end angles, and
 * keeps a list of sample points on the curve that it rebuilds from those values. Constructors with
 * a normal normalize it, and only the constructor that takes angles, or XML and copied data,
 * clears the complete flag. Setters, XML reading, AssignData, Move and TransformMove all rebuild
 * the list through UpdateGripLocations, which sizes it with NumberVertices and fills it with the
 * static GetGripLocations. Extents, grips, vertices, printing and undo size all read that list.
 * The two constructors that take only a point leave the list empty until a later change rebuilds
 * it.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Text;

using OpenTK.Graphics.OpenGL;

using static QuateLio.UndoManager;
using Galmevo.WinForms;
using Galmevo.WinForms.Controls;
using Galmevo.WinForms.OpenGL;
using Galmevo.WinForms.Utils;
using QuateLio;
using Calnoza.WinForms;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Calnoza.Utils.ErrorLog;
using Galmevo.EVLibrary.Classes;
using Galmevo.EVLibrary.Forms;

namespace Galmevo.EVLibrary
{
	[XSerializableAttribute]
	public class CircleClass : BaseEntity, ICoordinate, ICoordinateList
	{
		/// <summary>
		/// One full turn in radians. It is the default end angle, and WriteDXF compares against it
		/// to decide whether to write a circle or an arc.
		/// </summary>
		public static double DEF_END_ANGLE = 2 * Math.PI;

		private double _StartAngle = 0.0;
		private bool _SmallMode = false;
		private T3DVector _Coords = new T3DVector();
		/// <summary>
		/// Defaults to +Z, so a circle made without a normal lies in the XY plane.
		/// </summary>
		private T3DVector _Normal = new T3DVector(0.0, 0.0, 1.0);
		private double _EndAngle = DEF_END_ANGLE;
		private bool _IsComplete = true;
		private double _Radius = 5.0;
		private bool _CentreCross = true;

		/// <summary>
		/// Holds only points on the curve, not the centre; Grips and GetGrip add the centre in
		/// front of them.
		/// </summary>
		private List<T3DVector> _StoredGrips = new List<T3DVector>();
		public static double MAX_RADIUS = 10000.0;

		public CircleClass()
		{
		}

		public CircleClass(T3DVector aPt)
		{
			_Coords.AssignData(aPt);
		}

		public CircleClass(T3DVector aPt, ILayer alayer)
		{
			_Coords.AssignData(aPt);
			Layer = alayer;
		}

		public CircleClass(T3DVector aPt, T3DVector normal, double radius, ILayer alayer)
		{
			_Coords.AssignData(aPt);
			_Normal.AssignData(normal);
			_Normal.Normalize();
			_Radius = radius;
			Layer = alayer;
			UpdateGripLocations();
		}
		public CircleClass(T3DVector aPt, T3DVector normal, double radius, ILayer alayer, bool fineMode)
		{
			_Coords.AssignData(aPt);
			_Normal.AssignData(normal);
			_Normal.Normalize();
			_Radius = radius;
			Layer = alayer;
			_SmallMode = fineMode;
			UpdateGripLocations();
		}

		public CircleClass(T3DVector aPt, T3DVector normal, double radius, ILayer alayer, double startangle, double endangle)
		{
			_Coords.AssignData(aPt);
			_Normal.AssignData(normal);
			_Normal.Normalize();
			_Radius = radius;
			Layer = alayer;
			_StartAngle = startangle;
			_EndAngle = endangle;
			_IsComplete = false;
			UpdateGripLocations();
		}

		public T3DVector Coords
		{
			get { return _Coords; }
			set { _Coords = value; UpdateGripLocations(); }
		}

		public T3DVector Normal
		{
			get { return _Normal; }
		}

		public double Radius
		{
			get { return _Radius; }
			set
			{
				_Radius = value;
				UpdateGripLocations();
			}
		}

		public double StartAngle
		{
			get { return _StartAngle; }
			set
			{
				_StartAngle = value;
				UpdateGripLocations();
			}
		}

		public double EndAngle
		{
			get { return _EndAngle; }
			set
			{
				_EndAngle = value;
				UpdateGripLocations();
			}
		}

		public bool IsComplete
		{
			get { return _IsComplete; }
		}

		public bool CentreCross
		{
			get { return _CentreCross; }
			set { _CentreCross = value; }
		}

		/// <summary>
		/// Returns list of coordinates representing grips/points of this shape.
		/// </summary>
		public List<T3DVector> CoordsList
		{
			get { return _StoredGrips; }
		}

		public override IEnumerable<T3DVector> GetExtentPoints()
		{
			// Each component of p is the normal's component along one axis, so p is the normal
			// itself scaled by the radius, giving one point on each side of the centre along the
			// normal.
			T3DVector p = new T3DVector(_Normal.DotProduct(T3DVector.XUnitVector), _Normal.DotProduct(T3DVector.YUnitVector), _Normal.DotProduct(T3DVector.ZUnitVector));
			p.Scale(_Radius);
			yield return _Coords + p;
			yield return _Coords - p;
			foreach (T3DVector vec in Grips())
			{
				yield return vec;
			}
		}

		public int VertexCount
		{
			get { return _StoredGrips.Count; }
		}

		public T3DVector GetVertex(int i)
		{
			return _StoredGrips[i];
		}

		/// <summary>
		/// This is called by a view object to inform the Model object (this) that the view[s] has changed eg: correlated positions to absolute / relative etc..
		/// </summary>
		public void UpdateLocation()
		{
			UpdateGripLocations();
		}

		public int NumberVertices()
		{
			// A start equal to the end keeps a fraction of 1, treated as a full turn.
			double totalangle = 1.0; //how much of the circle do we actually have to draw? This produces possibly a fraction of the required vertices i.e. for a circle arc.

			if (_StartAngle != _EndAngle)
			{
				// For example, start 0 and end π give 0.5, so an arc gets half the points of the
				// full circle.
				totalangle = Math.Abs(_EndAngle - _StartAngle) / (2.0 * Math.PI);
			}

			// Example: radius 10 on a full turn gives nv 10 and minv 20, so 20 points; in small
			// mode nv is 400 and is capped to 200. Convert.ToInt32 rounds to the nearest whole
			// number.
			int nv = (_SmallMode ? Convert.ToInt32(Radius * 40.0 * totalangle) : Convert.ToInt32(Radius * 1.0 * totalangle));
			int minv = _SmallMode ? Convert.ToInt32(40.0 * totalangle) : Convert.ToInt32(40.0 * 0.5 * totalangle);

			nv = Math.Max(nv, minv);
			nv = Math.Min(nv, 200);
			return nv;
		}

		private void UpdateGripLocations()
		{
			// Clear and AddRange refill the same list object, so references taken from CoordsList
			// stay current.
			_StoredGrips.Clear();
			_StoredGrips.AddRange(GetGripLocations(NumberVertices(), _Coords, _Normal, _StartAngle, _EndAngle, _Radius, _IsComplete));
		}

		public static List<T3DVector> GetGripLocations(int numberVertices, T3DVector centre, T3DVector normal, double startAngle, double endAngle, double radius, bool isComplete)
		{
			// Wraps the end past the start so the sweep goes forward: start 3π/2 and end π/2
			// become 3π/2 to 5π/2, a sweep of π.
			if (startAngle > endAngle)
			{
				endAngle += 2.0 * Math.PI;
			}

			SimplePlane p = new SimplePlane(normal, centre);
			T3DVector d1, d2;

			// Each point is the centre plus radius times (cos angle · d1 + sin angle · d2), so
			// angle zero lies along d1.
			p.FindTwoOrthogonalVectors(out d1, out d2);

			List<T3DVector> grips = new List<T3DVector>();
			// A full circle divides by the vertex count so it does not repeat its first point; an
			// arc divides by one step fewer so its last point lands on the end angle.
			double steps = isComplete ? numberVertices : Math.Max(1, numberVertices - 1);
			for (int i = 0; i < numberVertices; i++)
			{
				// Example: an arc from 0 to π with 3 points uses 2 steps and gives angles 0, π/2
				// and π; a full circle with 4 points uses 4 steps and gives 0, π/2, π and 3π/2.
				double angle = startAngle + i * (endAngle - startAngle) / steps;
				grips.Add(centre + radius * (Math.Cos(angle) * d1 + Math.Sin(angle) * d2));
			}

			return grips;
		}

		public override object Clone()
		{
			CircleClass result = new CircleClass();
			// AssignData clones the centre and normal, so the copy does not share vectors with
			// this circle.
			result.AssignData(this);
			return result;
		}
		#region XML and copying verbs
		public override void ReadXml(XmlReader reader)
		{
			base.ReadXml(reader);
			XmlExtendedReader xr = reader as XmlExtendedReader;

			// Coords, Normal and Radius are read with no fallback; the remaining values fall back
			// to the current field values, except SmallMode, which falls back to false.
			_Coords = (T3DVector)xr.ReadObjectValue("Coords");
			_Normal = (T3DVector)xr.ReadObjectValue("Normal");
			_Radius = xr.ReadDouble("Radius");
			_CentreCross = xr.ReadBool("CentreCross", _CentreCross);
			_SmallMode = xr.ReadBool("SmallMode", false);
			_StartAngle = xr.ReadDouble("StartAngle", _StartAngle);
			_EndAngle = xr.ReadDouble("EndAngle", _EndAngle);
			_IsComplete = xr.ReadBool("IsComplete", _IsComplete);

			// Rebuilds the points, since the geometry fields were replaced without going through
			// the setters.
			UpdateGripLocations();
		}

		public override void WriteXml(XmlWriter writer)
		{
			base.WriteXml(writer);
			XmlExtendedWriter xw = writer as XmlExtendedWriter;

			// These element names must match the ones ReadXml reads.
			xw.WriteValue("Coords", _Coords);
			xw.WriteValue("Normal", _Normal);
			xw.WriteValue("Radius", _Radius);
			xw.WriteValue("CentreCross", _CentreCross);
			xw.WriteValue("SmallMode", _SmallMode);
			xw.WriteValue("StartAngle", _StartAngle);
			xw.WriteValue("EndAngle", _EndAngle);
			xw.WriteValue("IsComplete", _IsComplete);
		}
		#endregion
		public override void AssignData(object anObj, AssignDataType assignType)
		{
			CircleClass cc = anObj as CircleClass;
			if (cc == null)
			{
				throw new ArgumentException("Attempted AssignData from non CircleClass object");
			}
			base.AssignData(anObj, assignType);
			// Clones the vectors so that moving one entity does not move the other.
			_Coords = (T3DVector)cc._Coords.Clone();
			_Normal = (T3DVector)cc._Normal.Clone();
			_Radius = cc._Radius;
			_CentreCross = cc._CentreCross;
			_SmallMode = cc._SmallMode;
			_StartAngle = cc._StartAngle;
			_EndAngle = cc._EndAngle;
			_IsComplete = cc._IsComplete;
			UpdateGripLocations();
		}

		public override IViewObject GetViewObject(IDataView viewer)
		{
			EVOpenGLControl openGLControl;
			// Only the OpenGL control gets a view object; any other viewer receives null.
			if ((openGLControl = viewer as EVOpenGLControl) != null)
			{
				return new EVCircleViewObj(this, viewer);
			}
			return null;
		}

		public override T3DVector GetOrigin()
		{
			// Returns a copy, so changing the result does not move the centre.
			return new T3DVector(Coords);
		}

		public override void TransformMove(T3DTransform aMoveTrans, double scale, double angle, T3DTransform rotate, bool provUndo)
		{
			base.TransformMove(aMoveTrans, scale, angle, rotate, provUndo);
			// The radius follows the scale factor, for example radius 5 at scale 2 becomes 10.
			_Radius *= scale;

			// Start and end angles shift with the rotation when the start is non-zero or the end
			// is not near 2π. Full circles keep their angles.
			if (_StartAngle != 0.0 || Math.Abs(_EndAngle - 2.0 * Math.PI) >= 0.001)
			{
				_StartAngle += angle;
				_EndAngle += angle;
			}

			// The move transform places the centre and the rotation alone turns the normal.
			aMoveTrans.ApplyTransform(_Coords);
			rotate.ApplyTransform(_Normal);

			UpdateGripLocations();
			MovedFlag = true;
		}

		public override IEnumerable<T3DVector> Grips()
		{
			// The centre comes first, so index 0 is the centre and index i is stored point i − 1,
			// matching GetGrip.
			yield return _Coords; // the centre

			// The count is read from _StoredGrips, so the loop stays within the stored grips.
			int numberVertices = _StoredGrips.Count;
			for (int i = 0; i < numberVertices; i++)
			{
				T3DVector vec = _StoredGrips[i];
				yield return vec;
			}

			yield break;
		}

		public override T3DVector GetGrip(int grip)
		{
			if (grip == 0)
			{
				return _Coords; //centre
			}

			return _StoredGrips[grip - 1];
		}

		public override int GripCount()
		{
			// Grips and GetGrip still reach the sample points; only the count reports one.
			return 1;   // grip is centre. No radial grip for circle class.
		}

		public int SelectCount()
		{
			// Adds one for the centre; this matches the number of points Grips yields while the
			// stored list was built with the current settings.
			return NumberVertices() + 1;
		}

		public override void Move(T3DVector offset, int grip)
		{
			base.Move(offset, grip);

			// The offset goes to the centre whatever grip was dragged, so the whole circle
			// translates.
			_Coords.AddVector(offset);
			UpdateGripLocations();

			AfterMove();
		}

		public override string GetStatusString()
		{
			return Properties.strResources.st3DCircle;
		}

		public override void AddInformation(List<string> info, int grip)
		{
			info.Add(Properties.strResources.st3DCircle + " " + UIEditControlsMgr.ShowCoords(null, Coords.X, Coords.Y, Coords.Z));
			info.Add(UIEditControlsMgr.ShowMeasure(Properties.strResources.stRadius, _Radius));
			base.AddInformation(info, grip);
		}

		public override string CopyText()
		{
			// Produces tab-separated text, for example centre (1,2,3) with radius 5 gives 1.000,
			// 2.000, 3.000 and 5.00, then the circle label and the layer name.
			return string.Format("{0:f3}\t{1:f3}\t{2:f3}\t{3:f2}\t{4}\t{5}", _Coords.X, _Coords.Y, _Coords.Z, _Radius, Properties.strResources.st3DCircle
				, Layer.Name);
		}

		// Returns true if edit has had an effect
		public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip)
		{
			return frmEditCircleDlg.Execute(AppUtils.MainForm, Owner, group);
		}

		#region Print/screenshot

		public override void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
		{
			Color lineColor = GetColor(viewport.BlackAndWhite, viewport.UseLayerColor);

			using (Pen aPen = new Pen(lineColor))
			{
				aPen.DashStyle = EVOpenGLControl.DashStyleFromLayerLineStyle(_Layer.LineStyle);
				aPen.Width = (float)_Layer.LineWeight;
				// A full circle is printed as a closed polygon through the stored sample points and
				// an arc as an open line, so its smoothness follows NumberVertices.
				Point[] points = _StoredGrips.Select(x => viewport.WorldToRect(x, rect)).ToArray();
				// Needs at least two points to draw; a circle whose list is still empty prints
				// only its centre cross.
				if (points.Length > 1)
				{
					// A full circle closes back to its first point; an arc stays open so its ends
					// are not joined.
					if (_IsComplete)
						gr.DrawPolygon(aPen, points);
					else
						gr.DrawLines(aPen, points);
				}
				// The cross is drawn solid, ten pixels across in each direction, whatever line
				// style the layer uses.
				if (_CentreCross)
				{
					aPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
					Point p = viewport.WorldToRect(_Coords, rect);
					gr.DrawLine(aPen, p.X - 5, p.Y, p.X + 5, p.Y);
					gr.DrawLine(aPen, p.X, p.Y - 5, p.X, p.Y + 5);
				}
			}
		}
		#endregion

		/// <summary>
		/// Returns how big the undo amount is - used to ensure large sets of vertices/handles do not take up excessive memory.
		/// </summary>
		/// <returns></returns>
		public override int UndoSize()
		{
			// Grows with the number of sample points, so finer circles count as larger undo
			// entries.
			return VertexCount;
		}


		public override bool WriteDXF(StringBuilder sb, int bestColor)
		{
			// Writes a circle only when the start is 0 and the end lies within 0.001 of a full
			// turn; any other pair of angles is written as an arc.
			if (StartAngle == 0.0 && Math.Abs(EndAngle - DEF_END_ANGLE) < 0.001)
			{
				EVDxfHelper.WriteDxfCircle(sb, Layer.Name, bestColor, _Coords, _Radius, _Normal.Normalized());
			}
			else
			{
				EVDxfHelper.WriteDxfArc(sb, Layer.Name, bestColor, _Coords, _Radius, StartAngle, EndAngle, _Normal.Normalized());
			}
			return true;
		}

	}

}
