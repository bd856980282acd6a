/*
 * Shows a small floating legend that pairs each hole type's colour with its name, both read from
 * the data owner. Assigning DataOwner hides the form when the owner is null. Otherwise it shows
 * the form if the owner's visibility settings allow the legend, then sizes the form to fit its
 * rows. OnPaint draws the same rows that SetFormSize measures. A preferences manager remembers the
 * position and size on load and saves them on closing, unless _TransCheck is set.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Galmevo.SPTunnels.Classes;
using Galmevo.WinForms;
using Calnoza.WinForms;
using Galmevo.SPCommon;

namespace Galmevo.SPTunnels.Forms
{
  /// <summary>
  /// Summary description for frmHoleColourLegend.
  /// </summary>
  public class frmHoleColourLegend : FloatingForm
    {
    /// <summary>
    /// Supplies hole type names, colours and visibility settings. While it is null, OnPaint draws
    /// nothing.
    /// </summary>
    private IBaseTunnelOwner _DataOwner;
    private UserInterfacePrefsMgr _UIPrefs;
    /// <summary>
    /// When true, Load and FormClosing skip remembering and saving the window preferences.
    /// </summary>
    private bool _TransCheck;
    private IContainer components; // Required designer variable.

    public frmHoleColourLegend() {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      _UIPrefs = new UserInterfacePrefsMgr (this);
      }//----------------------------------------------------------------//
    
    private void frmHoleColourLegend_Load(object sender, System.EventArgs e) {
      if (_TransCheck) return; // for transactions don't store properties
      _UIPrefs.RememberForm (UIPrefsFormResize.PositionAndSize);
      MoveChild();
      }//----------------------------------------------------------------//
    
		#region Properties

		/// <summary>
		/// Property used to show data from the data owner
		/// </summary>
    public IBaseTunnelOwner DataOwner {
      get { return _DataOwner; }
      set {
        _DataOwner = value;
        // The form is sized even when the legend is not shown, so it already fits if it is shown
        // later.
        if (_DataOwner == null) Hide();
        else {
          if (_DataOwner.HoleVisibilityMgr.IsVisible (SPHoleVisibilityType.HoleColorLegend))
            Show (_ParentWindow);
          // SetFormSize reads _DataOwner, so it is only reached in the non-null branch.
          SetFormSize();
          }//else
        }//set
      }//---------------------------------------------------------------//

    /// <summary>
    /// Calculates the desired size of the form
    /// </summary>
    private void SetFormSize() {
		  // Measures the same layout OnPaint draws and keeps the largest row extent.
		  SizeF szBestSize = new SizeF();
      using (Graphics g = this.CreateGraphics()) {
        using (Font the_font = new Font ("Tahoma", AppUtils.UserData.asInteger ("HoleInfoFontSizeLeft", 8))) {
          SizeF CurLetSize = g.MeasureString ("X", the_font);
          // Rows start half a line height in from the top-left corner, as in OnPaint.
          PointF ptCurTextLoc = new PointF (CurLetSize.Height / 2, CurLetSize.Height / 2);

          for (int i1 = 0; i1 < ucSPTHoleTypesPrefs.NUM_HOLE_TYPES; i1++) {
            SizeF szLength = g.MeasureString (_DataOwner.SPTHoleTypeNames (i1), the_font);
            // Margin, two letter widths for the circle, then the name. For example, with X at 7 by
            // 14 and a 50-wide name, this gives 7 + 14 + 50 = 71.
            float fCurColumnWidth = ptCurTextLoc.X + CurLetSize.Width * 2 + szLength.Width;
            float fCurColumnHeight = ptCurTextLoc.Y + szLength.Height;
            szBestSize.Width = Math.Max(szBestSize.Width, fCurColumnWidth);
            szBestSize.Height = Math.Max(szBestSize.Height, fCurColumnHeight);
            // Advances by each name's measured height, while OnPaint advances by the height of
            // "X".
            ptCurTextLoc.Y += szLength.Height;
            }//for
          // Adds a trailing margin of one letter on the right and bottom.
          szBestSize.Width += CurLetSize.Width;
          szBestSize.Height += CurLetSize.Height;
          }//using
		    // Truncate drops fractional pixels, rounding the size down.
		    Size = Size.Truncate (szBestSize);
        }//using
		_UIPrefs.Save();
		}//----------------------------------------------------------------//
		#endregion //Properties
    
    protected override void OnPaint(PaintEventArgs e) {
      // There are no names or colours to draw without an owner.
      if (_DataOwner == null) return;
      using (Font the_font = new Font ("Tahoma", AppUtils.UserData.asInteger ("HoleInfoFontSizeLeft", 8))) {
        SizeF CurLetSize = e.Graphics.MeasureString ("X", the_font);
        PointF ptCurTextLoc = new PointF (CurLetSize.Height / 2, CurLetSize.Height / 2);
        // Each circle is 70% of the line height and sits at the start of its row.
        RectangleF RectangleLetSize = new RectangleF (ptCurTextLoc, new SizeF(CurLetSize.Height * 0.7f, CurLetSize.Height * 0.7f));
        Brush b1;
        for (int i1 = 0; i1 < ucSPTHoleTypesPrefs.NUM_HOLE_TYPES; i1++) {
          b1 = new SolidBrush (_DataOwner.HoleTypeColor[i1]);
          e.Graphics.FillEllipse (b1, RectangleLetSize);
          e.Graphics.DrawEllipse (Pens.Black, RectangleLetSize);
          b1.Dispose();
          // Names start two letter widths right of the circle's left edge.
          e.Graphics.DrawString (_DataOwner.SPTHoleTypeNames (i1), the_font, Brushes.Black, new PointF (ptCurTextLoc.X + CurLetSize.Width * 2, ptCurTextLoc.Y));
          ptCurTextLoc.Y += CurLetSize.Height;
          // The circle and the text move down one line together.
          RectangleLetSize.Offset (0, CurLetSize.Height);
          }//for
        }//using
      }//----------------------------------------------------------------//

    private void frmHoleColourLegend_FormClosing (object sender, FormClosingEventArgs e) {
      if (_TransCheck) return;  // for transactions don't store properties
      _UIPrefs.Save();
      }//----------------------------------------------------------------//
    
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose (bool disposing) {
      // Designer components are released only on explicit disposal.
      if (disposing && components != null) {
        components.Dispose();
        }
      base.Dispose (disposing);
      }//----------------------------------------------------------------//

    /// <summary>
    /// Sets the background colour from resources and wires the Load and FormClosing handlers.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (frmHoleColourLegend));
      this.SuspendLayout();
      // 
      // frmHoleColourLegend
      // 
      this.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject ("frmHoleColourLegend.Appearance.BackColor")));
      this.Appearance.Options.UseBackColor = true;
      resources.ApplyResources (this, "$this");
      this.Name = "frmHoleColourLegend";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler (this.frmHoleColourLegend_FormClosing);
      this.Load += new System.EventHandler (this.frmHoleColourLegend_Load);
      this.ResumeLayout (false);
      }//----------------------------------------------------------------//
    }//--------------------------------------------------------------------//
}//namespace
