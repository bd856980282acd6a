// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.Generic;

namespace DevExpress.XtraEditors.Registrator
{
  /// <summary>The registered editors, found by name; a name registered again replaces the earlier entry.</summary>
  public class EditorClassInfoCollection : List<EditorClassInfo>
  {
    public new void Add( EditorClassInfo info )
    {
      RemoveAll( i => i.Name == info.Name );
      base.Add( info );
    }

    public EditorClassInfo this[string name]
    {
      get { return Find( i => i.Name == name ); }
    }
  }
}
