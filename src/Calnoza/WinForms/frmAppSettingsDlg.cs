/*
 * Hosts a set of settings pages in one modal dialog, with a sorted list box on the left choosing
 * which page is visible. AddPage stacks each page UserControl, hidden, at the same spot and grows
 * the frame size to fit the largest page. The Shown handler then selects the remembered starting
 * page, shows it and sizes the client area. Selection changes swap page visibility through the
 * _OldIndex bookkeeping. OK asks each page to accept its changes and stops at the first refusal,
 * and closing stores the current page index so the next opening starts there.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using Calnoza.WinForms.Properties;
using DevExpress.XtraEditors;
using Calnoza.Utils;

namespace Calnoza.WinForms
{
  #region IWin32Window Wrapper



  /// <summary>
  /// Wraps a raw window handle so it can be passed where an IWin32Window is expected.
  /// </summary>
  public class WindowWrapper : IWin32Window
  {
    private IntPtr _hwnd;

    public WindowWrapper(IntPtr handle)
    {
      _hwnd = handle;
    }

    public IntPtr Handle
    {
      get { return _hwnd; }
    }
  }

  #endregion

  public partial class frmAppSettingsDlg : DevExpress.XtraEditors.XtraForm, IAppSettingsDlg, IFormTranslationCheck
  {
    #region Data Fields
    // State
    private int _OldIndex = -1;
    /// <summary>
    /// Stays false until Shown has set the first selection, so the SelectedIndexChanged fired by
    /// that assignment is ignored and Shown makes the page visible itself.
    /// </summary>
    private bool _Ready = false;

    // Frame size determined by the size of the widest and tallest page
    private int _MaxFrameWidth = 260;
    /// <summary>
    /// Minimums of 260 by 250; AddPage only ever grows these values.
    /// </summary>
    private int _MaxFrameHeight = 250;

    // Persisted values
    private int _StartingPage = -1;
    #endregion

    #region Program interface
    public frmAppSettingsDlg()
    {
      InitializeComponent();
      _UIPrefs = new UserInterfacePrefsMgr( this );
      _UIPrefs.RememberForm( UserInterfacePrefsMgr.FIXED_SIZE );
      // The starting page is persisted by field name through the prefs manager, which is saved in
      // FormClosing.
      _UIPrefs.RememberProperty( this, "_StartingPage" );
    }

    public void AddPage( IModuleAppSettingsPage page )
    {
      if( page == null ) return;
      UserControl cntl = page as UserControl;
      // Pages start hidden, and only the selected one is made visible later.
      cntl.Visible = false;
      // ShowSinglePage must be set before pages are added, because the page position is chosen
      // here from it.
      if( _HidePageList )
      {
        cntl.Location = new Point( Padding.Left, Padding.Top );
      }
      else
      {
        cntl.Location = new Point( lbPageList.Right + Padding.Left, Padding.Top );
      }
      // A page 300 wide with 3 pixels of padding on each side needs 306, which exceeds the initial
      // 260 and becomes the new width.
      if( ( cntl.Size.Width + Padding.Left + Padding.Right ) > _MaxFrameWidth )
        _MaxFrameWidth = ( cntl.Size.Width + Padding.Left + Padding.Right );
      if( ( cntl.Size.Height + Padding.Top + Padding.Bottom ) > _MaxFrameHeight )
        _MaxFrameHeight = ( cntl.Size.Height + Padding.Top + Padding.Bottom );

      Controls.Add( cntl );
      ListItemHelper<IModuleAppSettingsPage> item = new ListItemHelper<IModuleAppSettingsPage>( page.GetSettingsCaption(), page );
      // The list sorts ascending by caption, so list indexes, including the persisted starting
      // page, follow caption order rather than the order of AddPage calls.
      lbPageList.Items.Add( item );
    }

    /// <summary>
    /// Show or Hide the restore defaults button.
    /// </summary>
    public bool ShowRestoreDefaults
    {
      get { return _AllowRestoreDefaults; }
      set { _AllowRestoreDefaults = value; }
    }

    /// <summary>
    /// Hide the list of pages and show a single page?
    /// </summary>
    public bool ShowSinglePage
    {
      get { return _HidePageList; }
      set { _HidePageList = value; }
    }

    /// <summary>
    /// Get or sety the object shared with every page so they can use a common
    /// data object.
    /// </summary>
    public object DataContainer
    {
      get { return _DataContainer; }
      set { _DataContainer = value; }
    }
    #endregion

    #region Events Processing

    private void frmAppSettingsDlg_Shown( object sender, EventArgs e )
    {
      if( lbPageList.Items.Count == 0 )
      {
        labelNoneFound.Visible = true;
      }
      else
      {
        labelNoneFound.Visible = false;
        // A remembered index outside the current list, or the -1 saved when nothing was selected,
        // falls back to the first page.
        if( _StartingPage < 0 || _StartingPage >= lbPageList.Items.Count )
          _StartingPage = 0;
        lbPageList.SelectedIndex = _StartingPage;
        _Ready = true;

        btnRestore.Visible = _AllowRestoreDefaults;

        UserControl ucl;
        ListItemHelper<IModuleAppSettingsPage> item = lbPageList.Items[_StartingPage] as ListItemHelper<IModuleAppSettingsPage>;
        ucl = item.Payload as UserControl;
        ucl.Visible = true;
        _OldIndex = lbPageList.SelectedIndex;

        if( _HidePageList )
        {
          lbPageList.Visible = false;
          // The height adds a fixed 50 plus 10 pixels to the tallest page; the width adds 10, plus
          // the list width when the list is shown.
          ClientSize = new Size( ( _MaxFrameWidth + 10 ), ( ( 50 + _MaxFrameHeight ) + 10 ) );
        }
        else
        {
          ClientSize = new Size( ( lbPageList.Size.Width + _MaxFrameWidth + 10 ), ( ( 50 + _MaxFrameHeight ) + 10 ) );
        }
      }
    }

    private void lbPageList_SelectedIndexChanged( object sender, EventArgs e )
    {
      if( !_Ready ) return;

      UserControl ucl;
      // Hides the previously shown page before showing the newly selected one; a selection of -1
      // leaves every page hidden.
      if( _OldIndex > -1 )
      {
        ListItemHelper<IModuleAppSettingsPage> item = lbPageList.Items[_OldIndex] as ListItemHelper<IModuleAppSettingsPage>;
        ucl = item.Payload as UserControl;
        ucl.Visible = false;
        _OldIndex = -1;
      }
      if( lbPageList.SelectedIndex > -1 )
      {
        ucl = null;
        ListItemHelper<IModuleAppSettingsPage> item = lbPageList.Items[lbPageList.SelectedIndex] as ListItemHelper<IModuleAppSettingsPage>;
        ucl = item.Payload as UserControl;
        ucl.Visible = true;

        _OldIndex = lbPageList.SelectedIndex;
      }
    }

    private void btnOk_Click( object sender, EventArgs e )
    {
      bool Failed = false;
      bool needsRestart = false;
      // Returns at once if the dialog result is already Cancel.
      if( DialogResult == System.Windows.Forms.DialogResult.Cancel ) return;
      foreach( ListItemHelper<IModuleAppSettingsPage> item in lbPageList.Items )
      {
        // needsRestart is shared across pages by reference, so any page can request a restart.
        if( !item.Payload.AcceptChanges( ref needsRestart ) )
        {
          int index = ListItemHelperBase<string, IModuleAppSettingsPage>.FindInList( lbPageList.Items, item.Payload );
          // Selecting the failing page makes it visible through SelectedIndexChanged, and the
          // dialog stays open.
          lbPageList.SelectedIndex = index;
          Failed = true;
          break;
        }
      }
      if( !Failed )
      {
        // Both branches close with OK; a restart request only adds the information message first.
        if( needsRestart )
        {
          MessageBoxEnh.Show( Properties.StrResources.stRestartRequired, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information );
          DialogResult = System.Windows.Forms.DialogResult.OK;
          Close();
        }
        else
        {
          DialogResult = DialogResult.OK;
          Close();
        }
      }
    }

    private void frmAppSettingsDlg_FormClosing( object sender, FormClosingEventArgs e )
    {
      // _OldIndex holds the shown page, or -1 if there is none, which the next Shown resets to 0.
      _StartingPage = _OldIndex;
      _UIPrefs.Save();
    }

    #endregion

    #region IFormTranslationCheck

    public int GetNumTranslationViews()
    {
      return 1;
    }

    /// <summary>
    /// The view number is ignored because only one view exists, and the form is shown modelessly.
    /// </summary>
    public void ShowTranslationView( int view )
    {
      Show();
    }

    #endregion

    #region IAppSettingsDlg

    /// <summary>
    /// Explicit implementation that forwards to the modal Form.ShowDialog.
    /// </summary>
    DialogResult IAppSettingsDlg.ShowDialog()
    {
      return this.ShowDialog();
    }

    #endregion

    #region IFormTranslationCheck

    void IFormTranslationCheck.Hide()
    {
      Hide();
    }

    void IFormTranslationCheck.Close()
    {
      Close();
    }

    Point IFormTranslationCheck.Location
    {
      get { return Location; }
      set { Location = value; }
    }

    #endregion

    #region Properties

    /// <summary>
    /// Get the maximum size of all the display panels.  This panel provides extra space bewteen its extents and the borders of the dialg. 
    /// </summary>
    public Size FrameSize
    {
      get
      {
        // The largest page size plus padding, or the 260 by 250 minimum.
        return new Size( _MaxFrameWidth, _MaxFrameHeight );
      }
    }

    #endregion

    #region Internal Data

    private UserInterfacePrefsMgr _UIPrefs;

    private bool _AllowRestoreDefaults = false;
    private bool _HidePageList = false;

    private object _DataContainer = null;

    #endregion

    /// <summary>
    /// Wired to the Restore button: every page reloads its values from program settings, whether or
    /// not it is the visible one.
    /// </summary>
    private void simpleButton1_Click( object sender, EventArgs e )
    {
      foreach( ListItemHelper<IModuleAppSettingsPage> item in lbPageList.Items )
      {
        item.Payload.CopyFromProgramSettings();
      }
    }
  }
}
