/*
 * Hosts settings pages, supplied as user controls, in one fixed dialog, with a sorted list box
 * choosing which page is visible. Callers set ShowSinglePage and ShowRestoreDefaults, then add
 * each page with AddPage, which places it beside the list and grows the frame to fit the largest
 * page. Shown sizes the window, picks the remembered page and only then enables page switching. OK
 * asks each page in turn to accept its changes and keeps the dialog open on the first refusal, and
 * closing stores the current page index through the preferences manager.
 */
using System;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using System.Drawing;

namespace Calnoza.WinForms
{
  public partial class frmAppSettingsDlg : DevExpress.XtraEditors.XtraForm, IAppSettingsDlg, IFormTranslationCheck
  {
    // -----------------------------------------------------------------------
    private bool _Ready;
    private UserInterfacePrefsMgr _UIPrefs;
    private bool _AllowRestoreDefaults;
    private bool _HidePageList;
    private object _DataContainer;

    public bool ShowRestoreDefaults { get { return _AllowRestoreDefaults;  } set { _AllowRestoreDefaults = value; } }
    /// <summary>
    /// AddPage reads this to place pages, so it must be set before pages are added.
    /// </summary>
    public bool ShowSinglePage { get { return _HidePageList; } set { _HidePageList = value; } }

    public object DataContainer { get { return _DataContainer; } set { _DataContainer = value; } }
    // -----------------------------------------------------------------------
    private int _OldIndex = -1;
    /// <summary>
    /// Running maximum of page size plus padding, starting from 260 by 250; FrameSize returns it.
    /// </summary>
    private int _MaxFrameWidth = 260;
    private int _MaxFrameHeight = 250;
    /// <summary>
    /// Index into the sorted list, kept across sessions; it is restored through the preferences
    /// manager and written when the form closes.
    /// </summary>
    private int _StartingPage = -1;

    // -----------------------------------------------------------------------
    public frmAppSettingsDlg()
    {
      InitializeComponent();

      _UIPrefs = new UserInterfacePrefsMgr(this);
      _UIPrefs.RememberForm(UserInterfacePrefsMgr.FIXED_SIZE);
      // The field is named here by string, so a rename must change this string too.
      _UIPrefs.RememberProperty(this, "_StartingPage");

    }
    // -----------------------------------------------------------------------
    public void AddPage(IModuleAppSettingsPage page)
    {
      if (page == null)
      {
        return;
      }

      UserControl payload = page as UserControl;

      // Pages start hidden; Shown and the selection handler make one of them visible at a time.
      payload.Visible = false;

      if (_HidePageList)
      {
        payload.Location = new Point(this.Padding.Left, this.Padding.Top);
      }
      else
      {
        payload.Location = new Point(lbPageList.Right + this.Padding.Left, this.Padding.Top);
      }

      // Example: with 5-pixel padding on each side, a 300-wide page needs 310, which replaces the
      // 260 floor; a narrower page leaves the width unchanged.
      if (payload.Size.Width + this.Padding.Left + this.Padding.Right > _MaxFrameWidth)
      {
        _MaxFrameWidth = payload.Size.Width + this.Padding.Left + this.Padding.Right;
      }

      if (payload.Size.Height + this.Padding.Top + this.Padding.Bottom > _MaxFrameHeight)
      {
        _MaxFrameHeight = payload.Size.Height + this.Padding.Top + this.Padding.Bottom;
      }

      this.Controls.Add(payload);

      ListItemHelper<IModuleAppSettingsPage> item = new ListItemHelper<IModuleAppSettingsPage>(page.GetSettingsCaption(), page);
      // The list box sorts ascending, so list indexes follow caption order, not the order of
      // AddPage calls.
      lbPageList.Items.Add(item);
    }
    // -----------------------------------------------------------------------
    private void frmAppSettingsDlg_Shown(object sender, EventArgs e)
    {
      if (lbPageList.Items.Count == 0)
      {
        labelNoneFound.Visible = true;
        // With no pages, _Ready stays false and the restore button and window size are left as
        // designed.
        return;
      }

      labelNoneFound.Visible = false;

      // A saved index outside the current page count, including -1, falls back to the first page.
      if (_StartingPage < 0 || _StartingPage >= lbPageList.Items.Count)
      {
        _StartingPage = 0;
      }

      // Set while _Ready is still false so the selection handler ignores it; the page is shown by
      // hand below instead.
      lbPageList.SelectedIndex = _StartingPage;
      _Ready = true;

      btnRestore.Visible = _AllowRestoreDefaults;

      UserControl ctrl = lbPageList.Items[_StartingPage].As<ListItemHelper<IModuleAppSettingsPage>>().Payload as UserControl;
      ctrl.Visible = true;
      _OldIndex = lbPageList.SelectedIndex;

      if (_HidePageList)
      {
        lbPageList.Visible = false;
        // Example: a 310 by 250 frame gives a 320 by 310 client area; when the list is visible its
        // width is added.
        ClientSize = new Size(_MaxFrameWidth + 10, 50 + _MaxFrameHeight + 10);
      }
      else
      {
        ClientSize = new Size(this.lbPageList.Size.Width + _MaxFrameWidth + 10, 50 + _MaxFrameHeight + 10);
      }
    }
    // -----------------------------------------------------------------------
    private void lbPageList_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (!_Ready)
      {
        return;
      }

