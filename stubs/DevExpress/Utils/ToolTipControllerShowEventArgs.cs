// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;

namespace DevExpress.Utils
{
  /// <summary>What ToolTipController.ShowHint shows: a text or a SuperToolTip, for a control, placed by ToolTipLocation.</summary>
  public class ToolTipControllerShowEventArgs
  {
    public string ToolTip { get; set; } = "";
    public string Title { get; set; } = "";
    public SuperToolTip SuperTip { get; set; }
    public ToolTipType ToolTipType { get; set; }
    public ToolTipIconType IconType { get; set; }
    public ToolTipLocation ToolTipLocation { get; set; }
    public Control SelectedControl { get; set; }
    public bool AutoHide { get; set; } = true;
    public bool ShowBeak { get; set; }
    public bool Rounded { get; set; }
  }
}
