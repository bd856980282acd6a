// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.Utils;

namespace DevExpress.XtraLayout
{
  /// <summary>A group of items: a caption bar (with an expand button when ExpandButtonVisible) over its items;
  /// a collapsed group shows the caption bar only.</summary>
  public class LayoutControlGroup : BaseLayoutItem
  {
    private bool _Expanded = true;
    private bool _GroupBordersVisible = true;

    public LayoutControlGroup()
    {
      Items = new LayoutGroupItemCollection( this );
    }

    internal LayoutControl RootOf { get; set; }

    public LayoutGroupItemCollection Items { get; }

    public bool Expanded
    {
      get { return _Expanded; }
      set
      {
        if( _Expanded == value ) return;
        _Expanded = value;
        Changed();
        if( value ) RaiseShowing();
      }
    }

    public bool ExpandButtonVisible { get; set; }

    public bool GroupBordersVisible { get { return _GroupBordersVisible; } set { _GroupBordersVisible = value; Changed(); } }

    public DefaultBoolean EnableIndentsWithoutBorders { get; set; } = DefaultBoolean.Default;

    public BaseLayoutItemOptionsItemText OptionsItemText { get; } = new BaseLayoutItemOptionsItemText();

    public LayoutControlItem AddItem( string text, System.Windows.Forms.Control control )
    {
      var item = new LayoutControlItem { Text = text, Control = control };
      Items.Add( item );
      return item;
    }

    /// <summary>Whether the group draws a caption bar: with borders, or always when it can be expanded.</summary>
    internal bool HasCaption { get { return GroupBordersVisible && ( TextVisible || ExpandButtonVisible ); } }
  }
}
