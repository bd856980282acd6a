// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraBars
{
  /// <summary>
  /// The common base of the button items (plain and check buttons). Pressed items of one manager that share
  /// a GroupIndex other than 0 form a radio group: pressing one releases the others, and a click on the
  /// pressed one leaves it pressed unless AllowAllUp is set.
  /// </summary>
  public class BarBaseButtonItem : BarItem
  {
    public int GroupIndex { get; set; }

    public bool AllowAllUp { get; set; }

    /// <summary>Whether the item is pressed (Down of a check button, Checked of a check item).</summary>
    internal virtual bool IsPressed { get { return false; } set { } }

    /// <summary>Whether a click on the item may release it (not when it is the pressed item of a group without AllowAllUp).</summary>
    protected bool MayRelease { get { return GroupIndex == 0 || AllowAllUp || !IsPressed; } }

    /// <summary>Releases the other items of the item's group; called when the item was pressed.</summary>
    protected void ReleaseGroup()
    {
      if( GroupIndex == 0 || Manager == null ) return;
      foreach( BarItem item in Manager.Items )
      {
        BarBaseButtonItem other = item as BarBaseButtonItem;
        if( other != null && other != this && other.GroupIndex == GroupIndex && other.IsPressed ) other.IsPressed = false;
      }
    }
  }
}
