// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;

namespace DevExpress.Utils
{
  /// <summary>What a ToolTipController shows: the text and title of a hint for an object, and where.</summary>
  public class ToolTipControlInfo
  {
    public ToolTipControlInfo( object obj, string text, string title, bool immediateToolTip, ToolTipIconType iconType )
    {
      Object = obj;
      Text = text;
      Title = title;
      ImmediateToolTip = immediateToolTip;
      IconType = iconType;
    }

    public object Object { get; set; }
    public string Text { get; set; }
    public string Title { get; set; }
    public bool ImmediateToolTip { get; set; }
    public ToolTipIconType IconType { get; set; }
    public ToolTipLocation ToolTipLocation { get; set; }

    /// <summary>Screen point the hint is shown at.</summary>
    public Point ToolTipPosition { get; set; } = new Point( -10000, -10000 );
  }
}
