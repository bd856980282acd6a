using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using OpenTK.Graphics.OpenGL;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using Galmevo.SPTunnels.Entities;
using Galmevo.CommonDesign;
using Calnoza.Utils;

namespace Galmevo.SPTunnels.ViewObjects
{
	/// <summary>
	/// A View Object used to draw the hole as a simple line
	/// </summary>
	internal partial class SPTSimpleHoleViewObj: EVBaseViewObject, IViewObject
	{
		Set<SPHoleVisibilityType> _VisibilityOptions;

		/// <summary>
		/// Entity is set only by the constructors; the cast assumes it is always an SPTSimpleHole.
		/// </summary>
		SPTSimpleHole _Hole { get { return (SPTSimpleHole)Entity; } }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="entity">data entity</param>
		/// <param name="viewer">owner of this view</param>
		public SPTSimpleHoleViewObj(SPTSimpleHole entity, IDataView viewer)
		{
			Entity = entity;
			Viewer = viewer;

			// Without an explicit set the hole starts from the default visibility flags.
			_VisibilityOptions = DefaultVisibilityOptions();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="entity">data entity</param>
		/// <param name="viewer">owner of this view</param>
		/// <param name="visibilityOptions">Visibility flags</param>
		public SPTSimpleHoleViewObj(SPTSimpleHole entity, IDataView viewer, Set<SPHoleVisibilityType> visibilityOptions)
		{
			Entity = entity;
			Viewer = viewer;

			_VisibilityOptions = visibilityOptions;
		}

		/// <summary>
		/// Returns the drawn collar radius in metres; below 250 pixels per metre it is doubled so
		/// small holes stay visible. A 45 mm hole gives 0.0225 m when zoomed in and 0.045 m when
		/// zoomed out.
		/// </summary>
		private double RealHoleRadius()
		{ 
			// On average, 2 pixels wide at 250 pixels per meter
			double scale = glControl.PixelsPerMetre() > 250 ? 1 : 2;

			// diameter in mm for radius in meters
			return scale * _Hole.Diameter / 2000;        
		}

		/// <summary>
		/// Determine the extents of the object in world space
		/// </summary>
		/// <param name="rect">the cumulative extents</param>
		public override void GetExtents(
			T3DRectPrism rect)
		{
			// Both collar and toe are included so the whole hole length fits in the extents.
			rect.Include(_Hole.Coords);
			rect.Include(_Hole.ToePt);
		}

		/// <summary>
		/// Returns true if the specific grip is a valid join spot
		/// </summary>
		/// <param name="grip">The grip to test</param>
		/// <returns></returns>
		public override bool CanJoin(int grip)
		{
			return true;
		}

		/// <summary>
		/// Draw the object in different modes
		/// </summary>
		/// <param name="mode">The draw mode</param>
		public override void Draw(Set<ViewObjectMode> mode)
		{
			// Hidden design holes return before any select name is pushed, so they can be neither
			// drawn nor picked.
			if (Entity == null ||
				Entity.Owner == null ||
				(!(Entity.Owner as IHoleVisibilityOwner).HoleVisibilityMgr.IsHoleVisible(_Hole.HoleType, 0, false, 0, Galmevo.SPCommon.Classes.CosmosHoleStateFlags.Designed)))
			{
				return;
			}

			double radius = RealHoleRadius();

			// Converts the world radius to screen pixels for the pick box and label offset; 0.0225
			// m at 400 pixels per metre gives 9 pixels.
			double pixels = glControl.PixelsPerMetre() * radius;

			int ipixels = Convert.ToInt32(pixels);

			if (mode.Contains(ViewObjectMode.Selection))
			{
				if (!Layer.Frozen)
				{
					// The select name must be registered before any geometry, so the primitives
					// that follow are attributed to this object.
					glControl.AddSelectName(this);

					if ((_Hole.Owner as IHoleVisibilityOwner).HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.DesignedHB))
					{
						// The collar to toe line is only pickable when the designed hole is shown.
						GL.Begin(PrimitiveType.Lines);
						GL.Vertex3(glControl.WorldToVector3(_Hole.Coords));
						GL.Vertex3(glControl.WorldToVector3(_Hole.ToePt));
						GL.End();
					}

					if ((_Hole.Owner as IHoleVisibilityOwner).HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Coords))
					{
						System.Drawing.Point p = new System.Drawing.Point();
						if (glControl.WorldToGLScreen(_Hole.Coords, out p))
						{
							Rectangle br = new Rectangle(p.X - ipixels, p.Y - ipixels, ipixels * 2, ipixels * 2);
							glControl.DrawSelectionRectangle(br);
							// Leaves once the collar box is drawn; the label and the as-drilled
							// line are never part of selection.
							return;
						}
					}
				}
			}
			else
			{
				// Unit direction from collar to toe; the circle is built perpendicular to this
				// axis.
				T3DVector delta = new T3DVector(_Hole.ToePt);
				delta.SubVector(_Hole.Coords);
				delta.Normalize();

				List<T3DVector> pt = EVGeometricAlgor.GetCirclePoints(delta, radius, EVOpenGLControl.NUM_CIRCLE_SEGMENTS);

				// draw circle around hole
				// draw collar bright and toe bit darker so hole depth can be seen
				GL.LineWidth(1);
				// Depth test is off so the collar ring stays on top of any surface it lies inside.
				GL.Disable(EnableCap.DepthTest);

				GL.Color3(System.Drawing.Color.Black);

				GL.Begin(PrimitiveType.LineLoop);
				foreach (T3DVector p in pt)
				{
					GL.Vertex3(glControl.WorldToVector3(_Hole.Coords.Add(p)));
				}
				GL.End();

				GL.Enable(EnableCap.DepthTest);


				T3DVector p2 = _Hole.ToePt;
				// When zoomed in beyond scale 20 a single centre line is enough; otherwise dashed
				// lines join each collar circle point to the toe to show the hole as a tube.
				if (glControl.ViewportXScale() > 20)
				{
					GL.Color3(System.Drawing.Color.Gray);
					// draw hole direction
					GL.Begin(PrimitiveType.Lines);
					GL.Vertex3(glControl.WorldToVector3(_Hole.Coords));
					GL.Vertex3(glControl.WorldToVector3(_Hole.ToePt));
					GL.End();
				}
				else
				{
					GL.Color3(System.Drawing.Color.Gray);
					// draw hole direction
					glControl.SetLineStyle(BaseLayer.LayerLineStyle.Dashed);

					GL.Begin(PrimitiveType.Lines);
					foreach (T3DVector p in pt)
					{
						GL.Vertex3(glControl.WorldToVector3(_Hole.Coords.Add(p)));
						GL.Vertex3(glControl.WorldToVector3(_Hole.ToePt.Add(p)));

					}
					GL.End();

					glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
				}

				// Label visibility comes from the hole's own layer, while the ID text also needs
				// the Id visibility flag.
				if (_Hole.Layer.ShowLabels)
				{
					TextBlock blk = new TextBlock();
					System.Drawing.Color col = glControl.GetColor(System.Drawing.Color.Blue);

					blk.LeftBox = true;

					if ((_Hole.Owner as IHoleVisibilityOwner).HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleLabels))
					{
						blk.Add(_Hole.HoleID, col, glControl.BackColor);
					}

					Point p = new Point();
					bool show = glControl.WorldToGLScreen(_Hole.Coords.X, _Hole.Coords.Y, _Hole.Coords.Z, out p);
					// When printing, the label is drawn even if the collar projects off screen.
					if (show || mode.Contains(ViewObjectMode.Thumbnail))
					{
						glControl.PrintFontSize = 8;
						// Moved left by the collar radius so the left-boxed label clears the
						// circle.
						blk.Draw(glControl, new Point(p.X - ipixels, p.Y), 0, 0, 0);
					}
				}

