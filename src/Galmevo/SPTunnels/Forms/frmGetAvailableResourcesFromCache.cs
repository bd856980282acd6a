/*
 * Lets the user pick a site from a cached site list and imports that site's products into a
 * blast's project. Execute gives the dialog the blast and its project, shows it modally, and
 * returns true only when it closes with OK. On load, the lookup is filled from
 * CosmosProductMgr.GetSiteList. Choosing a site enables Select, whose handler runs the import,
 * writes the site details onto the project and reports the counts. The button for the online
 * download path is hidden at load.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using Galmevo.CommonDesign;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Cosmos;
using Galmevo.SPCommon.Forms;
using Galmevo.SPTunnels.Properties;
using SHOTPlus.Services;
using Calnoza.WinForms;
using Cosmos.Authentication;
using System.ComponentModel;
using Cosmos.XApi;
using Cosmos.Products.Contracts;

namespace Galmevo.SPTunnels.Forms
{
    public class frmGetAvailableResourcesFromCache : XtraForm, IFormTranslationCheck
    {
        /// <summary>
        /// Set by PopulateSites to the requested ID when the cached list contains it, and to null
        /// otherwise.
        /// </summary>
        Guid? _SelectedSiteID;
        string _SelectedSiteName;
        /// <summary>
        /// Count of updated products, taken from the last import that btnSelect_Click ran.
        /// </summary>
        int _NumUpdated;

        /// <summary>
        /// Constructor
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1303:Do not pass literals as localized parameters", Justification = "Some literals now resources")]
       
        public frmGetAvailableResourcesFromCache()
        {
            
            // Runs before the title is set, so the environment-specific title replaces any title
            // applied from resources.
            InitializeComponent();
            // Alter title per environment using Cosmos Library
            Text = string.Format(strResources.stSelectABlastIQSite, CosmosHandleException.GetEnvironmentNameForMessageOrTitle()); 
        }

        /// <summary>
        /// Supplied by Execute from the blast. When null, Load loads no sites and UpdateEnabled
        /// keeps Select disabled.
        /// </summary>
        SPTProject Project { get; set; }

        /// <summary>
        /// Kept only so btnCosmos_Click can hand the blast to the online download dialog.
        /// </summary>
        SPTBlast _Blast{ get; set; }
        public List<string> Results { get; private set; }

        #region Translation Check Form

        public int GetNumTranslationViews()
        {
            // A single view is reported, and ShowTranslationView shows the form non-modally
            // whatever index it receives.
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            this.Show();
        }

        #endregion Translation Check Form

        /// <summary>
        /// Execute the form and report whether a site was selected
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
        public static Boolean Execute(IWin32Window parent, SPTBlast blast)
        {

            // The using block disposes the form after ShowDialog returns, because a dialog shown
            // modally is not disposed when it closes. The blast must be non-null, since its
            // Project is read straight away.
            using (frmGetAvailableResourcesFromCache form = new())
            {
                form.Project = blast.Project;
                form._Blast=blast;
                // Cancel from btnCancel, closing the window or any other result gives false.
                DialogResult rslt = form.ShowDialog(parent);
                if (rslt == DialogResult.OK)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Are there any sites available?
        /// </summary>
        /// <returns></returns>
        public static bool AreSitesAvailable()
        {
            // Any positive count means at least one site could be offered in the lookup.
            int siteCount = CosmosProductMgr.GetSiteCount();
            return siteCount > 0;
        }

        /// <summary>
        /// Get the selected site ID
        /// </summary>
        /// <returns></returns>
        Guid? GetSiteID()
        {
            // When called off the UI thread, this method invokes itself on the form's thread and
            // returns that result, because control values must be read on the thread that created
            // them.
            if (InvokeRequired)
                return (Guid?)Invoke(new Func<Guid?>(GetSiteID));

            // A null EditValue means no site is chosen. Otherwise the value is the SiteId column,
            // because it is the lookup's ValueMember.
            Guid? id = cmbSite.EditValue == null ? null : (Guid?)cmbSite.EditValue;
            return id;
        }

        /// <summary>
        /// Get the selected site name
        /// </summary>
        /// <returns></returns>
        string GetSiteName()
        {
            if (InvokeRequired)
                return (string)Invoke(new Func<string>(GetSiteName));

            // Returns the displayed text, which is the SiteName column set as the lookup's
            // DisplayMember.
            return cmbSite.Text;
        }


        /// <summary>
        /// Populate the lookups
        /// </summary>
        bool PopulateSites(Guid? selectedSiteID=null)
        {
            CachedSite[] sites =CosmosProductMgr.GetSiteList();
            // With no saved ID, or with a saved ID that no longer appears in the cache, the field
            // is left null.
            if (sites.Any(x => x.SiteId == selectedSiteID))
                _SelectedSiteID = selectedSiteID;
            else
                _SelectedSiteID = null;
            cmbSite.Properties.DataSource = sites;
            // Returns true when at least one site was loaded. Load ignores this result.
            return sites.Length != 0;
        }

        /// <summary>
        /// Update enabled state of controls
        /// </summary>
        void UpdateEnabled()
        {
            bool hasProject = Project != null;
            bool hasID = GetSiteID().HasValue;
            // Example: a form opened with a project but with no site picked yet keeps Select
            // disabled until a pick raises EditValueChanged.
            btnSelect.Enabled = hasProject && hasID;
        }

        /// <summary>
        /// "Select" button was clicked 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnSelect_Click(object sender, EventArgs e)
        {
            Guid? siteID = GetSiteID();
            if (siteID.HasValue)
            {
                // Call the business layer
                int numUpdated = 0;
                List<string> problems = new();
                // The manager collects mapping problems in the list, returns the updated count
                // through ref, and returns the site name, environment and country code through
                // out.
                CosmosProductMgr.UpdateSiteProductsFromCache(Project, siteID.Value, problems, ref numUpdated, out string siteName, out string environment, out string countryCode);
                
                _NumUpdated = numUpdated;
                _SelectedSiteName = siteName;

                // CosmosSettings is created here when missing, so a project never linked to a site
                // can still store one.
                if (Project.CosmosSettings == null)
                    Project.CosmosSettings = new BlastCosmosSettings();
                Project.CosmosSettings.SiteID = siteID.Value;
                Project.CosmosSettings.SiteName = siteName;
                Project.CosmosSettings.Environment = environment;
                Project.CountryCode = countryCode;
                // With problems, they are listed in their own dialog before the summary. Both
                // messages get the updated count, the problem count and the site name as format
                // arguments, for example 12, 3 and the site name.
                if (problems.Count > 0)
                {
                    frmListMappingProblems.Execute(this, problems);
                    XtraMessageBox.Show(this,
                    string.Format(strResources.stCosmosProductImported, numUpdated, problems.Count, siteName), strResources.stCosmosProducts,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);

                }
                else
                {
                    XtraMessageBox.Show(this,
                   string.Format(strResources.stCosmosProductImported2, numUpdated, problems.Count, siteName), strResources.stCosmosProducts,
                   MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                // OK is what makes Execute return true. Cancel leaves the project untouched.
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Site control was changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void cmbSite_EditValueChanged(object sender, EventArgs e)
        {
            // Re-evaluated on every change so Select follows the current choice.
            UpdateEnabled();
        }


        /// <summary>
        /// Form loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
        
        void frmGetAvailableResourcesFromCache_Load(object sender, EventArgs e)
        {
            // Without a project, no sites are loaded and the lookup stays empty.
            if (Project != null)
            {
                Guid? siteID = Project.CosmosSettings?.SiteID;
                PopulateSites(siteID);
            }
                // Hidden whether or not a project is set, so the online path is not offered from
                // this layout.
                btnCosmos.Visible = false;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
        private  void frmGetAvailableResourcesFromCache_Shown(object sender, EventArgs e)
        {
            // Records a view of this form each time it is first displayed.
            AnalyticsService.Instance.TrackFormView(this);
        }


        private async void btnCosmos_Click(object sender, EventArgs e)
        {
            // The wait dialog covers the awaited reachability check. It is closed before either
            // branch so it does not sit over the next dialog or the error message.
            SplashScreenManager.ShowForm(this, typeof(frmWaitDialog), false, false, false);
            SplashScreenManager.Default.SetWaitFormCaption(strResources.stIsCosmosReachable);
            bool cosmosReachable = await Cosmos.Authentication.CosmosAuthenticator.Instance.CosmosReachable();
           
            SplashScreenManager.CloseForm();
            if (cosmosReachable)
            {
                // When the service is reachable, the online dialog is run for both download
                // options, and this form then closes with OK.
                await frmGetAvailableResourcesFromCosmos.ExecuteAsync(this.Parent, _Blast, null, frmGetAvailableResourcesFromCosmos.DownloadOptions.Both, false);
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                // When the service is unreachable, the form stays open so the user can still pick
                // a cached site.
                DevExpress.XtraEditors.XtraMessageBox.Show(this,strResources.stCosmosUnreachable,strResources.stError);
            }
        }

        #region IFormTranslationCheck Members

        /// <summary>
        /// These explicit interface members only forward to the matching Form members.
        /// </summary>
        void IFormTranslationCheck.Hide()
        {
            this.Hide();
        }

        void IFormTranslationCheck.Close()
        {
            this.Close();
        }

        Point IFormTranslationCheck.Location
        {
            get
            {
                return this.Location;
            }
            set
            {
                this.Location = value;
            }
        }

        #endregion IFormTranslationCheck Members


        private void frmGetAvailableResourcesFromCache_FormClosed(object sender, FormClosedEventArgs e)
        {

        }


        private void frmGetAvailableResourcesFromCache_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        #region Windows Form Designer generated code

        private IContainer components;
        private SimpleButton btnCancel;
        private SimpleButton btnSelect;
        private LabelControl lblSite;
        /// <summary>
        /// Null input is disallowed. Rows bind SiteId as value and SiteName as display text.
        /// </summary>
        private LookUpEdit cmbSite;
        private SimpleButton btnCosmos;
        /// <summary>
        /// ClosingDelay is 500, so the wait form lingers briefly after CloseForm.
        /// </summary>
        private SplashScreenManager splashScreenManager1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmGetAvailableResourcesFromCache));
            this.btnCancel = new SimpleButton();
            this.btnSelect = new SimpleButton();
            this.lblSite = new LabelControl();
            this.cmbSite = new LookUpEdit();
            this.btnCosmos = new SimpleButton();
            this.splashScreenManager1 = new SplashScreenManager(this, typeof(frmWaitDialog), true, true);
            ((ISupportInitialize)(this.cmbSite.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // btnSelect
            // 
            resources.ApplyResources(this.btnSelect, "btnSelect");
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Click += new EventHandler(this.btnSelect_Click);
            // 
            // lblSite
            // 
            resources.ApplyResources(this.lblSite, "lblSite");
            this.lblSite.Name = "lblSite";
            // 
            // cmbSite
            // 
            resources.ApplyResources(this.cmbSite, "cmbSite");
            this.cmbSite.Name = "cmbSite";
            this.cmbSite.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.cmbSite.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbSite.Properties.Buttons"))))});
            this.cmbSite.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
                new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("cmbSite.Properties.Columns"), resources.GetString("cmbSite.Properties.Columns1"))});
            this.cmbSite.Properties.DisplayMember = "SiteName";
            this.cmbSite.Properties.NullText = resources.GetString("cmbSite.Properties.NullText");
            this.cmbSite.Properties.NullValuePrompt = resources.GetString("cmbSite.Properties.NullValuePrompt");
            this.cmbSite.Properties.ShowFooter = false;
            this.cmbSite.Properties.ShowHeader = false;
            this.cmbSite.Properties.ShowLines = false;
            this.cmbSite.Properties.ValueMember = "SiteId";
            this.cmbSite.EditValueChanged += new EventHandler(this.cmbSite_EditValueChanged);
            // 
            // btnCosmos
            // 
            resources.ApplyResources(this.btnCosmos, "btnCosmos");
            this.btnCosmos.Name = "btnCosmos";
            this.btnCosmos.Click += new EventHandler(this.btnCosmos_Click);
            // 
            // splashScreenManager1
            // 
            this.splashScreenManager1.ClosingDelay = 500;
            // 
            // frmGetAvailableResourcesFromCache
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.btnCosmos);
            this.Controls.Add(this.cmbSite);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.lblSite);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGetAvailableResourcesFromCache";
            this.FormClosing += new FormClosingEventHandler(this.frmGetAvailableResourcesFromCache_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.frmGetAvailableResourcesFromCache_FormClosed);
            this.Load += new EventHandler(this.frmGetAvailableResourcesFromCache_Load);
            this.Shown += new EventHandler(this.frmGetAvailableResourcesFromCache_Shown);
            ((ISupportInitialize)(this.cmbSite.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Windows Form Designer generated code


    }
}
