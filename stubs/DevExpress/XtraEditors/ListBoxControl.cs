// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
  /// <summary>A list box; SortOrder Ascending keeps its items sorted by their text.</summary>
  public class ListBoxControl : ListBox, ISupportInitialize
  {
    private SortOrder _SortOrder = SortOrder.None;

    public SortOrder SortOrder
    {
      get { return _SortOrder; }
      set { _SortOrder = value; Sorted = value == SortOrder.Ascending; }
    }

    private DevExpress.Utils.AppearanceObject _Appearance;

    public DevExpress.Utils.AppearanceObject Appearance
    {
      get
      {
        if( _Appearance == null )
        {
          _Appearance = new DevExpress.Utils.AppearanceObject();
          _Appearance.Changed += ( s, e ) => _Appearance.ApplyTo( this );
        }
        return _Appearance;
      }
    }

    private ToolTip _Tip;

    /// <summary>The hint shown while the mouse rests on the list.</summary>
    public string ToolTip
    {
      get { return _Tip == null ? "" : _Tip.GetToolTip( this ); }
      set
      {
        if( _Tip == null ) _Tip = new ToolTip();
        _Tip.SetToolTip( this, value );
      }
    }

    public int ItemCount { get { return Items.Count; } }

    /// <summary>Scrolls the list so that the item at index shows.</summary>
    public void MakeItemVisible( int index )
    {
      if( index < 0 || index >= Items.Count ) return;
      int shown = System.Math.Max( 1, ClientSize.Height / System.Math.Max( 1, ItemHeight ) );
      if( index < TopIndex ) TopIndex = index;
      else if( index >= TopIndex + shown ) TopIndex = index - shown + 1;
    }

    public void BeginInit() { }
    public void EndInit() { }
  }
}
