/*
 * Draws a Delaunay-triangulated end plane as a wireframe, and when selected adds a stippled fill
 * with a dashed outline over its boundary. The triangles are compiled once into two GL display
 * lists. One list has per-triangle normals for display and the other has vertices only for
 * picking. Each list is built on first use and replayed afterwards, and nothing is drawn while the
 * triangulation is missing or the owning SPTBlast has no profile.
 */
using Calnoza.Utils;
using OpenTK.Graphics.OpenGL;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Classes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmevo.SPTunnels.ViewObjects
{
    public class SPTEndPlaneViewObject : EVBaseViewObject, IViewObject
    {
        private SPTEndPlane _Surface { get { return (SPTEndPlane)Entity; } }

        public SPTEndPlaneViewObject( SPTEndPlane surface, IDataView viewer )
        {
            Entity = surface;
            Viewer = viewer;
        }

        private Set<ViewObjectMode> _Mode;
        /// <summary>
        /// -1 means not yet compiled. Nothing in this class resets these fields, so each list keeps
        /// the triangles as they were when it was first built.
        /// </summary>
        private int _DisplayList = -1;
        private int _SelectDisplayList = -1;

        public override void Draw( Set<ViewObjectMode> mode )
        {
            if( _Surface.Delaunay == null ) return;
            // Only an SPTBlast owner is checked for a profile; owners of other types pass through.
            if ( _Surface.Owner is SPTBlast && ((_Surface.Owner) as SPTBlast).Profile == null ) return;
            _Mode = mode;
            GL.Color3( glControl.GetColor( _Surface.Layer.LayerColor ) );
            GL.LineWidth( 1.0F );
            glControl.SetLineStyle( BaseLayer.LayerLineStyle.Solid );

            if( mode.Contains( ViewObjectMode.NamesMode ) )
            {
                if( !_Surface.Layer.Frozen )
                {
                    glControl.AddSelectName( this );
                    if( _SelectDisplayList == -1 )
                    {
                        MakeSelectDisplayList();
                    }
                    GL.CallList( _SelectDisplayList );
                }
            }
            else
            {
                DrawTriangles();

                if( _Surface.Selected )
                {
                    ShowSelection();
                }
            }
        }

        private void DrawTriangles()
        {
            // Line polygon mode turns the list's filled triangles into a wireframe. Fill is
            // restored afterwards because polygon mode is shared GL state.
            GL.PolygonMode( MaterialFace.FrontAndBack, PolygonMode.Line );
            if( _DisplayList == -1 )
            {
                MakeDisplayList();
            }
            GL.CallList( _DisplayList );
            GL.PolygonMode( MaterialFace.FrontAndBack, PolygonMode.Fill );
        }

        /// <summary>
        /// Makes two passes over the same boundary points. The first is a fill with the Stipple25
        /// pattern, pushed back in depth by a positive polygon offset. The second is an outline
        /// pulled forward by a negative offset so the edge stays visible over the fill, and each
        /// enable is undone before returning.
        /// </summary>
        private void DrawBoundary()
        {
            GL.Enable( EnableCap.PolygonStipple );
            GL.PolygonStipple( OpenGLPolygonStipple.Stipple25 );
            GL.PolygonMode( MaterialFace.FrontAndBack, PolygonMode.Fill );
            GL.Enable( EnableCap.PolygonOffsetFill );
            GL.PolygonOffset( 1.0F, 1.0F );
            GL.Begin( BeginMode.Polygon );

            List<T3DVector> borderPts = _Surface.Delaunay.GetBoundaryPoints();
            foreach( T3DVector currPoint in borderPts )
            {
                // Vertices are shifted by the control's origin, the same way as in the display
                // lists, so the boundary lines up with the triangles.
                GL.Vertex3( currPoint.X - glControl.Origin.X, currPoint.Y - glControl.Origin.Y, currPoint.Z - glControl.Origin.Z );
            }

            GL.End();
            GL.Disable( EnableCap.PolygonOffsetFill );
            GL.Disable( EnableCap.PolygonStipple );

            GL.PolygonMode( MaterialFace.FrontAndBack, PolygonMode.Line );
            GL.Enable( EnableCap.PolygonOffsetLine );
            GL.PolygonOffset( -1.0F, -1.0F );
            GL.Begin( BeginMode.Polygon );

            foreach( T3DVector currPoint in borderPts )
            {
                GL.Vertex3( currPoint.X - glControl.Origin.X, currPoint.Y - glControl.Origin.Y, currPoint.Z - glControl.Origin.Z );
            }

            GL.End();
            GL.Disable( EnableCap.PolygonOffsetLine );
            GL.PolygonMode( MaterialFace.FrontAndBack, PolygonMode.Fill );
        }

        private void MakeDisplayList()
        {
            _DisplayList = GL.GenLists( 1 );
            GL.NewList( _DisplayList, ListMode.Compile );
            GL.Begin( BeginMode.Triangles );

            double x = 0.0, y = 0.0, z = 0.0, rhs = 0.0;
            foreach( DelTriangle currTrinagle in _Surface.Delaunay.Triangles )
            {
                if( currTrinagle.IsValid() && currTrinagle.IsVisible() )
                {
                    // Each triangle's world plane normal is set once and applies to all of its
                    // vertices.
                    currTrinagle.GetWorldPlaneEq( ref x, ref y, ref z, ref rhs );
                    GL.Normal3( x, y, z );

                    // Vertex slots are numbered 1 to 3, and a negative index is skipped. Only
                    // valid, visible triangles are compiled.
                    for( int j = 1; j < 4; j++ )
                    {
                        if( currTrinagle.GetV( j ) >= 0 )
                        {
                            T3DVector currPoint = _Surface.Delaunay.GetWorldPoint( currTrinagle.GetV( j ) );
                            GL.Vertex3( currPoint.X - glControl.Origin.X, currPoint.Y - glControl.Origin.Y, currPoint.Z - glControl.Origin.Z );
                        }
                    }
                }
            }

            GL.End();
            GL.EndList();
        }

        private void MakeSelectDisplayList()
        {
            // Holds the same triangles as MakeDisplayList but without normals.
            _SelectDisplayList = GL.GenLists( 1 );
            GL.NewList( _SelectDisplayList, ListMode.Compile );
            GL.Begin( BeginMode.Triangles );

            foreach( DelTriangle currTrinagle in _Surface.Delaunay.Triangles )
            {
                if( currTrinagle.IsValid() && currTrinagle.IsVisible() )
                {
                    for( int j = 1; j < 4; j++ )
                    {
                        if( currTrinagle.GetV( j ) >= 0 )
                        {
                            T3DVector currPoint = _Surface.Delaunay.GetWorldPoint( currTrinagle.GetV( j ) );
                            GL.Vertex3( currPoint.X - glControl.Origin.X, currPoint.Y - glControl.Origin.Y, currPoint.Z - glControl.Origin.Z );
                        }
                    }
                }
            }

            GL.End();
            GL.EndList();
        }

        public override void ShowSelection()
        {
            GL.Color3( glControl.GetColor( _Surface.Layer.LayerColor ) );
            GL.LineWidth( 1.0F );
            // Dashed style applies to the boundary outline and is reset to solid for later
            // drawing.
            glControl.SetLineStyle( BaseLayer.LayerLineStyle.Dashed );
            DrawBoundary();
            glControl.SetLineStyle( BaseLayer.LayerLineStyle.Solid );
        }

        public override void DrawStretchOutline( int gripIndex, T3DVector offset )
        {
        }

        public override void DrawDragOutline( T3DVector offset )
        {
        }

        /// <summary>
        /// With no triangulation the prism is left unchanged.
        /// </summary>
        public override void GetExtents( T3DRectPrism rect )
        {
            if( _Surface.Delaunay != null )
            {
                _Surface.Delaunay.GetExtents( rect );
            }
        }

        /// <summary>
        /// No snapping: Join and CanJoin always refuse.
        /// </summary>
        public override bool Join( int mouseX, int mouseY, int targetGrip, ref T3DVector coords )
        {
            return false;
        }

        public override bool CanJoin( int grip )
        {
            return false;
        }
    }
}
