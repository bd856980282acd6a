/*
 * Copies the values of the strata preference page's edit boxes and check boxes into storage, after
 * checking that the required names are filled in. When SetDataContainer has supplied no
 * DefaultValues object, the values go to per-user preference keys. Otherwise they go into that
 * object's arrays, but only while BlastContext.Context is non-null. AcceptChanges runs the checks
 * first, then calls GetControlValues, then reads the _HorizonNamesChanged flag that the call has
 * just reset and set, and posts a horizon update notification only when that flag is true.
 */
using System;

using QuateLio;
using Galmevo.EVLibrary.Classes;


using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraCharts;
using System.Windows.Forms;
using Galmevo.CommonDesign.Properties;
using DevExpress.XtraEditors.Repository;
using Calnoza.Utils.IO;
using Calnoza.WinForms;

namespace Galmevo.CommonDesign.Forms
{
    public partial class ucStrataPrefs : DevExpress.XtraEditors.XtraUserControl, IModuleAppSettingsPage, IucTranslationCheck
    {

        /// <summary>
        /// Copies the page's 25 horizon names, 24 intercept names, colour edits and 25 coal flags
        /// to one of two places, chosen by whether _Settings is null. It also records in
        /// _HorizonNamesChanged whether any horizon name differs from the stored one. That flag is
        /// computed only on the _Settings path; on the preference path it stays false.
        /// </summary>
        private void GetControlValues()
        {
            // Resetting first means a value left over from an earlier call can never trigger a
            // notification. Each branch that doesn't compute the flag leaves it false.
            _HorizonNamesChanged = false;
            // _Settings is null when SetDataContainer was never called or was given an object that
            // is not a DefaultValues. In that case the values are written as per-user default
            // preferences rather than into a settings object.
            if (_Settings == null)
            {
                // Each name is trimmed before it is stored, so "  Roof " is saved as "Roof". The
                // key suffix runs from 1 to 25, matching the number in the control name.
                PreferenceMgr.UserData.SetValue("DefaultValues/Horizon1", editHorizon1.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Horizon2", editHorizon2.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Horizon3", editHorizon3.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Horizon4", editHorizon4.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Horizon5", editHorizon5.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Horizon6", editHorizon6.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Horizon7", editHorizon7.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Horizon8", editHorizon8.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Horizon9", editHorizon9.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Horizon10", editHorizon10.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Horizon11", editHorizon11.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Horizon12", editHorizon12.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Horizon13", editHorizon13.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Horizon14", editHorizon14.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Horizon15", editHorizon15.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Horizon16", editHorizon16.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Horizon17", editHorizon17.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Horizon18", editHorizon18.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Horizon19", editHorizon19.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Horizon20", editHorizon20.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Horizon21", editHorizon21.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Horizon22", editHorizon22.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Horizon23", editHorizon23.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Horizon24", editHorizon24.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Horizon25", editHorizon25.Text.Trim());

                // Intercept controls are lettered and their keys are numbered, so the letter's
                // position in the alphabet gives the key suffix. For example, editInterceptA is
                // stored under Intercept1 and editInterceptX under Intercept24.
                PreferenceMgr.UserData.SetValue("DefaultValues/Intercept1", editInterceptA.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Intercept2", editInterceptB.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Intercept3", editInterceptC.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Intercept4", editInterceptD.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Intercept5", editInterceptE.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Intercept6", editInterceptF.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Intercept7", editInterceptG.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Intercept8", editInterceptH.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Intercept9", editInterceptI.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Intercept10", editInterceptJ.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Intercept11", editInterceptK.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Intercept12", editInterceptL.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Intercept13", editInterceptM.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Intercept14", editInterceptN.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Intercept15", editInterceptO.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Intercept16", editInterceptP.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Intercept17", editInterceptQ.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Intercept18", editInterceptR.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Intercept19", editInterceptS.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Intercept20", editInterceptT.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Intercept21", editInterceptU.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Intercept22", editInterceptV.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Intercept23", editInterceptW.Text.Trim());
                PreferenceMgr.UserData.SetValue("DefaultValues/Intercept24", editInterceptX.Text.Trim());

                // The strata and intercept colour edits are collected into a new
                // UserDefinedColours and saved under their own key. The horizon colours follow
                // under a separate key, so the two sets are stored apart.
                UserDefinedColours colours = GetColourEdits();
                colours.SaveColours("DefaultValues/StrataInterceptColours");

                // The same local is reused for the horizon colour set. The strata set has already
                // been saved, so overwriting the reference loses nothing.
                colours = GetHorizonColourEdits();
                colours.SaveColours("DefaultValues/HorizonColours");

                // The coal flags are joined into one comma-separated string of 1s and 0s, in
                // horizon order. For example, if only horizons 1 and 3 are checked, the string
                // begins "1,0,1,0,...".
                string sVal = "";
                AddCoalValue(ref sVal, chkIsCoal1.Checked);
                AddCoalValue(ref sVal, chkIsCoal2.Checked);
                AddCoalValue(ref sVal, chkIsCoal3.Checked);
                AddCoalValue(ref sVal, chkIsCoal4.Checked);
                AddCoalValue(ref sVal, chkIsCoal5.Checked);
                AddCoalValue(ref sVal, chkIsCoal6.Checked);
                AddCoalValue(ref sVal, chkIsCoal7.Checked);
                AddCoalValue(ref sVal, chkIsCoal8.Checked);
                AddCoalValue(ref sVal, chkIsCoal9.Checked);
                AddCoalValue(ref sVal, chkIsCoal10.Checked);
                AddCoalValue(ref sVal, chkIsCoal11.Checked);
                AddCoalValue(ref sVal, chkIsCoal12.Checked);
                AddCoalValue(ref sVal, chkIsCoal13.Checked);
                AddCoalValue(ref sVal, chkIsCoal14.Checked);
                AddCoalValue(ref sVal, chkIsCoal15.Checked);
                AddCoalValue(ref sVal, chkIsCoal16.Checked);
                AddCoalValue(ref sVal, chkIsCoal17.Checked);
                AddCoalValue(ref sVal, chkIsCoal18.Checked);
                AddCoalValue(ref sVal, chkIsCoal19.Checked);
                AddCoalValue(ref sVal, chkIsCoal20.Checked);
                AddCoalValue(ref sVal, chkIsCoal21.Checked);
                AddCoalValue(ref sVal, chkIsCoal22.Checked);
                AddCoalValue(ref sVal, chkIsCoal23.Checked);
                AddCoalValue(ref sVal, chkIsCoal24.Checked);
                AddCoalValue(ref sVal, chkIsCoal25.Checked);
                // AddCoalValue always appends a trailing comma, so this drops the last one. The 25
                // calls always yield 50 characters, so Remove(49) is always in range and leaves 49
                // characters ending in a digit.
                sVal = sVal.Remove(sVal.Length - 1);
                // One key holds all 25 flags. A reader of this value has to split on commas and
                // take the entries by position, where entry 0 is horizon 1.
                PreferenceMgr.UserData.SetValue("DefaultValues/HorizonIsCoal", sVal);
            }
            else
            {
                // With a settings object but no BlastContext.Context, nothing is written and
                // _HorizonNamesChanged stays false. The page's edits are therefore dropped without
                // any message.
                if (BlastContext.Context != null)
                {
                    // This comparison must run before the assignments below. Once the arrays are
                    // overwritten, every comparison would be equal and the flag would always be
                    // false. Only horizon names count here; changes to intercept names, colours or
                    // coal flags never set the flag. Because || stops at the first true term, the
                    // remaining Trim calls are skipped once a difference is found.
                    _HorizonNamesChanged = (_Settings.HorizonNames[0] != editHorizon1.Text.Trim()) ||
                                           (_Settings.HorizonNames[1] != editHorizon2.Text.Trim()) ||
                                           (_Settings.HorizonNames[2] != editHorizon3.Text.Trim()) ||
                                           (_Settings.HorizonNames[3] != editHorizon4.Text.Trim()) ||
                                           (_Settings.HorizonNames[4] != editHorizon5.Text.Trim()) ||
                                           (_Settings.HorizonNames[5] != editHorizon6.Text.Trim()) ||
                                           (_Settings.HorizonNames[6] != editHorizon7.Text.Trim()) ||
                                           (_Settings.HorizonNames[7] != editHorizon8.Text.Trim()) ||
                                           (_Settings.HorizonNames[8] != editHorizon9.Text.Trim()) ||
                                           (_Settings.HorizonNames[9] != editHorizon10.Text.Trim()) ||
                                           (_Settings.HorizonNames[10] != editHorizon11.Text.Trim()) ||
                                           (_Settings.HorizonNames[11] != editHorizon12.Text.Trim()) ||
                                           (_Settings.HorizonNames[12] != editHorizon13.Text.Trim()) ||
                                           (_Settings.HorizonNames[13] != editHorizon14.Text.Trim()) ||
                                           (_Settings.HorizonNames[14] != editHorizon15.Text.Trim()) ||
                                           (_Settings.HorizonNames[15] != editHorizon16.Text.Trim()) ||
                                           (_Settings.HorizonNames[16] != editHorizon17.Text.Trim()) ||
                                           (_Settings.HorizonNames[17] != editHorizon18.Text.Trim()) ||
                                           (_Settings.HorizonNames[18] != editHorizon19.Text.Trim()) ||
                                           (_Settings.HorizonNames[19] != editHorizon20.Text.Trim()) ||
                                           (_Settings.HorizonNames[20] != editHorizon21.Text.Trim()) ||
                                           (_Settings.HorizonNames[21] != editHorizon22.Text.Trim()) ||
                                           (_Settings.HorizonNames[22] != editHorizon23.Text.Trim()) ||
                                           (_Settings.HorizonNames[23] != editHorizon24.Text.Trim()) ||
                                           (_Settings.HorizonNames[24] != editHorizon25.Text.Trim()); 

                    // Array index i takes the text of editHorizon(i+1). For example, index 0 comes
                    // from editHorizon1 and index 24 from editHorizon25, so HorizonNames must have
                    // at least 25 entries.
                    _Settings.HorizonNames[0] = editHorizon1.Text.Trim();
                    _Settings.HorizonNames[1] = editHorizon2.Text.Trim();
                    _Settings.HorizonNames[2] = editHorizon3.Text.Trim();
                    _Settings.HorizonNames[3] = editHorizon4.Text.Trim();
                    _Settings.HorizonNames[4] = editHorizon5.Text.Trim();
                    _Settings.HorizonNames[5] = editHorizon6.Text.Trim();
                    _Settings.HorizonNames[6] = editHorizon7.Text.Trim();
                    _Settings.HorizonNames[7] = editHorizon8.Text.Trim();
                    _Settings.HorizonNames[8] = editHorizon9.Text.Trim();
                    _Settings.HorizonNames[9] = editHorizon10.Text.Trim();
                    _Settings.HorizonNames[10] = editHorizon11.Text.Trim();
                    _Settings.HorizonNames[11] = editHorizon12.Text.Trim();
                    _Settings.HorizonNames[12] = editHorizon13.Text.Trim();
                    _Settings.HorizonNames[13] = editHorizon14.Text.Trim();
                    _Settings.HorizonNames[14] = editHorizon15.Text.Trim();
                    _Settings.HorizonNames[15] = editHorizon16.Text.Trim();
                    _Settings.HorizonNames[16] = editHorizon17.Text.Trim();
                    _Settings.HorizonNames[17] = editHorizon18.Text.Trim();
                    _Settings.HorizonNames[18] = editHorizon19.Text.Trim();
                    _Settings.HorizonNames[19] = editHorizon20.Text.Trim();
                    _Settings.HorizonNames[20] = editHorizon21.Text.Trim();
                    _Settings.HorizonNames[21] = editHorizon22.Text.Trim();
                    _Settings.HorizonNames[22] = editHorizon23.Text.Trim();
                    _Settings.HorizonNames[23] = editHorizon24.Text.Trim();
                    _Settings.HorizonNames[24] = editHorizon25.Text.Trim();

                    // Index i takes the control whose letter is the (i+1)th in the alphabet, so
                    // index 0 comes from A and index 23 from X. InterceptNames must have at least
                    // 24 entries.
                    _Settings.InterceptNames[0] = editInterceptA.Text.Trim();
                    _Settings.InterceptNames[1] = editInterceptB.Text.Trim();
                    _Settings.InterceptNames[2] = editInterceptC.Text.Trim();
                    _Settings.InterceptNames[3] = editInterceptD.Text.Trim();
                    _Settings.InterceptNames[4] = editInterceptE.Text.Trim();
                    _Settings.InterceptNames[5] = editInterceptF.Text.Trim();
                    _Settings.InterceptNames[6] = editInterceptG.Text.Trim();
                    _Settings.InterceptNames[7] = editInterceptH.Text.Trim();
                    _Settings.InterceptNames[8] = editInterceptI.Text.Trim();
                    _Settings.InterceptNames[9] = editInterceptJ.Text.Trim();
                    _Settings.InterceptNames[10] = editInterceptK.Text.Trim();
                    _Settings.InterceptNames[11] = editInterceptL.Text.Trim();
                    _Settings.InterceptNames[12] = editInterceptM.Text.Trim();
                    _Settings.InterceptNames[13] = editInterceptN.Text.Trim();
                    _Settings.InterceptNames[14] = editInterceptO.Text.Trim();
                    _Settings.InterceptNames[15] = editInterceptP.Text.Trim();
                    _Settings.InterceptNames[16] = editInterceptQ.Text.Trim();
                    _Settings.InterceptNames[17] = editInterceptR.Text.Trim();
                    _Settings.InterceptNames[18] = editInterceptS.Text.Trim();
                    _Settings.InterceptNames[19] = editInterceptT.Text.Trim();
                    _Settings.InterceptNames[20] = editInterceptU.Text.Trim();
                    _Settings.InterceptNames[21] = editInterceptV.Text.Trim();
                    _Settings.InterceptNames[22] = editInterceptW.Text.Trim();
                    _Settings.InterceptNames[23] = editInterceptX.Text.Trim();

                    // Unlike the preference path, no new UserDefinedColours is built here. The
                    // settings object's own colour collections are passed to the GetColourEdits
                    // overloads.
                    GetColourEdits(_Settings.StrataDefinedColours);
                    GetHorizonColourEdits(_Settings.HorizonDefinedColours);

                    // Here the coal flags are stored as 25 booleans by index, instead of the
                    // comma-separated string used on the preference path.
                    _Settings.HorizonIsCoal[0] = chkIsCoal1.Checked;
                    _Settings.HorizonIsCoal[1] = chkIsCoal2.Checked;
                    _Settings.HorizonIsCoal[2] = chkIsCoal3.Checked;
                    _Settings.HorizonIsCoal[3] = chkIsCoal4.Checked;
                    _Settings.HorizonIsCoal[4] = chkIsCoal5.Checked;
                    _Settings.HorizonIsCoal[5] = chkIsCoal6.Checked;
                    _Settings.HorizonIsCoal[6] = chkIsCoal7.Checked;
                    _Settings.HorizonIsCoal[7] = chkIsCoal8.Checked;
                    _Settings.HorizonIsCoal[8] = chkIsCoal9.Checked;
                    _Settings.HorizonIsCoal[9] = chkIsCoal10.Checked;
                    _Settings.HorizonIsCoal[10] = chkIsCoal11.Checked;
                    _Settings.HorizonIsCoal[11] = chkIsCoal12.Checked;
                    _Settings.HorizonIsCoal[12] = chkIsCoal13.Checked;
                    _Settings.HorizonIsCoal[13] = chkIsCoal14.Checked;
                    _Settings.HorizonIsCoal[14] = chkIsCoal15.Checked;
                    _Settings.HorizonIsCoal[15] = chkIsCoal16.Checked;
                    _Settings.HorizonIsCoal[16] = chkIsCoal17.Checked;
                    _Settings.HorizonIsCoal[17] = chkIsCoal18.Checked;
                    _Settings.HorizonIsCoal[18] = chkIsCoal19.Checked;
                    _Settings.HorizonIsCoal[19] = chkIsCoal20.Checked;
                    _Settings.HorizonIsCoal[20] = chkIsCoal21.Checked;
                    _Settings.HorizonIsCoal[21] = chkIsCoal22.Checked;
                    _Settings.HorizonIsCoal[22] = chkIsCoal23.Checked;
                    _Settings.HorizonIsCoal[23] = chkIsCoal24.Checked;
                    _Settings.HorizonIsCoal[24] = chkIsCoal25.Checked;
                }
            }

        }

