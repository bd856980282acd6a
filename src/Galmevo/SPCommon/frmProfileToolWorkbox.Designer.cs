using System;
using System.Collections.Generic;
using Calnoza.Utils;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon
{
partial class frmProfileToolWorkbox
{
    private static void InternalPrepareScreenObjects(Printing.ProfileWorkboxEntityOwner dataOwner, SPHole selected, Set<Printing.ProfilePrintOptions> options, double atDepth)
    {
        dataOwner.ClearEntities();

        // Add hole track always
        dataOwner.AddEntity(new PolylineClass(PolylineClassType.Polyline, dataOwner.LayerManager.LayerByID(Galmevo.SPCommon.Printing.ProfileWorkboxEntityOwner.LAYER_DESIGN_TRACK),
             new T3DVector[] { selected.Coords, selected.DesignToe }), false);

        double stemVal = selected.StemmingDepth() == 0 ? selected.GetDesignData().Stemming : selected.StemmingDepth();
        double gradeVal = T3DVector.Distance3D(selected.Coords, selected.GradePt);

        // Show charge track
        if (options.Contains(Printing.ProfilePrintOptions.ChargeTrack))
        {
            foreach (CommonDesign.HoleLoadingDeck cDeck in selected.Loading.Decks)
            {
                ILayer layer = null;
                if (cDeck.ExplosiveGRID != RMLibrary.ExplResource.GRID_AIR)
                {
                    if (cDeck.IsStemming == true)
                        layer = dataOwner.LayerManager.LayerByID(Galmevo.SPCommon.Printing.ProfileWorkboxEntityOwner.LAYER_STEMMING_CHARGE);
                    else
                        layer = dataOwner.LayerManager.LayerByID(Galmevo.SPCommon.Printing.ProfileWorkboxEntityOwner.LAYER_EXPLOSIVE_CHARGE);
                }

                if (layer != null)
                {
                    dataOwner.AddEntity(new PolylineClass(PolylineClassType.Polyline, layer,
                                                new T3DVector[] { selected.GetPointDownHole(cDeck.DeckStart),
                                                                  selected.GetPointDownHole(cDeck.DeckEnd) }), false);
                }
            }
        }


        // Show grade and stemming levels
        if (options.Contains(Printing.ProfilePrintOptions.GradeLevel))
        {
            PolarVector delta1 = new PolarVector(selected.SliceDir, EVDelStruct.VECHORIZ, selected.GetDesignData().Burden / 2);
            T3DVector   gradePt = selected.ToePt;
            if (selected.GradePt != null && T3DVector.Distance3D(selected.Coords, selected.GradePt) < T3DVector.Distance3D(selected.Coords, selected.ToePt))
                gradePt = selected.GradePt;
            dataOwner.AddEntity(new TaggedLineClass(gradePt - delta1.EndPoint(), gradePt + 2 * delta1.EndPoint(),
                                                     dataOwner.LayerManager.LayerByID(Galmevo.SPCommon.Printing.ProfileWorkboxEntityOwner.LAYER_GRADE), Galmevo.SPCommon.Properties.StrResources.stProfileToolGrade), false);
        }
        if (options.Contains(Printing.ProfilePrintOptions.StemmingLevel))
        {
            T3DVector stem = selected.GetDesignPointDownHole(stemVal, options.Contains(Printing.ProfilePrintOptions.HoleDevData));
            PolarVector delta1 = new PolarVector(selected.SliceDir, EVDelStruct.VECHORIZ, selected.GetDesignData().Burden / 2);
            dataOwner.AddEntity(new TaggedLineClass(stem - delta1.EndPoint(), stem + 2 * delta1.EndPoint(),
                                                     dataOwner.LayerManager.LayerByID(Galmevo.SPCommon.Printing.ProfileWorkboxEntityOwner.LAYER_STEMMING), Galmevo.SPCommon.Properties.StrResources.stProfileToolStemming), false);
        }

        // Show fixed legal limits
        if (options.Contains(Printing.ProfilePrintOptions.ProfileLimits))
        {
            PolarVector delta = new PolarVector(selected.SliceDir, EVDelStruct.VECHORIZ - selected.Angle, selected.GetDesignData().MaxBurden);
            dataOwner.AddEntity(new TaggedLineClass(selected.Coords + delta.EndPoint(), selected.ToePt + delta.EndPoint(),
                                                    dataOwner.LayerManager.LayerByID(Galmevo.SPCommon.Printing.ProfileWorkboxEntityOwner.LAYER_PROFILE_LIMITS), 
                                                    Galmevo.SPCommon.Properties.StrResources.stProfileToolMaxTol), false);
            delta = new PolarVector(selected.SliceDir, EVDelStruct.VECHORIZ - selected.Angle, selected.GetDesignData().MinBurden);
            dataOwner.AddEntity(new TaggedLineClass(selected.Coords + delta.EndPoint(), selected.ToePt + delta.EndPoint(),
                                                    dataOwner.LayerManager.LayerByID(Galmevo.SPCommon.Printing.ProfileWorkboxEntityOwner.LAYER_PROFILE_LIMITS),
                                                    Galmevo.SPCommon.Properties.StrResources.stProfileToolMinTol), false);
        }

        // Show max and min burdens
        double maxBurden=0;
        double maxBurdenDepth=0;
        double minBurden=0;
        double minBurdenDepth=0;

        if (dataOwner._BurdenDisplayMode == BurdenValRec.BurdenType.Perpendicular) 
        {
            if (selected.DevProfile != null && options.Contains(Printing.ProfilePrintOptions.HoleDevData))
            {
                if (selected.DevProfile != null)
                    selected.DevProfile.SetMaxMinValues(out minBurden, out minBurdenDepth, out maxBurden, out maxBurdenDepth, stemVal, gradeVal);
            }
            else if (selected.BaseProfile != null)
            {
                selected.BaseProfile.SetMaxMinValues(out minBurden, out minBurdenDepth, out maxBurden, out maxBurdenDepth, stemVal, gradeVal);
            }
        }
        else 
        {
            SetAbsoluteMaxMinValues(selected, out minBurden, out minBurdenDepth, out maxBurden, out maxBurdenDepth, stemVal, gradeVal);
        }

        if (options.Contains(Printing.ProfilePrintOptions.BurdenAllDepths) || options.Contains(Printing.ProfilePrintOptions.StepDownBurden))
        {
            int count = 0;
            SPProfile editProfile = selected.DevProfile ?? selected.BaseProfile;
            if (editProfile != null) 
            {
                bool bAlternate = editProfile.EditVertBurdenArray.Count > 40; // to avoid cluttered labels, every second point is not shown when we have more than 40 points
                foreach (BurdenValRec val in editProfile.EditVertBurdenArray)
                {
                    double burden = dataOwner._BurdenDisplayMode == BurdenValRec.BurdenType.ThreeD ? val.AbsVertMinDist : val.Burden;

                    if (burden >= 0 && burden < 9999)
                    {
                        count++;
                        if (!bAlternate || (count % 2) != 1)
                        {
                            if (!options.Contains(Printing.ProfilePrintOptions.MinMaxBurden) || (Math.Abs(val.Dist - minBurdenDepth) >= 0.1 && Math.Abs(val.Dist - maxBurdenDepth) >= 0.1))
                            {
                                T3DVector pt = selected.GetDesignPointDownHole(val.Dist, options.Contains(Printing.ProfilePrintOptions.HoleDevData));
                                if (pt != null)
                                {
                                    int layerId = burden < selected.GetDesignData().MinBurden ? Galmevo.SPCommon.Printing.ProfileWorkboxEntityOwner.LAYER_LIGHT_BURDENS : Galmevo.SPCommon.Printing.ProfileWorkboxEntityOwner.LAYER_MAXMIN_BURDEN;
                                    PolarVector delta = new PolarVector(selected.SliceDir, EVDelStruct.VECHORIZ - selected.Angle, burden);
                                    dataOwner.AddEntity(new TaggedLineClass(pt, pt + delta.EndPoint(),
                                                                            dataOwner.LayerManager.LayerByID(layerId), QuateLio.UnitsMgr.DisplayStr(burden, QuateLio.UnitType.Length, "F1")), false);
                                
                                }
                            }
                        }
                    }
                }
            }
        }


        if (options.Contains(Printing.ProfilePrintOptions.MinMaxBurden) && !options.Contains(Printing.ProfilePrintOptions.BurdenAllDepths))
        {
            if (maxBurden != 0.0)
            {
                T3DVector pt = selected.GetDesignPointDownHole(maxBurdenDepth, options.Contains(Printing.ProfilePrintOptions.HoleDevData));
                if (pt != null)
                {
                    PolarVector delta = new PolarVector(selected.SliceDir, EVDelStruct.VECHORIZ - selected.Angle, maxBurden);
                    dataOwner.AddEntity(new TaggedLineClass(pt, pt + delta.EndPoint(),
                                                             dataOwner.LayerManager.LayerByID(Galmevo.SPCommon.Printing.ProfileWorkboxEntityOwner.LAYER_MAXMIN_BURDEN), QuateLio.UnitsMgr.DisplayStr(maxBurden, QuateLio.UnitType.Length, "F1")) { IsBold = true }, false);
                }
            }
            if (minBurden != 0.0)
            {
                T3DVector pt = selected.GetDesignPointDownHole(minBurdenDepth, options.Contains(Printing.ProfilePrintOptions.HoleDevData));
                if (pt != null)
                {
                    PolarVector delta = new PolarVector(selected.SliceDir, EVDelStruct.VECHORIZ - selected.Angle, minBurden);
                    dataOwner.AddEntity(new TaggedLineClass(pt, pt + delta.EndPoint(),
                                                             dataOwner.LayerManager.LayerByID(Galmevo.SPCommon.Printing.ProfileWorkboxEntityOwner.LAYER_MAXMIN_BURDEN), QuateLio.UnitsMgr.DisplayStr(minBurden, QuateLio.UnitType.Length, "F1")) { IsBold = true }, false);
               
                }
            }
        }

        if (selected.DevProfile == null)
        {
            if (selected.BaseProfile != null && selected.BaseProfile.Delaunay != null)
            {
                // Surfaces must come before burden markers so drawn behind
                if (options.Contains(Printing.ProfilePrintOptions.FaceTriangles))
                {
                    SPSurfaceClass surf = new SPSurfaceClass();
                    surf.Layer = dataOwner.LayerManager.LayerByID(Galmevo.SPCommon.Printing.ProfileWorkboxEntityOwner.LAYER_FACE_TRIANGLES);
                    surf.Delaunay = selected.BaseProfile.Delaunay as EVDelaunay;
                    surf.Holes = new List<SPHole>() { selected };
                    dataOwner.AddEntity(surf, false);
                }
                 if (options.Contains(Printing.ProfilePrintOptions.FaceBurdenTriangles))
                {
                    SPSurfaceClass surf = new SPSurfaceClass();
                    surf.Layer = dataOwner.LayerManager.LayerByID(Galmevo.SPCommon.Printing.ProfileWorkboxEntityOwner.LAYER_FACE_TRIANGLES);
                    surf.Delaunay = selected.BaseProfile.Delaunay as EVDelaunay;
                    surf.Holes = new List<SPHole>() { selected };
                    surf.ColouredBurden = true;
                    dataOwner.AddEntity(surf, false);
                }
                if (options.Contains(Printing.ProfilePrintOptions.BurdenMarkers))
                {
                    AddBurdenMarkers(dataOwner, selected.Coords, selected.ToePt, selected.GetDesignData().MinBurden, options.Contains(Printing.ProfilePrintOptions.BurdenDistance), 
                        selected.BaseProfile.Delaunay, (selected.Owner as SPBlast)?.UserSettings.ProfileSearch ?? (CommonDesign.BlastContext.Context as SPBlast)?.UserSettings.ProfileSearch ?? SPUserSettings.DEF_ProfileSearch );
                }
            }
        }
        else
        {
            if (selected.DevProfile.Delaunay != null)
            {
                // Surfaces must come before burden markers so drawn behind
                if (options.Contains(Printing.ProfilePrintOptions.FaceTriangles))
                {
                    SPSurfaceClass surf = new SPSurfaceClass();
                    surf.Layer = dataOwner.LayerManager.LayerByID(Galmevo.SPCommon.Printing.ProfileWorkboxEntityOwner.LAYER_FACE_TRIANGLES);
                    surf.Delaunay = selected.DevProfile.Delaunay as EVDelaunay;
                    surf.Holes = new List<SPHole>() { selected };
                    dataOwner.AddEntity(surf, false);
                 }
                 if (options.Contains(Printing.ProfilePrintOptions.FaceBurdenTriangles))
                {
                    SPSurfaceClass surf = new SPSurfaceClass();
                    surf.Layer = dataOwner.LayerManager.LayerByID(Galmevo.SPCommon.Printing.ProfileWorkboxEntityOwner.LAYER_FACE_TRIANGLES);
                    surf.Delaunay = selected.DevProfile.Delaunay as EVDelaunay;
                    surf.Holes = new List<SPHole>() { selected };
                    surf.ColouredBurden = true;
                    dataOwner.AddEntity(surf, false);
                 }
          
                if (options.Contains(Printing.ProfilePrintOptions.BurdenMarkers))
                    AddBurdenMarkers(dataOwner, selected.Coords, selected.ToePt, selected.GetDesignData().MinBurden, options.Contains(Printing.ProfilePrintOptions.BurdenDistance), 
                        selected.DevProfile.Delaunay, (selected.Owner as SPBlast)?.UserSettings.ProfileSearch ?? (CommonDesign.BlastContext.Context as SPBlast)?.UserSettings.ProfileSearch ?? SPUserSettings.DEF_ProfileSearch);
            }
        }

        if (selected.BaseProfile != null)
        {
            if (selected.BaseProfile.EditVertProfileCount > 0 && options.Contains(Printing.ProfilePrintOptions.EditDesignProfile))
            {
                CreateEditableProfileLine(dataOwner, selected.BaseProfile, false);
            }
            if (selected.BaseProfile.VertProfileCount > 0 && options.Contains(Printing.ProfilePrintOptions.FixedDesignProfile))
            {
                dataOwner.AddEntity(new PolylineClass(PolylineClassType.Polyline, dataOwner.LayerManager.LayerByID(Galmevo.SPCommon.Printing.ProfileWorkboxEntityOwner.LAYER_FIX_DESIGN_PROFILE),
                                                       selected.BaseProfile.GetProfileBurden(dataOwner._BurdenDisplayMode)), false);
            }
        }
        if (selected.DevProfile != null)
        {
            if (selected.DevProfile.EditVertProfileCount > 0 && options.Contains(Printing.ProfilePrintOptions.EditDevProfile))
            {
                CreateEditableProfileLine(dataOwner, selected.DevProfile, true);
            }
            if (selected.DevProfile.VertProfileCount > 0 && options.Contains(Printing.ProfilePrintOptions.FixedDevProfile))
            {
                dataOwner.AddEntity(new PolylineClass(PolylineClassType.Polyline, dataOwner.LayerManager.LayerByID(Galmevo.SPCommon.Printing.ProfileWorkboxEntityOwner.LAYER_FIX_DEV_PROFILE),
                                                       selected.DevProfile.GetProfileBurden(dataOwner._BurdenDisplayMode)), false);
            }
        }

        if (options.Contains(Printing.ProfilePrintOptions.HorizontalProfile))
        {
            T3DVector atPt = selected.GetDesignPointDownHole(atDepth, (selected.HasBoretrakData() && options.Contains(Printing.ProfilePrintOptions.HoleDevData)));
            PointClass point = new PointClass(atPt, dataOwner.LayerManager.LayerByID(Galmevo.SPCommon.Printing.ProfileWorkboxEntityOwner.LAYER_HORIZ_PROFILE));
            dataOwner.AddEntity(point, false);

            PolarVector delta1 = new PolarVector(atPt, selected.SliceDir + System.Math.PI / 2, EVDelStruct.VECHORIZ, selected.GetDesignData().Spacing);
            PolarVector delta2 = new PolarVector(atPt, selected.SliceDir - System.Math.PI / 2, EVDelStruct.VECHORIZ, selected.GetDesignData().Spacing);
            if (selected.DevProfile == null)
            {
                List<T3DVector> out_points;
                if (selected.BaseProfile != null && selected.BaseProfile.Delaunay != null)
                {
                    if ((selected.BaseProfile.Delaunay as EVDelaunay).CreateProfileSegmentNew(delta1.EndPoint(), delta2.EndPoint(), out out_points) == 0)
                    {
                        if (out_points.Count > 1)
                            dataOwner.AddEntity(new PolylineClass(PolylineClassType.Polyline, dataOwner.LayerManager.LayerByID(Galmevo.SPCommon.Printing.ProfileWorkboxEntityOwner.LAYER_HORIZ_PROFILE), out_points), false);                        
                    }
                }
            }
            else
            {
                List<T3DVector> out_points;
                if (selected.DevProfile.Delaunay != null)
                {
                    if ((selected.DevProfile.Delaunay as EVDelaunay).CreateProfileSegmentNew(delta1.EndPoint(), delta2.EndPoint(), out out_points) == 0)
                    {
                        if (out_points.Count > 1)
                            dataOwner.AddEntity(new PolylineClass(PolylineClassType.Polyline, dataOwner.LayerManager.LayerByID(Galmevo.SPCommon.Printing.ProfileWorkboxEntityOwner.LAYER_HORIZ_PROFILE), out_points), false);                        
                    }
                }
            }
        }


        if (options.Contains(Printing.ProfilePrintOptions.HoleDevData) && selected.HasBoretrakData() && (selected.Boretrack.TrakPolyline != null) && (selected.Boretrack.TrakPolyline.Count > 0))
        {
            PolylineClass trackLine = new PolylineClass(PolylineClassType.Polyline, dataOwner.LayerManager.LayerByID(Galmevo.SPCommon.Printing.ProfileWorkboxEntityOwner.LAYER_DEVIATION_TRACK));
            trackLine.CoordsList.Add(selected.Coords);
            trackLine.CoordsList.AddRange(selected.Boretrack.TrakPolyline);
            dataOwner.AddEntity(trackLine, false);
        }
        dataOwner.SelectNone();
    }
    public static void SetAbsoluteMaxMinValues(SPHole hole, out double maxBurden, out double maxBurdenDepth, out double minBurden, out double minBurdenDepth, double stemVal, double gradeVal)
    {
        minBurden = double.MaxValue;
        minBurdenDepth = 0.0;
        maxBurden = double.MinValue;
        maxBurdenDepth = 0.0;
        List<BurdenValRec> burdens = (hole.DevProfile != null) ? hole.DevProfile.EditVertBurdenArray : hole.BaseProfile?.EditVertBurdenArray ?? new List<BurdenValRec>();
        foreach (BurdenValRec val in burdens)
        {
            if (val.Dist >= stemVal && val.Dist <= gradeVal)
            {
                if (val.AbsVertMinDist < minBurden)
                {
                    minBurden = val.AbsVertMinDist;
                    minBurdenDepth = val.Dist;
                }
                if (val.AbsVertMinDist > maxBurden)
                {
                    maxBurden = val.AbsVertMinDist;
                    maxBurdenDepth = val.Dist;
                }
            }
        }
        if (minBurden == double.MaxValue)
            minBurden = 0.0;
        if (maxBurden == double.MinValue)
            maxBurden = 0.0;
    }

    private double GetAtDepth()
    {
        switch (radioBlastholeView.SelectedIndex)
        {
            case 0:
            default:
                return QuateLio.UnitsMgr.ConvertExternal(Convert.ToDouble(spinAtDepth.Value), QuateLio.UnitType.Depth);
            case 1:
                return QuateLio.UnitsMgr.ConvertExternal(Convert.ToDouble(spinAtDepth2.Value), QuateLio.UnitType.Depth);
            case 2:
                return QuateLio.UnitsMgr.ConvertExternal(Convert.ToDouble(spinAtDepth3.Value), QuateLio.UnitType.Depth);
        }
    }

    private void SetMainAdjustmentsEnabled(bool b)
    {
        radioAdjustments.Properties.Items[0].Enabled = b;
        radioAdjustments.Properties.Items[1].Enabled = b;
        radioAdjustments.Properties.Items[3].Enabled = b;
        if (!b)
            radioAdjustments.SelectedIndex = 2;
    }

    private void SetViewport()
    {
        SPHole selected = SelectedHole;
        if (selected == null)
            return;

        T3DVector midHole = T3DVector.FindIntermediate(selected.Coords, selected.ToePt, 0.5);
        PolarVector delta = new PolarVector(selected.SliceDir, EVDelStruct.VECHORIZ - selected.Angle, selected.GetDesignData().MaxBurden);
        T3DVector maxBurden = T3DVector.FindIntermediate(selected.Coords.Add(delta.EndPoint()), selected.ToePt.Add(delta.EndPoint()), 0.5);
        glControl.Viewport.WorldCentre = T3DVector.FindIntermediate(midHole, maxBurden, 0.5);
        if (radioBlastholeView.SelectedIndex == 0)
            glControl.SetViewElevSliceDir(selected.SliceDir + Math.PI / 2);
        else if (radioBlastholeView.SelectedIndex == 1)
            glControl.SetViewElevSliceDir(selected.SliceDir);
        else
            glControl.SetViewPlanDown();

        glControl.Viewport.OrthoScale = selected.Length * 1.5;
        glControl.SetupViewport();

        if (selected.HoleType != 0)
            glControl.BackColor = System.Drawing.Color.FromArgb(255, 200, 200);
        else
            glControl.BackColor = glControl.BlackBackground ? System.Drawing.Color.Black : System.Drawing.Color.White;
    }

    private void evOpenGLControl1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
        if (!_FormLoaded)
            return;
        glControl.DoPaint();
    }

    private void evOpenGLControl1_Load(object sender, EventArgs e)
    {
        _FormLoaded = true;
        glControl.SetupViewport();
    }

    private void evOpenGLControl1_Resize(object sender, EventArgs e)
    {
        if (!_FormLoaded)
            return;
        glControl.ResizeWindow();
        glControl.Invalidate();
    }

    public int GetNumTranslationViews() { _TransCheck = true; return 1; }
    public void ShowTranslationView(int view) { this.Show(); }


    private void checkbox_CheckedChanged(object sender, EventArgs e)
    {
        if (_Loading)
            return;
        RedrawScreen();
    }
    private void checkHoleDevData_CheckedChanged(object sender, EventArgs e)
    {
        if (_Loading)
            return;
        if (checkHoleDevData.Enabled)
        {
            SetProfile(checkHoleDevData.Checked && checkHoleDevData.Enabled);
            UpdateScreenData();
        }
        RedrawScreen();
    }

    private void btnMoveHoleLeft_Click(object sender, EventArgs e)
    {
        SPHole selected = SelectedHole;
        if (selected == null)
            return;
        StartTimer();
        CommonDesign.BlastContext.Context.UndoManager.MarkForEditUndo(selected);
        selected.MoveHole(_MoveDelta, selected.Bearing + Math.PI, Math.PI / 2);
        if (checkAuto.Checked)
            DoCalculate();
        UpdateScreenData();
        RedrawScreen();
    }
    private void btnMoveHoleRight_Click(object sender, EventArgs e)
    {
        SPHole selected = SelectedHole;
        if (selected == null)
            return;
        StartTimer();
        CommonDesign.BlastContext.Context.UndoManager.MarkForEditUndo(selected);
        selected.MoveHole(_MoveDelta, selected.Bearing, Math.PI / 2);
        if (checkAuto.Checked)
            DoCalculate();
        UpdateScreenData();
        RedrawScreen();
    }
    private void btnMoveHoleLeftLarge_Click(object sender, EventArgs e)
    {
        SPHole selected = SelectedHole;
        if (selected == null)
            return;
        StartTimer();
        CommonDesign.BlastContext.Context.UndoManager.MarkForEditUndo(selected);
        selected.MoveHole(_MoveDeltaLarge, selected.Bearing + Math.PI, Math.PI / 2);
        if (checkAuto.Checked)
            DoCalculate();
        UpdateScreenData();
        RedrawScreen();
    }

    private void btnMoveHoleRightLarge_Click(object sender, EventArgs e)
    {
        SPHole selected = SelectedHole;
        if (selected == null)
            return;
        StartTimer();
        CommonDesign.BlastContext.Context.UndoManager.MarkForEditUndo(selected);
        selected.MoveHole(_MoveDeltaLarge, selected.Bearing, Math.PI / 2);
        if (checkAuto.Checked)
            DoCalculate();
        UpdateScreenData();
        RedrawScreen();
    }

    private void btnMoveAngleLeft_Click(object sender, EventArgs e)
    {
        SPHole selected = SelectedHole;
        if (selected == null)
            return;
        StartTimer();
        CommonDesign.BlastContext.Context.UndoManager.MarkForEditUndo(selected);
        selected.ModifyAngle(-_AngleDelta);
        if (checkAuto.Checked)
            DoCalculate();
        UpdateScreenData();
        RedrawScreen();
    }
    private void btnMoveAngleRight_Click(object sender, EventArgs e)
    {
        SPHole selected = SelectedHole;
        if (selected == null)
            return;
        StartTimer();
        CommonDesign.BlastContext.Context.UndoManager.MarkForEditUndo(selected);
        selected.ModifyAngle(_AngleDelta);
        if (checkAuto.Checked)
            DoCalculate();
        UpdateScreenData();
        RedrawScreen();
    }
    private void btnMoveAngleLeftLarge_Click(object sender, EventArgs e)
    {
        SPHole selected = SelectedHole;
        if (selected == null)
            return;
        StartTimer();
        CommonDesign.BlastContext.Context.UndoManager.MarkForEditUndo(selected);
        selected.ModifyAngle(-_AngleDeltaLarge);
        if (checkAuto.Checked)
            DoCalculate();
        UpdateScreenData();
        RedrawScreen();
    }
    private void btnMoveAngleRightLarge_Click(object sender, EventArgs e)
    {
        SPHole selected = SelectedHole;
        if (selected == null)
            return;
        StartTimer();
        CommonDesign.BlastContext.Context.UndoManager.MarkForEditUndo(selected);
        selected.ModifyAngle(_AngleDeltaLarge);
        if (checkAuto.Checked)
            DoCalculate();
        UpdateScreenData();
        RedrawScreen();
    }

    private void btnMoveUp_Click(object sender, EventArgs e)
    {
        SPHole selected = SelectedHole;
        if (selected == null)
            return;
        StartTimer();
        CommonDesign.BlastContext.Context.UndoManager.MarkForEditUndo(selected);
        switch (radioAdjustments.SelectedIndex) {
        case 0:
            selected.ModifyCollarElevation(_MoveDelta);
            break;
        case 1:
            selected.ModifyDepth(_MoveDelta);
            break;
        case 2:
            selected.ModifySliceDir(_BearingDelta);
            SetViewport();
            break;
        case 3:
            selected.ModifyBearing(_BearingDelta);
            break;
        }
        if (checkAuto.Checked)
            DoCalculate();
        UpdateScreenData();
        RedrawScreen();
    }
}
}
