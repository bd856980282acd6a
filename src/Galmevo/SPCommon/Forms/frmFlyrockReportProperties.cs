/*
 * Edits the exclusion area report's three safety factors and its contact list in a modal dialog.
 * Execute builds the form, loads values through SetControlValues, shows it, and writes back
 * through GetControlValues only when the user presses OK. The source and destination depend on the
 * settings argument: when it is null, values come from and go to the user preference store under
 * the PREF_NODENAME5 node; otherwise they use that object's ExclusionZoneSettings. The contact
 * grid is bound to a private list, so edits collect there until they are written back. The
 * window's position and size are remembered between openings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using Galmevo.SPCommon.Classes;

namespace Galmevo.SPCommon.Forms
{
    public partial class frmFlyrockReportProperties : XtraForm
    {
        /// <summary>
        /// Joins Title, Name and PhoneNumber into one stored preference string; on reading, an
        /// entry is kept only if splitting on it yields exactly three parts.
        /// </summary>
        public static readonly string CONTACT_DELIMITER = "#";

        /// <summary>
        /// Null selects the preference store path in both SetControlValues and GetControlValues;
        /// Execute assigns it before the values are loaded.
        /// </summary>
        private SPUserSettings _Settings;

        /// <summary>
        /// Returns true only after OK, once the values have been written back; on Cancel neither
        /// the settings object nor the preferences are changed.
        /// </summary>
        public static bool Execute(IWin32Window parent, SPUserSettings settings)
        {
            using (var dlg = new frmFlyrockReportProperties())
            {
                dlg._Settings = settings;

                dlg.SetControlValues();

                if (dlg.ShowDialog(parent) == DialogResult.OK)
                {
                    dlg.GetControlValues();
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Grid data source filled by SetControlValues and read by GetControlValues; grid edits
        /// change these instances directly.
        /// </summary>
        private readonly List<ExclusionContact> _Contacts = new List<ExclusionContact>();
        private readonly UserInterfacePrefsMgr _UIPrefs;
        public frmFlyrockReportProperties()
        {
            InitializeComponent();

            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        private void frmFlyrockReportProperties_Load(object sender, EventArgs e)
        {
            // Paired with the Save in FormClosing so the position and size stored here are
            // restored the next time the dialog opens.
            _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);
        }

        private void frmFlyrockReportProperties_FormClosing(object sender, FormClosingEventArgs e)
        {
            _UIPrefs.Save();
        }

        private void SetControlValues()
        {
            if (_Settings == null)
            {
                spinSafetyFactor.Value =
                    (decimal)
                        PreferenceMgr.UserData.asDouble(
                            $"{SPUserSettings.PREF_NODENAME5}/{ExclusionZoneSettings.PREF_ExclusionSafetyFactor}",
                            ExclusionZoneSettings.DEF_ExclusionSafetyFactor);

                spinSafetyFactor2.Value =
                    (decimal)
                        PreferenceMgr.UserData.asDouble(
                            $"{SPUserSettings.PREF_NODENAME5}/{ExclusionZoneSettings.PREF_ExclusionSafetyFactor2}",
                            ExclusionZoneSettings.DEF_ExclusionSafetyFactor2);

                spinSafetyFactor3.Value =
                    (decimal)
                        PreferenceMgr.UserData.asDouble(
                            $"{SPUserSettings.PREF_NODENAME5}/{ExclusionZoneSettings.PREF_ExclusionSafetyFactor3}",
                            ExclusionZoneSettings.DEF_ExclusionSafetyFactor3);

                // Each stored entry has the form title#name#phone; for example "a#b#c" splits into
                // three parts and becomes a contact, while "a#b" gives two parts and is skipped.
                var contactData =
                    PreferenceMgr.UserData.asStringArray(
                        $"{SPUserSettings.PREF_NODENAME5}/{ExclusionZoneSettings.PREF_ExclusionContacts}");

                // An empty stored array falls back to the default contacts; a non-empty array
                // whose entries are all malformed leaves the list empty.
                if (contactData.Length > 0)
                {
                    _Contacts.Clear();
                    foreach(var contact in contactData)
                    {
                        var c = contact.Split(new string[] {CONTACT_DELIMITER}, StringSplitOptions.None);

                        if (c.Length == 3)
                        {
                            _Contacts.Add(new ExclusionContact()
                            {
                                Title = c[0],
                                Name = c[1],
                                PhoneNumber = c[2]
                            });
                        }
                    }
                }
                else
                {
                    ExclusionZoneSettings.PopulateContacts(_Contacts);
                }
            }
            else
            {
                spinSafetyFactor.Value = (decimal)_Settings.ExclusionZoneSettings.ExclusionSafetyFactor;
                spinSafetyFactor2.Value = (decimal)_Settings.ExclusionZoneSettings.ExclusionSafetyFactor2;
                spinSafetyFactor3.Value = (decimal)_Settings.ExclusionZoneSettings.ExclusionSafetyFactor3;

                _Contacts.Clear();

                // Clones are bound so that grid edits do not touch the settings object's contacts
                // unless the user presses OK.
                _Contacts.AddRange(_Settings.ExclusionZoneSettings.Contacts.Select((x) => (ExclusionContact)x.Clone()));
            }

            // Binding follows the list being filled on both paths, so the grid shows whatever
            // contacts were loaded.
            gridControl1.DataSource = _Contacts;

            UpdateEnableState();
        }

        private void GetControlValues()
        {
            if (_Settings == null)
            {
                PreferenceMgr.UserData.SetValue(
                    $"{SPUserSettings.PREF_NODENAME5}/{ExclusionZoneSettings.PREF_ExclusionSafetyFactor}",
                    Convert.ToDouble(spinSafetyFactor.Value));

                PreferenceMgr.UserData.SetValue(
                    $"{SPUserSettings.PREF_NODENAME5}/{ExclusionZoneSettings.PREF_ExclusionSafetyFactor2}",
                    Convert.ToDouble(spinSafetyFactor2.Value));

                PreferenceMgr.UserData.SetValue(
                    $"{SPUserSettings.PREF_NODENAME5}/{ExclusionZoneSettings.PREF_ExclusionSafetyFactor3}",
                    Convert.ToDouble(spinSafetyFactor3.Value));

                // Runs before joining so that a "#" typed into Name or PhoneNumber cannot add
                // extra parts; for example, phone "555#12" is stored as "55512".
                CleanupContacts();

                PreferenceMgr.UserData.SetValue(
                    $"{SPUserSettings.PREF_NODENAME5}/{ExclusionZoneSettings.PREF_ExclusionContacts}",
                    _Contacts.Select((x) => string.Join(CONTACT_DELIMITER, x.Title, x.Name, x.PhoneNumber)).ToArray());
            }
            else
            {
                _Settings.ExclusionZoneSettings.ExclusionSafetyFactor = (double)spinSafetyFactor.Value;
                _Settings.ExclusionZoneSettings.ExclusionSafetyFactor2 = (double)spinSafetyFactor2.Value;
                _Settings.ExclusionZoneSettings.ExclusionSafetyFactor3 = (double)spinSafetyFactor3.Value;
                
                CleanupContacts();

                // The settings list receives the edited instances themselves, not copies.
                _Settings.ExclusionZoneSettings.Contacts.Clear();

                _Settings.ExclusionZoneSettings.Contacts.AddRange(_Contacts);
            }

        }

        private void UpdateEnableState()
        {

        }

        /// <summary>
        /// Changes the contacts in place, and only their Name and PhoneNumber, so both write-back
        /// paths see the cleaned values.
        /// </summary>
        private void CleanupContacts()
        {
            // if the name or phone number contains our delimiter string, remove it

            foreach(var c in _Contacts)
            {
                if (!string.IsNullOrEmpty(c.Name) && c.Name.IndexOf(CONTACT_DELIMITER) != -1)
                {
                    c.Name = c.Name.Replace(CONTACT_DELIMITER, "");
                }

                if (!string.IsNullOrEmpty(c.PhoneNumber) && c.PhoneNumber.IndexOf(CONTACT_DELIMITER) != -1)
                {
                    c.PhoneNumber = c.PhoneNumber.Replace(CONTACT_DELIMITER, "");
                }
            }
        }
    }
}
