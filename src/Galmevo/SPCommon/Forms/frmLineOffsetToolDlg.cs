#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Calnoza.WinForms;

using DevExpress.XtraEditors;

using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.SPCommon.Properties;
using Galmevo.SPCommon.Tools;
using QuateLio;
using Galmevo.WinForms;

using SHOTPlus.Services;

#endregion

namespace Galmevo.SPCommon.Forms
{
  /// <summary>
  /// The Line Offset Tool DlgForm.
  /// The main form for this tool when it is activated.
  /// Allow users to create offset lines from the currently selected lines.
  /// </summary>
  public class frmLineOffsetToolDlg : XtraForm, INotifyObserver, IFormTranslationCheck
  {
    #region Private fields

    private EVPolyline _CreatedLine;
    private readonly SPBlast _Blast;
    private readonly LineOffsetTool _Tool;
    private readonly UserInterfacePrefsMgr _UIPrefs;
    private bool _Updating;
    private bool _TransCheck;

    #endregion Private fields

    #region Public properties

    /// <summary>
    /// Gets the selected layer.
    /// </summary>
    /// <value>
    /// The selected layer.
    /// </value>
    public ILayer SelectedLayer => _Blast.LayerManager.DefaultLayer;

    #endregion Public properties

    /// <summary>
    /// Initializes a new instance of the <see cref="frmLineOffsetToolDlg"/> class
    /// used by the WinForms designer.
    /// </summary>
    public frmLineOffsetToolDlg()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="frmLineOffsetToolDlg"/> class
    /// </summary>
    public frmLineOffsetToolDlg(SPBlast blast, BaseTool tool)
      : this()
    {
      _UIPrefs = new UserInterfacePrefsMgr(this);
      _Blast = blast;
      _Tool = tool as LineOffsetTool;
    }

    #region Private methods

    #region Event handlers

    /// <summary>
    /// Handles the Load event of the frmLineOffsetToolDlg control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
    private void frmLineOffsetToolDlg_Load(object sender, EventArgs e)
    {
      // In translation-check mode the form is shown only for its layout, so registering as an
      // observer and setting up the tool are skipped. FormClosing bails out on the same flag.
      if (_TransCheck)
      {
        return;
      }

      _UIPrefs.RememberForm(UserInterfacePrefsMgr.FIXED_SIZE);
      UIEditControlsMgr.SetUIEditors(this);
      NotificationMgr.RegisterObserver(this);

      // Set up controls
      _Updating = true;
      // The burden is held in internal units; the Offset setter converts it to the display measure
      // unit before it reaches the spin editor.
      Offset = _Blast.SPDesignData.HoleDefaults.PrimaryDesignData().Burden;
      labelUnitStr1.Text = UnitsMgr.UnitStr(UnitType.Length);

      _Tool.UseMouse = radioUseMouse.Checked;
      _Updating = false;
      UpdateEnableState();
    }

    private void frmLineOffsetToolDlg_Shown(object sender,
                                            EventArgs e)
    {
      AnalyticsService.Instance.TrackFormView(this);
    }

    private void frmLineOffsetToolDlg_FormClosing(object sender,
                                                  FormClosingEventArgs e)
    {
      if (_TransCheck)
      {
        return;
      }

      if (_Tool == null)
      {
        return;
      }

      // While the tool is still active, closing only ends the tool and hides the form; the close
      // is cancelled so the same instance can be shown again. The observer is unregistered only on
      // the later close that happens once the tool reports IsClosing.
      if (!_Tool.IsClosing)
      {
        _Tool.Close();
        e.Cancel = true;
        Hide();
        Owner.Focus();
      }
      else
      {
        NotificationMgr.UnRegisterObserver(this);
      }

      _UIPrefs.Save();
    }

    /// <summary>
    /// Gets or sets the offset.
    /// </summary>
    /// <value>
    /// The offset.
    /// </value>
    private double Offset
    {
      // The spin editor shows display units, so the value is converted back to internal units.
      // Every offset passed to CalculateEntity is in internal units.
      get => Convert.ToDouble(spinOffset.Value).ConvertExternal(UnitType.Length);
      set => spinOffset.EditValue = value.Convert(UnitType.Length);
    }

