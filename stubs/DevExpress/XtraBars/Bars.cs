// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.Generic;

namespace DevExpress.XtraBars
{
  /// <summary>The bars of a BarManager.</summary>
  public class Bars : List<Bar>
  {
    private readonly BarManager _Manager;

    public Bars( BarManager manager )
    {
      _Manager = manager;
    }

    public new void Add( Bar bar )
    {
      base.Add( bar );
      bar.Manager = _Manager;
      bar.Attach();
    }

    /// <summary>The bar of the given name or caption; null if there is none.</summary>
    public Bar this[ string name ]
    {
      get { return Find( bar => bar.BarName == name || bar.Text == name ); }
    }

    public new void AddRange( IEnumerable<Bar> bars )
    {
      foreach( Bar bar in bars ) Add( bar );
    }
  }
}
