/*
 * Loads, edits and resets the user's default names and colours for strata horizons and intercepts
 * on the preferences page. CopyFromProgramSettings fills the name boxes and intercept colour edits
 * from UserData under "DefaultValues/..." keys. The two reset buttons either write a fresh colour
 * list straight to user preferences or change _Settings.StrataDefinedColours in memory, depending
 * on whether _Settings is null. SetColourEdits/GetColourEdits and the horizon versions copy
 * colours between a UserDefinedColours list and the edit controls by fixed index, where control N
 * always maps to index N-1. Each coal checkbox locks its horizon colour edit to a fixed grey while
 * it is checked.
 */
using System;
using System.Windows.Forms;
using Calnoza.WinForms;
using Calnoza.Utils.IO;
using static Calnoza.Utils.IO.PreferenceMgr;
using Galmevo.EVLibrary.Classes;
using Galmevo.CommonDesign.Properties;

namespace Galmevo.CommonDesign.Forms
{
  /// <summary>
  /// This provides the user control to set the Strata Preferences for the program
  /// </summary>
  public partial class ucStrataPrefs : DevExpress.XtraEditors.XtraUserControl, IModuleAppSettingsPage, IucTranslationCheck
  {
    #region IModuleAppSettingsPage Members

    /// <summary>
    /// Copy values from Program settings to this page to display as current settings
    /// </summary>
    public void CopyFromProgramSettings()
    {
      // Each horizon name is read from the key "DefaultValues/HorizonN". When no value is stored,
      // the localised stHorizon text plus the number is used instead; for example, a missing
      // Horizon3 shows stHorizon + " 3". There are 13 name boxes here, while there are 25 horizon
      // colour edits.
      editHorizon1.Text = UserData.asString("DefaultValues/Horizon1", Galmevo.CommonDesign.Properties.StrResources.stHorizon + " 1");
      editHorizon2.Text = UserData.asString("DefaultValues/Horizon2", Galmevo.CommonDesign.Properties.StrResources.stHorizon + " 2");
      editHorizon3.Text = UserData.asString("DefaultValues/Horizon3", Galmevo.CommonDesign.Properties.StrResources.stHorizon + " 3");
      editHorizon4.Text = UserData.asString("DefaultValues/Horizon4", Galmevo.CommonDesign.Properties.StrResources.stHorizon + " 4");
      editHorizon5.Text = UserData.asString("DefaultValues/Horizon5", Galmevo.CommonDesign.Properties.StrResources.stHorizon + " 5");
      editHorizon6.Text = UserData.asString("DefaultValues/Horizon6", Galmevo.CommonDesign.Properties.StrResources.stHorizon + " 6");
      editHorizon7.Text = UserData.asString("DefaultValues/Horizon7", Galmevo.CommonDesign.Properties.StrResources.stHorizon + " 7");
      editHorizon8.Text = UserData.asString("DefaultValues/Horizon8", Galmevo.CommonDesign.Properties.StrResources.stHorizon + " 8");
      editHorizon9.Text = UserData.asString("DefaultValues/Horizon9", Galmevo.CommonDesign.Properties.StrResources.stHorizon + " 9");
      editHorizon10.Text = UserData.asString("DefaultValues/Horizon10", Galmevo.CommonDesign.Properties.StrResources.stHorizon + " 10");
      editHorizon11.Text = UserData.asString("DefaultValues/Horizon11", Galmevo.CommonDesign.Properties.StrResources.stHorizon + " 11");
      editHorizon12.Text = UserData.asString("DefaultValues/Horizon12", Galmevo.CommonDesign.Properties.StrResources.stHorizon + " 12");
      editHorizon13.Text = UserData.asString("DefaultValues/Horizon13", Galmevo.CommonDesign.Properties.StrResources.stHorizon + " 13");
      // Intercept keys are numbered 1 to 12, but their fallback labels use the letters A to L, so
      // Intercept1 falls back to stIntercept + " A" and Intercept12 to stIntercept + " L". Keep
      // this pairing if a key or a letter changes.
      editInterceptA.Text = UserData.asString("DefaultValues/Intercept1", Galmevo.CommonDesign.Properties.StrResources.stIntercept + " A");
      editInterceptB.Text = UserData.asString("DefaultValues/Intercept2", Galmevo.CommonDesign.Properties.StrResources.stIntercept + " B");
      editInterceptC.Text = UserData.asString("DefaultValues/Intercept3", Galmevo.CommonDesign.Properties.StrResources.stIntercept + " C");
      editInterceptD.Text = UserData.asString("DefaultValues/Intercept4", Galmevo.CommonDesign.Properties.StrResources.stIntercept + " D");
      editInterceptE.Text = UserData.asString("DefaultValues/Intercept5", Galmevo.CommonDesign.Properties.StrResources.stIntercept + " E");
      editInterceptF.Text = UserData.asString("DefaultValues/Intercept6", Galmevo.CommonDesign.Properties.StrResources.stIntercept + " F");
      editInterceptG.Text = UserData.asString("DefaultValues/Intercept7", Galmevo.CommonDesign.Properties.StrResources.stIntercept + " G");
      editInterceptH.Text = UserData.asString("DefaultValues/Intercept8", Galmevo.CommonDesign.Properties.StrResources.stIntercept + " H");
      editInterceptI.Text = UserData.asString("DefaultValues/Intercept9", Galmevo.CommonDesign.Properties.StrResources.stIntercept + " I");
      editInterceptJ.Text = UserData.asString("DefaultValues/Intercept10", Galmevo.CommonDesign.Properties.StrResources.stIntercept + " J");
      editInterceptK.Text = UserData.asString("DefaultValues/Intercept11", Galmevo.CommonDesign.Properties.StrResources.stIntercept + " K");
      editInterceptL.Text = UserData.asString("DefaultValues/Intercept12", Galmevo.CommonDesign.Properties.StrResources.stIntercept + " L");

      // Reads the stored intercept colours from the same key that both reset buttons write to when
      // _Settings is null.
      UserDefinedColours iclrs = new UserDefinedColours("DefaultValues/StrataInterceptColours");
      // An empty stored list is replaced with CDDefinitions.MAX_STRATA blue entries, so
      // SetColourEdits has values to read for indexes 0 to 23. This fallback is only applied in
      // memory and is not saved back to preferences here.
      if (iclrs.Colors.Count == 0)
        iclrs.ResetToColor(CDDefinitions.MAX_STRATA, System.Drawing.Color.Blue);
      // This method reads user defaults only. It does not read _Settings or the horizon colours.
      SetColourEdits(iclrs);
    }

