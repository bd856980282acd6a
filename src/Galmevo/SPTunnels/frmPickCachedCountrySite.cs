/*
 * Shows a dialog whose single combo box lists cached countries followed by cached sites, and on an
 * OK close applies the chosen entry's cached products to a blast. Execute hands the blast and its
 * project to the dialog before showing it. Load fills the combo only when a project is set. The
 * closing handler then branches on the selected item's type. A site writes its ID, name,
 * environment and country code into the project and turns country resources off. A country sets
 * the shared CountrySupport.CountryCode and turns country resources on. Both branches list any
 * pending products before a summary message.
 */
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Cosmos;
using Galmevo.SPCommon.Forms;
using Galmevo.SPTunnels.Properties;
using SHOTPlus.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Cosmos.XApi;
using Task = System.Threading.Tasks.Task;
using Cosmos.ExternalApi.Contracts.Get;
using Galmevo.SPCommon.CountryResources;


namespace Galmevo.SPTunnels
{
    public partial class frmPickCachedCountrySite : XtraForm, IFormTranslationCheck
    {
        private const string ExceptionSource = "Cosmos country/site picker";

        /// <summary>
        /// Execute sets both before ShowDialog, so they are in place when Load and FormClosing read
        /// them.
        /// </summary>
        private SPTProject _Project { get; set; }
        private SPTBlast _Blast { get; set; }

        private Site _Site;
              

        /// <summary>
        /// Starts true and is cleared only after PopulateSites has filled the combo box.
        /// </summary>
        private bool _Updating = true;


        public frmPickCachedCountrySite()
        {
            InitializeComponent();

            // The title embeds the current environment name through the resource format string.
            Text = string.Format(strResources.stSelectCachedCountrySite, CosmosHandleException.GetEnvironmentNameForMessageOrTitle());
        }

        public int GetNumTranslationViews()
        {
            return 1;
        }

        /// <summary>
        /// The view index is ignored because GetNumTranslationViews reports one view. The form is
        /// shown modeless here, unlike in Execute.
        /// </summary>
        public void ShowTranslationView(int view)
        {
            Show();
        }

  

        /// <summary>
        /// A true result means the dialog closed with OK, which FormClosing allows only once an
        /// item is selected and its products have been applied. The blast argument must be non-null
        /// because blast.Project is read before the dialog opens.
        /// </summary>
        public static bool Execute(IWin32Window parent, SPTBlast blast)
        {
            using (frmPickCachedCountrySite dlg = new frmPickCachedCountrySite())
            {
                dlg._Project = blast.Project;
                dlg._Blast = blast;

                if (dlg.ShowDialog(parent) != DialogResult.OK)
                {
                    return false;
                }

                return true;
            }
        }

        private void InitializeForm()
        {
            if (_Project != null)
            {
                PopulateSites();
            }
        }
        private void frmGetAvailableResourcesFromCosmos_Load(object sender, EventArgs e)
        {
            InitializeForm();
        }

        private void frmGetAvailableResourcesFromCosmos_Shown(object sender, EventArgs e)
        {
            AnalyticsService.Instance.TrackFormView(this);
        }

        /// <summary>
        /// Countries are added before sites, so every country appears above every site. The items
        /// are kept as objects so FormClosing can tell them apart by type.
        /// </summary>
        private void PopulateSites()
        {
            CachedCountryItem[] countryList = CountrySupport.GetCachedCountryLists();

            CachedSite[] siteList = CosmosProductMgr.GetSiteList();

            cbxCountriesSites.Properties.Items.Clear();
            cbxCountriesSites.Properties.Items.AddRange(countryList);
            cbxCountriesSites.Properties.Items.AddRange(siteList);

            UpdateEnabled();
            _Updating = false;
        }


        private void UpdateEnabled()
        {
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
        }

        private void LockUserUI()
        {
            cbxCountriesSites.Enabled = false;
            btnSelect.Enabled = false;
        }

