/*
 * Shows a fixed-size dialog that lists mapping problems, one per line, in a text box and lets the
 * user save that list to a text file. Execute fills the box and shows the form modally, disposing
 * it on return. The form's size is restored on Load and saved on closing through the UI
 * preferences manager, and each showing is reported to the analytics service.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SHOTPlus.Services;
using Calnoza.WinForms;

namespace Galmevo.RMLibrary.Forms
{

  public partial class frmListMappingProblems : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck
  {
    private UserInterfacePrefsMgr _UIPrefs;

    public static void Execute ( IWin32Window owner, List<string> problems )
    {
      using ( var f = new frmListMappingProblems () )
      {
        // ToArray copies the list, so later changes to problems do not reach the text box.
        f.listProblems.Lines = problems.ToArray ();
        f.ShowDialog ( owner );
      }

    }

    public frmListMappingProblems ()
    {
      InitializeComponent ();
      _UIPrefs = new UserInterfacePrefsMgr ( this );
    }

    private void frmCustomDrill_FormClosing ( object sender, FormClosingEventArgs e )
    {
      _UIPrefs.Save ();
    }

    private void frmCustomDrill_Load ( object sender, EventArgs e )
    {
      _UIPrefs.RememberForm ( Calnoza.WinForms.UIPrefsFormResize.SizeOnly );
    }

    private void frmCustomDrill_Shown ( object sender, EventArgs e )
    {
      AnalyticsService.Instance.TrackFormView ( this );
    }


    #region IFormTranslationCheck
    public int GetNumTranslationViews ()
    {
      return 1;
    }

    public void ShowTranslationView ( int view )
    {
      Show ();
    }
    #endregion

    private void btnExport_Click ( object sender, EventArgs e )
    {
      if ( saveFileDialog1.ShowDialog ( this ) == DialogResult.OK )
      {
        // WriteAllLines overwrites any existing file at the chosen path; nothing is written when
        // the save dialog is cancelled.
        System.IO.File.WriteAllLines ( saveFileDialog1.FileName, listProblems.Lines );
      }
    }


  }
}