    /// <summary>
    /// Number of Translation Views available for this Page
    /// </summary>
    public int GetNumTranslationViews()
    {
      // With a single view, ShowTranslationView has no other view to switch to.
      return 1;
    }

    /// <summary>
    /// Show the selected translation view
    /// </summary>
    public void ShowTranslationView(int view)
    {
    }
    #endregion

    /// <summary>
    /// Setting up page display
    /// </summary>
    private void ucStrataPrefs_Load(object sender, EventArgs e)
    {
      // if no settings, then show a heading
      if (_Settings == null)
        labelHeading.Text += " " + StrResources.stForNewBlasts;
    }


    /// <summary>
    /// Resets the intercept colours to the default blue
    /// </summary>
    private void btnResetColours_Click(object sender, EventArgs e)
    {
      // A null _Settings means the page is editing defaults for new blasts, which matches the
      // heading the Load handler extends. In that case the reset colours are written to
      // preferences immediately, not when the page is later saved.
      if (_Settings == null)
      {
        // Builds MAX_STRATA entries that are all System.Drawing.Color.Blue. This is the same list
        // CopyFromProgramSettings falls back to when nothing is stored.
        UserDefinedColours colors = new UserDefinedColours(CDDefinitions.MAX_STRATA, System.Drawing.Color.Blue);
        // Saving under "DefaultValues/StrataInterceptColours" means the next
        // CopyFromProgramSettings call shows these blue colours.
        colors.SaveColours("DefaultValues/StrataInterceptColours");
        SetColourEdits(colors);
      }
      else
      {
        // When there are settings, the existing StrataDefinedColours list is reset in place to
        // MAX_STRATA blue entries. Nothing is persisted here; the change lives only in the
        // _Settings object.
        _Settings.StrataDefinedColours.ResetToColor(CDDefinitions.MAX_STRATA, System.Drawing.Color.Blue);
        SetColourEdits(_Settings.StrataDefinedColours);
      }
    }

