/*
 * Builds a modal dialog showing who the licence belongs to, when it expires, the current region,
 * language and units, and which product features are enabled. The constructor fills every label
 * and the feature grid before the form is shown. It takes one of two paths: a legacy product key
 * (details from the user profile and an install key, with the renew and delete buttons hidden) or
 * a current licence from the licence manager. Execute shows the dialog and returns a terminate
 * flag, which only the delete-licence button can set. A hit on the logo plays a sound that is
 * loaded on first use and released when the form closes.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Media;
using System.Windows.Forms;

using Calnoza.WinForms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using Galmevo.RMLibrary;
using Galmevo.SHOTPlusUG.Properties;
using Galmevo.SPCommon.Cosmos;
using QuateLio;

#endregion

namespace Galmevo.SHOTPlusUG.Forms
{
    public partial class frmAbout : XtraForm, IFormTranslationCheck
    {
        #region Private Member Variables

        /// <summary>
        /// Set only by btnDeleteLicence_Click from the licence manager's out value; it stays false
        /// when the dialog closes any other way.
        /// </summary>
        private bool _Terminate;

        #endregion

        #region Execute

        /// <summary>
        /// Blocks until the dialog closes; terminate tells the caller whether deleting the licence
        /// requires the program to end.
        /// </summary>
        public static void Execute(out bool terminate, IWin32Window owner = null)
        {
            using (frmAbout frm = new frmAbout())
            {
                if (owner == null)
                    frm.ShowDialog();
                else
                    frm.ShowDialog(owner);

                // Read inside the using block, before the form is disposed.
                terminate = frm._Terminate;
            }
        }

        #endregion

        #region Constructors

        public frmAbout()
        {
            InitializeComponent();

            #region Licensing Info

            // Legacy keys have no licence file to renew or delete, so both buttons are hidden and
            // the details come from the user profile and install key.
            if (CosmosLicenceMgr.UsingLegacyProductKey)
            {
                btnRenew.Visible = false;
                btnDeleteLicence.Visible = false;

                string fullName = UserProfile.FullName?.Trim();
                // Trimming first makes a whitespace-only value count as missing; missing values
                // show a resource placeholder in italics.
                if (string.IsNullOrEmpty(fullName))
                {
                    lblUserName.Text = strResources.stUnknownUser;
                    lblUserName.Font = new Font(lblUserName.Font, FontStyle.Italic);
                }
                else
                    lblUserName.Text = fullName;

                string email = UserProfile.Email?.Trim();
                if (string.IsNullOrEmpty(email))
                {
                    lblEmailAddress.Text = strResources.stUnknownEmailAddress;
                    lblEmailAddress.Font = new Font(lblEmailAddress.Font, FontStyle.Italic);
                }
                else
                    lblEmailAddress.Text = email;

                string org = null; // the program's user profile keeps no organisation
                if (string.IsNullOrEmpty(org))
                {
                    lblOrganization.Text = strResources.stUnknownOrganization;
                    lblOrganization.Font = new Font(lblOrganization.Font, FontStyle.Italic);
                }
                else
                    lblOrganization.Text = org;

                // Null when the install key has no expiry date or reading it throws, which shows
                // the unknown-expiry text.
                string expiryStr = GetLicenseExpiryDetails();
                if (string.IsNullOrEmpty(expiryStr))
                {
                    lblLicExpires.Text = strResources.stUnknownExpiryDate;
                    lblLicExpires.Font = new Font(lblExpires.Font, FontStyle.Italic);

                    // Legacy keys show all expiry information in lblLicExpires, so lblExpires is
                    // cleared in both branches.
                    lblExpires.Text = "";
                }
                else
                {
                    lblLicExpires.Text = expiryStr;

                    lblExpires.Text = "";
                }
            }
            else
            {
                CosmosLicence licence = CosmosLicenceMgr.GetCurrentLicence();
                // With no current licence every detail label shows "?" instead of failing.
                if (licence == null)
                {
                    lblUserName.Text = "?";
                    lblEmailAddress.Text = "?";
                    lblOrganization.Text = "?";
                    lblExpires.Text = "?";
                    lblLicExpires.Text = "?";
                }
                else
                {
                    lblUserName.Text = licence.LicenseDetails.IssuedTo;
                    // The email and organisation labels are reused here for the site name and
                    // application name.
                    lblEmailAddress.Text = licence.LicenseDetails.SiteName;
                    lblOrganization.Text = licence.LicenseDetails.ApplicationName;

                    // Fractional days, negative once expired: an expiry date 10 days ahead, read
                    // at midday UTC, gives 9.5; the resource format decides how it is printed.
                    double expires = (licence.LicenseDetails.ExpiryDate.Date - DateTime.UtcNow).TotalDays;
                    lblExpires.Text = string.Format(strResources.stAboutExpiryDate, licence.LicenseDetails.ExpiryDate.ToString("d"), expires);

                    expires = (licence.LicenseDetails.SiteLicenseExpiryDate.Date - DateTime.UtcNow).TotalDays;
                    lblLicExpires.Text = string.Format(strResources.stAboutLicExpiryDate, licence.LicenseDetails.SiteLicenseExpiryDate.ToString("d"), expires);
                }
            }

            #endregion

            #region Settings

            lblRegion.Text = RMLibraryMgr.TranslateRegion(RMLibraryMgr.Instance.ResourceRegion);
            lblLanguage.Text = LocalizationMgr.CurrentCultureDisplayName;
            lblUnits.Text = (UnitsMgr.IsMetric ? strResources.stMetricUnits : strResources.stImperialUnits);

            #endregion

            #region Included Features
            
            // At most one of these is true; any other variant leaves all three false, so even the
            // standard row shows as not enabled.
            bool isS = SPFeatures.Variant == SPFeatures.SPVariant.Shotplus;
            bool isA = SPFeatures.Variant == SPFeatures.SPVariant.ShotplusPrem;
            bool isP = SPFeatures.Variant == SPFeatures.SPVariant.Professional;

            List<Feature> features = new List<Feature>
            {
                new Feature(strResources.stFeatureStandardFeatures, isS || isA || isP),
                new Feature(strResources.stFeaturePremierFeatures, isA || isP),
            };

            // The grid has four rows for non-professional variants and five for professional, with
            // the two web rows always last.
            if (isP)
                features.Add(new Feature(strResources.stFeatureProfessionalFeatures, true));

            features.Add(new Feature(strResources.stFeatureWebGen100Features, SPFeatures.AllowWebGen100));
            features.Add(new Feature(strResources.stFeatureWebGen200Features, SPFeatures.AllowWebGen200));

            // The grid columns bind by the field names "Name" and "Enabled" to Feature's
            // properties, so renaming those properties empties the columns.
            grdFeatures.DataSource = features;

            #endregion
        }

        #endregion

        #region Form Events

        private void FrmAbout_Load(object sender, EventArgs e)
        {
            SHOTPlus.Services.AnalyticsService.Instance.TrackFormView(this);
        }

        #endregion

        private string GetLicenseExpiryDetails()
        {
            return GetLicenseExpiryDetailsCalnoza();
        }

        /// <summary>
        /// The plain short date is returned and is replaced by the formatted text with days
        /// remaining only while the expiry is still ahead: 3 days ahead gives the formatted text,
        /// yesterday gives just the date. Any exception yields null.
        /// </summary>
        private string GetLicenseExpiryDetailsCalnoza()
        {
            string expiryStr = null;

            try
            {
                BDProductInstallKey key = new BDProductInstallKey("SPUGPRO");

                if (key.ExpiryDate != null)
                {
                    expiryStr = key.ExpiryDate.Value.ToShortDateString();

                    // Measured against local time, whereas the current-licence path uses UtcNow.
                    double dblExpires = (key.ExpiryDate.Value - DateTime.Now).TotalDays;
                    if (dblExpires > 0)
                        expiryStr = string.Format(strResources.stAboutExpiryDate, expiryStr, dblExpires);
                }
            }
            catch
            {
            }

            return expiryStr;
        }

        #region IFormTranslationCheck Implementation

        /// <summary>
        /// Only one view exists, so ShowTranslationView ignores its index and just shows the form.
        /// </summary>
        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            Show();
        }

        /// <summary>
        /// These explicit implementations forward to the form's own members of the same name.
        /// </summary>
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

        #region Logo events

        private SoundPlayer sound;

        /// <summary>
        /// The player is created on the first hit and reused, with a path relative to the
        /// executable's folder; any exception, such as a missing file, is swallowed so the dialog
        /// keeps working.
        /// </summary>
        private void UcLogoHeader_HitBullseye(object sender, EventArgs e)
        {
            try
            {
                if (sound == null)
                    sound = new SoundPlayer(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), "Sounds", "HOLEBANG.WAV"));
                sound.Play();
            }
            catch
            {
            }
        }

        private void FrmAbout_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Releases the player that the logo handler may have created.
            if (sound != null)
            {
                sound.Dispose();
                sound = null;
            }
        }

        #endregion

        #region Feature

        /// <summary>
        /// Immutable row for the features grid; enabled defaults to false.
        /// </summary>
        private class Feature
        {
            public Feature(string name, bool enabled = false)
            {
                Name = name;
                Enabled = enabled;
            }

            public string Name { get; }
            public bool Enabled { get; }
        }

        #endregion

        private void btnDeleteLicence_Click(object sender, EventArgs e)
        {
            // The dialog closes at once, and Execute passes the manager's terminate decision back
            // to its caller.
            CosmosLicenceMgr.DeleteLicenceFile(out bool terminate);
            _Terminate = terminate;
            Close();
        }

        private void btnRenew_Click(object sender, EventArgs e)
        {
            // The renew call's out value is discarded; on success only lblExpires is refreshed
            // from the re-read licence, and lblLicExpires keeps its earlier text.
            if (CosmosLicenceMgr.RenewLicence(this, true, out _))
            {
                CosmosLicence licence = CosmosLicenceMgr.GetCurrentLicence();
                if (licence != null)
                {
                    double expires = (licence.LicenseDetails.ExpiryDate - DateTime.UtcNow).TotalDays;
                    lblExpires.Text = string.Format(strResources.stAboutExpiryDate, licence.LicenseDetails.ExpiryDate.ToString("d"), expires);
                }
            }
        }
    }
}
