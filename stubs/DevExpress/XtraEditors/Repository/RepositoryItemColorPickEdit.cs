// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;

namespace DevExpress.XtraEditors.Repository
{
  /// <summary>Settings of a ColorPickEdit; the looks-only settings are only stored.</summary>
  public class RepositoryItemColorPickEdit : RepositoryItemColorEdit
  {
    public Color AutomaticColor { get; set; } = Color.Black;

    public string AutomaticColorButtonCaption { get; set; } = "";

    public DevExpress.Utils.HorzAlignment ColorAlignment { get; set; }
    public DevExpress.XtraEditors.ColorTooltipFormat TooltipFormat { get; set; }

    public ColorDialogOptions ColorDialogOptions { get; } = new ColorDialogOptions();
  }
}
