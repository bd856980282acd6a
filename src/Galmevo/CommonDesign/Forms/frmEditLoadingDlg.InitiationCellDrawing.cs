/*
 * Paints a warning look on cells whose item fails a validity check, both in the init-point grid
 * and in the rows of two lookup popups. Each handler finds the item behind the cell, tests it, and
 * when it fails fills the cell with a faint red tint, redraws the text in black and adds a bold
 * red X after it. The grid handler reads the form's _Loading.InitPoints by data source index,
 * while the popup handlers look each PickListItem up through BlastContext resources by its XRID.
 */
using Galmevo.RMLibrary;
using QuateLio;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Galmevo.WinForms;
using DialogResult = System.Windows.Forms.DialogResult;
using Control = System.Windows.Forms.Control;


namespace Galmevo.CommonDesign.Forms
{
  public partial class frmEditLoadingDlg : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck
  {
    /// <summary>
    /// Each check below tests a different column index (1, 5 or 6), so at most one of them can
    /// repaint a given cell.
    /// </summary>
    void gridISView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
    {
      // Converts the visual row handle to an index in the data source so that sorting or grouping
      // in the view does not mismatch cells and init points.
      int handle = gridISView.GetDataSourceRowIndex(e.RowHandle);
      // New-item and other rows with no backing init point yield an index outside the list and are
      // left to default drawing.
      if (handle < 0 || handle >= _Loading.InitPoints.Count)
        return;
      // Column 1 is flagged only when the selector fails both IsValidCosmos and IsCordInit;
      // passing either one keeps the default look.
      if (e.Column.AbsoluteIndex == 1 && handle < _Loading.InitPoints.Count && !_Loading.InitPoints[handle].Selector.IsValidCosmos() && !_Loading.InitPoints[handle].Selector.IsCordInit())
      {
        // An alpha of 31 out of 255 gives a red at roughly 12% opacity, so the cell's own
        // background still shows through.
        Brush b = new SolidBrush(Color.FromArgb(31, 255, 0, 0));
        e.Graphics.FillRectangle(b, e.Bounds);
        e.Graphics.DrawString(e.DisplayText, this.Font, Brushes.Black, new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));
        // The X sits one pixel past the measured text width, on the cell's top edge; for example,
        // text 40 px wide in a cell starting at X 100 puts the X at 141.
        e.Graphics.DrawString("X", new Font(this.Font, FontStyle.Bold), Brushes.Red, e.Bounds.X + e.Graphics.MeasureString(e.DisplayText, this.Font).Width + 1, e.Bounds.Y);
        // Marking the event handled stops the grid from painting its default content over the
        // custom drawing.
        e.Handled = true;
      }
      // A null Drx is not flagged; only a present Drx that fails IsValidCosmos is.
      if (e.Column.AbsoluteIndex == 5 && handle < _Loading.InitPoints.Count && _Loading.InitPoints[handle].Drx != null && !_Loading.InitPoints[handle].Drx.IsValidCosmos)
      {
        Brush b = new SolidBrush(Color.FromArgb(31, 255, 0, 0));
        e.Graphics.FillRectangle(b, e.Bounds);
        e.Graphics.DrawString(e.DisplayText, this.Font, Brushes.Black, new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));
        e.Graphics.DrawString("X", new Font(this.Font, FontStyle.Bold), Brushes.Red, e.Bounds.X + e.Graphics.MeasureString(e.DisplayText, this.Font).Width + 1, e.Bounds.Y);
        e.Handled = true;
      }
      // Column 6 follows the same rule as column 5, but applied to Primer.
      if (e.Column.AbsoluteIndex == 6 && handle < _Loading.InitPoints.Count && _Loading.InitPoints[handle].Primer != null && !_Loading.InitPoints[handle].Primer.IsValidCosmos)
      {
        Brush b = new SolidBrush(Color.FromArgb(31, 255, 0, 0));
        e.Graphics.FillRectangle(b, e.Bounds);
        e.Graphics.DrawString(e.DisplayText, this.Font, Brushes.Black, new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));
        e.Graphics.DrawString("X", new Font(this.Font, FontStyle.Bold), Brushes.Red, e.Bounds.X + e.Graphics.MeasureString(e.DisplayText, this.Font).Width + 1, e.Bounds.Y);
        e.Handled = true;
      }
    }

    void repositoryDrxLookup_CustomDrawCell(object sender, DevExpress.XtraEditors.Popup.LookUpCustomDrawCellArgs e)
    {
      if (!(e.Row is PickListItem))
        return;
      // When no resource is found for the XRID, ri is null and the popup row keeps its default
      // look.
      ISResource ri = (ISResource)BlastContext.Context.Resources.GetResource((e.Row as PickListItem).XRID);

      if (ri != null && !ri.IsValidCosmos)
      {
        Brush b = new SolidBrush(Color.FromArgb(31, 255, 0, 0));
        e.Graphics.FillRectangle(b, e.Bounds);
        e.Graphics.DrawString(e.DisplayText, this.Font, Brushes.Black, new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));
        e.Graphics.DrawString("X", new Font(this.Font, FontStyle.Bold), Brushes.Red, e.Bounds.X + e.Graphics.MeasureString(e.DisplayText, this.Font).Width + 1, e.Bounds.Y);
        e.Handled = true;
      }
    }

    void repositoryLookUpPrimer_CustomDrawCell(object sender, DevExpress.XtraEditors.Popup.LookUpCustomDrawCellArgs e)
    {
      if (!(e.Row is PickListItem))
        return;
      // Same lookup as the Drx popup, but the resource is cast to ExplResource for the primer
      // list.
      ExplResource pi = (ExplResource)BlastContext.Context.Resources.GetResource((e.Row as PickListItem).XRID);

      if (pi != null && !pi.IsValidCosmos)
      {
        Brush b = new SolidBrush(Color.FromArgb(31, 255, 0, 0));
        e.Graphics.FillRectangle(b, e.Bounds);
        e.Graphics.DrawString(e.DisplayText, this.Font, Brushes.Black, new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));
        e.Graphics.DrawString("X", new Font(this.Font, FontStyle.Bold), Brushes.Red, e.Bounds.X + e.Graphics.MeasureString(e.DisplayText, this.Font).Width + 1, e.Bounds.Y);
        e.Handled = true;
      }
    }

    /// <summary>
    /// Releases the components container only on an explicit dispose, then always calls the base
    /// form's Dispose.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
  }
}