        /// <summary>
        /// Appends "1," when value is true and "0," otherwise. The caller is responsible for
        /// removing the final comma once all flags have been added.
        /// </summary>
        private void AddCoalValue(ref string str, bool value)
        {
            if (value)
                str += "1,";
            else
                str += "0,";
        }

        /// <summary>
        /// Returns the resource string that serves as this page's caption.
        /// </summary>
        public string GetSettingsCaption()
        {
            return StrResources.stStrataDefinitions;
        }

        /// <summary>
        /// Called to commit the page. It returns false, and leaves every stored value unchanged, as
        /// soon as a required name is blank after trimming. A message names the number of the
        /// offending horizon or the letter of the offending intercept. Only after every check
        /// passes are the values written and the possible notification posted.
        /// </summary>
        public bool AcceptChanges(ref bool restartRequired)
        {
            // Only horizons 1 to 13 must be non-blank; horizons 14 to 25 may be left empty and are
            // still saved. A name made only of spaces counts as blank, because the check uses its
            // trimmed length.
            if (editHorizon1.Text.Trim().Length == 0)
            {
                XtraMessageBox.Show(string.Format(StrResources.stBadHorizonName, 1));
                return false;
            }

            if (editHorizon2.Text.Trim().Length == 0)
            {
                XtraMessageBox.Show(string.Format(StrResources.stBadHorizonName, 2));
                return false;
            }

            if (editHorizon3.Text.Trim().Length == 0)
            {
                XtraMessageBox.Show(string.Format(StrResources.stBadHorizonName, 3));
                return false;
            }

            if (editHorizon4.Text.Trim().Length == 0)
            {
                XtraMessageBox.Show(string.Format(StrResources.stBadHorizonName, 4));
                return false;
            }

            if (editHorizon5.Text.Trim().Length == 0)
            {
                XtraMessageBox.Show(string.Format(StrResources.stBadHorizonName, 5));
                return false;
            }

            if (editHorizon6.Text.Trim().Length == 0)
            {
                XtraMessageBox.Show(string.Format(StrResources.stBadHorizonName, 6));
                return false;
            }

            if (editHorizon7.Text.Trim().Length == 0)
            {
                XtraMessageBox.Show(string.Format(StrResources.stBadHorizonName, 7));
                return false;
            }

            if (editHorizon8.Text.Trim().Length == 0)
            {
                XtraMessageBox.Show(string.Format(StrResources.stBadHorizonName, 8));
                return false;
            }

            if (editHorizon9.Text.Trim().Length == 0)
            {
                XtraMessageBox.Show(string.Format(StrResources.stBadHorizonName, 9));
                return false;
            }
            if (editHorizon10.Text.Trim().Length == 0)
            {
                XtraMessageBox.Show(string.Format(StrResources.stBadHorizonName, 10));
                return false;
            }

            if (editHorizon11.Text.Trim().Length == 0)
            {
                XtraMessageBox.Show(string.Format(StrResources.stBadHorizonName, 11));
                return false;
            }

            if (editHorizon12.Text.Trim().Length == 0)
            {
                XtraMessageBox.Show(string.Format(StrResources.stBadHorizonName, 12));
                return false;
            }

            if (editHorizon13.Text.Trim().Length == 0)
            {
                XtraMessageBox.Show(string.Format(StrResources.stBadHorizonName, 13));
                return false;
            }

            // Intercepts A to L are required; intercepts M to X may be left blank. The letter,
            // passed as a char, fills the message placeholder. For example, a blank editInterceptC
            // reports 'C'.
            if (editInterceptA.Text.Trim().Length == 0)
            {
                XtraMessageBox.Show(string.Format(StrResources.stBadInterceptName, 'A'));
                return false;
            }

            if (editInterceptB.Text.Trim().Length == 0)
            {
                XtraMessageBox.Show(string.Format(StrResources.stBadInterceptName, 'B'));
                return false;
            }

            if (editInterceptC.Text.Trim().Length == 0)
            {
                XtraMessageBox.Show(string.Format(StrResources.stBadInterceptName, 'C'));
                return false;
            }

            if (editInterceptD.Text.Trim().Length == 0)
            {
                XtraMessageBox.Show(string.Format(StrResources.stBadInterceptName, 'D'));
                return false;
            }

            if (editInterceptE.Text.Trim().Length == 0)
            {
                XtraMessageBox.Show(string.Format(StrResources.stBadInterceptName, 'E'));
                return false;
            }

            if (editInterceptF.Text.Trim().Length == 0)
            {
                XtraMessageBox.Show(string.Format(StrResources.stBadInterceptName, 'F'));
                return false;
            }

            if (editInterceptG.Text.Trim().Length == 0)
            {
                XtraMessageBox.Show(string.Format(StrResources.stBadInterceptName, 'G'));
                return false;
            }

            if (editInterceptH.Text.Trim().Length == 0)
            {
                XtraMessageBox.Show(string.Format(StrResources.stBadInterceptName, 'H'));
                return false;
            }

            if (editInterceptI.Text.Trim().Length == 0)
            {
                XtraMessageBox.Show(string.Format(StrResources.stBadInterceptName, 'I'));
                return false;
            }
            if (editInterceptJ.Text.Trim().Length == 0)
            {
                XtraMessageBox.Show(string.Format(StrResources.stBadInterceptName, 'J'));
                return false;
            }
            
            if (editInterceptK.Text.Trim().Length == 0)
            {
                XtraMessageBox.Show(string.Format(StrResources.stBadInterceptName, 'K'));
                return false;
            }
            if (editInterceptL.Text.Trim().Length == 0)
            {
                XtraMessageBox.Show(string.Format(StrResources.stBadInterceptName, 'L'));
                return false;
            }
            // All the checks have passed at this point, so this write happens only for input with
            // no blank required names. The call also sets _HorizonNamesChanged, which the next
            // line reads.
            GetControlValues(); 
            // The notification is posted only when a settings object was present with a non-null
            // BlastContext.Context and at least one of the 25 horizon names was changed. Edits
            // saved through the per-user preference path never post it.
            if (_HorizonNamesChanged) 
            { 
                NotificationMgr.PostNotification(new NotifyHorizonsUpdated()); 
            }
 
            return true;
        }

        /// <summary>
        /// Receives the object that this page edits. This must happen before AcceptChanges, because
        /// the result of that assignment decides which path GetControlValues takes.
        /// </summary>
        public void SetDataContainer(object dataContainer)
        {
            // The as cast gives null for a null argument or for any object that is not a
            // DefaultValues. Later saves then go to the per-user preference keys instead.
            _Settings = dataContainer as DefaultValues;
            // SetControlValues is called right after the assignment, so it works with the
            // container that has just been set.
            SetControlValues();
        }

        /// <summary>
        /// Always returns false for this page.
        /// </summary>
        public bool ProgramOnly()
        {
            return false;
        }
    }
}
