// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
  /// <summary>
  /// One page of an XtraTabControl (its Text is the tab's caption). PageVisible false takes the
  /// page off its tab control; true puts it back where it stood.
  /// </summary>
  public class XtraTabPage : TabPage
  {
    private bool _PageVisible = true;
    private TabControl _HiddenFrom;
    private int _HiddenIndex;
    private readonly PageAppearance _Appearance = new PageAppearance();

    public XtraTabPage()
    {
      _Appearance.PageClient.Changed += ( s, e ) => _Appearance.PageClient.ApplyTo( this );
    }

    /// <summary>The page's looks; PageClient's colours are put on the page.</summary>
    public PageAppearance Appearance { get { return _Appearance; } }

    /// <summary>The hint of the page's tab header.</summary>
    public string Tooltip
    {
      get { return ToolTipText; }
      set
      {
        ToolTipText = value ?? "";
        if( Parent is TabControl tc ) tc.ShowToolTips = true;
      }
    }

    /// <summary>The icon of the hint, and the image of the tab header; only stored.</summary>
    public DevExpress.Utils.ToolTipIconType TooltipIconType { get; set; }

    public System.Drawing.Image Image { get; set; }

    public bool PageVisible
    {
      get { return _PageVisible; }
      set
      {
        if( value == _PageVisible ) return;
        _PageVisible = value;
        if( !value )
        {
          TabControl tc = Parent as TabControl;
          if( tc == null ) return;
          _HiddenFrom = tc;
          _HiddenIndex = tc.TabPages.IndexOf( this );
          tc.TabPages.Remove( this );
        }
        else if( _HiddenFrom != null )
        {
          _HiddenFrom.TabPages.Insert( Math.Min( _HiddenIndex, _HiddenFrom.TabPages.Count ), this );
          _HiddenFrom = null;
        }
      }
    }
  }
}
