/*
 * Picks the selected hole's active profile, binds its editable vertical burden points to the grid,
 * and turns the checkboxes of the current blasthole view into a set of display and print options.
 * SetProfile clears _Profile, reassigns it, calls SetDataPointers to rebind the grid, and then
 * updates the points warning, so the grid follows whichever profile is chosen.
 * PrepareScreenObjects passes the selected hole, the options from GetUserOptions and GetAtDepth to
 * InternalPrepareScreenObjects on _DataOwner. Two static helpers add entities to a
 * ProfileWorkboxEntityOwner: markers at face vertices close to a segment, and the editable profile
 * polyline.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;

using Galmevo.EVLibrary;
using Galmevo.SPCommon.Printing;
using QuateLio;

using Calnoza.Utils;
using Calnoza.WinForms;

namespace Galmevo.SPCommon
{
    public partial class frmProfileToolWorkbox : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck, INotifyObserver
    {
        #region Properties

        /// <param name="useHoleDev">If true, then use a development profile if available</param>
        private void SetProfile(bool useHoleDev)
        {
            // _Profile is cleared first so that no earlier profile remains when no hole is
            // selected; that early return also skips SetDataPointers and the warning label, which
            // keep their previous state.
            _Profile = null;
            SPHole hole = SelectedHole;
            if (hole == null)
            {
                return;
            }

            // The development profile wins only when the caller asks for it and the hole has one;
            // otherwise the base profile is used, which may itself be null, and both
            // SetDataPointers and the warning check allow for that.
            if ((hole.DevProfile != null) && (useHoleDev))
            {
                _Profile = hole.DevProfile;
            }
            else
            {
                _Profile = hole.BaseProfile;
            }
            // The grid is rebound before the validity test, so the points shown always belong to
            // the profile being tested.
            SetDataPointers();

            // Only the burden is used below: QSValidityTest receives twice the design burden, so a
            // design burden of 4.5 is tested with 9.0.
            double burden, spacing;
            hole.GetDesignBurdenAndSpacing(out burden, out spacing);

            // if it doesn't pass the test, show a warning
            labelProfilePointsWarning.Visible = (_Profile != null) && (!_Profile.QSValidityTest(2 * burden));
        }

        /// <summary>
        /// Rebinds the grid to the current profile's editable vertical burden array and keeps the
        /// user's scroll position; with no profile the data source becomes null through the
        /// null-conditional read.
        /// </summary>
        private void SetDataPointers()
        {
            _BurdenPoints = _Profile?.EditVertBurdenArray;

            // The first visible row is saved before DataSource changes and put back before
            // EndUpdate, so the list stays where the user had scrolled and the grid repaints once
            // inside the BeginUpdate/EndUpdate pair.
            int topRowIndex = gridView1.TopRowIndex;
            gridControl1.BeginUpdate();
            gridControl1.DataSource = _BurdenPoints;
            gridControl1.RefreshDataSource();
            gridView1.TopRowIndex = topRowIndex;
            gridControl1.EndUpdate();
        }

        /// <summary>
        /// Adds perp markers between the given 2 points
        /// </summary>
        /// <param name="startPt"></param>
        /// <param name="endPt"></param>
        /// <param name="minBurden"></param>
        /// <param name="drawText"></param>
        /// <param name="profileSearch">profileSearch is the user setting of how far the line extent is extended (in burden units)</param>
        private static void AddBurdenMarkers(ProfileWorkboxEntityOwner dataOwner, T3DVector startPt, T3DVector endPt, double minBurden, bool drawText, EVDelaunay faceDel, double profileSearch)
        {
            // Marks face vertices that lie within the minimum burden of the segment from startPt
            // to endPt; label visibility on the marker layer follows drawText, so distances appear
            // only when they were asked for.
            ILayer layer = dataOwner.LayerManager.LayerByID(ProfileWorkboxEntityOwner.LAYER_BURDEN_MARKERS);
            layer.ShowLabels = drawText;

            // The search band is wider than the marking limit: with a minimum burden of 3.0 and a
            // profileSearch of 1.5, vertices up to 4.5 away are returned.
            double searchDistance = minBurden * profileSearch;

            List<DistanceLineToVertexResultVal> results;
            // results may come back null, and the loop below runs only when a list was produced.
            faceDel.DistanceFromLineToVertex(searchDistance, startPt, endPt, out results);

            if (results != null)
            {
                // for each element of the result array
                foreach (DistanceLineToVertexResultVal res in results)
                {
                    // if distance < min burden and insideLine is true
                    if ((res.PerpDist <= minBurden) && (res.InsideSeg))
                    {
                        // Create a point entity at the face vertex for this element
                        PointClass aMarkPoint = new PointClass(faceDel.GetWorldPoint(res.VertexIndex), layer);
                        if (drawText)
                        {
                            double displayVal = res.PerpDist;
                            // The perpendicular distance is formatted as a length through UnitsMgr
                            // with one decimal, so 2.37 is shown as 2.4 in the display units.
                            aMarkPoint.DisplayText = UnitsMgr.DisplayStr(displayVal, UnitType.Length, "F1");
                        }
                        dataOwner.AddEntity(aMarkPoint, false);
                    }
                }
            }
        }

        // Draw the editable profile line
        private static void CreateEditableProfileLine(ProfileWorkboxEntityOwner dataOwner, SPProfile profile, bool isDevProfile)
        {
            // Every editable line goes on the edit design profile layer, whichever profile it
            // carries; IsDevProfile is what tells a development profile line from a design one.
            SPProfilePolylineClass aDLine = new SPProfilePolylineClass();
            aDLine.PolylineType = PolylineClassType.Editable;
            aDLine.Layer = dataOwner.LayerManager.LayerByID(ProfileWorkboxEntityOwner.LAYER_EDIT_DESIGN_PROFILE);
            aDLine.Profile = profile;
            aDLine.IsDevProfile = isDevProfile;
            // The coordinates are taken once, in the data owner's current burden display mode, so
            // the line shows the mode that was active when it was built.
            aDLine.CoordsList.AddRange(profile.GetEditProfileBurden(dataOwner._BurdenDisplayMode));
            dataOwner.AddEntity(aDLine, false);
        }


        /// <summary>
        /// Rebuilds the screen objects for the selected hole; it does nothing until both a hole and
        /// _Face exist.
        /// </summary>
        private void PrepareScreenObjects()
        {
            SPHole hole = SelectedHole;
            if ((hole == null) || (_Face == null))
            {
                return;
            }

            InternalPrepareScreenObjects(_DataOwner, hole, GetUserOptions(), GetAtDepth());
        }


        /// <summary>
        /// The selected index of the blasthole view radio group decides which of the three checkbox
        /// groups is read.
        /// </summary>
        private Set<ProfilePrintOptions> GetUserOptions()
        {
            return GetUserOptions(radioBlastholeView.SelectedIndex);
        }

        /// <summary>
        /// Maps the checkbox group for a view index to options; each of indexes 0, 1 and 2 has its
        /// own fifteen checkboxes that map onto the same fifteen options, so one option can be on
        /// in one view and off in another.
        /// </summary>
        private Set<ProfilePrintOptions> GetUserOptions(int selectedIndex)
        {
            Set<ProfilePrintOptions> printOptions = new Set<ProfilePrintOptions>();

            // An index outside 0 to 2 adds none of the view options, and only the shared options
            // below can be set.
            switch (selectedIndex)
            {
                case 0:
                    {
                        if (checkGradeLevel.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.GradeLevel);
                        }
                        if (checkStemmingLevel.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.StemmingLevel);
                        }
                        if (checkProfileLimits.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.ProfileLimits);
                        }
                        if (checkMinMaxBurden.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.MinMaxBurden);
                        }
                        if (checkBurdenMarker.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.BurdenMarkers);
                        }
                        if (checkFaceTriangles.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.FaceTriangles);
                        }
                        // The coloured burden checkbox maps to FaceBurdenTriangles, not to a
                        // burden option, and the same pairing holds in the other two groups.
                        if (checkColouredBurden.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.FaceBurdenTriangles);
                        }
                        if(checkHorizontalProfile.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.HorizontalProfile);
                        }
                        if (checkBurdenDistance.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.BurdenDistance);
                        }
                        if (checkFixedDevProfile.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.FixedDevProfile);
                        }
                        if (checkEditDevProfile.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.EditDevProfile);
                        }
                        if (checkFixedDesignProfile.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.FixedDesignProfile);
                        }
                        if (checkEditDesignProfile.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.EditDesignProfile);
                        }
                        if (checkStepDownBurden.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.StepDownBurden);
                        }
                        if (checkChargeTrack.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.ChargeTrack);
                        }
                        break;
                    }
                // The second group uses the same order and mapping as the first, with controls
                // suffixed 2.
                case 1:
                    {
                        if (checkGradeLevel2.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.GradeLevel);
                        }
                        if (checkStemmingLevel2.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.StemmingLevel);
                        }
                        if (checkProfileLimits2.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.ProfileLimits);
                        }
                        if (checkMinMaxBurden2.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.MinMaxBurden);
                        }
                        if (checkBurdenMarker2.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.BurdenMarkers);
                        }
                        if (checkFaceTriangles2.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.FaceTriangles);
                        }
                        if (checkColouredBurden2.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.FaceBurdenTriangles);
                        }
                        if (checkHorizontalProfile2.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.HorizontalProfile);
                        }
                        if (checkBurdenDistance2.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.BurdenDistance);
                        }
                        if (checkFixedDevProfile2.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.FixedDevProfile);
                        }
                        if (checkEditDevProfile2.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.EditDevProfile);
                        }
                        if (checkFixedDesignProfile2.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.FixedDesignProfile);
                        }
                        if (checkEditDesignProfile2.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.EditDesignProfile);
                        }
                        if (checkStepDownBurden2.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.StepDownBurden);
                        }
                        if (checkChargeTrack2.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.ChargeTrack);
                        }
                        break;
                    }
                // The third group repeats the mapping with controls suffixed 3.
                case 2:
                    {
                        if (checkGradeLevel3.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.GradeLevel);
                        }
                        if (checkStemmingLevel3.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.StemmingLevel);
                        }
                        if (checkProfileLimits3.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.ProfileLimits);
                        }
                        if (checkMinMaxBurden3.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.MinMaxBurden);
                        }
                        if (checkBurdenMarker3.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.BurdenMarkers);
                        }
                        if (checkFaceTriangles3.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.FaceTriangles);
                        }
                        if (checkColouredBurden3.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.FaceBurdenTriangles);
                        }
                        if (checkHorizontalProfile3.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.HorizontalProfile);
                        }
                        if (checkBurdenDistance3.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.BurdenDistance);
                        }
                        if (checkFixedDevProfile3.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.FixedDevProfile);
                        }
                        if (checkEditDevProfile3.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.EditDevProfile);
                        }
                        if (checkFixedDesignProfile3.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.FixedDesignProfile);
                        }
                        if (checkEditDesignProfile3.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.EditDesignProfile);
                        }
                        if (checkStepDownBurden3.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.StepDownBurden);
                        }
                        if (checkChargeTrack3.Checked)
                        {
                            printOptions.Add(ProfilePrintOptions.ChargeTrack);
                        }
                        break;
                    }
            }
            // Hole deviation data comes from one checkbox shared by every view, so it is added
            // whatever index was chosen.
            if (checkHoleDevData.Checked)
            {
                printOptions.Add(ProfilePrintOptions.HoleDevData);
            }
            // The grid option comes from the graphics control's ShowGrid state, not from a
            // checkbox, so it matches what the view currently shows.
            if (glControl.ShowGrid)
            {
                printOptions.Add(ProfilePrintOptions.ShowGrid);
            }

            return printOptions;
        }
        #endregion
    }
}
