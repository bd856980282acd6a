/*
 * Refreshes the open project's product catalogue from the cloud service, then brings the
 * initiation palette up to date. RefreshProucts checks reachability and the licence, logs the user
 * in, and then takes one of two paths: country products loaded from cache after local country
 * resources are saved, or the site's products fetched by its id. Each path reports up to 20
 * validation errors plus an import count. Afterwards the resources are updated and the project is
 * marked dirty. GetProductsAndRefreshDockPanel awaits that whole refresh before syncing the
 * palette with the project's resources.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraBars.Docking;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using System.Text;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using Calnoza;
using Calnoza.WinForms;

using Cosmos.Authentication;
using Cosmos.XApi;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Tools;
using Galmevo.SPCommon.Cosmos;
using Galmevo.SPCommon.Cosmos.XApi;
using Galmevo.SPCommon.Imports;
using Galmevo.SPCommon.Exports;
using Galmevo.SPCosmos.Services;
using Cosmos.Products.Contracts;
using Cosmos.Products.Contracts.Get;
using Galmevo.SPCommon.CountryResources;

namespace Galmevo.ShotPlus
{
	public partial class SPMainForm
	{
		/// <summary>
		/// Refreshes the open design's product catalogue, either from cached country products or
		/// from the site's cloud products. Does nothing when no project is open. Exceptions
		/// escaping outside the try blocks reach the awaiting caller.
		/// </summary>
		private async System.Threading.Tasks.Task RefreshProucts()
		{
			if (_Project != null)
			{
				// Reachability is tested before the licence check and login, so an offline user
				// gets an information message rather than a login failure.
				if (!await CosmosAuthenticator.Instance.CosmosReachable())
				{
					XtraMessageBox.Show(this, Properties.StrResources.stBlastIQNotAvail, Properties.StrResources.stBlastIQUpdateProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}


				CheckLicenceNotRevoked();

				LoginResult loginResult;
				try
				{
					loginResult = await CosmosAuthenticator.Instance.AuthenticateWithUserLogin(this, true);

					// Silent renewal of certificate, if its still under grace period
					if (loginResult.Status == LoginResultStatus.Success)
					{
						CosmosLicenceMgr.SilentRenewActivation(false);
					}
				}
				catch (Exception xx)
				{
					// Site and plan names use ?. so a project without CosmosSettings passes nulls
					// here instead of throwing inside the handler.
					CosmosHandleException.HandleException(xx, true, "RefreshProucts", this, null, _Project.BlastHeader.CosmosSettings?.SiteName, null, _Project.BlastHeader.CosmosSettings?.PlanName);
					XtraMessageBox.Show(this, Properties.StrResources.stUnableToLogin, Properties.StrResources.stBlastIQUpdateProducts, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}

				// Statuses other than Error and Success fall through with no message and
				// no change to the project.
				if (loginResult.Status == LoginResultStatus.Error)
				{
					XtraMessageBox.Show(this, loginResult.Error, Properties.StrResources.stBlastIQUpdateProducts, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				else if (loginResult.Status == LoginResultStatus.Success)
				{
					try
					{
						Cursor.Current = Cursors.WaitCursor;

						var productValidationErrors = new List<string>();
						var importedProductCount = 0;

						// Country mode is tested first, so a project that also has a SiteCosmosId
						// uses only the cached country products.
						if (((RMResourceMgr)_Project.Resources).UseCountryResources)
						{
							// Save a copy of the local country resources so we can ensure that we do not delete something the user has edited
							if (await CountrySupport.TrySaveCountryResources(this))
							{
								// Only load country assets that we have successfully downloaded
								string cacheMessage = null;
								// Validation failures are appended to productValidationErrors and
								// the count accumulates through the ref argument; cacheMessage is
								// not used afterwards.
								CosmosProductMgr.LoadCountryProductsFromCache(CountrySupport.CountryCode, ((RMResourceMgr)_Project.Resources), productValidationErrors, ref importedProductCount, out cacheMessage);

								// The wait cursor is reset before any dialog, so the user does not
								// see it while reading the results.
								Cursor.Current = Cursors.Default;

								if (productValidationErrors.Count > 0)
								{
									var errorString = new System.Text.StringBuilder();

									// Only the first 20 errors are listed; with 35 errors the
									// dialog shows 20 lines, while the summary that follows still
									// reports 35.
									for (int i = 0; i < Math.Min(productValidationErrors.Count, 20); i++)
									{
										errorString.AppendLine(productValidationErrors[i]);
									}

									XtraMessageBox.Show(this, errorString.ToString(), Properties.StrResources.stCosmosProductValidation, MessageBoxButtons.OK, MessageBoxIcon.Hand);
								}

								// The summary template depends on whether any error occurred; both
								// receive the imported count, the error count and the country
								// name.
								if (productValidationErrors.Count == 0)
								{
									XtraMessageBox.Show(this, string.Format(Properties.StrResources.stCosmosProductImported4, importedProductCount, productValidationErrors.Count, CountrySupport.CountryName), Properties.StrResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
								}
								else
								{
									XtraMessageBox.Show(this, string.Format(Properties.StrResources.stCosmosProductImported3, importedProductCount, productValidationErrors.Count, CountrySupport.CountryName), Properties.StrResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
								}
							}
						}
						else if (_Project.SiteCosmosId != null)
						{
							var prdSiteName = _Project.BlastHeader.CosmosSettings?.SiteName;

							var products = await ProductService.GetProducts(_Project.SiteCosmosId);

							// A null or empty result returns before UpdateResources and IsDirty,
							// so the project is left unchanged; the finally block still resets the
							// cursor.
							if (products == null || products.Products.Count == 0)
							{
								XtraMessageBox.Show(this, Properties.StrResources.stNoProductsFound, Properties.StrResources.stBlastIQUpdateProducts, MessageBoxButtons.OK, MessageBoxIcon.Hand);
								return;
							}

							// SiteCosmosId was checked for null by this branch, so .Value does not
							// throw.
							CosmosProductMgr.RefreshProducts(_Project.SiteCosmosId.Value, prdSiteName, CountrySupport.CountryCode, products, productValidationErrors, ref importedProductCount);

							Cursor.Current = Cursors.Default;

							if (productValidationErrors.Count > 0)
							{
								var errorString = new System.Text.StringBuilder();

								for (int i = 0; i < Math.Min(productValidationErrors.Count, 20); i++)
								{
									errorString.AppendLine(productValidationErrors[i]);
								}

								XtraMessageBox.Show(this, errorString.ToString(), Properties.StrResources.stCosmosProductValidation, MessageBoxButtons.OK, MessageBoxIcon.Hand);
							}

							if (productValidationErrors.Count == 0)
							{
								XtraMessageBox.Show(this, string.Format(Properties.StrResources.stCosmosProductImported2, importedProductCount, productValidationErrors.Count, _Project.BlastHeader.CosmosSettings.SiteName), Properties.StrResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
							else
							{
								XtraMessageBox.Show(this, string.Format(Properties.StrResources.stCosmosProductImported, importedProductCount, productValidationErrors.Count, _Project.BlastHeader.CosmosSettings.SiteName), Properties.StrResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
						}

						// Also runs when TrySaveCountryResources returned false or neither branch
						// applied, so the project is marked dirty in those cases too.
						_Project.Resources.UpdateResources();
						_Project.IsDirty = true;
					}
					catch (Exception ex)
					{
						// Import errors are reported here rather than rethrown; a throw before
						// this point skips UpdateResources and IsDirty.
						CosmosHandleException.HandleException(ex, true, "Refresh products", this, null, null, null, null);
					}
					finally
					{
						Cursor.Current = Cursors.Default;
					}
				}
			}
		}

		/// <summary>
		/// Refreshes the products of the open design and then the initiation palette, when it is
		/// shown, so it lists the refreshed products.
		/// </summary>
		private async System.Threading.Tasks.Task GetProductsAndRefreshDockPanel()
		{
			// Awaiting ensures the palette syncs only after the refresh completes; an exception
			// escaping the refresh skips the sync.
			await RefreshProucts();
			// _Project is checked again, and the palette is only synced while its dock panel is
			// visible.
			if (_Project != null && dockISPalette.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Visible)
				ucISPalette1.Sync(_Project.Resources);
		}
	}
}