    /// <summary>
    /// Handles the Click event of the btnAdd control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
    private void btnAdd_Click(object sender,
                              EventArgs e)
    {
      if (_CreatedLine != null)
      {
        // Add entity to blast
        AddEntity();

        // After an add, the preview is rebuilt from the current selection, so pressing Add again
        // stacks another line at the same offset. Only plain polylines count; polygons and other
        // entity types are ignored.
        _Tool.SnappedTo = _Blast.Selected().OfType<PolylineClass>().Where(x => x.PolylineType == PolylineClassType.Polyline).FirstOrDefault();
        if (_Tool.SnappedTo != null)
        {
          CalculateEntity(_Tool.SnappedTo, Offset, checkBuildRight.Checked);
        }
        UpdateEnableState();
      }
    }

    /// <summary>
    /// Modal - Handles the Click event of the btnClose control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void btnClose_Click(object sender,
                                EventArgs e)
    {
      Close();
    }

    /// <summary>
    /// Updates the enable state.
    /// </summary>
    private void UpdateEnableState()
    {
      bool add = radioAddManually.Checked;
      panelControl1.Enabled = add;
      // Add is enabled only when exactly one plain polyline is selected; zero or several disables
      // it.
      btnAdd.Enabled = _Blast.Selected().OfType<PolylineClass>().Where(x => x.PolylineType == PolylineClassType.Polyline).Count() == 1;
      labelInstructions.Visible = radioUseMouse.Checked;
      labelOffsetDistance.Visible = radioUseMouse.Checked;
    }

    /// <summary>
    /// Clears the entity.
    /// </summary>
    public void ClearEntity()
    {
      _CreatedLine = null;
      labelInstructions.Text = StrResources.stLineOffsetToolInstructions;
      NotificationMgr.PostNotification(new NotificationDisplayPolygon(null, Color.Red));
    }

    /// <summary>
    /// Sets the offset distance label.
    /// </summary>
    /// <param name="d">The offset distance.</param>
    public void SetOffsetDistanceLabel(double d)
    {
      labelOffsetDistance.Text = UnitsMgr.DisplayStrWithUnits(d, UnitType.Length, "F1");
    }

    /// <summary>
    /// Updates the status.
    /// </summary>
    public void UpdateStatus()
    {
      // The instruction text is chosen by state: nothing snapped, then tool active, otherwise
      // empty.
      if (_Tool.SnappedTo == null)
      {
        labelInstructions.Text = StrResources.stLineOffsetToolInstructions;
        return;
      }

      if (_Tool.Active)
      {
        labelInstructions.Text = StrResources.stLineOffsetToolInstructions1;
        return;
      }

      labelInstructions.Text = string.Empty;
    }

    /// <summary>
    /// Calculates the entity.
    /// </summary>
    public void CalculateEntity(PolylineClass polyline, double distance, bool buildRight)
    {
      if (polyline == null)
      {
        _CreatedLine = null;
      }
      else
      {
        // A polygon is passed as closed so the offset follows the closing segment too. CreateLine
        // may return null, which clears the preview below.
        _CreatedLine = PolylineOffset.CreateLine(new EVPolyline(polyline.PolylineType == PolylineClassType.Polygon, polyline.CoordsList), distance, buildRight);
      }

      if (_CreatedLine == null)
      {
        // Posting a null polyline list removes any preview drawn earlier.
        NotificationMgr.PostNotification(new NotificationDisplayPolygon(null, Color.Red));
      }
      else
      {
        NotificationMgr.PostNotification(new NotificationDisplayPolygon(new List<EVPolyline>() { _CreatedLine }, Color.Red));
      }
    }