      UserControl ctrl = null;

      // Hide whatever is displayed now.
      if (_OldIndex > -1)
      {
        ctrl = lbPageList.Items[_OldIndex].As<ListItemHelper<IModuleAppSettingsPage>>().Payload as UserControl;
        ctrl.Visible = false;
        // Cleared so a selection of -1 leaves no page recorded as shown.
        _OldIndex = -1;
      }

      // Show the user selection.
      if (lbPageList.SelectedIndex > -1)
      {
        ctrl = lbPageList.Items[lbPageList.SelectedIndex].As<ListItemHelper<IModuleAppSettingsPage>>().Payload as UserControl;
        ctrl.Visible = true;
        _OldIndex = lbPageList.SelectedIndex;
      }

    }
    // -----------------------------------------------------------------------
    private void btnOk_Click(object sender, EventArgs e)
    {
      bool restartRequired = false;
      bool canceled = false;

      // OK with a Cancel result already set does nothing.
      if (DialogResult == DialogResult.Cancel)
      {
        return;
      }

      // Go through the list items and tell each page to validate and save.
      foreach (ListItemHelper<IModuleAppSettingsPage> helper in lbPageList.Items)
      {
        // restartRequired is passed by ref and accumulates across pages; pages before a refusal
        // have already returned true from AcceptChanges.
        if (!helper.Payload.AcceptChanges(ref restartRequired))
        {
          int index = ListItemHelperBase<string, IModuleAppSettingsPage>.FindInList(lbPageList.Items, helper.Payload);
          // Selecting the refusing page runs the selection handler, which brings it into view; the
          // dialog stays open.
          lbPageList.SelectedIndex = index;
          canceled = true;
          break;
        }
      }

      // Nothing went wrong? then close self with OK result.
      if (!canceled)
      {
        if (restartRequired)
        {
          // The restart notice appears before closing; both branches close with OK.
          MessageBoxEnh.Show(Properties.StrResources.stRestartRequired, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
          DialogResult = DialogResult.OK;
          Close();
        }
        else
        {
          DialogResult = DialogResult.OK;
          Close();
        }
      }

    }
    // -----------------------------------------------------------------------
    private void frmAppSettingsDlg_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Remembers the page on view, or -1 if none, for the next opening.
      _StartingPage = _OldIndex;
      _UIPrefs.Save();
    }
    // -----------------------------------------------------------------------
    public int GetNumTranslationViews()
    {
      return 1;
    }
    // -----------------------------------------------------------------------
    public void ShowTranslationView(int view)
    {
      // The view number is ignored since only one view exists; Show opens the form modelessly.
      Show();
    }
    // -----------------------------------------------------------------------
    private void simpleButton1_Click(object sender, EventArgs e)
    {
      // Restore button handler: every listed page is told to CopyFromProgramSettings.
      foreach (ListItemHelper<IModuleAppSettingsPage> item in lbPageList.Items)
      {
        item.Payload.CopyFromProgramSettings();
      }

    }
    // -----------------------------------------------------------------------
    public Size FrameSize
    {
      get
      {
        // Page area only, without the list width or the margins Shown adds.
        return new Size(_MaxFrameWidth, _MaxFrameHeight);
      }
    }
    // -----------------------------------------------------------------------
  }
}
