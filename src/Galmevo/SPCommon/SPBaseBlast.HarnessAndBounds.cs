/*
 * Holds the blast operations for placing holes at even spacing along selected polylines, setting
 * loading factors, adding harnesses and switching their cord selectors, finding the minimum scaled
 * distance from a point to any charge, and building blast outlines and clearance or exclusion
 * zones. Most outlines are built the same way: each hole collar becomes a small diamond reaching
 * 0.1 from its centre, and Clipper offsets these diamonds into polygons. Edits follow the
 * UndoManager pattern of BeginTransaction, then MarkForAddUndo or MarkForEditUndo for each changed
 * entity, then CommitTransaction. The hole-placing method instead aborts the transaction when
 * nothing was added. GetBlastBounds uses user-drawn polygons on the outlines layer when there are
 * any, and otherwise builds a boundary from the holes.
 */
namespace Galmevo.SPCommon {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Galmevo.EVLibrary;
    using Galmevo.EVLibrary.Classes;
    using QuateLio;
    using Galmevo.CommonDesign;
    using Galmevo.RMLibrary;

    using Galmevo.SPCommon.Properties;
    using SPCosmos;
    using Galmevo.CommonDesign.Classes;
    using Galmevo.SPCommon.Classes;

    using QuateLio;
    using Clipper = Galmevo.EVLibrary.Clipper;

