using System;
using System.Drawing;
using OpenTK.Graphics.OpenGL;
using QuateLio;
using OpenTK;
using System.ComponentModel;
using Calnoza.WinForms;
using Calnoza.Utils;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace Galmevo.EVLibrary
{
	/// <summary>
	/// Draws a picture as a textured quad whose top-left corner is Coords, spanning xAxis across
	/// and -yAxis down.
	/// </summary>
	public class EVImageViewObj : EVBaseViewObject, IViewObject
	{
		int _ImageTexture;

		private ImageClass _Image { get { return (ImageClass)Entity; } }

		public EVImageViewObj(ImageClass image, IDataView viewer)
		{
			Entity = image;
			Viewer = viewer;
			// A texture is made only for an OpenGL control; other viewers never get a texture
			// name.
			if (viewer is EVOpenGLControl)
			{
				_ImageTexture = GL.GenTexture();
				InitialiseTexture();
			}
		}

		//
		// Draw the image
		//
		public override void Draw(Set<ViewObjectMode> mode)
		{
			//
			// If in selection mode, draw a solid rectangle
			//
			if(mode.Contains(ViewObjectMode.Selection))
			{
				if(!Layer.Frozen)
				{
					glControl.AddSelectName(this);
					GL.Color3(glControl.GetColor(Layer.LayerColor));
					GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
					GL.Begin(PrimitiveType.Polygon);
					GL.Vertex3((glControl as IGLConverter).WorldToVector3(_Image.Coords));
					// The corners run Coords, Coords-yAxis, Coords+xAxis-yAxis, Coords+xAxis,
					// matching the grips and extents.
					GL.Vertex3((glControl as IGLConverter).WorldToVector3(T3DVector.Subtract(_Image.Coords, _Image.yAxis)));
					GL.Vertex3((glControl as IGLConverter).WorldToVector3(T3DVector.Subtract(T3DVector.Add(_Image.Coords, _Image.xAxis), _Image.yAxis)));
					GL.Vertex3((glControl as IGLConverter).WorldToVector3(T3DVector.Add(_Image.Coords, _Image.xAxis)));
					GL.End();
				}
			}
			else
			{
				RenderImage();

				if(_Image.Selected)
					ShowSelection();
			}
		}

		//
		// Show the selection for the image
		//
		public override void ShowSelection()
		{
			if (Layer.Locked)
				GL.Color3(glControl.GetColor(glControl.GRIP_LOCKED_COLOR));
			else
				GL.Color3(glControl.GetColor(glControl.GRIP_COLOR));
			DrawGrips();
		}

		//
		// Stretch outline function, called whilst stretching
		//
		public override void DrawStretchOutline(int gripIndex, T3DVector offset)
		{
			// Grip 0 is the insertion point, so stretching it moves the whole image.
			if ((gripIndex == 0) || (gripIndex == -1))		// Apparently, -1 is returned whilst dragging the insertion point
			{
				DrawDragOutline(offset);
				return;
			}

			T3DVector sizeToDraw, zAxis, newYAxis;

			if (gripIndex == 1)
			{
				//
				// Stretching the width
				//
				sizeToDraw = new T3DVector(_Image.xAxis);
				T3DVector proj = new T3DVector();
				// Only the part of the offset that lies along xAxis changes the width.
				offset.ProjectOnto(_Image.xAxis, proj);
				sizeToDraw.AddVector(proj);

				newYAxis = new T3DVector(_Image.yAxis);
				newYAxis.Normalize();
				// Keeps the aspect ratio: new height = new width × Height / Width. For example 200
				// by 100 widened to 300 draws 150 high.
				newYAxis.Scale((sizeToDraw.Magnitude() * _Image.Height) / _Image.Width);	// Simple ratio function
				GL.Color3(glControl.GetColor(Layer.LayerColor));
				GL.LineWidth(1);
				glControl.SetLineStyle(BaseLayer.LayerLineStyle.Dashed);
				GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);
				GL.Enable(EnableCap.PolygonOffsetLine);
				// The negative offset pulls the dashed outline toward the viewer so it is not
				// hidden behind the filled image at the same depth.
				GL.PolygonOffset(-1, -1);
				GL.Begin(PrimitiveType.Polygon);
				GL.Vertex3((glControl as IGLConverter).WorldToVector3(_Image.Coords));
				GL.Vertex3((glControl as IGLConverter).WorldToVector3(T3DVector.Subtract(_Image.Coords, newYAxis)));
				GL.Vertex3((glControl as IGLConverter).WorldToVector3(T3DVector.Subtract(T3DVector.Add(_Image.Coords, sizeToDraw), newYAxis)));
				GL.Vertex3((glControl as IGLConverter).WorldToVector3(T3DVector.Add(_Image.Coords, sizeToDraw)));
				GL.End();
				glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
				GL.Disable(EnableCap.PolygonOffsetLine);
				return;
			}

				//
				// Stretching the height (easier)
				//

			// Orthogonalise the size adjustment onto the image's normal, currently
			// yAxis holds the negative of the old height - offset the negative height by the vertex movement
			sizeToDraw = new T3DVector(_Image.yAxis);
			sizeToDraw.Scale(-1);
			sizeToDraw.AddVector(offset);
			// Rescaled back to the original height length, so only the direction of the height
			// edge changes.
			sizeToDraw.Scale(_Image.yAxis.Magnitude() / sizeToDraw.Magnitude());

			// Calculate where the offset will put pt 2: the point is vertically offset by sizeToDraw and
			// horizontally offset by xAxis's length but in a different direction because the offset might not be
			// in the same direction as the yAxis: we need to construct an orthogonal axis (zAxis) to find xAxis
			zAxis = _Image.Normal.CrossProduct(sizeToDraw);
			zAxis.Normalize();
			zAxis.Scale(_Image.xAxis.Magnitude());

			GL.Color3(glControl.GetColor(Layer.LayerColor));
			GL.LineWidth(1);
			glControl.SetLineStyle(BaseLayer.LayerLineStyle.Dashed);
			GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);
			GL.Enable(EnableCap.PolygonOffsetLine);
			GL.PolygonOffset(-1, -1);
			GL.Begin(PrimitiveType.Polygon);
			GL.Vertex3((glControl as IGLConverter).WorldToVector3(_Image.Coords));
			GL.Vertex3((glControl as IGLConverter).WorldToVector3(T3DVector.Add(_Image.Coords, sizeToDraw)));
			GL.Vertex3((glControl as IGLConverter).WorldToVector3(T3DVector.Add(T3DVector.Add(_Image.Coords, zAxis), sizeToDraw)));
			GL.Vertex3((glControl as IGLConverter).WorldToVector3(T3DVector.Add(_Image.Coords, zAxis)));
			GL.End();
			glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
			GL.Disable(EnableCap.PolygonOffsetLine);
		}

		//
		// Draw dragging outline
		//
		public override void DrawDragOutline(T3DVector offset)
		{
			// Work out where the offset has moved the image to
			T3DVector t = T3DVector.Add(_Image.Coords, offset);

			// Set initial line width
			GL.Color3(glControl.GetColor(Layer.LayerColor));
			GL.LineWidth(1);
			glControl.SetLineStyle(BaseLayer.LayerLineStyle.Dashed);

			// Draw the image
			GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);
			GL.Enable(EnableCap.PolygonOffsetLine);
			GL.PolygonOffset(-1, -1);
			GL.Begin(PrimitiveType.Polygon);
			GL.Vertex3((glControl as IGLConverter).WorldToVector3(t));
			GL.Vertex3((glControl as IGLConverter).WorldToVector3(T3DVector.Subtract(t, _Image.yAxis)));
			GL.Vertex3((glControl as IGLConverter).WorldToVector3(T3DVector.Subtract(T3DVector.Add(t, _Image.xAxis), _Image.yAxis)));
			GL.Vertex3((glControl as IGLConverter).WorldToVector3(T3DVector.Add(t, _Image.xAxis)));
			GL.End();
			GL.Disable(EnableCap.PolygonOffsetLine);
			glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
		}

		//
		// Expand a rect prism to include this image
		//
		public override void GetExtents(T3DRectPrism rect)
		{
			rect.Include(_Image.Coords);
			T3DVector t = T3DVector.Add(_Image.Coords, _Image.xAxis);
			// The opposite corner Coords+xAxis-yAxis, with Coords and the two remaining corners,
			// covers the image whatever way its axes are turned.
			t.SubVector(_Image.yAxis);
			rect.Include(t);
			rect.Include(T3DVector.Add(_Image.Coords, _Image.xAxis));
			rect.Include(T3DVector.Subtract(_Image.Coords, _Image.yAxis));
		}

		#region Members

		//
		// Draw the grips, this is a helper because there are three points
		// to draw the grips at (top left, top right and bottom left). Also,
		// in 2D graphics mode, the grips need to appear above everything else
		//
		private void DrawGrips()
		{
			glControl.Prepare2DGraphics();
			// Limiting the depth range while the grips are drawn pulls them forward so the image
			// does not hide them.
			GL.DepthRange(0, 0.9);
			glControl.DrawGrip(_Image.Coords, Layer.Locked);
			glControl.DrawGrip(_Image.Coords.Add(_Image.xAxis), Layer.Locked);
			glControl.DrawGrip(_Image.Coords.Sub(_Image.yAxis), Layer.Locked);
			GL.DepthRange(0, 1);
			glControl.End2DGraphics();
		}

		//
		// Render the image
		//
		private void RenderImage()
		{
			T3DVector t = new T3DVector(_Image.xAxis);
			T3DVector n = new T3DVector(_Image.yAxis);

			GL.Color4(glControl.GetColor(Color.White));
			GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
			GL.Enable(EnableCap.Blend);
			// Alpha blending lets transparent pixels in the bitmap show what lies behind.
			GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);

			//
			// Image is drawn from the top left corner
			//
			T3DVector pt = new T3DVector(_Image.Coords);

			GL.Enable(EnableCap.Texture2D);
			GL.BindTexture(TextureTarget.Texture2D, _ImageTexture);

			//	Point 1 : Lower Left Corner
			//	Point 2 : Lower Right Corner
			//	Point 3 : Upper Right Corner
			//	Point 4 : Upper Left Corner

			GL.Begin(PrimitiveType.Quads);

			// Texture row 0 is the top row of the bitmap, so the top corner takes v 0 and the
			// bottom corners take v 1.
			GL.TexCoord2(0.0f, 1.0f);
			GL.Vertex3((glControl as IGLConverter).WorldToVector3(T3DVector.Subtract(pt, n)));
			GL.TexCoord2(1.0f, 1.0f);
			GL.Vertex3((glControl as IGLConverter).WorldToVector3(T3DVector.Subtract(T3DVector.Add(pt, t), n)));
			GL.TexCoord2(1.0f, 0.0f);
			GL.Vertex3((glControl as IGLConverter).WorldToVector3(T3DVector.Add(pt, t)));
			GL.TexCoord2(0.0f, 0.0f);
			GL.Vertex3((glControl as IGLConverter).WorldToVector3(pt));

			GL.End();

			GL.Disable(EnableCap.Blend);
			GL.Disable(EnableCap.Texture2D);
		}

		//
		// Initialise the texture from the image bitmap
		//
		private void InitialiseTexture()
		{
			//
			// Get a copy of the image
			//
			Bitmap b;
			// Without non-power-of-two support the bitmap is stretched up to the next power of two
			// in each direction. For example 300 by 200 becomes 512 by 256.
			if (glControl.SupportsNonPowerOfTwo)
				b = new Bitmap(_Image.Image.Width, _Image.Image.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			else	// OpenGL only accepts power-of-two dimensions
				b = new Bitmap(Convert.ToInt32(MathHelper.NextPowerOfTwo(_Image.Image.Width)), Convert.ToInt32(MathHelper.NextPowerOfTwo(_Image.Image.Height)), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			using (Graphics g = Graphics.FromImage(b))
			{
				g.DrawImage(_Image.Image, 0, 0, b.Width, b.Height);
			}

			GL.BindTexture(TextureTarget.Texture2D, _ImageTexture);
			GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Linear);
			GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Linear);

			BitmapData data = b.LockBits(new Rectangle(0, 0, b.Width, b.Height), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

			// A GDI+ 32bpp ARGB buffer is stored in memory as B, G, R, A, hence Bgra.
			GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, b.Width, b.Height, 0, OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, data.Scan0);
			b.UnlockBits(data);
			b.Dispose();
		}

		public override void FreeGlResources()
		{
			// Releases the texture made in the constructor; it must run while the same GL context
			// is current.
			GL.DeleteTexture(_ImageTexture);
		}

		#endregion
	}
}
