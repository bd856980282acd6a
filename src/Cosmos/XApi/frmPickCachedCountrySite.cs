/*
 * Modal picker that lets the user choose either a cached country set or a cached site and loads
 * that choice's products into a blast's resources. Execute hands the blast to a new form and shows
 * it modally. On Load the combo box is filled with cached country items followed by site entries.
 * The loading happens in FormClosing when the dialog result is OK: with nothing selected the close
 * is cancelled, a site records its details in the blast header's Cosmos settings, and a country
 * sets the shared country code; both paths report counts and any problems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Cosmos.XApi;
using Calnoza.WinForms;

namespace Cosmos.XApi
{
  public partial class frmPickCachedCountrySite : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck
  {
    private const string ExceptionSource = "Cosmos country/site picker";
    private SPBlast _Blast { get; set; }

    public frmPickCachedCountrySite()
    {
      InitializeComponent();
      Text = string.Format(Galmevo.SPCommon.Properties.StrResources.stSelectCachedCountrySite, CosmosHandleException.GetEnvironmentNameForMessageOrTitle());

    }


    #region IFormTranslationCheck Members

    public int GetNumTranslationViews()
    {
      return 1;
    }

    public void ShowTranslationView(int view)
    {
      Show();
    }

    #endregion

    /// <summary>
    /// The blast must be assigned before ShowDialog, because Load reads it; true comes back only
    /// when the form closes with OK, by which point the products are already loaded.
    /// </summary>
    public static bool Execute(IWin32Window parent, SPBlast blast)
    {
      using (frmPickCachedCountrySite frm = new frmPickCachedCountrySite())
      {
        frm._Blast = blast;

        if (frm.ShowDialog(parent) != DialogResult.OK)
        {
          return false;
        }

        return true;
      }
    }

    private void InitializeForm()
    {
      // With no blast the combo box stays empty, so OK can never pass the selection check in
      // FormClosing and only Cancel closes the form.
      if (_Blast != null)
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
      SHOTPlus.Services.AnalyticsService.Instance.TrackFormView(this);
    }


    /// <summary>
    /// Countries and sites share one list, countries first; FormClosing tells them apart by the
    /// runtime type of the selected item.
    /// </summary>
    private void PopulateSites()
    {
      var countryItems = Galmevo.SPCommon.CountryResources.CountrySupport.GetCachedCountryLists();

      var sites = CosmosProductMgr.GetSiteList();

      cbxCountriesSites.Properties.Items.Clear();
      cbxCountriesSites.Properties.Items.AddRange(countryItems);
      cbxCountriesSites.Properties.Items.AddRange(sites);

      UpdateEnabled();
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


    private void frmPickCountrySite_FormClosing(object sender, FormClosingEventArgs e)
    {
      // btnSelect carries DialogResult.OK, so pressing it lands here; Cancel and other closes skip
      // all loading.
      if (DialogResult == DialogResult.OK)
      {
        if (cbxCountriesSites.SelectedItem == null)
        {
          // Cancelling the close keeps the dialog open until the user picks an item.
          e.Cancel = true;
          return;
        }


        //check if selected a site
        if (cbxCountriesSites.SelectedItem is CachedSite)
        {
          Guid siteID = ((CachedSite)cbxCountriesSites.SelectedItem).SiteId;
          int messageIndex = 0;
          List<string> problems = new List<string>();         

          // The site path switches country resources off before loading, while the country path
          // switches them on, so the flag always matches the last choice.
          _Blast.Resources.UseCountryResources = false;       

          // messageIndex is filled by reference and later shown as a count in the summary, and the
          // out values are copied into the header settings below.
          CosmosProductMgr.LoadSiteProductsFromCache(_Blast.Resources, siteID, problems, ref messageIndex, out string siteName, out string environment, out string countryCode);

          // The settings object is created on demand so a blast without one can still record the
          // chosen site.
          if (_Blast.BlastHeader.CosmosSettings == null)
            _Blast.BlastHeader.CosmosSettings = new Galmevo.CommonDesign.BlastCosmosSettings();

          _Blast.BlastHeader.CosmosSettings.SiteID = siteID;
          _Blast.BlastHeader.CosmosSettings.SiteName = siteName;
          _Blast.BlastHeader.CosmosSettings.Environment = environment;
          _Blast.BlastHeader.CosmosSettings.CountryCode = countryCode;

          // display review dialog
          if (problems.Count > 0)
          {
            // The problem list is shown first, then the summary with messageIndex, the problem
            // count and the site name.
            Galmevo.RMLibrary.Forms.frmListMappingProblems.Execute(this, problems);
            XtraMessageBox.Show(this, string.Format(Galmevo.SPCommon.Properties.StrResources.stCosmosProductImported, messageIndex, problems.Count, siteName), Galmevo.SPCommon.Properties.StrResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
          }
          else
          {
            XtraMessageBox.Show(this, string.Format(Galmevo.SPCommon.Properties.StrResources.stCosmosProductImported2, messageIndex, problems.Count, siteName), Galmevo.SPCommon.Properties.StrResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
          }
        }

        //Check if selected a country set
        if (cbxCountriesSites.SelectedItem is Galmevo.SPCommon.CountryResources.CachedCountryItem)
        {   

          string countryCode = ((Galmevo.SPCommon.CountryResources.CachedCountryItem)cbxCountriesSites.SelectedItem).CountryCode;
          string countryName = ((Galmevo.SPCommon.CountryResources.CachedCountryItem)cbxCountriesSites.SelectedItem).CountryName;
          List<string> problems = new List<string>();
          int messageIndex = 0;

          // This sets a static country code on CountrySupport before the country products are
          // loaded.
          Galmevo.SPCommon.CountryResources.CountrySupport.CountryCode = countryCode;
          _Blast.Resources.UseCountryResources = true;

          CosmosProductMgr.LoadCountryProductsFromCache(countryCode, _Blast.Resources, problems, ref messageIndex, out string channelName);

          // display review dialog
          if (problems.Count > 0)
          {
            Galmevo.RMLibrary.Forms.frmListMappingProblems.Execute(this, problems);
            XtraMessageBox.Show(this, string.Format(Galmevo.SPCommon.Properties.StrResources.stCosmosProductImported3, messageIndex, problems.Count, countryName), Galmevo.SPCommon.Properties.StrResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
          }
          else
          {
            XtraMessageBox.Show(this, string.Format(Galmevo.SPCommon.Properties.StrResources.stCosmosProductImported4, messageIndex, problems.Count, countryName), Galmevo.SPCommon.Properties.StrResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
          }
        }
      }
    }
  }
}
