// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.Generic;

namespace DevExpress.XtraEditors.Controls
{
  /// <summary>The buttons of a button editor.</summary>
  public class EditorButtonCollection : List<EditorButton>
  {
    public void AddRange( EditorButton[] buttons )
    {
      base.AddRange( buttons );
    }
  }
}