    /// <summary>
    /// Adds the entity.
    /// </summary>
    public void AddEntity()
    {
      if (_CreatedLine == null)
      {
        return;
      }

      // The whole add is one undo transaction, so a single Ctrl+Z removes the new line.
      _Blast.UndoManager.BeginTransaction(StrResources.stLineOffsetAddLine);
      // The new line goes onto the blast's default layer.
      PolylineClass createdLine = new PolylineClass(PolylineClassType.Polyline, SelectedLayer, _CreatedLine.CoordsList);

      // The selection is cleared before the add, and NotificationSelectionChanged is posted
      // afterwards so observers pick up the change.
      _Blast.SelectNone();
      _Blast.AddEntity(createdLine, false);
      _Blast.UndoManager.MarkForAddUndo(createdLine);
      createdLine.InvalidateDisplay();
      _Blast.UndoManager.CommitTransaction();
      // Invalidation, view refresh and notifications come after the commit, so redraws see the
      // finished state.
      _Blast.Invalidate(SPInvalidationSet.INVLD_ADDDELETE);

      _Blast.RefreshViews(false);

      NotificationMgr.PostNotification(new NotificationProjectChanged());
      NotificationMgr.PostNotification(new NotificationSelectionChanged());

      // The pending line is cleared after it is added so a second Add click cannot insert the same
      // line twice.
      _CreatedLine = null;
      NotificationMgr.PostNotification(new NotificationDisplayPolygon(null, Color.Red));
    }

    /// <summary>
    /// Checks the use mouse radio button handling.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The EventArgs.</param>
    private void checkUseMouse_CheckedChanged(object sender,
                                                EventArgs e)
    {
      _Tool.UseMouse = radioUseMouse.Checked;
      if (radioUseMouse.Checked)
      {
        labelInstructions.Text = StrResources.stLineOffsetToolInstructions;
      }
      UpdateEnableState();
    }

    /// <summary>
    /// Checks the add manually radio button handling.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The EventArgs.</param>
    private void checkAddManually_CheckedChanged(object sender,
                           EventArgs e)
    {
      // Both radio buttons share group 1, so one change fires both handlers. This one does the
      // reset; the guard only skips it during Load.
      if (_Updating)
      {
        return;
      }

      // Switching mode drops the snapped line, the selection and the preview, so nothing from the
      // other mode carries over.
      _Blast.SelectNone();
      _Tool.SnappedTo = null;
      _Tool.UseMouse = radioUseMouse.Checked;
      _CreatedLine = null;
      _Blast.RefreshViews(false);
      NotificationMgr.PostNotification(new NotificationDisplayPolygon(null, Color.Red));
      UpdateEnableState();
    }

    /// <summary>
    /// Spin sizes the edit value changed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The EventArgs.</param>
    private void spinOffset_EditValueChanged(object sender,
                                             EventArgs e)
    {
      if (_Updating)
      {
        return;
      }

      // With no snapped line, CalculateEntity clears the preview instead of failing.
      CalculateEntity(_Tool.SnappedTo, Offset, checkBuildRight.Checked);
      UpdateEnableState();
    }

    /// <summary>
    /// Checks the build right CheckedChanged.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The EventArgs.</param>
    private void checkBuildRight_CheckedChanged(object sender,
                                                EventArgs e)
    {
      if (_Updating)
      {
        return;
      }

      CalculateEntity(_Tool.SnappedTo, Offset, checkBuildRight.Checked);
      UpdateEnableState();
    }

    /// <summary>
    /// Frms the close dialog key press.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The KeyPressEventArgs instance containing the event data.</param>
    private void frmLineOffsetToolDlg_KeyPress(object sender,
                                               KeyPressEventArgs e)
    {
      // Ctrl+Z
      if ((e.KeyChar == 26) && IsControlDown())
      {
        // The undo is followed by a refresh and the tool cancelling its entry, so a preview is not
        // left over a line that was just removed.
        _Blast.UndoManager.Undo();
        _Blast.RefreshViews(false);
        NotificationMgr.PostNotification(new NotifyOwnerRefreshed(_Blast));

        _Tool.OnCancelEntry(false);
        NotificationMgr.PostNotification(new NotificationDisplayPolygon(null, Color.Red));
      }
    }

    /// <summary>
    /// Determines whether [is control down].
    /// </summary>
    /// <returns></returns>
    public bool IsControlDown()
    {
      return (Control.ModifierKeys & Keys.Control) != 0;
    }