    /// <summary>
    /// Reset the intercept colours to a rainbow colouring
    /// </summary>
    private void btnRainbowColours_Click(object sender, EventArgs e)
    {
      if (_Settings == null)
      {
        // No colour is passed to this constructor, so the list gets the class's own default
        // colouring, which this method's summary describes as a rainbow. It is then saved and
        // shown in the same way as the blue reset.
        UserDefinedColours colors = new UserDefinedColours(CDDefinitions.MAX_STRATA);
        colors.SaveColours("DefaultValues/StrataInterceptColours");
        SetColourEdits(colors);
      }
      else
      {
        // Reset() with no arguments gives the settings' list that same default colouring in place,
        // without saving it.
        _Settings.StrataDefinedColours.Reset();
        SetColourEdits(_Settings.StrataDefinedColours);
      }
    }

    /// <summary>
    /// Set the intercept color edits
    /// </summary>
    private void SetColourEdits(UserDefinedColours colours)
    {
      // Reads indexes 0 to 23 with no count check, so the list passed in must already hold at
      // least 24 colours. The callers here pass stored colours, a list reset to
      // CDDefinitions.MAX_STRATA entries, or _Settings.StrataDefinedColours. Edit N takes index
      // N-1.
      colorEdit1.Color = colours[0];
      colorEdit2.Color = colours[1];
      colorEdit3.Color = colours[2];
      colorEdit4.Color = colours[3];
      colorEdit5.Color = colours[4];
      colorEdit6.Color = colours[5];
      colorEdit7.Color = colours[6];
      colorEdit8.Color = colours[7];
      colorEdit9.Color = colours[8];
      colorEdit10.Color = colours[9];
      colorEdit11.Color = colours[10];
      colorEdit12.Color = colours[11];
      colorEdit13.Color = colours[12];
      colorEdit14.Color = colours[13];
      colorEdit15.Color = colours[14];
      colorEdit16.Color = colours[15];
      colorEdit17.Color = colours[16];
      colorEdit18.Color = colours[17];
      colorEdit19.Color = colours[18];
      colorEdit20.Color = colours[19];
      colorEdit21.Color = colours[20];
      colorEdit22.Color = colours[21];
      colorEdit23.Color = colours[22];
      colorEdit24.Color = colours[23];
    }

