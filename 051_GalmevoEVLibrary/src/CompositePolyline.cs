/*
 * Bundles several polylines into one entity that the constructor marks as immobile and as using
 * its own states. Extents, printing, XML and copy text walk every polyline in list order, while
 * the grips are the first point of each polyline. AssignData deep-clones the list, so Clone yields
 * a copy that does not share polylines with the source.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Collections;
using System.Text;

using static QuateLio.UndoManager;
using Galmevo.WinForms;
using QuateLio;
using Calnoza.WinForms;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Galmevo.WinForms.OpenGL;
using Galmevo.EVLibrary.Forms;

namespace Galmevo.EVLibrary
{
	/// <summary>
	/// Groups several polylines into a single immobile entity for display.
	/// </summary>
	[XSerializableAttribute]
	public class CompositePolyline : BaseEntity, IXmlSerializable
	{
		/// <summary>
		/// List order sets grip numbering: grip i is the first point of line i.
		/// </summary>
		protected List<EVPolyline> _Lines = new List<EVPolyline>();

		public CompositePolyline()
		{
			UseOwnStates = true;
			Immobile = true;
		}

		public CompositePolyline(ILayer layer)
			: this()
		{
			Layer = layer;
		}

		public CompositePolyline(ILayer layer, IEnumerable<EVPolyline> lines)
			: this(layer)
		{
			_Lines.AddRange(lines);
			// The drawing colour comes from the first line; an empty sequence leaves the default
			// colour.
			EVPolyline first = lines.FirstOrDefault();
			if (first != null)
				DrawingColor = first.DrawingColor;
		}

		public List<EVPolyline> Lines
		{
			// Returns the live list, so changes made by a caller change this entity directly.
			get { return _Lines; }
		}

		public int Count
		{
			get { return _Lines.Count; }
		}

		public override IEnumerable<T3DVector> GetExtentPoints()
		{
			foreach (EVPolyline line in _Lines)
			{
				foreach (T3DVector vec in line.CoordsList)
				{
					yield return vec;
				}
			}
		}

		public override void AddInformation(List<string> info, int grip)
		{
			base.AddInformation(info, grip);
		}

		public void AddLine(EVPolyline line)
		{
			// Nothing is cached from the lines, so no rebuild is needed after adding one.
			_Lines.Add(line);
		}

		public override IViewObject GetViewObject(IDataView viewer)
		{
			if (!(viewer is EVOpenGLControl))
				return null;

			return new EVCompositePolylineViewObj(this, viewer);
		}

		// Returns true if edit has had an effect
		public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip)
		{
			return frmEditCompositePolylineClassDlg.Execute(AppUtils.MainForm, Owner, group);
		}
		
		#region Print/screenshot

		public override void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
		{
			Color lineColor = GetColor(viewport.BlackAndWhite, viewport.UseLayerColor);

			using (Pen aPen = EVOpenGLControl.CustomDashPen(lineColor, _Layer.LineWeight, _Layer.LineStyle))
			{
				foreach (EVPolyline line in _Lines)
				{
					// Each polyline is converted and drawn separately, so separate lines are never
					// joined to each other.
					Point[] pts = line.CoordsList.Select(x => viewport.WorldToRect(x, rect)).ToArray();
				
					if (line.Closed)
					{
						gr.DrawPolygon(aPen, pts);
					}
					else
					{
						gr.DrawLines(aPen, pts);
					}
				}
			}
		}
		#endregion

		#region XML
		public override void ReadXml(XmlReader reader)
		{
			base.ReadXml(reader);
			XmlExtendedReader xr = reader as XmlExtendedReader;
			// The polylines are stored under the element name Coords, and WriteXml must use the
			// same name.
			xr.ReadList("Coords", _Lines);
		}

		public override void WriteXml(XmlWriter writer)
		{
			base.WriteXml(writer);
			XmlExtendedWriter xw = writer as XmlExtendedWriter;
			xw.WriteList("Coords", _Lines);
		}
		#endregion

		public override void AssignData(object anObj, AssignDataType assignType)
		{
			CompositePolyline pl = anObj as CompositePolyline;
			if (pl == null)
			{
				throw new ArgumentException("Attempted AssignData from non CompositePolyline object");
			}
			base.AssignData(anObj, assignType);
			// Deep-clones the polylines so the two entities share none of them.
			_Lines = CalnozaUtils.DeepCloneList(pl._Lines);
		}

		public override T3DVector GetOrigin()
		{
			// The origin is the first point of the first line; with no lines or no points a new
			// default vector is returned.
			if ((_Lines.Count > 0) && (_Lines[0].CoordsList.Count>0))
			{
				return new T3DVector(_Lines[0].CoordsList[0]);
			}
			else
			{
				return new T3DVector();
			}
		}

		public override IEnumerable<T3DVector> Grips()
		{
			foreach (EVPolyline line in _Lines)
			{
				// Indexing the first point assumes every polyline holds at least one point.
				yield return line.CoordsList[0];
			}
			yield break;
		}

		public override T3DVector GetGrip(int grip)
		{
			// An index out of range returns null instead of throwing.
			if (grip >= 0 && grip < _Lines.Count)
			{
				return _Lines[grip].CoordsList[0];
			}
			return null;
		}

		public override int GripCount()
		{
			return _Lines.Count;
		}

		public override string CopyText()
		{
			StringBuilder sb = new StringBuilder();
			// Text layout: the header, the layer name, then for each line start, its Closed value,
			// one tab-separated point per row with three decimals, and end.
			sb.AppendLine("CompositePolyline");
			sb.AppendLine(Layer.Name);
			foreach (EVPolyline line in _Lines)
			{
				sb.AppendLine("start");
				sb.AppendLine(line.Closed.ToString());
				foreach (T3DVector vec in line.CoordsList)
				{
					sb.AppendLine(string.Format("{0:f3}\t{1:f3}\t{2:f3}", vec.X, vec.Y, vec.Z));
				}
				sb.AppendLine("end");
			}
			return sb.ToString();
		}
		public override object Clone()
		{
			// AssignData deep-clones the lines into the new entity.
			CompositePolyline result = new CompositePolyline();
			result.AssignData(this);
			return result;
		}
	}
}