    /// <summary>
    /// Handles the Notification of the INotifyObserver control.
    /// </summary>
    /// <param name="anObject">A NotifyMessage.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "arg has been checked")]
    public void Notification(NotificationMessage anObject)
    {
      if (anObject is NotifyOwnerRefreshed)
      {
        UpdateEnableState();
      }
      else if (anObject is NotificationSelectionChanged)
      {
        // In manual mode the preview is recalculated from the current snapped line. In mouse mode
        // the tool handles the selection change itself.
        if (radioAddManually.Checked)
        {
          CalculateEntity(_Tool.SnappedTo, Offset, checkBuildRight.Checked);
        }
        else
        {
          _Tool.SelectionChanged();
        }
        UpdateEnableState();
      }
      else if (anObject is NotifyPreferencesUpdated)
      {
        labelUnitStr1.Text = UnitsMgr.UnitStr(UnitType.Length);
      } // if..else
    } // Notification

    /// <summary>
    /// Return the number of views that have translation checks.
    /// </summary>
    /// <returns>The number of window views are on screen when displaying for translation checks.</returns>
    /// <remarks>
    /// If there are no multi-step windows then just return false.
    /// </remarks>
    public int GetNumTranslationViews()
    {
      return 1;
    }

    /// <summary>
    /// Show the specified translation check view.
    /// </summary>
    /// <param name="view">The view of the specific translation check needed.</param>
    /// <remarks>
    /// Each window must not show the dialog itself. It must not be modal.
    /// </remarks>
    public void ShowTranslationView(int view)
    {
      // This flag makes Load and FormClosing skip their normal work, so the form can be shown
      // without the tool and then closed for real.
      _TransCheck = true; // flag to prevent model dlg being cancelled.
      Show();
    }

    #endregion Event handlers

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">
    /// true if managed resources should be disposed;
    /// otherwise, false.
    /// </param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    #endregion Private methods

