/*
 * Editing commands on the blast design's current selection: moving or copying entities, bulk
 * coordinate editing, extending one polyline's end to meet another line, and offsetting a polygon
 * with its elevations rebuilt. It also generates holes at points, around a circle or along a line,
 * and deletes holes that lie outside a polygon. Most commands follow one pattern: read and check
 * the selection (showing a message on bad input), open an undo transaction, mark each added or
 * edited entity with the undo manager, then commit, or abort when nothing was produced, and
 * refresh. The hole generators create each hole with MakeHoleAtPoint, then drill it, snapshot it
 * and select it, and make layer 2 visible.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Clipper;
using Galmevo.EVLibrary.Forms;
using Galmevo.SPCommon.Properties;
using QuateLio;

namespace Galmevo.SPCommon
{
	public abstract partial class SPBaseBlast
	{

		public void MoveCopyEntities(T3DVector offset, bool keepOriginals)
		{
			// Snapshots the selection so that adding clones and clearing their selected flags
			// inside the loop does not change the set being processed.
			List<BaseEntity> selectedEntities = new List<BaseEntity>();
			foreach (BaseEntity entity in this.Selected())
			{
				selectedEntities.Add(entity);
			}
			// When copying, true leaves each registered surface ID on the original and the copy
			// stays unregistered; false moves the registration onto the copy.
			bool useOriginal = true;
			if (keepOriginals)
			{
				//check if there are registered surfaces in the selected entities
				if (selectedEntities.OfType<SPSurfaceClass>()
										.Any(x => x.SurfaceID != SPSurfaceType.None))
				{
					// The dialog returns the button ids 0, 1 or 2; cancel (2) returns before any
					// undo transaction has been opened.
					switch (MessageBoxEnh.Show(StrResources.stCopyRegisteredSurfaces, StrResources.stConfirmation, null, System.Windows.Forms.MessageBoxIcon.Warning, new[]
					{
									new MessageBoxEnhButton(StrResources.stCopyRegisteredSurfaceOriginal, 0, StrResources.stCopyRegisteredSurfaceOriginal, true, false) ,
									new MessageBoxEnhButton(StrResources.stCopyRegisteredSurfaceNew, 1, StrResources.stCopyRegisteredSurfaceNew, false, false) ,
									new MessageBoxEnhButton(StrResources.stCopyRegisteredSurfaceCancel, 2, StrResources.stCopyRegisteredSurfaceCancel, false, true)
								}))
					{
						case 0:
							useOriginal = true;
							break;

						case 1:
							useOriginal = false;
							break;

						case 2:
							return;
					}
				}
			}

			// All moves, clones and registration changes below form a single undo step.
			UndoManager.BeginTransaction(StrResources.stMoveCopyEntities);
			//do the move/copy now
			foreach (BaseEntity entity in selectedEntities)
			{
				if (keepOriginals) //clone original and add the clone
				{
					SPSurfaceType registeredSurface = SPSurfaceType.None;
					//check if the entity is a registered face
					SPSurfaceClass surfaceEntity = entity as SPSurfaceClass;
					// Only when the user chose to move registrations to the copies.
					if (surfaceEntity != null && surfaceEntity.SurfaceID != SPSurfaceType.None && !useOriginal)
					{
						// Actual surfaces are skipped entirely in both branches: they are neither
						// copied nor moved.
						if (surfaceEntity.IsActual())
						{
							continue;
						}

						// The ID is kept, the original is unregistered, and the same ID is
						// registered on the clone once the clone has been added and moved.
						registeredSurface = surfaceEntity.SurfaceID;
						//remove the registered surface from the original
						SurfaceMgr.RegisterSurface(SPSurfaceType.None, surfaceEntity, UndoManager);
					}

					BaseEntity newEntity = (BaseEntity)entity.Clone();
					SPHole spHole = entity as SPHole;
					if (spHole != null)
					{
						// Only design-mode holes are copied; the copy gets a fresh Guid and a null
						// CosmosGuid so it is a separate hole from the one it was cloned from.
						if (spHole.DesignMode != DesignModeType.Design)
						{
							continue;
						}
						((SPHole)newEntity).Guid = Guid.NewGuid();
						((SPHole)newEntity).CosmosGuid = null;
					}
					this.AddEntity(newEntity, false);
					newEntity.Move(offset, -1);
					// The clone is marked for add undo after it has been moved, so undoing the
					// transaction removes it.
					UndoManager.MarkForAddUndo(newEntity);
					if (surfaceEntity != null && registeredSurface != SPSurfaceType.None && !useOriginal)
					{
						SurfaceMgr.RegisterSurface(registeredSurface, newEntity as SPSurfaceClass, UndoManager);
					}
					// The clone is left unselected, so the selection stays on the originals.
					newEntity.Selected = false;
					newEntity.InvalidateDisplay();
				}
				else //move/edit current entity
				{
					// Moving in place follows the same exclusions as copying: actual surfaces and
					// non-design holes are left where they are.
					SPSurfaceClass spSurface = entity as SPSurfaceClass;
					if (spSurface != null && spSurface.IsActual())
					{
						continue;
					}
					//move any node that is NOT a calculated hole
					SPHole spHole = entity as SPHole;
					if (spHole != null && spHole.DesignMode != DesignModeType.Design)
					{
						continue;
					}
					// Marked before moving, so that undo restores the previous position.
					UndoManager.MarkForEditUndo(entity);
					entity.Move(offset, -1);
					entity.InvalidateDisplay();
					//need to flag to update the Face surface otherwise it will not snap to it
					if (spSurface != null && spSurface.SurfaceID == SPSurfaceType.BlastFace)
					{
						this.InvalidateFaceSurface();
					}
				}
			}
			UndoManager.CommitTransaction();
			this.RefreshViews();
			this.IsDirty = true;
		}

		public void EditBulkCoordinates(System.Windows.Forms.IWin32Window parent)
		{
			// Exact type comparison, so classes derived from PolylineClass or PointClass are not
			// included.
			List<BaseEntity> entities = this.Selected().Where(x => x.GetType() == typeof(PolylineClass) ||
																													   x.GetType() == typeof(PointClass))
																				 .ToList();
			if (entities.Count == 0)
			{
				XtraMessageBox.Show(StrResources.stNoPolylinesPolygonsSelected);
				return;
			}

			// Views are refreshed and the design marked dirty only when the dialog returns true.
			if (frmEditBulkCoordinateDlg.Execute(parent, this, entities))
			{
				this.RefreshViews();
				this.IsDirty = true;
			}
		}

		//extends a line to intercept a polygon
		//the activity needs two polylines
		//the line to be extended (last two points are used)
		//and any line which intersects the extended line
		public void ExtendLineToIntersection()
		{
			// Requires exactly two selected polylines; other selected entities are ignored. The
			// first polyline in selection order is the base line, and the second is the one that
			// gets edited.
			if (Selected().OfType<PolylineClass>().Count() != 2)
			{
				XtraMessageBox.Show(StrResources.stSelectTwoLines);
				return;
			}

			//get the 2 lines and check validity
			PolylineClass polyBase = Selected().OfType<PolylineClass>().ElementAt(0);
			PolylineClass polyOrient = Selected().OfType<PolylineClass>().ElementAt(1);
			// Each line needs at least two vertices, because only its last segment is used.
			if (polyBase.Count < 2 || polyOrient.Count < 2)
			{
				return;
			}

			//calculate
			T3DVector p1 = polyBase.CoordsList[polyBase.Count - 2];
			T3DVector p2 = polyBase.CoordsList[polyBase.Count - 1];
			T3DVector p3 = polyOrient.CoordsList[polyOrient.Count - 2];
			T3DVector p4 = polyOrient.CoordsList[polyOrient.Count - 1];
			double t;
			// Both last segments go into FullLineIntercept; t is then used with p1 and p2 to place
			// the intersection on the base line.
			bool hasSolution = EVGeometricAlgor.FullLineIntercept(p1, p2, p3, p4, out t);
			if (!hasSolution)
			{
				XtraMessageBox.Show(StrResources.stExtendLineNoSolution);
				return;
			}

			//get the point on the base line and extend the OTHER line to that point
			this.UndoManager.BeginTransaction(StrResources.stExtendLineToIntersection);
			this.UndoManager.MarkForEditUndo(polyOrient);
			T3DVector sp = T3DVector.FindIntermediateFull(p1, p2, t);
			// The end of the other line's last segment that lies closer to the base line is moved
			// onto the intersection. Example: p3 is 1 away and p4 is 5 away, so p3 moves; on a tie
			// p4 moves. The vertex object in CoordsList is changed in place.
			if (EVGeometricAlgor.DistancePointToLine(p3, p1, p2) < EVGeometricAlgor.DistancePointToLine(p4, p1, p2))
			{
				p3.AssignValues(sp);
			}
			else
			{
				p4.AssignValues(sp);
			}
			polyOrient.InvalidateDisplay();
			this.UndoManager.CommitTransaction();
			this.RefreshViews();
			this.IsDirty = true;
		}

		/// <summary>
		/// Gives new Z values to offset polygon vertices. oldPolygon must have at least one vertex,
		/// and it must still hold the coordinates from before the offset.
		/// </summary>
		private void ExpandPolygon_FixElevations(List<T3DVector> oldPolygon, List<T3DVector> points, bool isHorizontal)
		{
			if (isHorizontal)
			{
				//for each new point, find the closest old point (as the crow flies) and set the elevation to the old z
				for (int i = 0; i < points.Count; i++)
				{
					// Nearest vertex in plan view; on equal distances the earlier vertex wins.
					// Example: with old vertices at plan distances 3 (z 100) and 2 (z 95), the new
					// point gets z 95.
					double dist = EVGeometricAlgor.Distance2D(points[i], oldPolygon[0]);
					T3DVector old = oldPolygon[0];
					for (int j = 1; j < oldPolygon.Count; j++)
					{
						if (EVGeometricAlgor.Distance2D(points[i], oldPolygon[j]) < dist)
						{
							dist = EVGeometricAlgor.Distance2D(points[i], oldPolygon[j]);
							old = oldPolygon[j];
						}
					}

					points[i].Z = old.Z;
				}
				return;
			}
			//for each new point, extend the plane out to the new point
			double a, b, c;
			// Fits z = a + b·x + c·y through the old vertices and evaluates that plane at each new
			// vertex's X and Y.
			EVGeometricAlgor.CalcLeastSquaresPlane(oldPolygon, out a, out b, out c);
			for (int i = 0; i < points.Count; i++)
			{
				points[i].Z = a + b * points[i].X + c * points[i].Y;
			}
		}

		public void ExpandPolygon(double distance, int expansionType, bool keepOriginal)
		{
			// Only the first selected polygon is used; open polylines are ignored.
			PolylineClass polygon = this.Selected().OfType<PolylineClass>()
								  .FirstOrDefault(x => x.PolylineType == PolylineClassType.Polygon);
			if (polygon == null)
			{
				XtraMessageBox.Show(StrResources.stSelectOnePolygon1);
				return;
			}

			this.UndoManager.BeginTransaction(StrResources.stUndoExpandPolygon);
			PolylineClass retPolyline;
			// With keepOriginal a clone is added and expanded, and the original is left untouched;
			// otherwise the polygon itself is edited.
			if (keepOriginal)
			{
				retPolyline = (PolylineClass)polygon.Clone();
				this.AddEntity(retPolyline, false);
				this.UndoManager.MarkForAddUndo(retPolyline);
			}
			else
			{
				retPolyline = polygon;
				this.UndoManager.MarkForEditUndo(retPolyline);
			}
			// Offset returns a list of rings; anything other than exactly one ring, such as the
			// shape splitting or vanishing, aborts the whole transaction.
			List<List<T3DVector>> outLine = retPolyline.CoordsList.Offset(true, distance, false);  //note: preserves Z coordinates
			if (outLine.Count != 1)
			{
				this.UndoManager.AbortTransaction();
				this.RefreshViews();
				return;
			}

			List<T3DVector> newList = outLine[0];
			// expansionType 0 copies Z from the nearest old vertex, and any other value projects
			// onto the fitted plane. This call must come before the Clear below, which empties the
			// old coordinates it reads.
			this.ExpandPolygon_FixElevations(retPolyline.CoordsList, newList, expansionType == 0);
			retPolyline.CoordsList.Clear();
			retPolyline.CoordsList.AddRange(newList);
			retPolyline.InvalidateDisplay();
			this.UndoManager.CommitTransaction();
			this.RefreshViews();
			this.IsDirty = true;
		}

		public void AddHolesAtSelectedPoints()
		{
			if (this.SelectionCount == 0)
			{
				XtraMessageBox.Show(StrResources.stNoneSelected);
				return;
			}

			IHoleDesignData data;
			// If no hole design data is obtained, nothing changes; this happens before the
			// transaction opens.
			if (!this.GetHoleDesignData(out data, false))
			{
				return;
			}

			int numberOfHoles = 0;
			this.UndoManager.BeginTransaction(StrResources.stAddAtPoints);
			BaseHole hole;
			// Copied first because SelectNone clears the selection the loop walks, and new holes
			// become the selection.
			List<BaseEntity> selected = new List<BaseEntity>();
			foreach (BaseEntity e1 in this.Selected())
			{
				selected.Add(e1);
			}
			this.SelectNone();

			foreach (BaseEntity entity in selected)
			{
				// A single-coordinate entity gives one hole, a coordinate list gives one hole per
				// vertex, and other entities are skipped. An entity matching both interfaces is
				// treated as a single coordinate.
				if (entity is ICoordinate)
				{
					hole = this.MakeHoleAtPoint((entity as ICoordinate).Coords, data);
					this.AddEntity(hole, false);
					hole.DrillHole();
					hole.MakeSnapshot(HoleUpdateSource.User);
					this.UndoManager.MarkForAddUndo(hole);
					hole.Invalidate(UndoOperation.UndoOperationType.Add);
					hole.Selected = true;
					numberOfHoles++;
				}
				else if (entity is ICoordinateList)
				{
					foreach (T3DVector vector in (entity as ICoordinateList).CoordsList)
					{
						hole = this.MakeHoleAtPoint(vector, data);
						this.AddEntity(hole, false);
						hole.DrillHole();
						this.UndoManager.MarkForAddUndo(hole);
						hole.MakeSnapshot(HoleUpdateSource.User);
						hole.Invalidate(UndoOperation.UndoOperationType.Add);
						hole.Selected = true;
						numberOfHoles++;
					}
				}
			}

			// The transaction is committed only if at least one hole was made; otherwise it is
			// aborted.
			if (numberOfHoles > 0)
			{
				this.UndoManager.CommitTransaction();
				this.LayerManager.LayerByID(2).Visible = true;
				XtraMessageBox.Show(string.Format(StrResources.stHolesAddedAtPoints, numberOfHoles));
				this.Invalidate(SPInvalidationSet.INVLD_MARKOUT);
			}
			else
			{
				this.UndoManager.AbortTransaction();
			}
		}

		/// <summary>
		/// Places numHoles holes evenly around the circle, at circle.Radius from its centre with Z
		/// 0, starting at startAngle in radians. Example: 4 holes from angle 0 sit at 0, π/2, π and
		/// 3π/2. With numHoles 0 the loop never runs and the transaction is aborted.
		/// </summary>
		protected void AddHolesAlongCircle(object holeData, CircleClass circle, int numHoles, double startAngle)
		{
			int numHolesAdded = 0;
			this.UndoManager.BeginTransaction(StrResources.stAddHolesToCircle);
			double angle = startAngle;
			T3DVector currentPoint = new T3DVector();
			for (int i = 0; i < numHoles; i++)
			{
				currentPoint.AssignValues(circle.Coords.X + circle.Radius * Math.Cos(angle),
					circle.Coords.Y + circle.Radius * Math.Sin(angle),
					0.0);
				BaseHole hole = this.MakeHoleAtPoint(currentPoint, holeData);
				//base hole MakeHole function assumes it is a north and south type blast and that
				//the hole dir and bearing would be aligned
				hole.DesignBearing = Math.PI * 0.5 - angle;
				hole.SliceDir = hole.DesignBearing.Value;
				this.AddEntity(hole, false);
				hole.DrillHole();
				hole.UpdateBestAvailableData();
				hole.MakeSnapshot(HoleUpdateSource.User);
				this.UndoManager.MarkForAddUndo(hole);
				hole.Invalidate(UndoOperation.UndoOperationType.Add);
				hole.Selected = true;
				numHolesAdded++;
				//next angle
				angle += (Math.PI * 2.0) / (double)numHoles;
			}

			if (numHolesAdded > 0)
			{
				this.UndoManager.CommitTransaction();
				this.LayerManager.LayerByID(2).Visible = true;
				XtraMessageBox.Show(string.Format(StrResources.stHolesAdded, numHolesAdded));
				this.Invalidate(SPInvalidationSet.INVLD_MARKOUT);
				this.RefreshViews();
			}
			else
			{
				this.UndoManager.AbortTransaction();
			}
		}

		public void DeleteHolesOutsidePolygon()
		{
			// Only the first selected polygon is used as the boundary.
			PolylineClass polygon = this.Selected().OfType<PolylineClass>().Where(x => x.PolylineType == PolylineClassType.Polygon).FirstOrDefault();
			if (polygon == null)
			{
				XtraMessageBox.Show(StrResources.stSelectOnePolygon1);
				return;
			}

			this.UndoManager.BeginTransaction(StrResources.stDeleteHoles);
			this.SelectNone();
			// Only visible, selectable holes are tested. Those not inside the polygon in plan
			// view, within the tolerance, are selected and then removed by Delete.
			foreach (BaseHole hole in this.Holes().Where(x => x.IsVisible() && x.UnSelectable == false))
			{
				if (!EVGeometricAlgor.Is2DPtInside(polygon.CoordsList, hole.Coords, EVDelStruct.ISPOINTINSIDE_TOLERANCE))
				{
					hole.Selected = true;
				}
			}

			// When no hole qualifies, a message is shown and the transaction is aborted without
			// deleting anything.
			if (this.SelectionCount == 0)
			{
				XtraMessageBox.Show(StrResources.stNoHolesWithinPolygon);
				this.UndoManager.AbortTransaction();
				return;
			}
			this.Delete(true);
			this.UndoManager.CommitTransaction();
			this.Invalidate(SPInvalidationSet.INVLD_ADDDELETE);
		}

		public void AddHolesAlongSelectedLines(object holeData, PolylineClass line, double spacing, double offset, bool useEntire, bool reverseLine, bool drillRight, bool designAtGrade)
		{
			int holesAdded = 0;

			// A working copy of the vertex list: a polygon is closed by repeating its first
			// vertex, and reversing the copy leaves the source line's own list unchanged.
			EVPolyline modLine = new EVPolyline();
			foreach (T3DVector item in line.CoordsList)
			{
				modLine.CoordsList.Add(item);
			}
			if (line.PolylineType == PolylineClassType.Polygon)
			{
				modLine.CoordsList.Add(line.CoordsList[0]);
			}

			if (reverseLine)
			{
				modLine.CoordsList.Reverse();
			}

			this.UndoManager.BeginTransaction(StrResources.stAddAlongLine);
			double result = 0.0;
			T3DVector lastHolePoint = null;
			// Holes are placed at offset, offset + spacing and so on, up to the line length;
			// spacing must be positive for the loop to advance.
			for (double i = offset; i <= modLine.LineLength(); i += spacing)
			{
				T3DVector p = modLine.FindPointAlong(i, out result);
				//keep the spacing from the previous hole
				if (lastHolePoint != null)
				{
					// Around bends the straight-line gap can be shorter than the distance along
					// the line, so the position moves on in 0.01 steps until the gap reaches
					// spacing. Example: spacing 5 with holes 2.5 before and after a right-angle
					// corner gives a gap of about 3.54, so the second hole is pushed further
					// along. The shift carries over to every later position.
					while (p != null && T3DVector.Distance2D(p, lastHolePoint) < spacing)
					{
						i += 0.01;
						p = modLine.FindPointAlong(i, out result);
					}
				}
				// Null means the pushed position ran past the end of the line, so no hole is made
				// there.
				if (p == null)
				{
					continue;
				}

				BaseHole hole = this.MakeHoleAtPoint(p, holeData);
				// Bearing is 2π minus the direction returned by FindPointAlong; drillRight adds π
				// to put the hole on the other side, and the result is wrapped by
				// LimitAngleRange2PI.
				hole.DesignBearing = (2.0 * Math.PI) - result;
				if (drillRight)
				{
					hole.DesignBearing += Math.PI;
				}
				hole.DesignBearing = hole.DesignBearing.Value.LimitAngleRange2PI();
				hole.SliceDir = hole.DesignBearing.Value;
				//calculate the local holedir to be used to 
				//create the coords for the "at grade" design option
				bool tempMaintainTrack = hole.MaintainTrack;
				if (designAtGrade)
				{
					hole.MaintainTrack = true;
					T3DVector calcVector = T3DVector.ZUnitVector;

					T3DVector copyVector = calcVector;
					copyVector.Rotate(T3DVector.XUnitVector, hole.DesignAngle.Value);
					copyVector = calcVector;
					copyVector.Rotate(T3DVector.ZUnitVector, -hole.DesignBearing.Value);
					//get drill method and apply to hole coords 
					//use hole.DrillMethod for cosmos to prevent an error when applying 
					//design adjustments
					HoleDesignData data = (HoleDesignData)holeData;
					double subDrill = 0.0;
					if (hole.DesignSubDrill != null) subDrill = hole.DesignSubDrill.Value;

					// The design collar is moved by calcVector scaled per drill method. DrillToRL
					// starts from the grade RL (-20 when none is given), and DrillToFloor starts
					// from the point draped on the drill surface, when draping succeeds. Both then
					// add the design length minus subdrill. Bench height uses bench / cos(angle):
					// bench 10 at 0.2 rad gives about 10.20.
					if (hole.DrillMethod == DrillingMethodType.DrillToRL)
					{
						hole.DesignCoords.Z = data.GradeRL ?? -20.0;
						calcVector.Scale(hole.DesignLength.Value - subDrill);
						hole.DesignCoords.AddVector(calcVector);
					}
					else if (data.DrillMethod == DrillingMethodType.DrillToFloor)
					{
						T3DVector grade;
						if (BlastContext.Context.SurfaceMgr.DrapePointOnFloor(hole.DesignCoords,
							0, 0, out grade, data.DrillSurface))
						{
							hole.DesignCoords.AssignData(grade);
						}

						calcVector.Scale(hole.DesignLength.Value - subDrill);
						hole.DesignCoords.AddVector(calcVector);
					}
					else if (hole.DrillMethod == DrillingMethodType.DrillToBenchHeight)
					{
						if (hole.DesignAngle != 0.0)
						{
							calcVector.Scale(data.BenchHeight.Value / Math.Cos(hole.DesignAngle.Value));
						}
						else
							calcVector.Scale(data.BenchHeight.Value);

						hole.DesignCoords.AddVector(calcVector);
					}
					else
					{
						calcVector.Scale(hole.DesignLength.Value - subDrill);
						hole.DesignCoords.AddVector(calcVector);
					}
				}
				else
				{
					hole.MaintainTrack = false;
				}

				hole.UpdateBestAvailableData(false, false);
				this.AddEntity(hole, false);
				hole.DrillHole();
				hole.MaintainTrack = tempMaintainTrack;
				hole.MakeSnapshot(HoleUpdateSource.User);
				this.UndoManager.MarkForAddUndo(hole);
				hole.Invalidate(UndoOperation.UndoOperationType.Add);
				hole.Selected = true;
				holesAdded++;
				// A copy of the placed coordinates is kept for the spacing check on the next
				// position.
				lastHolePoint = new T3DVector(hole.Coords);
			}
			//add last hole?
			if (useEntire && line.PolylineType == PolylineClassType.Polyline &&
				(lastHolePoint == null || EVGeometricAlgor.Distance3D(lastHolePoint, modLine.CoordsList[modLine.CoordsList.Count - 1]) > 0.1))
			{
				T3DVector p = modLine.FindPointAlong(modLine.LineLength(), out result);
				BaseHole hole = this.MakeHoleAtPoint(p, holeData);
				hole.DesignBearing = (2.0 * Math.PI) - result;
				if (drillRight)
				{
					hole.DesignBearing += Math.PI;
				}

				hole.SliceDir = hole.DesignBearing.Value;
				this.AddEntity(hole, false);
				hole.DrillHole();
				hole.UpdateBestAvailableData(false, false);
				hole.MakeSnapshot(HoleUpdateSource.User);
				this.UndoManager.MarkForAddUndo(hole);
				hole.Invalidate(UndoOperation.UndoOperationType.Add);
				hole.Selected = true;
				holesAdded++;
			}

			if (holesAdded > 0)
			{
				this.UndoManager.CommitTransaction();
				this.LayerManager.LayerByID(2).Visible = true;
				XtraMessageBox.Show(string.Format(StrResources.stHolesAddedAlongLines, holesAdded));
				this.Invalidate(SPInvalidationSet.INVLD_MARKOUT);
			}
			else
			{
				this.UndoManager.AbortTransaction();
			}
		}
	}
}
