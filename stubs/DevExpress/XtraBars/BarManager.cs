// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
  /// <summary>Owns the bars and items of a form; its ItemClick is raised for a click on any of its items.</summary>
  public class BarManager : Component, ISupportInitialize
  {
    private Control _Form;

    public event ItemClickEventHandler ItemClick;

    public BarManager()
    {
      Bars = new Bars( this );
      Items = new BarManagerItems( this );
    }

    public BarManager( IContainer container ) : this()
    {
      container?.Add( this );
    }

    public Bars Bars { get; }

    public BarManagerItems Items { get; }

    /// <summary>The form (or other control) the bars are shown on.</summary>
    public Control Form
    {
      get { return _Form; }
      set
      {
        _Form = value;
        foreach( Bar bar in Bars ) bar.Attach();
      }
    }

    internal void RaiseItemClick( ItemClickEventArgs e )
    {
      ItemClick?.Invoke( this, e );
    }

    public void BeginInit() { }
    public void EndInit() { }
  }
}