    /// <summary>
    /// Set the horizon color edits
    /// </summary>
    private void SetHorizonColourEdits(UserDefinedColours colours)
    {
      // Unlike SetColourEdits, each horizon edit checks the list length and shows white when its
      // index is missing. For example, a 3-colour list fills EditHorzColor1 to 3 and sets
      // EditHorzColor4 to 25 to white.
      EditHorzColor1.Color = colours.Colors.Count > 0 ? colours[0] : System.Drawing.Color.White;
      EditHorzColor2.Color = colours.Colors.Count > 1 ? colours[1] : System.Drawing.Color.White;
      EditHorzColor3.Color = colours.Colors.Count > 2 ? colours[2] : System.Drawing.Color.White;
      EditHorzColor4.Color = colours.Colors.Count > 3 ? colours[3] : System.Drawing.Color.White;
      EditHorzColor5.Color = colours.Colors.Count > 4 ? colours[4] : System.Drawing.Color.White;
      EditHorzColor6.Color = colours.Colors.Count > 5 ? colours[5] : System.Drawing.Color.White;
      EditHorzColor7.Color = colours.Colors.Count > 6 ? colours[6] : System.Drawing.Color.White;
      EditHorzColor8.Color = colours.Colors.Count > 7 ? colours[7] : System.Drawing.Color.White;
      EditHorzColor9.Color = colours.Colors.Count > 8 ? colours[8] : System.Drawing.Color.White;
      EditHorzColor10.Color = colours.Colors.Count > 9 ? colours[9] : System.Drawing.Color.White;
      EditHorzColor11.Color = colours.Colors.Count > 10 ? colours[10] : System.Drawing.Color.White;
      EditHorzColor12.Color = colours.Colors.Count > 11 ? colours[11] : System.Drawing.Color.White;
      EditHorzColor13.Color = colours.Colors.Count > 12 ? colours[12] : System.Drawing.Color.White;
      EditHorzColor14.Color = colours.Colors.Count > 13 ? colours[13] : System.Drawing.Color.White;
      EditHorzColor15.Color = colours.Colors.Count > 14 ? colours[14] : System.Drawing.Color.White;
      EditHorzColor16.Color = colours.Colors.Count > 15 ? colours[15] : System.Drawing.Color.White;
      EditHorzColor17.Color = colours.Colors.Count > 16 ? colours[16] : System.Drawing.Color.White;
      EditHorzColor18.Color = colours.Colors.Count > 17 ? colours[17] : System.Drawing.Color.White;
      EditHorzColor19.Color = colours.Colors.Count > 18 ? colours[18] : System.Drawing.Color.White;
      EditHorzColor20.Color = colours.Colors.Count > 19 ? colours[19] : System.Drawing.Color.White;
      EditHorzColor21.Color = colours.Colors.Count > 20 ? colours[20] : System.Drawing.Color.White;
      EditHorzColor22.Color = colours.Colors.Count > 21 ? colours[21] : System.Drawing.Color.White;
      EditHorzColor23.Color = colours.Colors.Count > 22 ? colours[22] : System.Drawing.Color.White;
      EditHorzColor24.Color = colours.Colors.Count > 23 ? colours[23] : System.Drawing.Color.White;
      EditHorzColor25.Color = colours.Colors.Count > 24 ? colours[24] : System.Drawing.Color.White;
    }

    /// <summary>
    /// Get the intercept colors from the edits
    /// </summary>
    private UserDefinedColours GetColourEdits()
    {
      // Starts from an empty UserDefinedColours and lets the overload write the 24 intercept
      // positions into it, so the result holds only what the edits show.
      UserDefinedColours rtn = new UserDefinedColours();
      GetColourEdits(rtn);
      return rtn;
    }

    /// <summary>
    /// Get the horizon colors from the edits
    /// </summary>
    private UserDefinedColours GetHorizonColourEdits()
    {
      // Builds a list the same way for the 25 horizon edits, indexes 0 to 24.
      UserDefinedColours rtn = new UserDefinedColours();
      GetHorizonColourEdits(rtn);
      return rtn;
    }

    /// <summary>
    /// Set the given intercept colours from the edit controls
    /// </summary>
    private void GetColourEdits(UserDefinedColours colours)
    {
      // Writes edit N into index N-1 for the 24 intercept edits. Any entries past index 23 in the
      // list passed in are not written here. This is the inverse of SetColourEdits.
      colours[0] = colorEdit1.Color;
      colours[1] = colorEdit2.Color;
      colours[2] = colorEdit3.Color;
      colours[3] = colorEdit4.Color;
      colours[4] = colorEdit5.Color;
      colours[5] = colorEdit6.Color;
      colours[6] = colorEdit7.Color;
      colours[7] = colorEdit8.Color;
      colours[8] = colorEdit9.Color;
      colours[9] = colorEdit10.Color;
      colours[10] = colorEdit11.Color;
      colours[11] = colorEdit12.Color;
      colours[12] = colorEdit13.Color;
      colours[13] = colorEdit14.Color;
      colours[14] = colorEdit15.Color;
      colours[15] = colorEdit16.Color;
      colours[16] = colorEdit17.Color;
      colours[17] = colorEdit18.Color;
      colours[18] = colorEdit19.Color;
      colours[19] = colorEdit20.Color;
      colours[20] = colorEdit21.Color;
      colours[21] = colorEdit22.Color;
      colours[22] = colorEdit23.Color;
      colours[23] = colorEdit24.Color;
    }