    #region Windows Forms Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(frmLineOffsetToolDlg));
      btnClose = new SimpleButton();
      checkBuildRight = new CheckEdit();
      spinOffset = new SpinEdit();
      labelUnitStr1 = new LabelControl();
      btnAdd = new SimpleButton();
      radioAddManually = new CheckEdit();
      radioUseMouse = new CheckEdit();
      panelControl1 = new PanelControl();
      labelInstructions = new LabelControl();
      labelOffsetDistance = new LabelControl();
      ((ISupportInitialize)checkBuildRight.Properties).BeginInit();
      ((ISupportInitialize)spinOffset.Properties).BeginInit();
      ((ISupportInitialize)radioAddManually.Properties).BeginInit();
      ((ISupportInitialize)radioUseMouse.Properties).BeginInit();
      ((ISupportInitialize)panelControl1).BeginInit();
      panelControl1.SuspendLayout();
      SuspendLayout();
      // 
      // btnClose
      // 
      resources.ApplyResources(btnClose, "btnClose");
      btnClose.DialogResult = DialogResult.Cancel;
      btnClose.Name = "btnClose";
      btnClose.Click += btnClose_Click;
      // 
      // checkBuildRight
      // 
      resources.ApplyResources(checkBuildRight, "checkBuildRight");
      checkBuildRight.Name = "checkBuildRight";
      checkBuildRight.Properties.Caption = resources.GetString("checkBuildRight.Properties.Caption");
      checkBuildRight.CheckedChanged += checkBuildRight_CheckedChanged;
      // 
      // spinOffset
      // 
      resources.ApplyResources(spinOffset, "spinOffset");
      spinOffset.Name = "spinOffset";
      spinOffset.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinOffset.Properties.Buttons")))) });
      spinOffset.Tag = "MEASURE";
      spinOffset.EditValueChanged += spinOffset_EditValueChanged;
      // 
      // labelUnitStr1
      // 
      resources.ApplyResources(labelUnitStr1, "labelUnitStr1");
      labelUnitStr1.Name = "labelUnitStr1";
      // 
      // btnAdd
      // 
      resources.ApplyResources(btnAdd, "btnAdd");
      btnAdd.Name = "btnAdd";
      btnAdd.Click += btnAdd_Click;
      // 
      // radioAddManually
      // 
      resources.ApplyResources(radioAddManually, "radioAddManually");
      radioAddManually.Name = "radioAddManually";
      radioAddManually.Properties.Caption = resources.GetString("radioAddManually.Properties.Caption");
      radioAddManually.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
      radioAddManually.Properties.RadioGroupIndex = 1;
      radioAddManually.TabStop = false;
      radioAddManually.CheckedChanged += checkAddManually_CheckedChanged;
      // 
      // radioUseMouse
      // 
      resources.ApplyResources(radioUseMouse, "radioUseMouse");
      radioUseMouse.Name = "radioUseMouse";
      radioUseMouse.Properties.Caption = resources.GetString("radioUseMouse.Properties.Caption");
      radioUseMouse.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
      radioUseMouse.Properties.RadioGroupIndex = 1;
      radioUseMouse.CheckedChanged += checkUseMouse_CheckedChanged;
      // 
      // panelControl1
      // 
      panelControl1.Controls.Add(spinOffset);
      panelControl1.Controls.Add(checkBuildRight);
      panelControl1.Controls.Add(labelUnitStr1);
      panelControl1.Controls.Add(btnAdd);
      resources.ApplyResources(panelControl1, "panelControl1");
      panelControl1.Name = "panelControl1";
      // 
      // labelInstructions
      // 
      labelInstructions.Appearance.Options.UseTextOptions = true;
      labelInstructions.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      resources.ApplyResources(labelInstructions, "labelInstructions");
      labelInstructions.Name = "labelInstructions";
      // 
      // labelOffsetDistance
      // 
      resources.ApplyResources(labelOffsetDistance, "labelOffsetDistance");
      labelOffsetDistance.Name = "labelOffsetDistance";
      // 
      // frmLineOffsetToolDlg
      // 
      resources.ApplyResources(this, "$this");
      AutoScaleMode = AutoScaleMode.Font;
      CancelButton = btnClose;
      Controls.Add(labelOffsetDistance);
      Controls.Add(labelInstructions);
      Controls.Add(panelControl1);
      Controls.Add(radioUseMouse);
      Controls.Add(radioAddManually);
      Controls.Add(btnClose);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      IconOptions.ShowIcon = false;
      KeyPreview = true;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "frmLineOffsetToolDlg";
      ShowInTaskbar = false;
      FormClosing += frmLineOffsetToolDlg_FormClosing;
      Load += frmLineOffsetToolDlg_Load;
      Shown += frmLineOffsetToolDlg_Shown;
      KeyPress += frmLineOffsetToolDlg_KeyPress;
      ((ISupportInitialize)checkBuildRight.Properties).EndInit();
      ((ISupportInitialize)spinOffset.Properties).EndInit();
      ((ISupportInitialize)radioAddManually.Properties).EndInit();
      ((ISupportInitialize)radioUseMouse.Properties).EndInit();
      ((ISupportInitialize)panelControl1).EndInit();
      panelControl1.ResumeLayout(false);
      panelControl1.PerformLayout();
      ResumeLayout(false);
      PerformLayout();
    }

    void IFormTranslationCheck.Hide()
    {
      Hide();
    }

    void IFormTranslationCheck.Close()
    {
      Close();
    }

    Point IFormTranslationCheck.Location { get => Location; set => Location = value; }

    #endregion Windows Forms Designer generated code

    private System.ComponentModel.IContainer components;
    private DevExpress.XtraEditors.SimpleButton btnClose;
    private DevExpress.XtraEditors.CheckEdit checkBuildRight;
    private DevExpress.XtraEditors.SpinEdit spinOffset;
    private DevExpress.XtraEditors.LabelControl labelUnitStr1;
    private DevExpress.XtraEditors.SimpleButton btnAdd;
    private DevExpress.XtraEditors.CheckEdit radioAddManually;
    private DevExpress.XtraEditors.CheckEdit radioUseMouse;
    private DevExpress.XtraEditors.PanelControl panelControl1;
    private DevExpress.XtraEditors.LabelControl labelInstructions;
    private DevExpress.XtraEditors.LabelControl labelOffsetDistance;
  } // class frmLineOffsetToolDlg
} // namespace Galmevo.SPCommon.Forms
