/*
 * Draws a custom tunnel profile as a closed line loop through its coordinates, each shifted by the
 * view Origin, in the layer colour and style at one more than the layer line weight. With labels
 * on, it marks the coordinates at EndPoint and StartPoint with RM and LM text; an index of -1
 * leaves that marker out.
 */
using OpenTK.Graphics.OpenGL;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Entities;

namespace Galmevo.SPTunnels.ViewObjects {
	public class CustomProfileViewObj : TunnelProfileViewObj {
		//---------------------------------------------------------------------
		public CustomProfileViewObj(TunnelProfileObject profile, IDataView viewer) {
			Entity = profile;
			Viewer = viewer;
		}

		private TunnelProfileCustom _CustomProfile {
			get {
				return Entity as TunnelProfileCustom;
			}
		}
		//---------------------------------------------------------------------
		protected override void DrawEntity() {

			GL.LineWidth(Layer.LineWeight + 1);
			GL.Color3(this.glControl.GetColor(this.Layer.LayerColor));

			GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);

			glControl.SetLineStyle(this.Layer.LineStyle);

			GL.Begin(PrimitiveType.LineLoop);

			foreach(var coord in _CustomProfile.CoordsList) {
				GL.Vertex3(coord.X - glControl.Origin.X, coord.Y - glControl.Origin.Y, coord.Z - glControl.Origin.Z);
			}

			GL.End();

			// Restoring solid lines and fill mode keeps later view objects from inheriting this
			// profile's style.
			glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);

			GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);

			System.Drawing.Point p = new System.Drawing.Point(); //RM = most to right marker, LM = least to left marker

			if(Layer.ShowLabels) {

				var background = glControl.GetColor(System.Drawing.Color.Black);
				var text = glControl.GetColor(System.Drawing.Color.Yellow);

				var size = glControl.MeasureString("LM");

				if(_CustomProfile.EndPoint > -1) {
					var endPoint = _CustomProfile.CoordsList[_CustomProfile.EndPoint];
					if(glControl.WorldToGLScreen(endPoint.X, endPoint.Y, endPoint.Z, out p)) {
						glControl.DrawString("RM", p, background, text);
					}
				}

				if(_CustomProfile.StartPoint > -1) {
					var startPoint = _CustomProfile.CoordsList[_CustomProfile.StartPoint];
					if(glControl.WorldToGLScreen(startPoint.X, startPoint.Y, startPoint.Z, out p)) {
						// Shifting left by the measured width of LM makes the text end at the
						// start point rather than begin there.
						p.X = p.X - System.Convert.ToInt32(size.Width);
						glControl.DrawString("LM", p, background, text);
					}
				}
			}
		}
	}
}
