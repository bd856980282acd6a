/*
 * Fills this settings page's 25 horizon name edits, 24 intercept name edits, strata and horizon
 * colour edits and 25 coal checkboxes. When _Settings is null the values come from user preference
 * defaults, with built-in fallbacks for missing entries; when _Settings is set and a blast context
 * exists, they come from the _Settings object instead. _Setup is held true for the whole fill and
 * is cleared in a finally block. UpdateControlState runs as the last step of every fill, whichever
 * source was used.
 */
using System.Drawing;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign.Properties;
using Galmevo.EVLibrary.Classes;

namespace Galmevo.CommonDesign.Forms;

// ReSharper disable once InconsistentNaming
public partial class ucStrataPrefs : XtraUserControl, IModuleAppSettingsPage, IucTranslationCheck {

  /// <summary>
  /// Chooses one of two sources: the user preference store, or the _Settings object. If _Settings
  /// is non-null but BlastContext.Context is null, neither branch runs and every control keeps the
  /// value it already had; only UpdateControlState is called then.
  /// </summary>
  private void SetControlValues() {
    // Raised before any control is written, so any code in this class that reads _Setup sees true
    // while values are set programmatically; the finally block below lowers it again.
    _Setup = true;
    try {
      // A null _Settings means there is no settings object to show, so the page falls back to the
      // stored user defaults.
      if (_Settings == null) {
        // asString returns the stored value for the key, or the second argument when the key has
        // none. The fallback is the stHorizon resource text plus a space and the horizon number,
        // so an empty store labels the edits with that text followed by " 1" through " 25". Keys
        // Horizon1..Horizon25 map one-to-one onto editHorizon1..editHorizon25.
        editHorizon1.Text = PreferenceMgr.UserData.asString("DefaultValues/Horizon1", StrResources.stHorizon + " 1");
        editHorizon2.Text = PreferenceMgr.UserData.asString("DefaultValues/Horizon2", StrResources.stHorizon + " 2");
        editHorizon3.Text = PreferenceMgr.UserData.asString("DefaultValues/Horizon3", StrResources.stHorizon + " 3");
        editHorizon4.Text = PreferenceMgr.UserData.asString("DefaultValues/Horizon4", StrResources.stHorizon + " 4");
        editHorizon5.Text = PreferenceMgr.UserData.asString("DefaultValues/Horizon5", StrResources.stHorizon + " 5");
        editHorizon6.Text = PreferenceMgr.UserData.asString("DefaultValues/Horizon6", StrResources.stHorizon + " 6");
        editHorizon7.Text = PreferenceMgr.UserData.asString("DefaultValues/Horizon7", StrResources.stHorizon + " 7");
        editHorizon8.Text = PreferenceMgr.UserData.asString("DefaultValues/Horizon8", StrResources.stHorizon + " 8");
        editHorizon9.Text = PreferenceMgr.UserData.asString("DefaultValues/Horizon9", StrResources.stHorizon + " 9");
        editHorizon10.Text = PreferenceMgr.UserData.asString("DefaultValues/Horizon10", StrResources.stHorizon + " 10");
        editHorizon11.Text = PreferenceMgr.UserData.asString("DefaultValues/Horizon11", StrResources.stHorizon + " 11");
        editHorizon12.Text = PreferenceMgr.UserData.asString("DefaultValues/Horizon12", StrResources.stHorizon + " 12");
        editHorizon13.Text = PreferenceMgr.UserData.asString("DefaultValues/Horizon13", StrResources.stHorizon + " 13");
        editHorizon14.Text = PreferenceMgr.UserData.asString("DefaultValues/Horizon14", StrResources.stHorizon + " 14");
        editHorizon15.Text = PreferenceMgr.UserData.asString("DefaultValues/Horizon15", StrResources.stHorizon + " 15");
        editHorizon16.Text = PreferenceMgr.UserData.asString("DefaultValues/Horizon16", StrResources.stHorizon + " 16");
        editHorizon17.Text = PreferenceMgr.UserData.asString("DefaultValues/Horizon17", StrResources.stHorizon + " 17");
        editHorizon18.Text = PreferenceMgr.UserData.asString("DefaultValues/Horizon18", StrResources.stHorizon + " 18");
        editHorizon19.Text = PreferenceMgr.UserData.asString("DefaultValues/Horizon19", StrResources.stHorizon + " 19");
        editHorizon20.Text = PreferenceMgr.UserData.asString("DefaultValues/Horizon20", StrResources.stHorizon + " 20");
        editHorizon21.Text = PreferenceMgr.UserData.asString("DefaultValues/Horizon21", StrResources.stHorizon + " 21");
        editHorizon22.Text = PreferenceMgr.UserData.asString("DefaultValues/Horizon22", StrResources.stHorizon + " 22");
        editHorizon23.Text = PreferenceMgr.UserData.asString("DefaultValues/Horizon23", StrResources.stHorizon + " 23");
        editHorizon24.Text = PreferenceMgr.UserData.asString("DefaultValues/Horizon24", StrResources.stHorizon + " 24");
        editHorizon25.Text = PreferenceMgr.UserData.asString("DefaultValues/Horizon25", StrResources.stHorizon + " 25");
        // Intercept keys are numbered while the edits are lettered: Intercept1 feeds
        // editInterceptA and Intercept24 feeds editInterceptX. The fallback text uses the letter,
        // not the number, so the key and the label differ in form for the same slot.
        editInterceptA.Text = PreferenceMgr.UserData.asString("DefaultValues/Intercept1", StrResources.stIntercept + " A");
        editInterceptB.Text = PreferenceMgr.UserData.asString("DefaultValues/Intercept2", StrResources.stIntercept + " B");
        editInterceptC.Text = PreferenceMgr.UserData.asString("DefaultValues/Intercept3", StrResources.stIntercept + " C");
        editInterceptD.Text = PreferenceMgr.UserData.asString("DefaultValues/Intercept4", StrResources.stIntercept + " D");
        editInterceptE.Text = PreferenceMgr.UserData.asString("DefaultValues/Intercept5", StrResources.stIntercept + " E");
        editInterceptF.Text = PreferenceMgr.UserData.asString("DefaultValues/Intercept6", StrResources.stIntercept + " F");
        editInterceptG.Text = PreferenceMgr.UserData.asString("DefaultValues/Intercept7", StrResources.stIntercept + " G");
        editInterceptH.Text = PreferenceMgr.UserData.asString("DefaultValues/Intercept8", StrResources.stIntercept + " H");
        editInterceptI.Text = PreferenceMgr.UserData.asString("DefaultValues/Intercept9", StrResources.stIntercept + " I");
        editInterceptJ.Text = PreferenceMgr.UserData.asString("DefaultValues/Intercept10", StrResources.stIntercept + " J");
        editInterceptK.Text = PreferenceMgr.UserData.asString("DefaultValues/Intercept11", StrResources.stIntercept + " K");
        editInterceptL.Text = PreferenceMgr.UserData.asString("DefaultValues/Intercept12", StrResources.stIntercept + " L");
        editInterceptM.Text = PreferenceMgr.UserData.asString("DefaultValues/Intercept13", StrResources.stIntercept + " M");
        editInterceptN.Text = PreferenceMgr.UserData.asString("DefaultValues/Intercept14", StrResources.stIntercept + " N");
        editInterceptO.Text = PreferenceMgr.UserData.asString("DefaultValues/Intercept15", StrResources.stIntercept + " O");
        editInterceptP.Text = PreferenceMgr.UserData.asString("DefaultValues/Intercept16", StrResources.stIntercept + " P");
        editInterceptQ.Text = PreferenceMgr.UserData.asString("DefaultValues/Intercept17", StrResources.stIntercept + " Q");
        editInterceptR.Text = PreferenceMgr.UserData.asString("DefaultValues/Intercept18", StrResources.stIntercept + " R");
        editInterceptS.Text = PreferenceMgr.UserData.asString("DefaultValues/Intercept19", StrResources.stIntercept + " S");
        editInterceptT.Text = PreferenceMgr.UserData.asString("DefaultValues/Intercept20", StrResources.stIntercept + " T");
        editInterceptU.Text = PreferenceMgr.UserData.asString("DefaultValues/Intercept21", StrResources.stIntercept + " U");
        editInterceptV.Text = PreferenceMgr.UserData.asString("DefaultValues/Intercept22", StrResources.stIntercept + " V");
        editInterceptW.Text = PreferenceMgr.UserData.asString("DefaultValues/Intercept23", StrResources.stIntercept + " W");
        editInterceptX.Text = PreferenceMgr.UserData.asString("DefaultValues/Intercept24", StrResources.stIntercept + " X");

        // The strata colours are read under their own preference key. An empty list is reset to
        // Color.Blue, with CDDefinitions.MAX_STRATA passed as the count argument, so the colour
        // edits are never filled from an empty set.
        var scolors = new UserDefinedColours("DefaultValues/StrataInterceptColours");
        if (scolors.Colors.Count == 0) scolors.ResetToColor(CDDefinitions.MAX_STRATA, Color.Blue);
        
        // Gets either this preference-based set or _Settings.StrataDefinedColours, depending on
        // the branch.
        SetColourEdits(scolors);

        // Horizon colours use a separate key and a separate default from the strata colours.
        var hcolors = new UserDefinedColours("DefaultValues/HorizonColours");
        // The default horizon palette starts with one light grey (192,192,192) and then adds
        // MAX_HORIZONS / 2 dark-then-light pairs using integer division. For example, a
        // MAX_HORIZONS of 25 gives 12 pairs, so 1 + 24 = 25 colours that alternate light, dark,
        // light and end on light.
        if (hcolors.Colors.Count == 0) {
          hcolors.Colors.Add(Color.FromArgb(192, 192, 192));
          for (var i = 0; i < CDDefinitions.MAX_HORIZONS / 2; i++) {
            hcolors.Colors.Add(Color.FromArgb(64, 64, 64));
            hcolors.Colors.Add(Color.FromArgb(192, 192, 192));
          }
        }
        SetHorizonColourEdits(hcolors);


        // The coal flags are stored as one comma-separated string with a "0" or "1" per horizon,
        // in horizon order. An empty or missing value is replaced by a 25-entry alternating
        // pattern that starts with "0", so by default horizons 2, 4, ..., 24 are checked and the
        // odd-numbered ones are not.
        var value = PreferenceMgr.UserData.asString("DefaultValues/HorizonIsCoal", "");
        if (value == "") value = "0,1,0,1,0,1,0,1,0,1,0,1,0,1,0,1,0,1,0,1,0,1,0,1,0";
        // The stored string must hold at most 25 entries, because Array.CopyTo throws when the
        // source is longer than the 25-slot destination.
        string[] parts = value.Split(',');
        // If the string has fewer than 25 entries, the remaining slots stay null. A null slot
        // fails the == "1" test below, so those checkboxes come out unchecked instead of causing
        // an error.
        string[] flags = new string[25];
        parts.CopyTo(flags, 0);

        // Only an exact "1" checks a box; "0", any other text, " 1" with a leading space and null
        // slots all leave it unchecked.
        chkIsCoal1.Checked =  flags[0] == "1";
        chkIsCoal2.Checked =  flags[1] == "1";
        chkIsCoal3.Checked =  flags[2] == "1";
        chkIsCoal4.Checked =  flags[3] == "1";
        chkIsCoal5.Checked =  flags[4] == "1";
        chkIsCoal6.Checked =  flags[5] == "1";
        chkIsCoal7.Checked =  flags[6] == "1";
        chkIsCoal8.Checked =  flags[7] == "1";
        chkIsCoal9.Checked =  flags[8] == "1";
        chkIsCoal10.Checked = flags[9] == "1";

        chkIsCoal11.Checked = flags[10] == "1";
        chkIsCoal12.Checked = flags[11] == "1";
        chkIsCoal13.Checked = flags[12] == "1";
        chkIsCoal14.Checked = flags[13] == "1";
        chkIsCoal15.Checked = flags[14] == "1";
        chkIsCoal16.Checked = flags[15] == "1";
        chkIsCoal17.Checked = flags[16] == "1";
        chkIsCoal18.Checked = flags[17] == "1";
        chkIsCoal19.Checked = flags[18] == "1";
        chkIsCoal20.Checked = flags[19] == "1";
        chkIsCoal21.Checked = flags[20] == "1";
        chkIsCoal22.Checked = flags[21] == "1";
        chkIsCoal23.Checked = flags[22] == "1";
        chkIsCoal24.Checked = flags[23] == "1";
        chkIsCoal25.Checked = flags[24] == "1";
      }
      else if(BlastContext.Context != null) {
        // HorizonNames is read at indexes 0 to 24, so it must hold at least 25 entries; a shorter
        // list throws here, and _Setup is still reset by the finally block.
        editHorizon1.Text = _Settings.HorizonNames[0];
        editHorizon2.Text = _Settings.HorizonNames[1];
        editHorizon3.Text = _Settings.HorizonNames[2];
        editHorizon4.Text = _Settings.HorizonNames[3];
        editHorizon5.Text = _Settings.HorizonNames[4];
        editHorizon6.Text = _Settings.HorizonNames[5];
        editHorizon7.Text = _Settings.HorizonNames[6];
        editHorizon8.Text = _Settings.HorizonNames[7];
        editHorizon9.Text = _Settings.HorizonNames[8];
        editHorizon10.Text = _Settings.HorizonNames[9];
        editHorizon11.Text = _Settings.HorizonNames[10];
        editHorizon12.Text = _Settings.HorizonNames[11];
        editHorizon13.Text = _Settings.HorizonNames[12];
        editHorizon14.Text = _Settings.HorizonNames[13];
        editHorizon15.Text = _Settings.HorizonNames[14];
        editHorizon16.Text = _Settings.HorizonNames[15];
        editHorizon17.Text = _Settings.HorizonNames[16];
        editHorizon18.Text = _Settings.HorizonNames[17];
        editHorizon19.Text = _Settings.HorizonNames[18];
        editHorizon20.Text = _Settings.HorizonNames[19];
        editHorizon21.Text = _Settings.HorizonNames[20];
        editHorizon22.Text = _Settings.HorizonNames[21];
        editHorizon23.Text = _Settings.HorizonNames[22];
        editHorizon24.Text = _Settings.HorizonNames[23];
        editHorizon25.Text = _Settings.HorizonNames[24];

        // InterceptNames is read at indexes 0 to 23 and must hold at least 24 entries. Index 0
        // maps to editInterceptA, in the same order as the preference branch.
        editInterceptA.Text = _Settings.InterceptNames[0];
        editInterceptB.Text = _Settings.InterceptNames[1];
        editInterceptC.Text = _Settings.InterceptNames[2];
        editInterceptD.Text = _Settings.InterceptNames[3];
        editInterceptE.Text = _Settings.InterceptNames[4];
        editInterceptF.Text = _Settings.InterceptNames[5];
        editInterceptG.Text = _Settings.InterceptNames[6];
        editInterceptH.Text = _Settings.InterceptNames[7];
        editInterceptI.Text = _Settings.InterceptNames[8];
        editInterceptJ.Text = _Settings.InterceptNames[9];
        editInterceptK.Text = _Settings.InterceptNames[10];
        editInterceptL.Text = _Settings.InterceptNames[11];
        editInterceptM.Text = _Settings.InterceptNames[12];
        editInterceptN.Text = _Settings.InterceptNames[13];
        editInterceptO.Text = _Settings.InterceptNames[14];
        editInterceptP.Text = _Settings.InterceptNames[15];
        editInterceptQ.Text = _Settings.InterceptNames[16];
        editInterceptR.Text = _Settings.InterceptNames[17];
        editInterceptS.Text = _Settings.InterceptNames[18];
        editInterceptT.Text = _Settings.InterceptNames[19];
        editInterceptU.Text = _Settings.InterceptNames[20];
        editInterceptV.Text = _Settings.InterceptNames[21];
        editInterceptW.Text = _Settings.InterceptNames[22];
        editInterceptX.Text = _Settings.InterceptNames[23];

        // Colours come directly from the settings object here, so the empty-list defaults built in
        // the preference branch do not apply.
        SetColourEdits(_Settings.StrataDefinedColours);
        SetHorizonColourEdits(_Settings.HorizonDefinedColours);

        // HorizonIsCoal is indexed 0 to 24, the same layout as the parsed flag array in the
        // preference branch, so checkbox n always shows entry n-1.
        chkIsCoal1.Checked = _Settings.HorizonIsCoal[0];
        chkIsCoal2.Checked = _Settings.HorizonIsCoal[1];
        chkIsCoal3.Checked = _Settings.HorizonIsCoal[2];
        chkIsCoal4.Checked = _Settings.HorizonIsCoal[3];
        chkIsCoal5.Checked = _Settings.HorizonIsCoal[4];
        chkIsCoal6.Checked = _Settings.HorizonIsCoal[5];
        chkIsCoal7.Checked = _Settings.HorizonIsCoal[6];
        chkIsCoal8.Checked = _Settings.HorizonIsCoal[7];
        chkIsCoal9.Checked = _Settings.HorizonIsCoal[8];
        chkIsCoal10.Checked = _Settings.HorizonIsCoal[9];
        chkIsCoal11.Checked = _Settings.HorizonIsCoal[10];
        chkIsCoal12.Checked = _Settings.HorizonIsCoal[11];
        chkIsCoal13.Checked = _Settings.HorizonIsCoal[12];
        chkIsCoal14.Checked = _Settings.HorizonIsCoal[13];
        chkIsCoal15.Checked = _Settings.HorizonIsCoal[14];
        chkIsCoal16.Checked = _Settings.HorizonIsCoal[15];
        chkIsCoal17.Checked = _Settings.HorizonIsCoal[16];
        chkIsCoal18.Checked = _Settings.HorizonIsCoal[17];
        chkIsCoal19.Checked = _Settings.HorizonIsCoal[18];
        chkIsCoal20.Checked = _Settings.HorizonIsCoal[19];
        chkIsCoal21.Checked = _Settings.HorizonIsCoal[20];
        chkIsCoal22.Checked = _Settings.HorizonIsCoal[21];
        chkIsCoal23.Checked = _Settings.HorizonIsCoal[22];
        chkIsCoal24.Checked = _Settings.HorizonIsCoal[23];
        chkIsCoal25.Checked = _Settings.HorizonIsCoal[24];
      }

      // Runs after either branch, or after neither, while _Setup is still true.
      UpdateControlState();
    }
    finally {
      // Placed in finally so that an out-of-range index or a failing preference read cannot leave
      // _Setup stuck at true.
      _Setup = false;
    }
  }

  /// <summary>
  /// Its body is empty, so the call at the end of SetControlValues has no effect.
  /// </summary>
  private void UpdateControlState() {
  }
}
