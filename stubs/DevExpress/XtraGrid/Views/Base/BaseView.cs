// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;

namespace DevExpress.XtraGrid.Views.Base
{
  /// <summary>A way of showing a GridControl's rows.</summary>
  public class BaseView : Component, ISupportInitialize
  {
    private GridControl _GridControl;

    public string Name { get; set; }

    /// <summary>Writes the layout of the view's columns (field name, shown, place, width; one line a column) to the stream.</summary>
    public void SaveLayoutToStream( System.IO.Stream stream, DevExpress.Utils.OptionsLayoutBase options )
    {
      var writer = new System.IO.StreamWriter( stream, new System.Text.UTF8Encoding( false ), 1024, true );
      if( this is DevExpress.XtraGrid.Views.Grid.GridView view )
        foreach( DevExpress.XtraGrid.Columns.GridColumn c in view.Columns )
          writer.WriteLine( string.Join( "\t", c.FieldName, c.Visible, c.VisibleIndex, c.Width ) );
      writer.Flush();
    }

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

    /// <summary>Lets go of the grid control's events (the view is no longer its main view).</summary>
    internal protected virtual void Unbind() { }

    public void BeginInit() { }
    public void EndInit() { }
  }
}
