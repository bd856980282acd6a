// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Utils.Menu;

namespace DevExpress.XtraBars.Docking
{
  /// <summary>
  /// Owns the dock panels of a form; raises Sizing when one of them is resized. Its layout (each panel's side,
  /// visibility, size and floating place, by ID) can be saved as XML and restored.
  /// </summary>
  public class DockManager : Component, ISupportInitialize
  {
    public event SizingEventHandler Sizing;

    public DockManager()
    {
      RootPanels = new DockPanelCollection( this );
      HiddenPanels = new DockPanelCollection( this, true );
    }

    /// <summary>The panels the designer hides at start.</summary>
    public DockPanelCollection HiddenPanels { get; }

    /// <summary>The version written with a saved layout.</summary>
    public string LayoutVersion { get; set; } = "";

    /// <summary>The kinds of control kept above the panels; only stored (the form's docking order decides).</summary>
    public List<string> TopZIndexControls { get; } = new List<string>();

    public void SaveLayoutToStream( Stream stream )
    {
      XmlWriterSettings settings = new XmlWriterSettings();
      settings.Indent = true;
      settings.CloseOutput = false;
      using( XmlWriter w = XmlWriter.Create( stream, settings ) )
      {
        w.WriteStartElement( "DockLayout" );
        w.WriteAttributeString( "Version", LayoutVersion ?? "" );
        foreach( DockPanel panel in RootPanels )
        {
          w.WriteStartElement( "Panel" );
          w.WriteAttributeString( "ID", panel.ID.ToString() );
          w.WriteAttributeString( "Dock", panel.Dock.ToString() );
          w.WriteAttributeString( "Visibility", panel.Visibility.ToString() );
          w.WriteAttributeString( "Width", XmlConvert.ToString( panel.Width ) );
          w.WriteAttributeString( "Height", XmlConvert.ToString( panel.Height ) );
          w.WriteAttributeString( "FloatX", XmlConvert.ToString( panel.FloatLocation.X ) );
          w.WriteAttributeString( "FloatY", XmlConvert.ToString( panel.FloatLocation.Y ) );
          w.WriteEndElement();
        }
        w.WriteEndElement();
      }
    }

    /// <summary>Gives each saved panel back its side, visibility, size and floating place; panels not in the layout keep theirs.</summary>
    public void RestoreLayoutFromStream( Stream stream )
    {
      XmlDocument doc = new XmlDocument();
      doc.Load( stream );
      foreach( XmlElement e in doc.DocumentElement.SelectNodes( "Panel" ) )
      {
        DockPanel panel = RootPanels.Find( p => p.ID.ToString() == e.GetAttribute( "ID" ) );
        if( panel == null ) continue;
        panel.FloatLocation = new Point( XmlConvert.ToInt32( e.GetAttribute( "FloatX" ) ), XmlConvert.ToInt32( e.GetAttribute( "FloatY" ) ) );
        panel.Size = new Size( XmlConvert.ToInt32( e.GetAttribute( "Width" ) ), XmlConvert.ToInt32( e.GetAttribute( "Height" ) ) );
        if( Enum.TryParse( e.GetAttribute( "Dock" ), out DockingStyle dock ) ) panel.Dock = dock;
        if( Enum.TryParse( e.GetAttribute( "Visibility" ), out DockVisibility visibility ) ) panel.Visibility = visibility;
      }
    }

    public DockManager( IContainer container ) : this()
    {
      container?.Add( this );
    }

    public ContainerControl Form { get; set; }

    public BarAndDockingController Controller { get; set; }

    public IDXMenuManager MenuManager { get; set; }

    public AutoHideContainerCollection AutoHideContainers { get; } = new AutoHideContainerCollection();

    public DockPanelCollection RootPanels { get; }

    /// <summary>All the panels of the manager.</summary>
    public DockPanelCollection Panels { get { return RootPanels; } }

    /// <summary>Docks a panel at a side of the manager's form and takes it into the manager.</summary>
    public DockPanel AddPanel( DockingStyle dock, DockPanel panel )
    {
      RootPanels.Add( panel );
      panel.Dock = dock;
      if( Form != null && panel.Parent != Form ) Form.Controls.Add( panel );
      return panel;
    }

    /// <summary>Ends initialization now: puts each panel not yet on the form there.</summary>
    public void ForceInitialize()
    {
      if( Form == null ) return;
      foreach( DockPanel panel in RootPanels ) if( panel.Parent == null ) Form.Controls.Add( panel );
    }

    internal void RaiseSizing( DockPanel panel )
    {
      Sizing?.Invoke( this, new SizingEventArgs( panel, panel.Size ) );
    }

    public void BeginInit() { }

    public void EndInit() { }
  }
}
