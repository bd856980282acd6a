/*
 * A dialog that chooses whether product resources come from a country or from a specific Cosmos
 * site. Execute seeds the form's state from a blast or a cut. When a project is set, Load runs
 * PopulateSites, which logs in, fills both combos and then clears _Updating so the change handlers
 * start recording choices. Pressing Select closes with OK. FormClosing cancels that first close,
 * runs FormCloseActions to store the choice in the project and refresh products, then closes again
 * with AsyncFormCloseHack cleared so the second close goes through.
 */
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Cosmos.Authentication;
using Cosmos.ExternalApi.Contracts.Get;
using Cosmos.XApi;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Newtonsoft.Json;
using Galmevo.CommonDesign;
using Galmevo.SPCommon.Cosmos;
using Galmevo.SPCosmos.Api;
using Galmevo.SPCosmos.Services;
using Galmevo.SPReporting;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Windows.Forms;
using Cosmos.Products.Contracts.Get;
using Galmevo.SPCommon.Forms;
using SHOTPlus.Services;
using Galmevo.SPCommon.CountryResources;

namespace Galmevo.SPTunnels;

public partial class frmPickCountrySite : XtraForm, IFormTranslationCheck
{
	/// <summary>
	/// Source label passed to CosmosHandleException for every error this form reports.
	/// </summary>
	private const string ExceptionSource = "Cosmos country/site picker";
	private SPTProject _Project { get; set; }
	private SPTBlast _Blast { get; set; }
	private SPTCutOwner _CutOwner { get; set; }
	private Guid? _SelectedSiteID { get; set; }
	private string _SelectedSiteName { get; set; }

	private string _SelectedCountryCode;
	/// <summary>
	/// Starts true so that the combo and radio handlers ignore events raised while PopulateSites
	/// fills and preselects the controls programmatically.
	/// </summary>
	private bool _Updating = true;
	private bool _UseCountry;

	/// <summary>
	/// True until the close actions have run once. After that, the re-issued Close is not
	/// intercepted again.
	/// </summary>
	private bool AsyncFormCloseHack = true;
	/// <summary>
	/// Set while FormCloseActions is awaited, so any further close attempt is cancelled.
	/// </summary>
	private bool _ClosingActionsRunning;

	private SiteList _Sites;
	private SiteList _Countries;
	private Site _Site;

	public frmPickCountrySite()
	{
		InitializeComponent();
		// The window title includes the Cosmos environment name.
		Text = string.Format(strResources.stSelectABlastIQCountrySiteOnline,
			CosmosHandleException.GetEnvironmentNameForMessageOrTitle());
	}
	
	/// <summary>
	/// Translation checking has one view, and that view is the form itself, shown non-modally.
	/// </summary>
	public int GetNumTranslationViews()
	{
		return 1;
	}
	
	public void ShowTranslationView(int view)
	{
			Show();
	}

	public static bool Execute(IWin32Window parent, SPTBlast blast)
	{
		using (var f = new frmPickCountrySite())
		{
			f._Project = blast.Project;
			f._Blast = blast;
			f._SelectedSiteID = blast.Project.CosmosSettings?.SiteID;
			// Country mode is chosen when the project has no saved site or is already flagged to
			// use country resources.
			f._UseCountry = blast.Project.CosmosSettings?.SiteID == null || blast.Project.UseCountryResources;
			f._SelectedCountryCode = CountrySupport.CountryCode;

			// Returns true only when the dialog ends with OK.
			if (f.ShowDialog(parent) == DialogResult.OK)
				return true;
			return false;
		}
	}
	public static bool Execute(IWin32Window parent, SPTCutOwner cut)
	{
		using (var f = new frmPickCountrySite())
		{
			f._Project = null;
			f._CutOwner = cut;
			f._SelectedSiteID = cut.SiteId;
			// The initial site comes from cut.SiteId, while the country-or-site decision reads
			// cut.CosmosSettings and cut.UseCountryResources.
			f._UseCountry = cut.CosmosSettings?.SiteID == null || cut.UseCountryResources;
			f._SelectedCountryCode = CountrySupport.CountryCode;

			if (f.ShowDialog(parent) == DialogResult.OK)
				return true;
			return false;
		}
	}