				// As-drilled data is optional; a null AsDrilled draws nothing.
				if ((_Hole.Owner as IHoleVisibilityOwner).HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ActualHoleCollar) && _Hole.AsDrilled != null)
				{
					// draw where the hole has actually been drilled
					GL.Color3(System.Drawing.Color.Blue);

					GL.Begin(PrimitiveType.Lines);
					GL.Vertex3(glControl.WorldToVector3(_Hole.AsDrilled.Coords));
					GL.Vertex3(glControl.WorldToVector3(_Hole.AsDrilled.ToePt));
					GL.End();
				}

				if (_Hole.Selected)
				{
					ShowSelection();
				}
			}
		}

		/// <summary>
		/// Highlight the selection grips
		/// </summary>
		public override void ShowSelection()
		{
			// Grips are drawn in 2D screen space with depth off so they show over all geometry;
			// the calls at the end undo this in reverse order.
			glControl.Prepare2DGraphics();

			GL.Disable(EnableCap.DepthTest);

			//show a glob at the base of the hole
			//   allowing individual holes to be moved
			glControl.DrawGripFilled(_Hole.Coords, Layer.Locked);

			if ((_Hole.Owner as IHoleVisibilityOwner).HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.DesignedHB))
			{
				//show the glob at the toe of the hole, allowing it to be changed
				glControl.DrawGripFilled(_Hole.ToePt, Layer.Locked);
			}
			// These grips match the as-drilled line drawn in Draw, under the same condition.
			if ((_Hole.Owner as IHoleVisibilityOwner).HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ActualHoleCollar) && _Hole.AsDrilled != null)
			{
				// show the glob at the collar of the as-drilled hole
				glControl.DrawGripFilled(_Hole.AsDrilled.Coords, Layer.Locked);
				glControl.DrawGripFilled(_Hole.AsDrilled.ToePt, Layer.Locked);
			}

			GL.Enable(EnableCap.DepthTest);
			glControl.End2DGraphics();
		}
	}
}
