// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.ComponentModel;

namespace DevExpress.XtraEditors.Repository
{
  /// <summary>The settings of an editor; PropertiesChanged tells the editor to show them.</summary>
  public class RepositoryItem : Component
  {
    public event EventHandler PropertiesChanged;

    /// <summary>The editor that owns these settings (null for settings of a grid column or bar item).</summary>
    public BaseEdit OwnerEdit { get; internal set; }

    protected void OnPropertiesChanged()
    {
      PropertiesChanged?.Invoke( this, EventArgs.Empty );
    }
  }
}
