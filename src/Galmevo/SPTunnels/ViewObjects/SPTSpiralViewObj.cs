/*
 * Behaves exactly as the base polyline view object: the constructor sets nothing and the drag
 * outline override only forwards to the base.
 */
using OpenTK;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Entities;
using OpenTK.Graphics.OpenGL;
using Galmevo.SPTunnels.Classes;


namespace Galmevo.SPTunnels.ViewObjects
{
	public class SPTSpiralViewObj : EVPolylineViewObj
	{
		public SPTSpiralViewObj()
		{ 
		}

		override public void DrawDragOutline(
			T3DVector offset)
		{
			base.DrawDragOutline(offset);
		}



	}
}
