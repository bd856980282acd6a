// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
  /// <summary>The views of a grid control.</summary>
  public class ViewRepositoryCollection : List<BaseView>
  {
    public void AddRange( BaseView[] views )
    {
      base.AddRange( views );
    }
  }
}
