// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.Generic;

namespace DevExpress.XtraEditors.Mask
{
  /// <summary>Input mask settings of an editor; only stored.</summary>
  public class MaskSettings
  {
    private readonly Dictionary<string, object> _Values = new Dictionary<string, object>();

    public void Set( string name, object value )
    {
      _Values[name] = value;
    }
  }
}
