// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;

namespace DevExpress.XtraEditors.Repository
{
  public class RepositoryItemColorEdit : RepositoryItemButtonEdit
  {
    /// <summary>Raised when an editor of these properties takes a new colour.</summary>
    public event EventHandler ColorChanged;

    public Color NullColor { get; set; } = Color.Empty;

    public bool ShowSystemColors { get; set; } = true;

    internal void RaiseColorChanged( object editor )
    {
      ColorChanged?.Invoke( editor, EventArgs.Empty );
    }
  }
}
