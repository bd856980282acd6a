// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;

namespace DevExpress.XtraGrid.Views.Base
{
  /// <summary>A way of showing a GridControl's rows.</summary>
  public class BaseView : Component, ISupportInitialize
  {
    private GridControl _GridControl;

    public string Name { get; set; }

    public object Tag { get; set; }

    public GridControl GridControl
    {
      get { return _GridControl; }
      set
      {
        if( _GridControl == value ) return;
        _GridControl = value;
        if( value != null && value.MainView == null ) value.MainView = this;
      }
    }

    /// <summary>Shows the grid control's data source anew.</summary>
    internal protected virtual void Bind() { }

    public void BeginInit() { }
    public void EndInit() { }
  }
}
