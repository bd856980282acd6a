/*
 * Modal editor for custom profile objects. For a single object it steps through the points of its
 * coordinate list, where the user can move, insert and delete points and place the start and end
 * markers. For a group it edits only the layer and the X, Y and Z values shared by every point.
 * Execute fills the private state before ShowDialog, and Shown loads the first entity's values
 * into the controls. The button handlers keep _CurrentPoint and the object's FocusedGrip in step
 * and redraw, and FormClosing writes the layer and group values back on OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;
using Galmevo.WinForms;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.ViewObjects;
using Galmevo.SPTunnels.Properties;

namespace Galmevo.SPTunnels.Forms
{
  public partial class frmEditCustomProfileObject: XtraForm, IFormTranslationCheck
  {
    private UserInterfacePrefsMgr _UIPrefs;
    private List<BaseEntity> _Entities;
    private CustomProfileViewObj _ViewObj;
    private IEntityOwner _EntityOwner;
    /// <summary>
    /// Index into the first entity's CoordsList of the point shown in the coordinate editor; Shown
    /// sets it to -1 in group mode, where no single point is edited.
    /// </summary>
    public int _CurrentPoint;
    /// <summary>
    /// Set only by ShowTranslationView; when true, Load and FormClosing skip restoring and saving
    /// window preferences.
    /// </summary>
    private bool _TransCheck;

    /// <summary>
    /// First selected entity, or null when it is not an SPTCustomProfileObject; in single mode it
    /// is the object being edited.
    /// </summary>
    private SPTCustomProfileObject polyline
    {
      get
      {
        return _Entities[0] as SPTCustomProfileObject;
      }
    }

    /// <summary>
    /// Returns true only when the dialog closes with OK; grip picks the point shown first, and for
    /// a single object a negative grip starts at point 0.
    /// </summary>
    public static bool Execute(IWin32Window parent, IEntityOwner owner, List<BaseEntity> entities, IViewObject viewObj, int grip)
    {
      using (frmEditCustomProfileObject Form = new frmEditCustomProfileObject())
      {
        Form._Entities = entities;
        Form.ucLayerEdit1.LayerManager = owner.LayerManager as BaseLayerManager;
        Form._ViewObj = viewObj as CustomProfileViewObj;
        Form._CurrentPoint = grip;
        Form._EntityOwner = owner;
        return Form.ShowDialog(parent) == DialogResult.OK;
      }
    }

    /// <summary>
    /// Factor applied to Z when a point is loaded into the editor; at 1 it leaves Z unchanged.
    /// </summary>
    private double _DefaultZDirection = 1;

    public frmEditCustomProfileObject()
    {
      InitializeComponent();
      _UIPrefs = new UserInterfacePrefsMgr(this);
    }

    private void frmEditPolyline_Load(object sender, EventArgs e)
    {
      if (_TransCheck)
        return;
      _UIPrefs.RememberForm(UserInterfacePrefsMgr.FIXED_SIZE);
    }

    private void frmEditPolyline_FormClosing(object sender, FormClosingEventArgs e)
    {
      // _Entities is null when the form was opened by ShowTranslationView, so nothing is saved or
      // written back then.
      if ((_Entities == null) || _TransCheck)
        return;
      _UIPrefs.Save();

      if (DialogResult == DialogResult.OK)
      {
        foreach (SPTCustomProfileObject polY in _Entities)
        {
          if (!ucLayerEdit1.Mixed)
            polY.Layer = ucLayerEdit1.Layer;

          // Coordinates go into every point of every object only in group mode, and only for axes
          // the user left unmixed; single-object edits were already written by
          // ucCoordsEdit1_Leave.
          if (_Entities.Count > 1)
          {
            for (int i = 0; i < _Entities.Count; i++)
            {
              if (_Entities[i] is SPTCustomProfileObject)
              {

                foreach (T3DVector vec in (_Entities[i] as SPTCustomProfileObject).CoordsList)
                {
                  if (!ucCoordsEdit1.editX.Mixed)
                    vec.X = ucCoordsEdit1.X;
                  if (!ucCoordsEdit1.editY.Mixed)
                    vec.Y = ucCoordsEdit1.Y;
                  if (!ucCoordsEdit1.editZ.Mixed)
                    vec.Z = ucCoordsEdit1.Z;
                }
              }
            }
          }
        }
      }

      // Runs on OK and Cancel alike, so the highlighted grip is cleared however the dialog closes.
      foreach (SPTCustomProfileObject polY in _Entities)
      {
        polY.FocusedGrip = -1;
        polY.InvalidateDisplay();
      }
    }

    private void frmEditPolyline_Shown(object sender, EventArgs e)
    {
      WinForms.UIEditControlsMgr.SetUIEditors(this);
      if (_Entities == null)
        return;

      if (_Entities.Count > 0 && _Entities[0] is SPTCustomProfileObject)
      {
        if (_Entities.Count > 1)
        {
          Text = strResources.stEditGroupProfileObjects;
          btnPrev.Enabled = false;
          btnNext.Enabled = false;
          btnAdd.Enabled = false;
          btnDelete.Enabled = false;
          // Group mode shows the first object's first point, then marks an axis mixed when any
          // point of the other objects differs from it by more than 0.001; e.g. X values 10.0 and
          // 10.0005 stay unmixed, 10.0 and 10.01 become mixed.
          _CurrentPoint = -1;

          ucCoordsEdit1.X = polyline.CoordsList[0].X;
          ucCoordsEdit1.Y = polyline.CoordsList[0].Y;
          ucCoordsEdit1.Z = polyline.CoordsList[0].Z;

          for (int i = 1; i < _Entities.Count; i++)
          {
            if (_Entities[i] is SPTCustomProfileObject)
            {
              foreach (T3DVector vec in (_Entities[i] as SPTCustomProfileObject).CoordsList)
              {
                if (Math.Abs(vec.X - ucCoordsEdit1.X) > 0.001)
                  ucCoordsEdit1.editX.Mixed = true;
                if (Math.Abs(vec.Y - ucCoordsEdit1.Y) > 0.001)
                  ucCoordsEdit1.editY.Mixed = true;
                if (Math.Abs(vec.Z - ucCoordsEdit1.Z) > 0.001)
                  ucCoordsEdit1.editZ.Mixed = true;
              }
            }
          }
        }
        else
        {
          if (_CurrentPoint < 0)
            _CurrentPoint = 0;

          Text = strResources.stEditProfile;
        }

        if (_CurrentPoint > -1)
        {
          ucCoordsEdit1.X = polyline.CoordsList[_CurrentPoint].X;
          ucCoordsEdit1.Y = polyline.CoordsList[_CurrentPoint].Y;
          ucCoordsEdit1.Z = polyline.CoordsList[_CurrentPoint].Z;
        }

        ucLayerEdit1.Layer = polyline.Layer;
        // The layer editor shows mixed when any other object's layer differs from the first one's.
        for (int i = 1; i < _Entities.Count; i++)
        {
          if ((_Entities[i] as SPTCustomProfileObject).Layer != polyline.Layer)
          {
            ucLayerEdit1.Mixed = true;
          }
        }

        polyline.FocusedGrip = _CurrentPoint;
      }
      UpdateButtons();
    }

    private void UpdateButtons()
    {
      if (polyline == null || _Entities.Count > 1)
      {
        btnPrev.Enabled = false;
        btnNext.Enabled = false;
        btnDelete.Enabled = false;
        btnAdd.Enabled = false;
        labelPointNofM.Visible = false;
      }
      else
      {
        btnPrev.Enabled = true;
        btnNext.Enabled = true;
        // Delete needs more than three points, so this button never takes a profile below three.
        btnDelete.Enabled = PointCount() > 3;
        btnAdd.Enabled = true;

        // The point index is shown 1-based: _CurrentPoint 0 with 5 points reads as point 1 of 5.
        labelPointNofM.Text = String.Format(strResources.stPointNofM, _CurrentPoint + 1, PointCount());

        polyline.InvalidateDisplay();
        _EntityOwner.RefreshViews();
      }
    }

    private void UpdateCoords()
    {
      if (_CurrentPoint >= 0 && _CurrentPoint < PointCount())
      {
        ucCoordsEdit1.X = polyline.CoordsList[_CurrentPoint].X;
        ucCoordsEdit1.Y = polyline.CoordsList[_CurrentPoint].Y;
        ucCoordsEdit1.Z = (polyline.CoordsList[_CurrentPoint].Z * _DefaultZDirection);
      }
    }

    private int PointCount()
    {
      return polyline.CoordsList.Count;
    }

    private void btnPrev_Click(object sender, EventArgs e)
    {
      // Steps back with wrap-around: from point 0 of 5 it goes to point 4.
      _CurrentPoint--;
      if (_CurrentPoint < 0)
        _CurrentPoint = PointCount() - 1;

      polyline.FocusedGrip = _CurrentPoint;
      UpdateCoords();
      UpdateButtons();
    }

    private void btnNext_Click(object sender, EventArgs e)
    {
      // Steps forward with wrap-around: from point 4 of 5 it returns to 0.
      _CurrentPoint++;
      if (_CurrentPoint > PointCount() - 1)
        _CurrentPoint = 0;

      polyline.FocusedGrip = _CurrentPoint;
      UpdateCoords();
      UpdateButtons();
    }

    private void btnDelete_Click(object sender, EventArgs e)
    {
      if (PointCount() == 1)
        return;
      polyline.AtDelete(_CurrentPoint);

      // Deleting the last point leaves the index one past the end, so it is clamped; e.g. deleting
      // index 3 of 4 points leaves 3 points and selects index 2.
      if (_CurrentPoint > PointCount() - 1)
        _CurrentPoint = PointCount() - 1;

      polyline.FocusedGrip = _CurrentPoint;
      UpdateCoords();
      UpdateButtons();
    }

    private void btnAdd_Click(object sender, EventArgs e)
    {
      // A copy of the current point is inserted at the current index, so the original moves up by
      // one and the selection lands on the copy, which has identical coordinates.
      T3DVector vector = new T3DVector(polyline.CoordsList[_CurrentPoint]);
      polyline.CoordsList.Insert(_CurrentPoint, vector);
      // Markers at or after the insertion index shift up so they keep pointing at the same
      // vertices; e.g. with _CurrentPoint 2, a StartPoint of 2 becomes 3.
      if (polyline.StartPoint >= _CurrentPoint)
        polyline.StartPoint++;
      if (polyline.EndPoint >= _CurrentPoint)
        polyline.EndPoint++;

      if (_CurrentPoint > PointCount() - 1)
        _CurrentPoint = PointCount() - 1;

      polyline.FocusedGrip = _CurrentPoint;
      UpdateCoords();

      UpdateButtons();
    }

    private void ucCoordsEdit1_Leave(object sender, EventArgs e)
    {
      // Only single-object mode writes into the focused point when focus leaves the editor; the
      // values go into the object's own point at once, before OK or Cancel is chosen. Group values
      // are applied in FormClosing instead.
      if (_Entities.Count < 2)
      {
        if (_CurrentPoint >= 0 && _CurrentPoint < PointCount())
        {
          polyline.CoordsList[_CurrentPoint].X = ucCoordsEdit1.X;
          polyline.CoordsList[_CurrentPoint].Y = ucCoordsEdit1.Y;
          polyline.CoordsList[_CurrentPoint].Z = ucCoordsEdit1.Z;
        }

        polyline.InvalidateDisplay();
        _EntityOwner.RefreshViews();
      }
    }

    public int GetNumTranslationViews()
    {
      return 1;
    }

    public void ShowTranslationView(int view)
    {
      // Opens non-modally with no entities, for translation checks; the flag keeps Load and
      // FormClosing from touching preferences.
      _TransCheck = true;
      Show();
    }

    private void btnLeftMarker_Click(object sender, EventArgs e)
    {
      if (_Entities.Count == 1)
      {
        // Start and end markers never share a point: moving the start onto the end's point clears
        // the end to -1.
        if (polyline.EndPoint == _CurrentPoint)
          polyline.EndPoint = -1;
        polyline.StartPoint = _CurrentPoint;
        polyline.InvalidateDisplay();
        _EntityOwner.RefreshViews();
        UpdateCoords();
        UpdateButtons();
      }
    }

    private void btnRightMarker_Click(object sender, EventArgs e)
    {
      if (_Entities.Count == 1)
      {
        // Mirror of btnLeftMarker_Click: putting the end on the start's point clears the start to
        // -1.
        if (polyline.StartPoint == _CurrentPoint)
          polyline.StartPoint = -1;
        polyline.EndPoint = _CurrentPoint;
        polyline.InvalidateDisplay();
        _EntityOwner.RefreshViews();
        UpdateCoords();
        UpdateButtons();
      }
    }
  }
}