    /// <summary>
    /// Set the given horizon colours from the edit controls
    /// </summary>
    private void GetHorizonColourEdits(UserDefinedColours colours)
    {
      // Writes the 25 horizon edits into indexes 0 to 24. EditHorzColor25 ends up at index 24,
      // matching SetHorizonColourEdits.
      colours[0] = EditHorzColor1.Color;
      colours[1] = EditHorzColor2.Color;
      colours[2] = EditHorzColor3.Color;
      colours[3] = EditHorzColor4.Color;
      colours[4] = EditHorzColor5.Color;
      colours[5] = EditHorzColor6.Color;
      colours[6] = EditHorzColor7.Color;
      colours[7] = EditHorzColor8.Color;
      colours[8] = EditHorzColor9.Color;
      colours[9] = EditHorzColor10.Color;
      colours[10] = EditHorzColor11.Color;
      colours[11] = EditHorzColor12.Color;
      colours[12] = EditHorzColor13.Color;
      colours[13] = EditHorzColor14.Color;
      colours[14] = EditHorzColor15.Color;
      colours[15] = EditHorzColor16.Color;
      colours[16] = EditHorzColor17.Color;
      colours[17] = EditHorzColor18.Color;
      colours[18] = EditHorzColor19.Color;
      colours[19] = EditHorzColor20.Color;
      colours[20] = EditHorzColor21.Color;
      colours[21] = EditHorzColor22.Color;
      colours[22] = EditHorzColor23.Color;
      colours[23] = EditHorzColor24.Color;
      colours[24] = EditHorzColor25.Color;
    }

    /// <summary>
    /// Toggle the Coal specific colours for Horizon 1
    /// </summary>
    private void chkIsCoal1_CheckedChanged(object sender, EventArgs e)
    {
      // Checking the box disables the colour edit and forces dark grey (64, 64, 64). Unchecking
      // re-enables the edit but sets light grey (192, 192, 192), so any colour chosen before the
      // box was checked is not restored.
      EditHorzColor1.Enabled = !chkIsCoal1.Checked;
      if (chkIsCoal1.Checked)
        EditHorzColor1.Color = System.Drawing.Color.FromArgb(64, 64, 64);
      else
        EditHorzColor1.Color = System.Drawing.Color.FromArgb(192, 192, 192);
    }

    /// <summary>
    /// Toggle the Coal specific colours for Horizon 2
    /// </summary>
    private void chkIsCoal2_CheckedChanged(object sender, EventArgs e)
    {
      // While _Setup is true, the handler returns before touching the edit. This keeps checkbox
      // changes made while the page is being populated from overwriting the loaded colour or the
      // edit's Enabled state.
      if (_Setup)
        return;
      // Enabled is the inverse of the checkbox, so a checked coal horizon cannot be given a custom
      // colour. GetHorizonColourEdits still reads the grey value from the disabled edit.
      EditHorzColor2.Enabled = !chkIsCoal2.Checked;
      if (chkIsCoal2.Checked)
        EditHorzColor2.Color = System.Drawing.Color.FromArgb(64, 64, 64);
      else
        EditHorzColor2.Color = System.Drawing.Color.FromArgb(192, 192, 192);
    }

    /// <summary>
    /// Toggle the Coal specific colours for Horizon 3
    /// </summary>
    private void chkIsCoal3_CheckedChanged(object sender, EventArgs e)
    {
      if (_Setup)
        return;
      // Checkbox 3 drives EditHorzColor3, whose colour GetHorizonColourEdits stores at index 2.
      EditHorzColor3.Enabled = !chkIsCoal3.Checked;
      if (chkIsCoal3.Checked)
        EditHorzColor3.Color = System.Drawing.Color.FromArgb(64, 64, 64);
      else
        EditHorzColor3.Color = System.Drawing.Color.FromArgb(192, 192, 192);
    }

    /// <summary>
    /// Toggle the Coal specific colours for Horizon 4
    /// </summary>
    private void chkIsCoal4_CheckedChanged(object sender, EventArgs e)
    {
      if (_Setup)
        return;
      // The same toggle for horizon 4, stored at index 3.
      EditHorzColor4.Enabled = !chkIsCoal4.Checked;
      if (chkIsCoal4.Checked)
        EditHorzColor4.Color = System.Drawing.Color.FromArgb(64, 64, 64);
      else
        EditHorzColor4.Color = System.Drawing.Color.FromArgb(192, 192, 192);
    }