	private void InitializeForm()
	{
		// Without a project, the combos stay empty because PopulateSites is not called.
		if (_Project != null)
			PopulateSites();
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
	/// Shows a wait form, authenticates through an interactive user login and silently renews
	/// activation on success. It then fills the countries and the sites and applies the enabled
	/// state.
	/// </summary>
	private async void PopulateSites()
	{
		// Populate the site combo's.
		splashScreenManager.ShowWaitForm();
		splashScreenManager.SetWaitFormDescription(strResources.stRetrievingSiteData);
		splashScreenManager.Invalidate();

		LoginResult loginResult;

		try
		{
			loginResult =
				await CosmosAuthenticator.Instance.AuthenticateWithUserLogin(this, true);
			if (loginResult.Status == LoginResultStatus.Success)
			{
				CosmosLicenceMgr.SilentRenewActivation();
			}
		}
		catch (Exception ex)
		{
			CosmosHandleException.HandleException(ex, true, ExceptionSource, this);
			throw;
		}

		// Check result.
		if (loginResult.Status != LoginResultStatus.Success)
		{
			// A cancelled login closes the dialog without a message. Any other failure shows the
			// login error first.
			if (loginResult.Status != LoginResultStatus.Cancelled)
				XtraMessageBox.Show(loginResult.Error, strResources.stError, MessageBoxButtons.OK, MessageBoxIcon.Error);

			DialogResult = DialogResult.Cancel;
			Close();
		}
		
		foreach (var c in Country.List)
		{
			// Each entry shows the country name and carries the three-letter code as its payload.
			cbxCountries.Properties.Items.Add(new ListItemHelper<string>(c.Name, c.ThreeLetterCode));
		}
		if (!string.IsNullOrEmpty(_SelectedCountryCode))
		{
			cbxCountries.SelectedIndex = ListItemHelperBase<string, string>.FindInList(cbxCountries.Properties.Items, _SelectedCountryCode);
		}
		
		try
		{
			await FillSites();
		}
		catch (Exception ex)
		{
			// The wait form is closed before the error handler runs so that it does not sit over
			// the error dialog.
			if (splashScreenManager.IsSplashFormVisible)
				splashScreenManager.CloseWaitForm();
			CosmosHandleException.HandleException(ex, true, ExceptionSource, this);
		}
		if (splashScreenManager.IsSplashFormVisible)
			splashScreenManager.CloseWaitForm();

		// UpdateEnabled runs while _Updating is still true, so the CheckedChanged it triggers is
		// ignored.
		UpdateEnabled();
		_Updating = false;
	}

	private async Task<int> FillSites()
	{
		// The list is cleared first. With no active login or no site list, the method returns 0
		// and leaves the combo empty.
		cbxSites.Properties.Items.Clear();
		var api = new ReferenceDataApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri);
		if (CosmosAuthenticator.Instance.ActiveLogin == null) return 0;
		api.Configuration.AccessToken =
			CosmosAuthenticator.Instance.ActiveLogin.AccessToken;
		
		var sites = await api.GetSiteListAsync();
		_Sites = sites;
		if (_Sites?.Sites == null) return 0;
		// Sites are sorted by Name in ascending order before being added.
		_Sites.Sites.Sort(new DynamicComparer<SiteListItem>(nameof(SiteListItem.Name) + " ASC"));
		_Sites.Sites.ForEach(t =>
		{
			cbxSites.Properties.Items.Add(new ListItemHelper<Guid?>(t.Name, t.Id));
		});

		// A saved site ID that is not in the returned list falls back to index 0 and clears
		// _SelectedSiteID. Because _Updating is true, the handler does not copy the fallback back
		// into _SelectedSiteID.
		if (_SelectedSiteID != null)
		{
			var index = ListItemHelperBase<string, Guid?>.FindInList(cbxSites.Properties.Items, _SelectedSiteID.Value);
			if (index == -1)
			{
				index = 0;
				_SelectedSiteID = null;
			}
			cbxSites.SelectedIndex = index;
		}
		else
		{
			cbxSites.SelectedIndex = 0;
		}

		// Returns the number of sites listed.
		return _Sites.Sites.Count;
	}
	