    public abstract partial class SPBaseBlast : BaseEntityOwner, INodeOwner, IHoleOwner, IScalePrint,
                                        Galmevo.CommonDesign.Interfaces.IResourceOwner, IHoleVisibilityOwner {


        /// <summary>
        /// Walks each selected open or closed polyline, puts a hole on its first vertex and then
        /// one every spacing units along the path. The distance left over at a vertex carries into
        /// the next segment. Each hole's bearing is the horizontal angle of its segment plus π/2,
        /// so the hole faces across the line, and SliceDir copies that bearing.
        /// </summary>
        public void AddHolesAlongSelectedLines( object holeData, double spacing ) {
            int holeCount = 0;

            UndoManager.BeginTransaction( StrResources.stAddAlongLine );
            BaseHole nextHole;
            T3DVector nextPt = new T3DVector();
            T3DVector diffPt = new T3DVector();
            T3DVector prevPt = new T3DVector();
            List<BaseEntity> ents = new List<BaseEntity>();
            // The selection is copied first because SelectNone below clears what Selected()
            // yields.
            foreach( BaseEntity e in Selected() ) {
                ents.Add( e );
            }

         
            SelectNone();
            foreach( BaseEntity evEnt in ents ) {
                if( ! (evEnt is PolylineClass) ) continue;
                PolylineClass pLine = evEnt as PolylineClass;
                // Point-type polylines have no path to walk, and at least two vertices are needed
                // for the first bearing.
                if( pLine.PolylineType == PolylineClassType.Points || pLine.CoordsList.Count < 2 ) continue;

                nextPt.AssignData( pLine.CoordsList[0] );
                diffPt.AssignData( pLine.CoordsList[1] );
                diffPt.SubVector( pLine.CoordsList[0] );
                nextHole = MakeHoleAtPoint( nextPt, holeData );
                nextHole.DesignBearing = diffPt.HorzAngle() + Math.PI/2;
                nextHole.SliceDir = nextHole.DesignBearing.Value;
                AddEntity( nextHole, false );
                nextHole.DrillHole();
                nextHole.UpdateBestAvailableData( false );
                nextHole.MakeSnapshot( HoleUpdateSource.User );
                UndoManager.MarkForAddUndo( nextHole );
                nextHole.Invalidate( UndoOperation.UndoOperationType.Add );
                nextHole.Selected = true;
                ++holeCount;

                // distThusFar is the length already walked since the last hole was placed, carried
                // across vertices.
                double dist, distThusFar = 0;
                
                for( int i = 0; i < pLine.CoordsList.Count; ++i ) {
                    // At the last vertex, only a Polygon goes on along the closing segment back to
                    // vertex 0; any other type stops there.
                    if( i < pLine.CoordsList.Count - 1 ) {
                        diffPt.AssignData( pLine.CoordsList[i + 1] );
                    }
                    else if( pLine.PolylineType != PolylineClassType.Polygon )
                        break;
                    else {
                        diffPt.AssignData( pLine.CoordsList[0] ); ;
                    }

                    diffPt.SubVector( pLine.CoordsList[i] );
                    dist = diffPt.Magnitude();
                    diffPt.Normalize();
                    prevPt.AssignData( pLine.CoordsList[i] );

                    // Worked example with spacing 5 and distThusFar 0. A 12-long segment gets
                    // holes at 5 and 10 and leaves 2 in distThusFar. A following 8-long segment
                    // then gets a hole 3 along, leaving dist 5; since 5 > 5 is false, distThusFar
                    // becomes 5, and the next segment places a hole on its start vertex. Because
                    // the test is strict, a closed polygon whose perimeter is an exact multiple of
                    // spacing does not get a second hole on vertex 0.
                    while(dist > spacing - distThusFar) {
                        nextPt.AssignData( diffPt );
                        nextPt.Scale( spacing - distThusFar );
                        nextPt.AddVector( prevPt );
                        dist -= spacing - distThusFar;
                        distThusFar = 0;
                        nextHole = MakeHoleAtPoint( nextPt, holeData );
                        nextHole.DesignBearing = diffPt.HorzAngle() + Math.PI / 2;
                        nextHole.SliceDir = nextHole.DesignBearing.Value;
                        AddEntity( nextHole, false );
                        nextHole.DrillHole();
                        nextHole.UpdateBestAvailableData( false );
                        nextHole.MakeSnapshot( HoleUpdateSource.User );
                        UndoManager.MarkForAddUndo( nextHole );
                        nextHole.Invalidate( UndoOperation.UndoOperationType.Add );
                        nextHole.Selected = true;
                        ++holeCount;
                        // Later holes on this segment are measured from the hole just placed
                        // rather than from the vertex.
                        prevPt.AssignData( nextPt );
                    }
                    distThusFar += dist;
                }
            }

            // The transaction is kept only when at least one hole was made. The hole grouping
            // layer is then shown, and a message reports the count.
            if(holeCount > 0) {
                UndoManager.CommitTransaction();
                LayerManager.LayerByID( (int)(LayerID.HoleGrouping) ).Visible = true;
                DevExpress.XtraEditors.XtraMessageBox.Show( string.Format( StrResources.stHolesAddedAlongLines, holeCount ) );
                Invalidate( SPInvalidationSet.INVLD_MARKOUT );
            }
            else UndoManager.AbortTransaction();
        }
     

        /// <summary>
        /// Returns the holes in the order they sit in _Nodes, leaving out any node that is not a
        /// BaseHole.
        /// </summary>
        public List<BaseHole> GetOrderedBaseHoleList() {
            List<BaseHole> orderedList = new List<BaseHole>();

            foreach( BaseNode nd in _Nodes ) {
                if( nd is BaseHole ) {
                    orderedList.Add( nd as BaseHole );
                }
            }
            return orderedList;
        }

      

        /// <summary>
        /// When all is true every hole is changed, otherwise only the selected ones; nothing
        /// happens if there are none. The input box is prefilled from the first deck of the first
        /// hole in the list.
        /// </summary>
        public virtual void SetLoadingFactor( bool all ) {
            var holes = _Nodes.OfType<BaseHole>().Where( x => all || x.Selected ).ToList();
            if( holes.Count == 0 ) {
                return;
            }
            double loadingFactor = holes[0].Loading.Decks[0].LoadingFactor;
            if( Calnoza.WinForms.InputBoxEnh.Show( StrResources.stEnterLoadingFactor, StrResources.stLoading, System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question,
                out string loadingStr, loadingFactor.ToString( "f2" ), false, 0 ) != System.Windows.Forms.DialogResult.OK )
                return;

            // double.TryParse here uses the current culture. The value must lie strictly between
            // 0.1 and 10, so 0.1 and 10 themselves are rejected and nothing is changed.
            if( !double.TryParse( loadingStr, out loadingFactor ) || loadingFactor <= 0.1 || loadingFactor >= 10 ) {
                DevExpress.XtraEditors.XtraMessageBox.Show( string.Format( StrResources.stInvalidLoadingFactor, loadingStr ) );
                return;
            }
            UndoManager.BeginTransaction( StrResources.stUndoSetLoadingFactor );
            foreach( BaseHole hole in holes ) {
                // Each hole is marked inside the transaction before its factor is assigned, so the
                // change falls under this undo step.
                UndoManager.MarkForEditUndo( hole );
                hole.Loading.LoadingFactor = loadingFactor;
            }
            UndoManager.CommitTransaction();
            // The factor changes the decks' weights, so the quantities are worked out again.
            Invalidate( SPInvalidationSet.INVLD_QUANTITIES );
            RefreshViews();
        }

        // Harness operations.

        //
        // Number of harnesses.
        //
        public virtual int HarnessCount() {
            // Counts only the entities that are SPHarness.
            int harnessCount = 0;
            foreach( BaseEntity ent in Entities() ) {
                if( ent is SPHarness ) harnessCount++;
            }
            return harnessCount;
        }

        //
        // Add Harness.
        //
        public virtual void AddHarness( List<T3DVector> points, Tools.HarnessDesignData harnessData ) {

            // The harness takes its name, cord resource and closed-path flag from harnessData and
            // goes on the Harness layer. CreateObjects then builds it from the given points.
            // Timing is marked for recalculation afterwards.
            UndoManager.BeginTransaction( StrResources.stAddHarness );

            SPHarness harness = NewHarness();

            harness.Layer = LayerManager.LayerByID( (int)LayerID.Harness );
            harness.HarnessName = harnessData.HarnessName;
            harness.CordResource = harnessData.CordResource;
            harness.ClosedPath = harnessData.ClosedPath;

            harness.CreateObjects( points, true );
            AddEntity( harness, false );
            UndoManager.MarkForAddUndo( harness );

            UndoManager.CommitTransaction();

            Invalidate( SPInvalidationSet.INVLD_TIMING );
            RefreshViews();
        }

        /// <summary>
        /// Replaces the selector on each qualifying tie with the one that Resources returns for the
        /// grid ID of cordRes; ties of other harnesses or other kinds keep their selector.
        /// </summary>
        public void SetHarnessCordResource( SPHarness harness, ISResource cordRes ) {
            foreach (var tie in _Ties ) {
                //Set RMSelector for tie with sel = 8 (INITIATION Resources SELECTOR_INITCORD) and belong to harness.
                //If the tie with selector = 8 and used to connect between none of tie point to harness cord point, we skip it. 
                if( tie is SPTie && (tie as SPTie).Selector != null && (tie as SPTie).Selector.CordResource != null && (tie as SPTie).Selector.CordResource.TieType == ISResource.TTCORD &&
                    tie.Node1 is SPHarnessConnectionPoint && tie.Node2 is SPHarnessConnectionPoint &&
                        tie.Node1.Group == harness ) {
                    (tie as SPTie).Selector = Resources.GetSelector( cordRes.GetGRID(), false );
                }
            }
        }

      
        /// <summary>
        /// Finds the charge with the smallest distance divided by the square root of its explosive
        /// weight, and returns that charge's weight, distance and hole ID. For example, 100 at
        /// distance 50 gives 50/10 = 5, while 25 at distance 20 gives 20/5 = 4, so the second
        /// charge wins. Charges with zero or negative weight are ignored, and the method returns
        /// false with holeID "?" when none are found.
        /// </summary>
        public virtual bool CalculateMSD(T3DVector coords, bool useActuals, out int holesMissingData, out string holeID, out double msd, out double dist, out double charge)
        {
            msd = double.MaxValue;
            charge = 0;
            dist = 0;
            holeID = "?";

            holesMissingData = 0;
            double chargeRef = 0;
            double actualChargeRef = 0;
            foreach (BaseHole hole in Holes())
            {
                // holesMissingData is counted only when actuals are requested. Such holes still
                // take part, through their design charges in the else branch.
                if (useActuals)
                    if (hole.DesignMode != DesignModeType.Actual || hole.ActualLoading.IsEmpty)
                        holesMissingData++;

                if (useActuals && hole.DesignMode == DesignModeType.Actual && !hole.ActualLoading.IsEmpty)
                {
                    for (var i = 0; i < hole.ActualCharges.Length; ++i)
                    {
                        if (hole.ActualCharges[i].ExplWeight > 0)
                        {
                            var posn = hole.CalcNotionalActualChargeCoord(i, out actualChargeRef);

                            double distance = T3DVector.Distance3D(coords, posn);
                            double weight = Math.Sqrt(hole.ActualCharges[i].ExplWeight);
                            double val2 = distance / weight;
                            // The test is strict, so on equal values the charge found first keeps
                            // the result.
                            if (val2 < msd)
                            {
                                msd = val2;
                                charge = hole.ActualCharges[i].ExplWeight;
                                dist = distance;
                                holeID = hole.HoleID;
                            }
                        }
                    }
                }
                else
                {
                    for (var i = 0; i < hole.Charges.Length; ++i)
                    {
                        if (hole.Charges[i].ExplWeight > 0)
                        {
                            var posn = hole.CalcNotionalChargeCoord(i, out chargeRef);
                            double distance = T3DVector.Distance3D(coords, posn);
                            double weight = Math.Sqrt(hole.Charges[i].ExplWeight);
                            double val2 = distance / weight;
                            if (val2 < msd)
                            {
                                msd = val2;
                                charge = hole.Charges[i].ExplWeight;
                                dist = distance;
                                holeID = hole.HoleID;
                            }
                        }
                    }
                }
            }
            return msd != double.MaxValue;
        }

        protected virtual ILayer GetHarnessInitSysLayer() {
            return LayerManager.LayerByID( (int)LayerID.InitSystem );
        }

        public List<SPEBSLeadin> GetEBSLeadins() {
            return _Leadins.OfType<SPEBSLeadin>().ToList();
        }

        public virtual object GetAfterPrintRenderData() {
            return null;
        }

        public List<EVPolyline> GetBlastBounds(bool collarOnly=false) {
            // User polygons win; MakeBlastBounds runs only when there are none, or when the
            // outlines layer is not a BaseLayer.
            List<EVPolyline> polys = UserBlastBounds();
            return (polys == null || polys.Count == 0) ? MakeBlastBounds(collarOnly) : polys;
        }

        public List<EVPolyline> UserBlastBounds() {
            // Returns null when the outlines layer is not a BaseLayer; only Polygon-type polylines
            // become closed outlines.
            if( !(LayerManager.LayerByID((int) LayerID.OutLines) is BaseLayer layer) ) return null;
            return layer.Entities().OfType<PolylineClass>().Where( x => x.PolylineType == PolylineClassType.Polygon ).
                Select( x => new EVPolyline( true, x.CoordsList ) ).ToList();
        }

        // Override if we can make blast bounds in < 2D
        public virtual List<EVPolyline> MakeBlastBounds( bool collarOnly ) {
            // The boundary is built from the hole collars, plus the toe points unless collarOnly
            // is set.
            IEnumerable<T3DVector> pts = Holes().Select( x => x.Coords );
            if( !collarOnly ) pts = pts.Concat( Holes().Select( x => x.ToePt ) );
            // The minimum extent is the first hole's diameter times 30 divided by 1000, so a
            // diameter of 115 gives 3.45. With no holes, the EVVoronoiArea default is used.
            double minExtent = Holes().FirstOrDefault() is BaseHole h ? (h.Diameter * 30) / 1000 : EVVoronoiArea.DEF_MIN_EXTENT;
            List<List<T3DVector>> polylines = EVVoronoiArea.GetBlastBoundary( pts, minExtent );
            return polylines == null ? null : polylines.Select( x => new EVPolyline( true, x ) ).ToList();
        }

        /// <summary>
        /// Takes the concave hull of the points and offsets it by polygonOffset. Returns null when
        /// no hull can be made.
        /// </summary>
        public List<EVPolyline> MakeBlastBoundsConcaveHull( IEnumerable<T3DVector> points, double polygonOffset ) {
            double maxEdgeSqr = -1;
            List<T3DVector> hull = EVDelaunay.GetConcaveHull_LongestEdge( points, maxEdgeSqr );
            if( hull == null ) {
                return null;
            }
            var polylines = Clipper.ClipperInterface.Offset( hull, true, polygonOffset, false );
            return polylines.Select( x => new EVPolyline( true, x ) ).ToList();
        }

        public List<EVPolyline> MakeBlastBoundsByOffset( bool collarOnly, double polygonOffset ) {
            // A toe point is added only when it differs from its collar horizontally by more than
            // 0.001 in X or Y. Holes that are vertical in plan therefore add no second point.
            if( _Nodes.Count == 0 ) return null;

            List<T3DVector> pts = new List<T3DVector>( Holes().Select( x => x.Coords ) );
            if( !collarOnly ) pts.AddRange( Holes().Where( x => Math.Abs( x.Coords.X - x.ToePt.X ) > 0.001 || Math.Abs( x.Coords.Y - x.ToePt.Y ) > 0.001 ).Select( x => x.ToePt ) );

            if( pts.Count == 0 ) {
                return null;
            }

            return MakeBlastBoundsByOffset( pts, polygonOffset );
        }


        public List<EVPolyline> MakeBlastBoundsByOffset( IEnumerable<T3DVector> points, double polygonOffset ) {
          
            List<List<T3DVector>> polylines = new List<List<T3DVector>>();

            // Each point becomes a diamond reaching 0.1 from it, so that Clipper has polygons to
            // offset.
            foreach( T3DVector pt in points ) {
                polylines.Add(
                    new List<T3DVector>(
                        new T3DVector[] { pt.Add( 0.1, 0, 0 ), pt.Add( 0, 0.1, 0 ), pt.Add( -0.1, 0, 0 ), pt.Add( 0, -0.1, 0 ) } ) );
            }

            if(polylines.Count < 1) return null;

            // The average hole diameter divided by 1000 sets the gap-closing distance of 30
            // diameters.
            double holeDia = Holes().Average( x => x.Diameter ) / 1000;
           
            // When the requested offset is within 30 diameters, the diamonds are grown by the
            // offset plus 30 diameters and then shrunk by 30 diameters. Gaps that the plain offset
            // would leave can close, while the outline still ends about polygonOffset out. For
            // example, an average diameter of 100 gives 30d = 3, so an offset of 2 grows by 5 and
            // then shrinks by 3.
            if( polygonOffset > 30 * holeDia ) {
                polylines = Clipper.ClipperInterface.Offset( polylines, true, polygonOffset, true );
            }
            else {
                polylines = Clipper.ClipperInterface.Offset( polylines, true, polygonOffset + 30 * holeDia, true );
                polylines = Clipper.ClipperInterface.Offset( polylines, true, -30 * holeDia, true );
            }
            
            return polylines.Select( x => new EVPolyline( true, x ) ).ToList();
        }

        public void MakeClearanceZone( double radius, bool allHoles ) {
            bool concave = false;
          
            if(_Nodes.Count == 0) return;

            List<List<T3DVector>> offsetPolys;

            if( concave ) {
                List<T3DVector> pts = new List<T3DVector>();
                foreach( BaseHole hole in Holes() ) {
                    if(allHoles || hole.Selected) pts.Add( hole.Coords );
                }
                if(pts.Count < 3) return;
                double maxEdgeSqr = -1;
                List<T3DVector> hull = EVDelaunay.GetConcaveHull_LongestEdge( pts, maxEdgeSqr );
                if( hull == null ) {
                    return;
                }
                offsetPolys = Clipper.ClipperInterface.Offset( hull, true, radius, true );
            }
            else {
                // Diamonds are made around every hole when allHoles is set, otherwise around the
                // selected holes only, and are then offset by radius.
                List<List<T3DVector>> polylines = new List<List<T3DVector>>();

                foreach( BaseHole hole in Holes() ) {
                    if( allHoles || hole.Selected ) {
                        polylines.Add(
                            new List<T3DVector>(
                                new T3DVector[] { hole.Coords.Add( 0.1, 0, 0 ), hole.Coords.Add( 0, 0.1, 0 ), hole.Coords.Add( -0.1, 0, 0 ), hole.Coords.Add( 0, -0.1, 0 ) } ) );
                    }
                }
                if(polylines.Count < 1) return;

                offsetPolys = Clipper.ClipperInterface.Offset( polylines, true, radius, true );
            }
            // If the offset gives no polygons, no transaction is started and nothing changes.
            if(offsetPolys.Count == 0) return;

            UndoManager.BeginTransaction( StrResources.stMakeClearanceZone );

            // Each offset polygon is added as a Polygon polyline on the ClearanceZones layer,
            // which is made visible, all within one undo transaction.
            ILayer layer = LayerManager.LayerByID( (int)LayerID.ClearanceZones );
            layer.Visible = true;
            foreach(List<T3DVector> pList in offsetPolys) {
                PolylineClass polyline = new PolylineClass( PolylineClassType.Polygon );
                polyline.Layer = layer;
                polyline.CoordsList.AddRange( pList );
                AddEntity( polyline, false );
                UndoManager.MarkForAddUndo( polyline );
            }
            

            UndoManager.CommitTransaction();

            // The selection is cleared and the document is flagged dirty before the views are
            // redrawn.
            SelectNone(); 
            IsDirty = true;
            RefreshViews();
        }

        public List<EVPolyline> GetExclusionZone( double radius, ItemSelection holeSelection ) {
            // HolesOfSelection turns the selection choice into the holes to outline.
            return GetExclusionZone( HolesOfSelection(holeSelection), radius );
        }

        /// <summary>
        /// Get the outline of the given holes, plus radius, at their average elevation.
        /// </summary>
        /// <param name="holes"></param>
        /// <param name="radius"></param>
        /// <returns></returns>
        public List<EVPolyline> GetExclusionZone( IEnumerable<BaseHole> holes, double radius ) {
            List<List<T3DVector>> polylines = holes.Select( x => new List<T3DVector>(
                    new T3DVector[] { x.Coords.Add( 0.1, 0, 0 ), x.Coords.Add( 0, 0.1, 0 ), x.Coords.Add( -0.1, 0, 0 ), x.Coords.Add( 0, -0.1, 0 ) } ) ).ToList();
                                       
            // Returns null when there are no holes, and also when the offset leaves no polygons.
            if(polylines.Count == 0) return null;

            List<List<T3DVector>> offsetPolys = Clipper.ClipperInterface.Offset( polylines, true, radius, true );
            if(offsetPolys.Count == 0) return null;
            
            // Every output vertex gets the mean collar elevation, so collars at Z 100 and 104 give
            // zone polygons at 102.
            double aveZ = holes.Average( x => x.Coords.Z );
            return offsetPolys.Select( x => EVPolyline.UseAverageZ( true, x, aveZ) ).ToList();
        }
    }
}