        /// <summary>
        /// The OK result comes from btnSelect. If nothing is selected, the close is cancelled and
        /// the dialog stays open. All import work runs here, synchronously, before the form
        /// actually closes.
        /// </summary>
        private void frmPickCountrySite_FormClosing(object sender, FormClosingEventArgs e)
        {
            if(DialogResult == DialogResult.OK)
            {
                if (cbxCountriesSites.SelectedItem == null)
                {
                    e.Cancel = true;
                    return;
                }




                if (cbxCountriesSites.SelectedItem is CachedSite)
                {
                    Guid siteId = (cbxCountriesSites.SelectedItem as CachedSite).SiteId;

                    // Pull product info from the cache.
                    int numBlastHoles = 0;
                    List<string> pendingCachedProducts = new List<string>();
                    // Country resources are switched off before the site cache is applied, so the
                    // project follows site products.
                    _Project.UseCountryResources = false;
                    // Places in the list to store product information if it's pulled from the cache.
                    string siteName;
                    string environment;
                    string countryCode;
                    // Fills pendingCachedProducts and numBlastHoles and returns the site name,
                    // environment and country code, which are then stored on the project.
                    CosmosProductMgr.UpdateSiteProductsFromCache(_Blast, siteId, pendingCachedProducts, ref numBlastHoles, out siteName, out environment, out countryCode);

                    // CosmosSettings is created on first use, so the assignments below never hit a
                    // null reference.
                    if (_Project.CosmosSettings == null)
                    {
                        _Project.CosmosSettings = new BlastCosmosSettings();
                    }

                    _Project.CosmosSettings.SiteID = siteId;
                    _Project.CosmosSettings.SiteName = siteName;
                    _Project.CosmosSettings.Environment = environment;
                    _Project.CountryCode = countryCode;


                    // For example, with 3 pending products the list form opens first, then
                    // stCosmosProductImported reports the hole count, 3 and the site name. With
                    // none, stCosmosProductImported2 is used instead.
                    if (pendingCachedProducts.Count > 0)
                    {
                        frmListMappingProblems.Execute(this, pendingCachedProducts);
                        XtraMessageBox.Show(this, string.Format(strResources.stCosmosProductImported, numBlastHoles, pendingCachedProducts.Count, siteName), strResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        XtraMessageBox.Show(this, string.Format(strResources.stCosmosProductImported2, numBlastHoles, pendingCachedProducts.Count, siteName), strResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                else if(cbxCountriesSites.SelectedItem is CachedCountryItem)
                {
                    string countryCode = (cbxCountriesSites.SelectedItem as CachedCountryItem).CountryCode;
                    string countryName = (cbxCountriesSites.SelectedItem as CachedCountryItem).CountryName;

                    List<string> pendingCachedProducts = new List<string>();
                    int numBlastHoles = 0;
                    // The shared country code is set before the cache update. This branch leaves
                    // CosmosSettings unchanged.
                    CountrySupport.CountryCode = countryCode;
                    _Project.UseCountryResources = true;

                    // Places in the list to store product information if it's pulled from the cache.
                    string environment;
                    CosmosProductMgr.UpdateCountryProductsFromCache(countryCode, _Blast, pendingCachedProducts, ref numBlastHoles, out environment);

                    // Uses the same pattern as the site branch, but the messages are
                    // stCosmosProductImported3 and stCosmosProductImported4 and show the country
                    // name.
                    if (pendingCachedProducts.Count > 0)
                    {
                        frmListMappingProblems.Execute(this, pendingCachedProducts);

                        XtraMessageBox.Show(this, string.Format(strResources.stCosmosProductImported3, numBlastHoles, pendingCachedProducts.Count, countryName), strResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        XtraMessageBox.Show(this, string.Format(strResources.stCosmosProductImported4, numBlastHoles, pendingCachedProducts.Count, countryName), strResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
        }
    }
}
