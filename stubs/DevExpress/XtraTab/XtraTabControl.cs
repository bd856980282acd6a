// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
  /// <summary>A tab control of XtraTabPages; SelectedPageChanged tells which page is now shown.</summary>
  public class XtraTabControl : TabControl, ISupportInitialize
  {
    private XtraTabPage _Shown;

    public event TabPageChangedEventHandler SelectedPageChanged;

    /// <summary>Raised before another page is selected; a handler may cancel.</summary>
    public event TabPageChangingEventHandler SelectedPageChanging;

    private readonly DevExpress.Utils.AppearanceObject _Appearance = new DevExpress.Utils.AppearanceObject();

    public XtraTabControl()
    {
      _Appearance.Changed += ( s, e ) => _Appearance.ApplyTo( this );
    }

    /// <summary>The control's colours and font, put on the tab control.</summary>
    public new DevExpress.Utils.AppearanceObject Appearance { get { return _Appearance; } }

    /// <summary>Holds back the layout while pages are added or removed, until EndUpdate.</summary>
    public void BeginUpdate() { SuspendLayout(); }

    public void EndUpdate() { ResumeLayout( true ); }

    public XtraTabPage SelectedTabPage
    {
      get { return SelectedTab as XtraTabPage; }
      set { SelectedTab = value; }
    }

    public int SelectedTabPageIndex
    {
      get { return SelectedIndex; }
      set { SelectedIndex = value; }
    }

    protected override void OnSelecting( TabControlCancelEventArgs e )
    {
      base.OnSelecting( e );
      if( e.Cancel || SelectedPageChanging == null ) return;
      var args = new TabPageChangingEventArgs( _Shown, e.TabPage as XtraTabPage );
      SelectedPageChanging( this, args );
      e.Cancel = args.Cancel;
    }

    protected override void OnSelectedIndexChanged( EventArgs e )
    {
      base.OnSelectedIndexChanged( e );
      XtraTabPage prev = _Shown;
      _Shown = SelectedTabPage;
      SelectedPageChanged?.Invoke( this, new TabPageChangedEventArgs( prev, _Shown ) );
    }

    private DevExpress.Utils.DefaultBoolean _ShowTabHeader = DevExpress.Utils.DefaultBoolean.Default;

    /// <summary>False hides the row of tab headers (pages are then changed only from code).</summary>
    public DevExpress.Utils.DefaultBoolean ShowTabHeader
    {
      get { return _ShowTabHeader; }
      set
      {
        _ShowTabHeader = value;
        bool hide = value == DevExpress.Utils.DefaultBoolean.False;
        base.Appearance = hide ? TabAppearance.FlatButtons : TabAppearance.Normal;
        SizeMode = hide ? TabSizeMode.Fixed : TabSizeMode.Normal;
        ItemSize = hide ? new System.Drawing.Size( 0, 1 ) : new System.Drawing.Size( 58, 18 );
      }
    }

    /// <summary>Brings the page's header into view; Windows Forms keeps the headers of shown pages in view itself.</summary>
    public void MakePageVisible( XtraTabPage page ) { }

    private DevExpress.Utils.ToolTipController _ToolTipController;

    /// <summary>The controller that shows this control's hints (asked through its GetActiveObjectInfo).</summary>
    public DevExpress.Utils.ToolTipController ToolTipController
    {
      get { return _ToolTipController; }
      set { _ToolTipController = value; value?.Attach( this ); }
    }

    public void BeginInit() { }
    public void EndInit() { }
  }
}
