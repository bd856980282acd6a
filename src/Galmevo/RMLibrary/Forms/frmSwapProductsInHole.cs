/*
 * Lets the user pick a product type and then a "from" and a "to" product, and closes with OK only
 * when both are chosen and sit at different positions. Execute hands the blast's pick-list manager
 * to the form before showing it; Load then calls SetupLists, which builds both pick lists for the
 * type chosen in cbxType and fills the two combos, and any later type change rebuilds them. Items
 * whose FromCosmos flag is false are drawn with a red tint and a red X, and selecting one tints
 * the combo's background. Form position and size are saved only when the closing checks pass.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Galmevo.SPCommon;

using Calnoza.WinForms;

using DevExpress.XtraEditors.Drawing;

using SHOTPlus.Services;

using EditorButton = DevExpress.XtraEditors.Controls.EditorButton;
using ButtonPredefines = DevExpress.XtraEditors.Controls.ButtonPredefines;

namespace Galmevo.RMLibrary.Forms
{
  public partial class frmSwapProductsInHole : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck
  {
    private UserInterfacePrefsMgr _UIPrefs;
    /// <summary>
    /// Set by Execute before ShowDialog; SetupLists runs from Load and dereferences it, so it must
    /// be present by then.
    /// </summary>
    private RMPickListMgr _PickListMgr;
    /// <summary>
    /// The from and to lists come from two separate GetPickList calls with the same filter, so each
    /// combo is filled from its own list.
    /// </summary>
    private PickList _FromPick;
    private PickList _ToPick;

    /// <summary>
    /// Returns true only when the dialog closes with OK, which the closing checks allow only after
    /// valid picks. The pick lists come from the blast's products.
    /// </summary>
    public static bool Execute(IWin32Window parent, SPBlast blast)
    {
      using (var f = new frmSwapProductsInHole())
      {
        f._PickListMgr = blast.PickLists;
        if (f.ShowDialog(parent) == DialogResult.OK)
        {
          return true;
        }
      }
      return false;
    }


    public frmSwapProductsInHole()
    {
      InitializeComponent();
      _UIPrefs = new UserInterfacePrefsMgr(this);
    }


    private void frmSwapProducts_Load(object sender, EventArgs e)
    {
      _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);

      SetupLists();
    }

    private void frmSwapProducts_Shown(object sender, EventArgs e)
    {
      AnalyticsService.Instance.TrackFormView ( this );
    }


    private void SetupLists()
    {
      // Index 0 lists explosives without primers, 1 uses the GetAnyIS filter, and any other index,
      // including -1 when no type is chosen, lists primers.
      if ( cbxType.SelectedIndex == 0 )
      {
        _FromPick = _PickListMgr.GetPickList ( RMPickListMgr.GetAnyExplNoPrimers, false, false );
        _ToPick = _PickListMgr.GetPickList ( RMPickListMgr.GetAnyExplNoPrimers, false, false );
      }
      else if ( cbxType.SelectedIndex == 1 )
      {
        _FromPick = _PickListMgr.GetPickList ( RMPickListMgr.GetAnyIS, false, false );
        _ToPick = _PickListMgr.GetPickList ( RMPickListMgr.GetAnyIS, false, false );
      }
      else
      {
        _FromPick = _PickListMgr.GetPickList ( RMPickListMgr.GetPrimers, false, false );
        _ToPick = _PickListMgr.GetPickList ( RMPickListMgr.GetPrimers, false, false );
      }

      _FromPick.FillList ( cbxFromResource.Properties.Items );
      _ToPick.FillList ( cbxToResource.Properties.Items );
      // Selections are reset to -1 after refilling, so picks made for a previous type never carry
      // over and the closing checks demand new ones.
      cbxFromResource.SelectedIndex = -1;
      cbxToResource.SelectedIndex = -1;
    }

    private void frmSwapProducts_FormClosing(object sender, FormClosingEventArgs e)
    {
      // A Cancel close skips every check and does not save preferences.
      if (this.DialogResult == DialogResult.Cancel)
        return;

      // Each failed check shows a message and sets e.Cancel, which keeps the dialog open so the
      // user can correct the pick.
      if (cbxFromResource.SelectedIndex == -1)
      {
        DevExpress.XtraEditors.XtraMessageBox.Show("You must pick a \"from\" product");
        e.Cancel = true;
        return;
      }

      if (cbxToResource.SelectedIndex == -1)
      {
        DevExpress.XtraEditors.XtraMessageBox.Show("You must pick a \"to\" product");
        e.Cancel = true;
        return;
      }

      // Positions are compared rather than items, so the same index in both combos counts as the
      // same product.
      if (cbxFromResource.SelectedIndex == cbxToResource.SelectedIndex)
      {
        DevExpress.XtraEditors.XtraMessageBox.Show("You cannot swap a product to itself");
        e.Cancel = true;
        return;
      }


      var productNameFrom = (cbxFromResource.SelectedItem as PickListItem).XRID;
      var productNameTo = (cbxToResource.SelectedItem as PickListItem).XRID;



      // Reached only when every check passes, so preferences are stored just for accepted dialogs.
      _UIPrefs.Save();
    }


    #region IFormTranslationCheck
    public int GetNumTranslationViews()
    {
      return 1;
    }

    /// <summary>
    /// The single translation view is the form itself, shown modelessly.
    /// </summary>
    public void ShowTranslationView(int view)
    {
      Show();
    }
    #endregion

    private void cbxType_SelectedIndexChanged(object sender, EventArgs e)
    {
      SetupLists();
    }

    private void cbxFromResource_DrawItem(object sender, DevExpress.XtraEditors.ListBoxDrawItemEventArgs e)
    {
      // If e.Item is not a PickListItem, pick is null, pick?.FromCosmos is null, the comparison
      // with false fails, and the default drawing is used.
      var pick = (e.Item as PickListItem);

      if (pick?.FromCosmos == false)
      {
        // Alpha 31 of 255 lays a faint red wash over the item's bounds.
        using (var brush = new SolidBrush ( Color.FromArgb(31, 255, 0, 0))) // soft red
          e.Graphics.FillRectangle(brush, e.Bounds);

        var text = e.Item.ToString();
        e.Graphics.DrawString(text, this.Font, Brushes.Black, new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));
        // The X starts one pixel past the measured width of the item text, on the same top edge.
        e.Graphics.DrawString("X", new Font(this.Font, FontStyle.Bold), Brushes.Red, e.Bounds.X + e.Graphics.MeasureString(text, this.Font).Width + 1, e.Bounds.Y);

        // Handled stops the combo from drawing the item over this custom drawing.
        e.Handled = true;
      }
    }

    /// <summary>
    /// Draws items the same way as the from combo.
    /// </summary>
    private void cbxToResource_DrawItem(object sender, DevExpress.XtraEditors.ListBoxDrawItemEventArgs e)
    {
      var pick = (e.Item as PickListItem);

      if (pick?.FromCosmos == false)
      {
        using (var brush = new SolidBrush ( Color.FromArgb(31, 255, 0, 0))) // soft red
          e.Graphics.FillRectangle(brush, e.Bounds);

        var text = e.Item.ToString();
        e.Graphics.DrawString(text, this.Font, Brushes.Black, new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));
        e.Graphics.DrawString("X", new Font(this.Font, FontStyle.Bold), Brushes.Red, e.Bounds.X + e.Graphics.MeasureString(text, this.Font).Width + 1, e.Bounds.Y);

        e.Handled = true;
      }
    }

    private void cbxFromResource_SelectedIndexChanged(object sender, EventArgs e)
    {
      this.SetComboBackground(sender as DevExpress.XtraEditors.ComboBoxEdit);
    }

    private void cbxToResource_SelectedIndexChanged(object sender, EventArgs e)
    {
      this.SetComboBackground(sender as DevExpress.XtraEditors.ComboBoxEdit);
    }

    private void SetComboBackground(DevExpress.XtraEditors.ComboBoxEdit combo)
    {
      var pick = (combo?.SelectedItem as PickListItem);
      // With nothing selected pick is null and the background goes white; items with FromCosmos
      // false get an opaque red, stronger than the dropdown tint.
      combo.Properties.Appearance.BackColor = pick?.FromCosmos == false ? Color.FromArgb(255, 128, 128) : Color.White; // soft red
    }

  }
}
