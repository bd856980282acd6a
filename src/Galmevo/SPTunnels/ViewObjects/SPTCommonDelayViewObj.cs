/*
 * Draws a delay link between two nodes as a 5-pixel line in the link's delay colour, and draws
 * nothing when either node is hidden. The selection pass emits the same thick line, so the
 * pickable width matches what is seen. There is no drag or stretch outline, and the only grip sits
 * at the link midpoint.
 */
using Calnoza.Utils;
using OpenTK.Graphics.OpenGL;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Entities;
using System;
using System.Linq;

namespace Galmevo.SPTunnels.ViewObjects
{
    public class SPTCommonDelayViewObj : EVBaseViewObject, IViewObject
    {
        private const float LINK_THICKNESS = 5.0F;
        /// <summary>
        /// Hard cast: an entity of another type throws InvalidCastException rather than giving
        /// null.
        /// </summary>
        private SPTCommonDelayClass _Link { get { return (SPTCommonDelayClass)Entity; } }
        private SPTBlast Blast { get { return (Entity.Owner == null) ? null : Entity.Owner as SPTBlast; } }
    
        public SPTCommonDelayViewObj( SPTCommonDelayClass entity, IDataView viewer )
        {
            Entity = entity;
            Viewer = viewer;
        }

        public override void Draw( Set<ViewObjectMode> mode )
        {
            // Visibility is checked here rather than in DrawTie, so a direct call to DrawTie draws
            // the link whatever the node visibility.
            if ( !_Link.Node1.IsVisible() || !_Link.Node2.IsVisible() )
            {
                return;
            }
            DrawTie( mode, _Link.Node1.Coords, _Link.Node2.Coords );
        }

        public void DrawTie( Set<ViewObjectMode> mode, T3DVector node1, T3DVector node2 )
        {
            if( mode.Contains( ViewObjectMode.NamesMode ) )
            {
                if( !_Link.Layer.Frozen )
                {
                    glControl.AddSelectName( this );
                    glControl.SetLineStyle( BaseLayer.LayerLineStyle.Solid );
                    GL.LineWidth( LINK_THICKNESS );
                    GL.Begin( PrimitiveType.Lines );
                    GL.Vertex3( glControl.WorldToVector3( node1 ) );
                    GL.Vertex3( glControl.WorldToVector3( node2 ) );
                    GL.End();
                    // Line width is shared GL state, so it is set back to 1 after each thick line.
                    GL.LineWidth( 1.0F );
                }
            }
            else
            {
                glControl.SetLineStyle( BaseLayer.LayerLineStyle.Solid );
                GL.LineWidth( LINK_THICKNESS );
                GL.Color3( glControl.GetColor( _Link.DelayColor ) );
                GL.Begin( PrimitiveType.Lines );
                GL.Vertex3( glControl.WorldToVector3( node1 ) );
                GL.Vertex3( glControl.WorldToVector3( node2 ) );
                GL.End();
                GL.LineWidth( 1.0F );

                if( _Link.Selected )
                {
                    ShowSelection();
                }
            }
        }

        public override void DrawStretchOutline( int gripIndex, T3DVector offset )
        {
        }

        public override void DrawDragOutline( T3DVector offset )
        {
        }

        /// <summary>
        /// Bounds come from both node positions, whether or not the nodes are visible.
        /// </summary>
        public override void GetExtents( T3DRectPrism rect )
        {
            rect.Include( _Link.Node1.Coords );
            rect.Include( _Link.Node2.Coords );
        }

        public override void ShowSelection()
        {
            glControl.Prepare2DGraphics();
            // The grip is at the midpoint (fraction 0.5) and is always drawn as locked, whatever
            // the layer's state.
            glControl.DrawGrip( T3DVector.FindIntermediate( _Link.Node1.Coords, _Link.Node2.Coords, 0.5 ), true );
            glControl.End2DGraphics();
        }
    }
}
