// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraSplashScreen
{
  /// <summary>Shows one splash or wait form at a time and closes it.</summary>
  public class SplashScreenManager
  {
    private static Form _Form;

    /// <summary>Makes a form of the given type and shows it over the parent form.</summary>
    public static void ShowForm( Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut, bool throwExceptionIfAlreadyOpened )
    {
      if( _Form != null )
      {
        if( throwExceptionIfAlreadyOpened ) throw new InvalidOperationException( "A splash form is already shown." );
        return;
      }
      _Form = (Form)Activator.CreateInstance( splashFormType );
      _Form.StartPosition = parentForm != null ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
      _Form.Show( parentForm );
      _Form.Refresh();
    }

    public static void CloseForm()
    {
      if( _Form == null ) return;
      _Form.Close();
      _Form.Dispose();
      _Form = null;
    }
  }
}
