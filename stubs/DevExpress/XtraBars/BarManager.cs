// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
  /// <summary>
  /// Owns the bars and items of a form; its ItemClick is raised for a click on any of its items.
  /// Its layout (each bar's visibility and side and the items it shows, by name) can be saved as XML and
  /// restored; restoring a layout saved under another LayoutVersion raises LayoutUpgrade.
  /// </summary>
  public class BarManager : Component, ISupportInitialize, IDXMenuManager
  {
    private Control _Form;
    private Bar _MainMenu;
    private Bar _StatusBar;
    private bool _Initialized;

    public event ItemClickEventHandler ItemClick;

    public event LayoutUpgradeEventHandler LayoutUpgrade;

    /// <summary>Raised when the customization form is to be made (the stand-in offers no customization, so never).</summary>
    public event CreateCustomizationFormEventHandler CreateCustomizationForm;

    public BarManager()
    {
      Bars = new Bars( this );
      Items = new BarManagerItems( this );
      DockControls = new BarDockControlCollection( this );
      OptionsLayout = new BarManagerOptionsLayout( this );
    }

    private object _Images;

    /// <summary>The images (an ImageCollection or ImageList) the items' ImageIndex values point into.</summary>
    public object Images
    {
      get { return _Images; }
      set { _Images = value; RefreshItemLooks(); }
    }

    public BarManagerCategoryCollection Categories { get; } = new BarManagerCategoryCollection();

    public BarManagerOptionsLayout OptionsLayout { get; }

    /// <summary>Customization settings; only stored (the stand-in offers no bar customization).</summary>
    public bool AllowCustomization { get; set; } = true;

    public bool AllowQuickCustomization { get; set; } = true;

    public bool AllowShowToolbarsPopup { get; set; } = true;

    public bool AllowMoveBarOnToolbar { get; set; } = true;

    /// <summary>Menu looks; only stored (menus always show all their links).</summary>
    public bool ShowFullMenus { get; set; }

    public bool ShowFullMenusAfterDelay { get; set; } = true;

    public DefaultBoolean TransparentEditorsMode { get; set; } = DefaultBoolean.Default;

    private void RefreshItemLooks()
    {
      foreach( BarItem item in Items ) item.RefreshLooks();
    }

    /// <summary>Clicks the enabled item whose ItemShortcut is the keys pressed.</summary>
    private void FormKeyDown( object sender, KeyEventArgs e )
    {
      foreach( BarItem item in Items )
      {
        if( item.ItemShortcut.IsEmpty || item.ItemShortcut.Key != e.KeyData || !item.Enabled ) continue;
        item.PerformClick();
        e.Handled = true;
        return;
      }
    }

    public BarManager( IContainer container ) : this()
    {
      container?.Add( this );
    }

    public Bars Bars { get; }

    public BarManagerItems Items { get; }

    /// <summary>Makes the links of items added in code at once; links are made when added here, so nothing waits.</summary>
    public void ForceLinkCreate() { }

    public BarDockControlCollection DockControls { get; }

    public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();

    public Docking.DockManager DockManager { get; set; }

    public BarAndDockingController Controller { get; set; }

    /// <summary>The version written with a saved layout.</summary>
    public string LayoutVersion { get; set; } = "";

    /// <summary>The form (or other control) the bars are shown on.</summary>
    public Control Form
    {
      get { return _Form; }
      set
      {
        if( _Form != null ) _Form.KeyDown -= FormKeyDown;
        _Form = value;
        if( _Form != null )
        {
          _Form.KeyDown += FormKeyDown;
          if( _Form is Form form ) form.KeyPreview = true;
        }
        foreach( Bar bar in Bars ) bar.Attach();
      }
    }

    /// <summary>The bar shown as the form's menu.</summary>
    public Bar MainMenu
    {
      get { return _MainMenu; }
      set { _MainMenu = value; value?.Attach(); }
    }

    /// <summary>The bar shown as the form's status bar.</summary>
    public Bar StatusBar
    {
      get { return _StatusBar; }
      set { _StatusBar = value; value?.Attach(); }
    }

    /// <summary>One more than the highest Id of the manager's items, as the designer keeps it.</summary>
    public int MaxItemId { get; set; }

    /// <summary>Shows the menu where the user right-clicks the control (null takes the menu off it).</summary>
    public void SetPopupContextMenu( Control control, PopupMenu menu )
    {
      if( control == null ) return;
      MouseEventHandler shown;
      if( _ContextMenus.TryGetValue( control, out shown ) ) control.MouseUp -= shown;
      _ContextMenus.Remove( control );
      if( menu == null ) return;
      shown = ( s, e ) => { if( e.Button == MouseButtons.Right ) menu.ShowPopup( control.PointToScreen( e.Location ) ); };
      control.MouseUp += shown;
      _ContextMenus[control] = shown;
    }

    private readonly System.Collections.Generic.Dictionary<Control, MouseEventHandler> _ContextMenus = new System.Collections.Generic.Dictionary<Control, MouseEventHandler>();

    public BarAndDockingController GetController()
    {
      if( Controller == null ) Controller = new BarAndDockingController();
      return Controller;
    }

    /// <summary>Ends initialization now: shows the bars and keeps their links as the ones Bar.Reset puts back.</summary>
    public void ForceInitialize()
    {
      if( _Initialized ) return;
      _Initialized = true;
      foreach( Bar bar in Bars )
      {
        bar.Attach();
        bar.KeepDefaults();
      }
    }

    public void SaveLayoutToXml( string xmlFile )
    {
      using( FileStream stream = File.Create( xmlFile ) ) SaveLayoutToStream( stream );
    }

    public void RestoreLayoutFromXml( string xmlFile )
    {
      using( FileStream stream = File.OpenRead( xmlFile ) ) RestoreLayoutFromStream( stream );
    }

    public void SaveLayoutToStream( Stream stream )
    {
      XmlWriterSettings settings = new XmlWriterSettings();
      settings.Indent = true;
      settings.CloseOutput = false;
      using( XmlWriter w = XmlWriter.Create( stream, settings ) )
      {
        w.WriteStartElement( "BarLayout" );
        w.WriteAttributeString( "Version", LayoutVersion ?? "" );
        foreach( Bar bar in Bars )
        {
          w.WriteStartElement( "Bar" );
          w.WriteAttributeString( "Name", bar.BarName ?? "" );
          w.WriteAttributeString( "Visible", XmlConvert.ToString( bar.Visible ) );
          w.WriteAttributeString( "DockStyle", bar.DockStyle.ToString() );
          foreach( BarItemLink link in bar.ItemLinks )
          {
            w.WriteStartElement( "Link" );
            w.WriteAttributeString( "Item", link.Item.Name ?? "" );
            w.WriteEndElement();
          }
          w.WriteEndElement();
        }
        w.WriteEndElement();
      }
    }

    /// <summary>
    /// Gives each saved bar back its visibility, side and links (links to items no longer known are
    /// dropped); bars not in the layout keep theirs.
    /// </summary>
    public void RestoreLayoutFromStream( Stream stream )
    {
      XmlDocument doc = new XmlDocument();
      doc.Load( stream );
      XmlElement root = doc.DocumentElement;
      foreach( XmlElement e in root.SelectNodes( "Bar" ) )
      {
        Bar bar = Bars.Find( b => b.BarName == e.GetAttribute( "Name" ) );
        if( bar == null ) continue;
        bar.ItemLinks.Clear();
        foreach( XmlElement l in e.SelectNodes( "Link" ) )
        {
          BarItem item = Items.Find( i => i.Name == l.GetAttribute( "Item" ) );
          if( item != null ) bar.ItemLinks.Add( item );
        }
        if( System.Enum.TryParse( e.GetAttribute( "DockStyle" ), out BarDockStyle dock ) ) bar.DockStyle = dock;
        bar.Visible = XmlConvert.ToBoolean( e.GetAttribute( "Visible" ) );
      }
      string previous = root.GetAttribute( "Version" );
      if( previous != ( LayoutVersion ?? "" ) ) LayoutUpgrade?.Invoke( this, new LayoutUpgradeEventArgs( previous ) );
    }

    internal Control DockControlAt( DockStyle side )
    {
      foreach( BarDockControl c in DockControls ) if( c.Dock == side && !( c is StandaloneBarDockControl ) ) return c;
      return null;
    }

    internal void RaiseItemClick( ItemClickEventArgs e )
    {
      ItemClick?.Invoke( this, e );
    }

    public void BeginInit() { }

    public void EndInit()
    {
      ForceInitialize();
      RefreshItemLooks();
    }
  }
}