    /// <summary>
    /// Toggle the Coal specific colours for Horizon 5
    /// </summary>
    private void chkIsCoal5_CheckedChanged(object sender, EventArgs e)
    {
      if (_Setup)
        return;
      EditHorzColor5.Enabled = !chkIsCoal5.Checked;
      if (chkIsCoal5.Checked)
        EditHorzColor5.Color = System.Drawing.Color.FromArgb(64, 64, 64);
      else
        EditHorzColor5.Color = System.Drawing.Color.FromArgb(192, 192, 192);
    }

    /// <summary>
    /// Toggle the Coal specific colours for Horizon 6
    /// </summary>
    private void chkIsCoal6_CheckedChanged(object sender, EventArgs e)
    {
      if (_Setup)
        return;
      // The same toggle for horizon 6, stored at index 5.
      EditHorzColor6.Enabled = !chkIsCoal6.Checked;
      if (chkIsCoal6.Checked)
        EditHorzColor6.Color = System.Drawing.Color.FromArgb(64, 64, 64);
      else
        EditHorzColor6.Color = System.Drawing.Color.FromArgb(192, 192, 192);
    }

    /// <summary>
    /// Toggle the Coal specific colours for Horizon 7
    /// </summary>
    private void chkIsCoal7_CheckedChanged(object sender, EventArgs e)
    {
      if (_Setup)
        return;
      EditHorzColor7.Enabled = !chkIsCoal7.Checked;
      if (chkIsCoal7.Checked)
        EditHorzColor7.Color = System.Drawing.Color.FromArgb(64, 64, 64);
      else
        EditHorzColor7.Color = System.Drawing.Color.FromArgb(192, 192, 192);
    }

    /// <summary>
    /// Toggle the Coal specific colours for Horizon 8
    /// </summary>
    private void chkIsCoal8_CheckedChanged(object sender, EventArgs e)
    {
      if (_Setup)
        return;
      // Horizon 8 is handled the same way and maps to index 7.
      EditHorzColor8.Enabled = !chkIsCoal8.Checked;
      if (chkIsCoal8.Checked)
        EditHorzColor8.Color = System.Drawing.Color.FromArgb(64, 64, 64);
      else
        EditHorzColor8.Color = System.Drawing.Color.FromArgb(192, 192, 192);
    }

    /// <summary>
    /// Toggle the Coal specific colours for Horizon 9
    /// </summary>
    private void chkIsCoal9_CheckedChanged(object sender, EventArgs e)
    {
      if (_Setup)
        return;
      EditHorzColor9.Enabled = !chkIsCoal9.Checked;
      if (chkIsCoal9.Checked)
        EditHorzColor9.Color = System.Drawing.Color.FromArgb(64, 64, 64);
      else
        EditHorzColor9.Color = System.Drawing.Color.FromArgb(192, 192, 192);
    }

    /// <summary>
    /// Toggle the Coal specific colours for Horizon 10
    /// </summary>
    private void chkIsCoal10_CheckedChanged(object sender, EventArgs e)
    {
      if (_Setup)
        return;
      // Horizon 10 maps to index 9. Checking it gives dark grey, and unchecking it gives light
      // grey.
      EditHorzColor10.Enabled = !chkIsCoal10.Checked;
      if (chkIsCoal10.Checked)
        EditHorzColor10.Color = System.Drawing.Color.FromArgb(64, 64, 64);
      else
        EditHorzColor10.Color = System.Drawing.Color.FromArgb(192, 192, 192);
    }

    /// <summary>
    /// Toggle the Coal specific colours for Horizon 11
    /// </summary>
    private void chkIsCoal11_CheckedChanged(object sender, EventArgs e)
    {
      if (_Setup)
        return;
      EditHorzColor11.Enabled = !chkIsCoal11.Checked;
      if (chkIsCoal11.Checked)
        EditHorzColor11.Color = System.Drawing.Color.FromArgb(64, 64, 64);
      else
        EditHorzColor11.Color = System.Drawing.Color.FromArgb(192, 192, 192);
    }