	/// <summary>
	/// Enables only the combo for the current mode and checks the matching radio button.
	/// </summary>
	private void UpdateEnabled()
	{
		if (_UseCountry)
		{
			cbxCountries.Enabled = true;
			cbxSites.Enabled = false;
			rbtnCountry.Checked = true;
		}
		else
		{
			cbxCountries.Enabled = false;
			cbxSites.Enabled = true;
			rbtnSite.Checked = true;
		}
	}
	
	private void btnSelect_Click(object sender, EventArgs e)
	{
		// The country code is always read from the combo. The site ID and name are read only in
		// site mode.
		_SelectedCountryCode = (cbxCountries.SelectedItem as ListItemHelper<string>)?.Payload;
		
		if (rbtnCountry.Checked)
		{
			_UseCountry = true;
		}
		else
		{
			_UseCountry = false;
			_SelectedSiteID = (cbxSites.SelectedItem 
				as ListItemHelper<Guid?>)?.Payload;
			_SelectedSiteName = (cbxSites.SelectedItem 
				as ListItemHelper<Guid?>)?.Data;
		}
	}

	private void cbxCountries_SelectedIndexChanged(object sender, EventArgs e)
	{
		if (_Updating)
			return;
		
		_SelectedCountryCode = (cbxCountries.SelectedItem as ListItemHelper<string>)?.Payload;
	}

	private void cbxSites_SelectedIndexChanged(object sender, EventArgs e)
	{
		if (_Updating)
			return;
		
		_SelectedSiteID = (cbxSites.SelectedItem as ListItemHelper<Guid?>)?.Payload;
		// The name is cleared whenever the selected item has no ID.
		_SelectedSiteName = _SelectedSiteID == null
			? null : (cbxSites.SelectedItem as ListItemHelper<Guid?>)?.Data;
	}

	/// <summary>
	/// Returns false after reporting an exception, and true otherwise. In site mode it fetches the
	/// site, stores its ID and name in the project settings (creating them if needed), fetches the
	/// site's products and refreshes the blast's products. In country mode it sets the global and
	/// project country code, saves the country resources and updates products from the cache. Both
	/// paths end with a summary of the updated and problem counts.
	/// </summary>
	private async Task<bool> FormCloseActions()
	{
		var api = new ReferenceDataApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri);
		api.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;
		
		splashScreenManager.ShowWaitForm();
		splashScreenManager.SetWaitFormDescription(strResources.stRetrievingData);
		splashScreenManager.Invalidate();

