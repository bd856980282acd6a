using System;
using System.Windows.Forms;

#if USE_DIRECTX
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
#else
using OpenTK.Graphics.OpenGL;
using OpenTK;
#endif

using Calnoza.Utils;
using static Galmevo.EVLibrary.BaseLayer;
using Galmevo.EVLibrary.Classes;

namespace Galmevo.EVLibrary.ViewObjects
{
    /// <summary>
    /// For the EVConnectedFacets class, 
    /// this class defines a surface view object
    /// </summary>
    public class EVConnectedFacetViewObj : EVBaseViewObject, IViewObject
    {
        EVConnectedFacets _Surface { get { return (EVConnectedFacets)Entity; } }
        /// <summary>
        /// Constructor for EVConnectedFacetViewObj
        /// </summary>
        /// <param name="surface"></param>
        /// <param name="viewer"></param>
        public EVConnectedFacetViewObj(EVConnectedFacets surface, IDataView viewer)
        {
            this.Entity = surface;
            this.Viewer = viewer;
        }

        /// <summary>
        /// Send the commands to OpenGL to draw the entity
        /// </summary>
        /// <param name="mode">Mode</param>
        public override void Draw(Set<ViewObjectMode> mode)
        {
            GL.Color3(glControl.GetColor(_Surface.Layer.LayerColor));
            GL.LineWidth(1);
            glControl.SetLineStyle(LayerLineStyle.Solid);

            if (mode.Contains(ViewObjectMode.Selection))
            {
                if (_Surface.Layer.Frozen == false)
                {
                    glControl.AddSelectName(this);
                    Render();
                }
            }
            else
            {
                Render();
                if (_Surface.Selected)
                    ShowSelection();
            }
        }

        /// <summary>
        /// Send the commands to OpenGL to draw the surface
        /// </summary>
        public void Render()
        {
            GL.Color3(glControl.GetColor(_Surface.Layer.LayerColor));
            foreach (Facet face in _Surface.Faces)
            {
                GL.Begin(PrimitiveType.LineLoop);
                foreach (T3DVector vertex in _Surface.GetVertices(face))
                {
                    GL.Vertex3(glControl.WorldToVector3(vertex));
                }
                GL.End();
            }
        }

        /// <summary>
        /// Obtains the extents of the entity (eg for the purposes of 
        /// zooming to a particular item).
        /// </summary>
        /// <param name="rect">Rectangle to expand to include this entity.</param>
        public override void GetExtents(T3DRectPrism rect)
        {
            _Surface.GetExtents(rect);
        }
    }
}
