// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.DXErrorProvider
{
  /// <summary>Shows error marks beside controls on a Windows Forms ErrorProvider.</summary>
  public class DXErrorProvider : Component, ISupportInitialize
  {
    private readonly ErrorProvider _Provider = new ErrorProvider();
    private readonly List<Control> _Marked = new List<Control>();

    public DXErrorProvider() { }

    public DXErrorProvider( IContainer container ) : this()
    {
      container?.Add( this );
    }

    public ContainerControl ContainerControl
    {
      get { return _Provider.ContainerControl; }
      set { _Provider.ContainerControl = value; }
    }

    public void SetError( Control control, string errorText )
    {
      _Provider.SetError( control, errorText );
      if( !_Marked.Contains( control ) ) _Marked.Add( control );
    }

    public void ClearErrors()
    {
      foreach( Control c in _Marked ) _Provider.SetError( c, "" );
      _Marked.Clear();
    }

    protected override void Dispose( bool disposing )
    {
      if( disposing ) _Provider.Dispose();
      base.Dispose( disposing );
    }

    /// <summary>The icon shown for an error of the given type.</summary>
    public static System.Drawing.Image GetErrorIconInternal( ErrorType type )
    {
      switch( type )
      {
        case ErrorType.None: return null;
        case ErrorType.Information: return System.Drawing.SystemIcons.Information.ToBitmap();
        case ErrorType.Warning: return System.Drawing.SystemIcons.Warning.ToBitmap();
        default: return System.Drawing.SystemIcons.Error.ToBitmap();
      }
    }

    public void BeginInit() { }
    public void EndInit() { }
  }
}
