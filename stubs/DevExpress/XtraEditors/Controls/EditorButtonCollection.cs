// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Collections.Generic;

namespace DevExpress.XtraEditors.Controls
{
  /// <summary>The buttons of a button editor.</summary>
  public class EditorButtonCollection : List<EditorButton>
  {
    /// <summary>Tells the editor to show the buttons again.</summary>
    public event EventHandler Changed;

    public void AddRange( EditorButton[] buttons )
    {
      base.AddRange( buttons );
      Changed?.Invoke( this, EventArgs.Empty );
    }
  }
}