    /// <summary>
    /// Toggle the Coal specific colours for Horizon 12
    /// </summary>
    private void chkIsCoal12_CheckedChanged(object sender, EventArgs e)
    {
      if (_Setup)
        return;
      // Horizon 12 maps to index 11.
      EditHorzColor12.Enabled = !chkIsCoal12.Checked;
      if (chkIsCoal12.Checked)
        EditHorzColor12.Color = System.Drawing.Color.FromArgb(64, 64, 64);
      else
        EditHorzColor12.Color = System.Drawing.Color.FromArgb(192, 192, 192);
    }

    /// <summary>
    /// Toggle the Coal specific colours for Horizon 13
    /// </summary>
    private void chkIsCoal13_CheckedChanged(object sender, EventArgs e)
    {
      if (_Setup)
        return;
      EditHorzColor13.Enabled = !chkIsCoal13.Checked;
      if (chkIsCoal13.Checked)
        EditHorzColor13.Color = System.Drawing.Color.FromArgb(64, 64, 64);
      else
        EditHorzColor13.Color = System.Drawing.Color.FromArgb(192, 192, 192);
    }

    /// <summary>
    /// Toggle the Coal specific colours for Horizon 14
    /// </summary>
    private void chkIsCoal14_CheckedChanged(object sender, EventArgs e)
    {
      if (_Setup)
        return;
      // Horizon 14 maps to index 13.
      EditHorzColor14.Enabled = !chkIsCoal14.Checked;
      if (chkIsCoal14.Checked)
        EditHorzColor14.Color = System.Drawing.Color.FromArgb(64, 64, 64);
      else
        EditHorzColor14.Color = System.Drawing.Color.FromArgb(192, 192, 192);
    }

    /// <summary>
    /// Toggle the Coal specific colours for Horizon 15
    /// </summary>
    private void chkIsCoal15_CheckedChanged(object sender, EventArgs e)
    {
      if (_Setup)
        return;
      EditHorzColor15.Enabled = !chkIsCoal15.Checked;
      if (chkIsCoal15.Checked)
        EditHorzColor15.Color = System.Drawing.Color.FromArgb(64, 64, 64);
      else
        EditHorzColor15.Color = System.Drawing.Color.FromArgb(192, 192, 192);
    }

    /// <summary>
    /// Toggle the Coal specific colours for Horizon 16
    /// </summary>
    private void chkIsCoal16_CheckedChanged(object sender, EventArgs e)
    {
      if (_Setup)
        return;
      // Horizon 16 maps to index 15.
      EditHorzColor16.Enabled = !chkIsCoal16.Checked;
      if (chkIsCoal16.Checked)
        EditHorzColor16.Color = System.Drawing.Color.FromArgb(64, 64, 64);
      else
        EditHorzColor16.Color = System.Drawing.Color.FromArgb(192, 192, 192);
    }

    /// <summary>
    /// Toggle the Coal specific colours for Horizon 17
    /// </summary>
    private void chkIsCoal17_CheckedChanged(object sender, EventArgs e)
    {
      // Checkbox 17 drives EditHorzColor17, which GetHorizonColourEdits stores at index 16.
      EditHorzColor17.Enabled = !chkIsCoal17.Checked;
      if (chkIsCoal17.Checked)
        EditHorzColor17.Color = System.Drawing.Color.FromArgb(64, 64, 64);
      else
        EditHorzColor17.Color = System.Drawing.Color.FromArgb(192, 192, 192);
    }

    /// <summary>
    /// Toggle the Coal specific colours for Horizon 18
    /// </summary>
    private void chkIsCoal18_CheckedChanged(object sender, EventArgs e)
    {
      if (_Setup)
        return;
      // Horizon 18 maps to index 17.
      EditHorzColor18.Enabled = !chkIsCoal18.Checked;
      if (chkIsCoal18.Checked)
        EditHorzColor18.Color = System.Drawing.Color.FromArgb(64, 64, 64);
      else
        EditHorzColor18.Color = System.Drawing.Color.FromArgb(192, 192, 192);
    }

