// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.ComponentModel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Repository
{
  /// <summary>The settings of an editor; PropertiesChanged tells the editor to show them.</summary>
  public class RepositoryItem : Component, ISupportInitialize
  {
    public event EventHandler PropertiesChanged;

    /// <summary>The editor that owns these settings (null for settings of a grid column or bar item).</summary>
    public BaseEdit OwnerEdit { get; internal set; }

    /// <summary>The name under which the editor of these settings is registered.</summary>
    public virtual string EditorTypeName { get { return GetType().Name.Replace( "RepositoryItem", "" ); } }

    public AppearanceObject Appearance { get; } = new AppearanceObject();

    public bool AutoWidth { get; set; }

    public object Tag { get; set; }

    public void BeginInit() { }
    public void EndInit() { }

    protected void OnPropertiesChanged()
    {
      PropertiesChanged?.Invoke( this, EventArgs.Empty );
    }
  }
}