		try
		{	
			Cursor.Current = Cursors.WaitCursor;
			var numUpdated = 0;
			var problems = new List<string>();
			_Project.UseCountryResources = _UseCountry;
			
			if (_UseCountry == false)
			{
				// FormClosing has already rejected site mode with no selected site ID, so the cast
				// has a value here.
				_Site = await api.GetSiteAsync((Guid)_SelectedSiteID);
				_SelectedSiteName = _Site.Name;
				if (_Project != null)
				{
					_Project.CosmosSettings ??= new BlastCosmosSettings();
					_Project.CosmosSettings.SiteID = (Guid)_SelectedSiteID;
					_Project.CosmosSettings.SiteName =_SelectedSiteName;
				}
				
				// Products.
				var productArray = await ProductService.GetProducts(_SelectedSiteID);
				// When no product array is returned, products are not refreshed and no summary is
				// shown.
				if (productArray != null)
				{
					CosmosProductMgr.RefreshProducts(_Blast, _Site.Id,
						_Site.Name, CountrySupport.CountryCode, productArray, problems, ref numUpdated);

					// The wait form is closed before the problem list and summary dialogs appear.
					splashScreenManager.CloseWaitForm();

					if (problems.Count > 0)
					{
						frmListMappingProblems.Execute(this, problems);
						XtraMessageBox.Show(this,
							string.Format(strResources.stCosmosProductImported,
								numUpdated, problems.Count, _SelectedSiteName),
							strResources.stCosmosProducts, MessageBoxButtons.OK,
							MessageBoxIcon.Information);
					}
					else
					{
						XtraMessageBox.Show(this,
							string.Format(strResources.stCosmosProductImported2,
								numUpdated, problems.Count, _SelectedSiteName),
							strResources.stCosmosProducts, MessageBoxButtons.OK,
							MessageBoxIcon.Information);
					}
				}
			}
			else
			{
				CountrySupport.CountryCode = _SelectedCountryCode;
				_Project.CountryCode = _SelectedCountryCode;
				
				await CountrySupport.TrySaveCountryResources(this);

				splashScreenManager.CloseWaitForm();

				CosmosProductMgr.UpdateCountryProductsFromCache(CountrySupport.CountryCode,
					_Blast, problems, ref numUpdated, out _);

				if (problems.Count > 0)
				{
					frmListMappingProblems.Execute(this, problems);
					XtraMessageBox.Show(this,
						string.Format(strResources.stCosmosProductImported3,
							numUpdated, problems.Count,
							CountrySupport.CountryCodeToName(CountrySupport.CountryCode)),
						strResources.stCosmosProducts, MessageBoxButtons.OK,
						MessageBoxIcon.Information);
				}
				else
				{
					XtraMessageBox.Show(this,
						string.Format(strResources.stCosmosProductImported4,
							numUpdated, problems.Count,
							CountrySupport.CountryCodeToName(CountrySupport.CountryCode)),
						strResources.stCosmosProducts, MessageBoxButtons.OK,
						MessageBoxIcon.Information);
				}
			}
		}
		catch (Exception e)
		{
			CosmosHandleException.HandleException(e, true, ExceptionSource, this);
			return false;
		}
		finally
		{
			// Covers the paths that did not close the wait form already, such as an exception.
			if (splashScreenManager.IsSplashFormVisible)
				splashScreenManager.CloseWaitForm();
		}

		return true;
	}
	
	/// <summary>
	/// Disables every input while the close actions run. Any close attempt in that time is
	/// cancelled by _ClosingActionsRunning.
	/// </summary>
	private void LockUserUI()
	{
		cbxCountries.Enabled = false;
		cbxSites.Enabled = false;
		btnSelect.Enabled = false;
		rbtnCountry.Enabled = false;
		rbtnSite.Enabled = false;
	}

	private async void frmPickCountrySite_FormClosing(object sender, FormClosingEventArgs e)
	{
		if (_ClosingActionsRunning)
		{
			e.Cancel = true;
			return;
		}

		if (DialogResult == DialogResult.OK)
		{
			// An OK close with no selection for the chosen mode is cancelled, and the dialog stays
			// open.
			if ((_UseCountry == false && _SelectedSiteID == null) || (_UseCountry == true && string.IsNullOrEmpty(_SelectedCountryCode)))
			{
				e.Cancel = true;
				return;
			}

			if (AsyncFormCloseHack)
			{
				// The close is cancelled because the async work cannot finish before this handler
				// returns. The finally block then closes again with OK, and that close passes
				// through because AsyncFormCloseHack is false.
				e.Cancel = true;

				try
				{
					_ClosingActionsRunning = true;
					LockUserUI();
					await FormCloseActions();
				}
				finally
				{
					AsyncFormCloseHack = false;
					_ClosingActionsRunning = false;
					DialogResult = DialogResult.OK;
					Close();
				}
			}
		}
	}

	private void rbtnCountry_CheckedChanged(object sender, EventArgs e)
	{
		if (_Updating)
			return;
		
		// Only this radio button has a handler. Selecting the site option unchecks it, which
		// raises this event and switches to site mode.
		_UseCountry = rbtnCountry.Checked;
		UpdateEnabled();
	}
}
