// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraBars
{
  /// <summary>A named group of a manager's items (the customization form lists items by category); only stored.</summary>
  [Serializable]
  public class BarManagerCategory
  {
    public BarManagerCategory() { }

    public BarManagerCategory( string name, Guid guid )
    {
      Name = name;
      Guid = guid;
    }

    public string Name { get; set; }

    public Guid Guid { get; set; }
  }
}