    /// <summary>
    /// Toggle the Coal specific colours for Horizon 19
    /// </summary>
    private void chkIsCoal19_CheckedChanged(object sender, EventArgs e)
    {
      if (_Setup)
        return;
      EditHorzColor19.Enabled = !chkIsCoal19.Checked;
      if (chkIsCoal19.Checked)
        EditHorzColor19.Color = System.Drawing.Color.FromArgb(64, 64, 64);
      else
        EditHorzColor19.Color = System.Drawing.Color.FromArgb(192, 192, 192);
    }

    /// <summary>
    /// Toggle the Coal specific colours for Horizon 20
    /// </summary>
    private void chkIsCoal20_CheckedChanged(object sender, EventArgs e)
    {
      if (_Setup)
        return;
      // Horizon 20 maps to index 19.
      EditHorzColor20.Enabled = !chkIsCoal20.Checked;
      if (chkIsCoal20.Checked)
        EditHorzColor20.Color = System.Drawing.Color.FromArgb(64, 64, 64);
      else
        EditHorzColor20.Color = System.Drawing.Color.FromArgb(192, 192, 192);
    }

    /// <summary>
    /// Toggle the Coal specific colours for Horizon 21
    /// </summary>
    private void chkIsCoal21_CheckedChanged(object sender, EventArgs e)
    {
      if (_Setup)
        return;
      EditHorzColor21.Enabled = !chkIsCoal21.Checked;
      if (chkIsCoal21.Checked)
        EditHorzColor21.Color = System.Drawing.Color.FromArgb(64, 64, 64);
      else
        EditHorzColor21.Color = System.Drawing.Color.FromArgb(192, 192, 192);
    }

    /// <summary>
    /// Toggle the Coal specific colours for Horizon 22
    /// </summary>
    private void chkIsCoal22_CheckedChanged(object sender, EventArgs e)
    {
      if (_Setup)
        return;
      // Horizon 22 maps to index 21.
      EditHorzColor22.Enabled = !chkIsCoal22.Checked;
      if (chkIsCoal22.Checked)
        EditHorzColor22.Color = System.Drawing.Color.FromArgb(64, 64, 64);
      else
        EditHorzColor22.Color = System.Drawing.Color.FromArgb(192, 192, 192);
    }

    /// <summary>
    /// Toggle the Coal specific colours for Horizon 23
    /// </summary>
    private void chkIsCoal23_CheckedChanged(object sender, EventArgs e)
    {
      if (_Setup)
        return;
      EditHorzColor23.Enabled = !chkIsCoal23.Checked;
      if (chkIsCoal23.Checked)
        EditHorzColor23.Color = System.Drawing.Color.FromArgb(64, 64, 64);
      else
        EditHorzColor23.Color = System.Drawing.Color.FromArgb(192, 192, 192);
    }

    /// <summary>
    /// Toggle the Coal specific colours for Horizon 24
    /// </summary>
    private void chkIsCoal24_CheckedChanged(object sender, EventArgs e)
    {
      if (_Setup)
        return;
      // Horizon 24 maps to index 23.
      EditHorzColor24.Enabled = !chkIsCoal24.Checked;
      if (chkIsCoal24.Checked)
        EditHorzColor24.Color = System.Drawing.Color.FromArgb(64, 64, 64);
      else
        EditHorzColor24.Color = System.Drawing.Color.FromArgb(192, 192, 192);
    }

    /// <summary>
    /// Toggle the Coal specific colours for Horizon 25
    /// </summary>
    private void chkIsCoal25_CheckedChanged(object sender, EventArgs e)
    {
      if (_Setup)
        return;
      // Horizon 25 is the last edit SetHorizonColourEdits fills, and GetHorizonColourEdits stores
      // it at index 24. A list shorter than 25 entries shows this edit as white before the coal
      // toggle applies.
      EditHorzColor25.Enabled = !chkIsCoal25.Checked;
      if (chkIsCoal25.Checked)
        EditHorzColor25.Color = System.Drawing.Color.FromArgb(64, 64, 64);
      else
        EditHorzColor25.Color = System.Drawing.Color.FromArgb(192, 192, 192);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // The components container is only disposed on an explicit Dispose call (disposing is true),
      // not during finalisation.
      if (disposing && components != null)
        components.Dispose();
      // The base control's cleanup runs after this class's own components in both cases.
      base.Dispose(disposing);
    }
  }
}
