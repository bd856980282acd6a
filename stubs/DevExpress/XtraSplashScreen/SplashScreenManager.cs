// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraWaitForm;

namespace DevExpress.XtraSplashScreen
{
  /// <summary>
  /// Shows a splash or wait form of a given type over a parent form and closes it. The form is shown on
  /// the calling thread and repainted on that thread whenever its caption or description changes. The static ShowForm
  /// and CloseForm work through Default.
  /// </summary>
  public class SplashScreenManager
  {
    private readonly Form _Parent;
    private readonly Type _FormType;
    private Form _Form;

    public SplashScreenManager( Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut )
    {
      _Parent = parentForm;
      _FormType = splashFormType;
    }

    /// <summary>The manager of the form the static ShowForm showed.</summary>
    public static SplashScreenManager Default { get; private set; }

    /// <summary>Milliseconds to wait before closing; only stored.</summary>
    public int ClosingDelay { get; set; }

    public bool IsSplashFormVisible { get { return _Form != null && _Form.Visible; } }

    /// <summary>Makes a form of the given type and shows it over the parent form.</summary>
    public static void ShowForm( Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut, bool throwExceptionIfAlreadyOpened )
    {
      if( Default != null && Default.IsSplashFormVisible )
      {
        if( throwExceptionIfAlreadyOpened ) throw new InvalidOperationException( "A splash form is already shown." );
        return;
      }
      Default = new SplashScreenManager( parentForm, splashFormType, useFadeIn, useFadeOut );
      Default.ShowWaitForm();
    }

    /// <summary>As ShowForm; a Manual start position puts the form at location.</summary>
    public static void ShowForm( Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut, bool throwExceptionIfAlreadyOpened, SplashFormStartPosition startPos, Point location, int pendingTime, ParentFormState parentFormState )
    {
      ShowForm( parentForm, splashFormType, useFadeIn, useFadeOut, throwExceptionIfAlreadyOpened );
      if( startPos == SplashFormStartPosition.Manual && Default?._Form != null ) Default._Form.Location = location;
    }

    public static void CloseForm()
    {
      Default?.CloseWaitForm();
      Default = null;
    }

    public static IOverlaySplashScreenHandle ShowOverlayForm( Control owner )
    {
      return new OverlayHandle( owner );
    }

    public static void CloseOverlayForm( IOverlaySplashScreenHandle handle )
    {
      handle?.Close();
    }

    public void ShowWaitForm()
    {
      if( IsSplashFormVisible ) return;
      _Form = (Form)Activator.CreateInstance( _FormType );
      _Form.StartPosition = _Parent != null ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
      _Form.ShowInTaskbar = false;
      if( _Parent != null && _Parent.Visible ) _Form.Show( _Parent );
      else _Form.Show();
      _Form.Refresh();
    }

    /// <summary>Closes the form; a call from another thread (a background worker's) is handed to the form's thread.</summary>
    public void CloseWaitForm()
    {
      Form form = _Form;
      if( form == null || form.IsDisposed ) return;
      if( form.InvokeRequired )
      {
        form.BeginInvoke( new Action( () => Close( form ) ) );
        return;
      }
      Close( form );
    }

    private void Close( Form form )
    {
      if( form.IsDisposed ) return;
      form.Close();
      form.Dispose();
      if( _Form == form ) _Form = null;
    }

    /// <summary>Returns once the form is closed (by CloseWaitForm, also from a worker thread), handling the window messages meanwhile.</summary>
    public void WaitForSplashFormClose()
    {
      while( _Form != null && !_Form.IsDisposed )
      {
        Application.DoEvents();
        Thread.Sleep( 10 );
      }
    }

    public void SetWaitFormCaption( string caption )
    {
      OnFormThread( form =>
      {
        if( form is WaitForm wait ) wait.SetCaption( caption );
        else form.Text = caption;
        form.Refresh();
      } );
    }

    public void SetWaitFormDescription( string description )
    {
      OnFormThread( form =>
      {
        if( form is WaitForm wait )
        {
          wait.SetDescription( description );
          wait.Refresh();
        }
      } );
    }

    /// <summary>Repaints the form.</summary>
    public void Invalidate()
    {
      OnFormThread( form => form.Refresh() );
    }

    /// <summary>
    /// Runs the change on the form. A call from another thread (a background worker's) is handed to
    /// the form's thread, as CloseWaitForm's is: only that thread may paint the form, which it does
    /// meanwhile in WaitForSplashFormClose.
    /// </summary>
    private void OnFormThread( Action<Form> change )
    {
      Form form = _Form;
      if( form == null || form.IsDisposed ) return;
      if( form.InvokeRequired )
      {
        form.BeginInvoke( new Action( () => { if( !form.IsDisposed ) change( form ); } ) );
        return;
      }
      change( form );
    }
  }
}
