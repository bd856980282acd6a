/*
 * Shows a checkable tree of the products the resource manager knows, under up to four category
 * roots (initiation, explosives, boosters, stemming), with one node per product name and site and,
 * where a GRID has comma-separated parts, one child node per pack. Each tagged node carries a GRID
 * string, and the GRIDs of unchecked tagged nodes form the exclusion list that SetList writes to
 * the pick list's resource manager and to the project. SetList runs when the dialog closes with
 * OK, before saving exclusions to a file and before a Cosmos product refresh; loading a file
 * pushes exclusions back into the tree through SetFromList. Execute must set the site, blast and
 * pick-list fields before ShowDialog, because the Shown handler builds the tree from them, and
 * every refresh or change of source rebuilds it through UpdateTreeList.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using Calnoza.WinForms;
using Galmevo.RMLibrary;
using Galmevo.RMLibrary.Properties;
using Calnoza.Utils;
using Calnoza;
using Galmevo.CommonDesign;
using Galmevo.SPCommon.Forms;
using SHOTPlus.Services;
using Cosmos.XApi;
using System.IO;
using Galmevo.SPTunnels.Properties;
using Cosmos.Products.Contracts.Get;
using Galmevo.RMLibrary.Classes;
using Cosmos.Authentication;
using Galmevo.SPCosmos.Services;
using Galmevo.SPCommon.Cosmos;
using Galmevo.CommonDesign.Classes;
using QuateLio;
using DevExpress.XtraGrid;
using Galmevo.EVLibrary;
using DevExpress.XtraPrinting;
using Galmevo.SPCommon.CountryResources;

namespace Galmevo.SPTunnels.Forms
{
	/// <summary>
	/// Site Products list
	/// </summary>
	public partial class frmProductAvailableDlg : XtraForm, IFormTranslationCheck
	{
		/// <summary>
		/// Type of products to show.  set from form caller
		/// </summary>
		[Flags]
		public enum ShowTypes
		{
			/// <summary>
			/// Each value is its own bit, so callers combine them with |; for example Explosives |
			/// Stemming is 1 + 4 = 5 and builds only those two category roots.
			/// </summary>
			Explosives = 1,
			Initiation = 2,
			Stemming = 4,
			Boosters = 8,
			/// <summary>
			/// NoEBS adds no category: it only drops CORD_DOWN_LOGGER and QDX tie types from the
			/// initiation list.
			/// </summary>
			NoEBS = 16
		}
		private ShowTypes _ShowTypes;				// product types to show
		private Guid? _SiteGuid;					// current site
		private string _SiteName;
		/// <summary>
		/// The blast taken from BlastContext when Execute runs; it supplies the Cosmos settings,
		/// the resources used for the red not-in-blast marker, and the project that receives the
		/// exclusions.
		/// </summary>
		private SPTBlast _Blast;
		/// <summary>
		/// Source label passed to the Cosmos exception handler when a product refresh throws inside
		/// btnRefresh_Click.
		/// </summary>
		private const string ExceptionSource = "Cosmos refresh site prodcuts";

		/// <summary>
		/// Load and display the form
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="pickListMgr"></param>
		/// <param name="siteGuid"></param>
		/// <param name="siteName"></param>
		/// <param name="showTypes"></param>
		/// <returns></returns>
		public static bool Execute(IWin32Window parent, RMPickListMgr pickListMgr, Guid? siteGuid, string siteName, ShowTypes showTypes)
		{
			// Every field the tree builders read is set before ShowDialog, since the tree is first
			// built in the Shown handler while the dialog is modal.
			using (frmProductAvailableDlg dlg = new frmProductAvailableDlg())
			{
				dlg._ShowTypes = showTypes;
				dlg._PickList = pickListMgr;
				dlg._SiteGuid = siteGuid;
				dlg._SiteName = siteName;
				// The cast throws InvalidCastException if the current blast context is not an
				// SPTBlast.
				dlg._Blast = (SPTBlast)BlastContext.Context;

				NotificationMgr.PostNotification(new NotificationResourceVisibilityChanged());
				// True only for OK; by then FormClosing has already written the exclusions and
				// invalidated the pick lists.
				return dlg.ShowDialog(parent) == DialogResult.OK;
			}
		}

		// saved user preferences
		private UserInterfacePrefsMgr _UIPrefs;			// User interface preferences
		private RMPickListMgr _PickList;				// master site resource manager
		/// <summary>
		/// The four category roots are replaced on every rebuild; a category left out of _ShowTypes
		/// keeps its field null or holds a node from a previous build.
		/// </summary>
		private TreeListNode _ISRoot;
		private TreeListNode _ExplRoot;
		private TreeListNode _StemmingRoot;
		private TreeListNode _PrimersRoot;
		/// <summary>
		/// Last folder and file name used by the save and load dialogs; the Load handler registers
		/// both by name with _UIPrefs, and FormClosing saves them.
		/// </summary>
		private string _SearchDir = "";
		private string _FileName = "Save.avl2";

		/// <summary>
		/// Maps each GRID shown in the tree to its resource so CustomDrawNodeCell can find the
		/// colour for a node from its Tag; it is cleared at the start of every rebuild and filled
		/// by the four FillTreeWith methods.
		/// </summary>
		Dictionary<string, BaseResource> _LookupGrids = new Dictionary<string, BaseResource>();

		/// <summary>
		/// Constructor
		/// </summary>
		public frmProductAvailableDlg()
			: base()
		{
			InitializeComponent();
			// The preferences manager is tied to this form only after InitializeComponent has
			// created the controls.
			_UIPrefs = new UserInterfacePrefsMgr(this);
		}

		/// <summary>
		/// Load handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void frmProductAvailableDlg_Load(object sender, EventArgs e)
		{
			_UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);
			// The remembered members are named as strings, so these two names have to stay matched
			// to the field declarations.
			_UIPrefs.RememberProperty(this, "_SearchDir");
			_UIPrefs.RememberProperty(this, "_FileName");
		}

		/// <summary>
		/// Shown handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void frmProductAvailableDlg_Shown(object sender, EventArgs e)
		{
			AnalyticsService.Instance.TrackFormView(this);
			// The tree is first filled here, once the dialog is on screen.
			UpdateTreeList();
		}

		/// <summary>
		/// Update the treeview
		/// </summary>
		private void UpdateTreeList()
		{
			// The site name from the blast's Cosmos settings replaces the one passed to Execute;
			// when there are no settings the passed name is kept for the label.
			if (_Blast.CosmosSettings != null)
			{
				_SiteName = _Blast.CosmosSettings.SiteName;
			}

			// All nodes go before the rebuild, so any check the user has changed since the last
			// SetList is discarded; callers that need to keep checks call SetList first.
			treeList1.Nodes.Clear();
			treeList1.BeginUpdate();

			_LookupGrids.Clear();

			// Categories are appended in this fixed order, so the roots always read initiation,
			// explosives, boosters, stemming, whatever order the flags were combined in.
			if ((_ShowTypes & ShowTypes.Initiation) != 0)
			{
				FillTreeWithIS();
			}
			if ((_ShowTypes & ShowTypes.Explosives) != 0)
			{
				FillTreeWithExpl();
			}
			if ((_ShowTypes & ShowTypes.Boosters) != 0)
			{
				FillTreeWithPrimers();
            }
			if ((_ShowTypes & ShowTypes.Stemming) != 0)
			{
				FillTreeWithStemming();
			}
			treeList1.EndUpdate();
			treeList1.Refresh();

			// The label names either the country or the site, depending on whether the project
			// context uses country resources.
			if (_Blast.ProjectContext.UseCountryResources)
			{
				labProductListSource.Text = string.Format("Manage product selection list for country: {0}", CountrySupport.CountryCodeToName(CountrySupport.CountryCode));
            }
			else
			{
				labProductListSource.Text = string.Format("Manage product selection list for site: {0}", _SiteName);
			}
		}

		/// <summary>
		/// FormClosing handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void frmProductAvailableDlg_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Preferences are saved however the dialog closes, but the selection is applied only
			// on OK, so Cancel leaves the previous exclusions untouched.
			_UIPrefs.Save();
			if (DialogResult == DialogResult.OK)
			{
				// The tree is turned into exclusions first, then the cached lists are invalidated
				// so they are rebuilt with the new exclusions before product lengths are updated.
				SetList();
				_PickList.InvalidateLists();
				_Blast.UpdateProductLengths();
			}
		}

		/// <summary>
		/// Add IS items to the tree
		/// </summary>
		private void FillTreeWithIS()
		{
			// The root carries no GRID, so SetList and SetFromList skip it and the custom draw
			// handler shows no swatch for it.
			_ISRoot = treeList1.AppendNode(new object[] { strResources.stInitiation, null }, null, CheckState.Indeterminate);

			// First pass: site resources with a Cosmos ID, keyed by GRID, so a site resource wins
			// when the same GRID also appears among the general resources.
			List<ISResource> resources = _PickList.ResourceMgr.SiteResources().OfType<ISResource>().ToList();
			var deletedResources = new Dictionary<string, ISResource>();
			foreach (ISResource resource in resources)
			{
				if (resource.CosmosID != null)
				{
					var grid = resource.GetGRID();
					if (!deletedResources.ContainsKey(grid))
					{
						deletedResources.Add(grid, resource);
						_LookupGrids.Add(grid, resource);
					}
				}
			}

			// Second pass adds non-fixed general resources whose GRID the site pass did not
			// supply; for a GRID already present only the Disabled flag is copied across.
			resources = _PickList.ResourceMgr.Resources().OfType<ISResource>().ToList();
			foreach (ISResource resource in resources)
			{
				if (resource.CosmosID != null && !resource.FixedProduct())
				{
					var grid = resource.GetGRID();
					if (!deletedResources.ContainsKey(grid))
					{
						deletedResources.Add(grid, resource);
						_LookupGrids.Add(grid, resource);
					}
					else if (resource.Disabled != deletedResources[grid].Disabled)
					{
						// The site resource takes the general resource's Disabled state, so the
						// check shown for that GRID follows the general list.
						deletedResources[grid].Disabled = resource.Disabled;
					}
				}
			}

			resources.Clear();
			resources.AddRange(deletedResources.Values);
			// Sorting by site, then name, then Nom1 and pack name puts every resource of one name
			// and site next to each other, which the grouping loop below depends on.
			resources.Sort(new DynamicComparer<ISResource>("SiteGuid,Name,Nom1,PackName ASC"));

			TreeListNode brandNode = null;
			TreeListNode itemNode = null;
			TreeListNode lastParentNode = null;
			ISResource lastResource = null;

            // brandChecked stays true only while every pack of the current brand is enabled and
            // brandUnchecked only while every pack is disabled; one of each makes both false and
            // the brand indeterminate.
            bool brandChecked = true;
            bool brandUnchecked = true;

            string[] grids = new string[0];				// cater for (1)
            foreach (ISResource res in resources)
			{
				// With NoEBS set, CORD_DOWN_LOGGER and QDX items are skipped before any node is
				// created for them.
				if ((_ShowTypes & ShowTypes.NoEBS) != 0 && (res.TieType == TIE_TYPE.CORD_DOWN_LOGGER || res.TieType == TIE_TYPE.QDX))
				{
					continue;
				}

				string grid = res.GetGRID();
				grids = grid.Split(',');

				// A new brand node starts whenever the name or site guid changes from the previous
				// resource; the first resource always starts one.
				if (lastResource == null || !res.Name.Equals(lastResource.Name) || !res.SiteGuid.Equals(lastResource.SiteGuid))
				{
					brandNode = treeList1.AppendNode(new object[] { string.Format("{0}{1}", res.Name, MultiLingualSite(res.SiteName)), grids.Length == 1 ? grid : null }, _ISRoot, CheckState.Indeterminate);
					// The brand just finished gets its rolled-up state here, before the new
					// brand's flags are reset; a brand with no child nodes keeps the check set on
					// it directly.
					if (lastParentNode != null && lastParentNode.HasChildren)
					{
						if (brandChecked)
						{
							lastParentNode.Checked = true;
						}
						else if (brandUnchecked)
						{
							lastParentNode.Checked = false;
						}
						else
						{
							lastParentNode.CheckState = CheckState.Indeterminate;
                        }
                    }

					lastResource = res;
					lastParentNode = brandNode;
                    brandChecked = true;
                    brandUnchecked = true;
                }

                // Unit length shown in display units with no decimals ("F0"), used in the
                // pyrotechnic, trunkline, nonel and bi-directional labels.
                string nom2 = UnitsMgr.DisplayStrWithUnits(res.UnitLength, QuateLio.UnitType.Length, "F0");
				// A GRID with several comma-separated parts gets its own child node and the
				// brand's second column is cleared; a single-part GRID is shown on the brand node
				// itself.
				if (grids.Length > 1)
				{
					brandNode.SetValue(1, null);
					string name;

					// For example an electronic item with DelayNum 5, Nom1 25 and pack name P is
					// labelled with the delay text followed by " #5 25 ms P"; bi-directional items
					// show both Nom1 and Nom2 separated by a slash.
					switch (res.TieType)
					{
						case TIE_TYPE.ELECTRONIC:
						case TIE_TYPE.SPECIAL_DELAY:
                            case TIE_TYPE.QDX_PYROTECHNIC:
							name = string.Format(strResources.stDelay + " #{0} {1} ms {2}", res.DelayNum, res.Nom1, res.PackName);
							break;

						case TIE_TYPE.PYROTECHNIC:
						case TIE_TYPE.TRUNKLINE:
						case TIE_TYPE.NONEL_ELEMENT:
							name = string.Format(strResources.stDelay + " #{0} {1} ms {2}", res.DelayNum, res.Nom1, nom2);
							break;

						case TIE_TYPE.BI_DIRECTIONAL:
							name = string.Format(strResources.stDelay + " #{0} {1}/{2} ms {3}", res.DelayNum, res.Nom1, res.Nom2, nom2);
							break;

						case TIE_TYPE.CORD_DOWN_LOGGER:
							name = res.PackName;
							break;

						default:
							name = res.PackName;
							break;
					}

					// Deleted items keep their node but get a deleted suffix and start unchecked.
					if (res.IsDeleted)
					{
						name += " (" + strResources.stDeleted + ")";
					}

					itemNode = treeList1.AppendNode(new object[] { name, grid }, brandNode, CheckState.Indeterminate);
					itemNode.Tag = grid;

					// Checked only when the item is neither disabled nor deleted.
					itemNode.Checked = !res.Disabled && !res.IsDeleted;

					// Each item overwrites the brand's expansion, so the last item of the brand
					// decides: the brand is expanded when that GRID is missing from the blast's
					// site products.
					brandNode.Expanded = !_Blast.Resources.ContainsSiteProductGRID(grid);

					// The brand flags follow the Disabled flag, not the check just set on the item
					// node.
					if (res.Disabled)
					{
						brandChecked = false;
					}
					else
					{
						brandUnchecked = false;
					}
				}
				else
				{
					// show just single item
					brandNode.Checked = !res.Disabled;
					// On a single-part brand the Tag is the GRID, so SetList reads this node's
					// check directly.
					brandNode.Tag = grid;
				}
			}

			// The last brand never meets a following brand, so its roll-up happens here; with an
			// empty list grids keeps length 0 and this is skipped.
			if (lastParentNode != null && grids.Length > 1)
			{
				if (brandChecked)
				{
					lastParentNode.Checked = true;
				}
				else if (brandUnchecked)
				{
					lastParentNode.Checked = false;
				}
				else
				{
					lastParentNode.CheckState = CheckState.Indeterminate;
				}
			}

			// The root stays open so every brand is visible right after a rebuild.
			_ISRoot.Expanded = true;
		}

		/// <summary>
		/// Add multilingual Site
		/// </summary>
		/// <param name="siteName"></param>
		/// <returns></returns>
		private string MultiLingualSite(string siteName)
		{
			// Returns the site as a bracketed suffix with a leading space, turning the default and
			// unknown site markers into their localized texts; a site named North gives "
			// [North]".
			if (siteName == BaseResource.DEFAULT_SITE)
			{
				return " [" + strResources.stDefaultSite + "]";
			}
			if (siteName == BaseResource.UNKNOWN_SITE)
			{
				return " [" + strResources.stUnkownSite + "]";
			}

			return " [" + siteName + "]";
		}

		/// <summary>
		/// Add Explosives to the tree
		/// </summary>
		private void FillTreeWithExpl()
		{
			// Same two-pass build as the initiation list, for explosives that are neither stemming
			// nor primer.
			_ExplRoot = treeList1.AppendNode(new object[] { strResources.stExplosives, null }, null, CheckState.Indeterminate);

			List<ExplResource> resources = _PickList.ResourceMgr.SiteResources().OfType<ExplResource>().ToList();
			var deletedResources = new Dictionary<string, ExplResource>();
			foreach (ExplResource resource in resources)
			{
				// Fixed products are not filtered out here, unlike the initiation and booster
				// lists.
				if (resource.CosmosID != null && !resource.Stemming && !resource.Primer)
				{
					var grid = resource.GetGRID();
					if (!deletedResources.ContainsKey(grid))
					{
						deletedResources.Add(grid, resource);
						_LookupGrids.Add(grid, resource);
					}
				}
			}

			resources = _PickList.ResourceMgr.Resources().OfType<ExplResource>().ToList();
			foreach (ExplResource resource in resources)
			{
				// A GRID already taken from the site resources is not replaced, and its Disabled
				// flag is not synchronised as it is in the initiation list.
				if (resource.CosmosID != null && !resource.Stemming && !resource.Primer)
				{
					var grid = resource.GetGRID();
					if (!deletedResources.ContainsKey(grid))
					{
						deletedResources.Add(grid, resource);
						_LookupGrids.Add(grid, resource);
					}
				}
			}

			resources.Clear();
			resources.AddRange(deletedResources.Values);
			// Sorting by site and name keeps each brand's packs adjacent for the grouping loop.
			resources.Sort(new DynamicComparer<ExplResource>("SiteGuid,Name,PackName ASC"));

			TreeListNode brandNode = null;
			TreeListNode itemNode = null;
			TreeListNode lastParentNode = null;
			ExplResource lastResource = null;

            bool brandChecked = true;
            bool brandUnchecked = true;

            // With no resources grids keeps one empty element, so the roll-up after the loop is
            // skipped.
            string[] grids = { "" };				// cater for (1)
			foreach (ExplResource res in resources)
			{
				string grid = res.GetGRID();
				grids = grid.Split(',');

				// A change of name or site guid starts a new brand and closes the previous one.
				if (lastResource == null || !res.Name.Equals(lastResource.Name) || !res.SiteGuid.Equals(lastResource.SiteGuid))
				{
					string siten = string.Format("{0}{1}", res.Name, MultiLingualSite(res.SiteName));
					brandNode = treeList1.AppendNode(new object[] { siten, grids.Length == 1 ? grid : null }, _ExplRoot, CheckState.Indeterminate);

					if (lastParentNode != null && lastParentNode.HasChildren)
					{
						if (brandChecked)
						{
							lastParentNode.Checked = true;
						}
						else if (brandUnchecked)
						{
							lastParentNode.Checked = false;
						}
						else
						{
							lastParentNode.CheckState = CheckState.Indeterminate;
						}
					}

					lastResource = res;
					lastParentNode = brandNode;
					brandChecked = true;
					brandUnchecked = true;
				}

				// Packs are added as children only when the GRID has several parts; otherwise the
				// brand itself holds the GRID.
				if (grids.Length > 1)
				{
					brandNode.SetValue(1, null);
					itemNode = treeList1.AppendNode(new object[] { res.PackName, grid }, brandNode, CheckState.Indeterminate);
					itemNode.Tag = grid;
					itemNode.Checked = !res.Disabled;

					// The last pack of a brand decides whether the brand opens: it does when that
					// GRID is not among the blast's site products.
					brandNode.Expanded = !_Blast.Resources.ContainsSiteProductGRID(grid);
    
					// A checked pack rules out a fully unchecked brand and an unchecked pack rules
					// out a fully checked one.
					if (itemNode.Checked)
					{
						brandUnchecked = false;
					}
					if (!itemNode.Checked)
					{
						brandChecked = false;
					}
				}
				else
				{
					// show just single item
					brandNode.Checked = !res.Disabled;
                    brandNode.Tag = grid;
				}
            }

			// Final roll-up for the last brand, needed because the loop only rolls up a brand when
			// the next one begins.
			if (lastParentNode != null && grids.Length > 1)
			{
				if (brandChecked)
				{
					lastParentNode.Checked = true;
				}
				else if (brandUnchecked)
				{
					lastParentNode.Checked = false;
				}
				else
				{
					lastParentNode.CheckState = CheckState.Indeterminate;
                }
            }

			_ExplRoot.Expanded = true;
        }

        /// <summary>
        /// Add Stemming to the tree
        /// </summary>
        private void FillTreeWithStemming()
		{
			// Stemming follows the explosives build but keeps only resources flagged Stemming.
			_StemmingRoot = treeList1.AppendNode(new object[] { StrResources.stStemming, null }, null, CheckState.Indeterminate);

			List<ExplResource> resources = _PickList.ResourceMgr.SiteResources().OfType<ExplResource>().ToList();
			var deletedResources = new Dictionary<string, ExplResource>();
			foreach (ExplResource resource in resources)
			{
				if (resource.CosmosID != null && resource.Stemming)
				{
					var grid = resource.GetGRID();
					if (!deletedResources.ContainsKey(grid))
					{
						deletedResources.Add(grid, resource);
						_LookupGrids.Add(grid, resource);
					}
				}
			}

			resources = _PickList.ResourceMgr.Resources().OfType<ExplResource>().ToList();
			foreach (ExplResource resource in resources)
			{
				if (resource.CosmosID != null && resource.Stemming)
				{
					var grid = resource.GetGRID();
					if (!deletedResources.ContainsKey(grid))
					{
						deletedResources.Add(grid, resource);
						_LookupGrids.Add(grid, resource);
					}
				}
			}

			resources.Clear();
			resources.AddRange(deletedResources.Values);
			resources.Sort(new DynamicComparer<ExplResource>("SiteGuid,Name,PackName ASC"));

			TreeListNode brandNode = null;
			TreeListNode itemNode = null;
			TreeListNode lastParentNode = null;
            ExplResource lastResource = null;

            bool brandChecked = true;
            bool brandUnchecked = true;

            string[] grids = { "" };				// cater for (1)
			foreach (ExplResource res in resources)
			{
				string grid = res.GetGRID();
				grids = grid.Split(',');

				if (lastResource == null || !res.Name.Equals(lastResource.Name) || !res.SiteGuid.Equals(lastResource.SiteGuid))
				{
					string siten = string.Format("{0}{1}", res.Name, MultiLingualSite(res.SiteName));
					// Unlike the other lists the brand's second column always gets the GRID at
					// creation; the first multi-part pack clears it again.
					brandNode = treeList1.AppendNode(new object[] { siten, grid }, _StemmingRoot, CheckState.Indeterminate);

					if (lastParentNode != null && lastParentNode.HasChildren)
					{
						if (brandChecked)
						{
							lastParentNode.Checked = true;
						}
                       else
                        if (brandUnchecked)
						{
							lastParentNode.Checked = false;
						}
						else
						{
							lastParentNode.CheckState = CheckState.Indeterminate;
						}
					}

					lastResource = res;
                    lastParentNode = brandNode;
                    brandChecked = true;
                    brandUnchecked = true;
                }

				// Multi-part GRIDs become child packs under the brand; a single-part GRID leaves
				// the brand as the product node.
				if (grids.Length > 1)
				{
					brandNode.SetValue(1, null);
					itemNode = treeList1.AppendNode(new object[] { res.PackName, grid }, brandNode, CheckState.Indeterminate);
					itemNode.Tag = grid;
					itemNode.Checked = !res.Disabled;

					brandNode.Expanded = !_Blast.Resources.ContainsSiteProductGRID(grid);
    
					if (itemNode.Checked)
                    {
                        brandUnchecked = false;
                    }
                    if (!itemNode.Checked)
					{
						brandChecked = false;
					}
				}
				else
				{
					// show just single item
					brandNode.Checked = !res.Disabled;
                    // Only in this branch does a stemming brand get a Tag, so a multi-pack
                    // stemming brand carries none.
                    brandNode.Tag = grid;
                }
            }

			if (lastParentNode != null && grids.Length > 1)
			{
				if (brandChecked)
				{
					lastParentNode.Checked = true;
				}
				else if (brandUnchecked)
                {
                    lastParentNode.Checked = false;
				}
				else
				{
					lastParentNode.CheckState = CheckState.Indeterminate;
				}
			}

			_StemmingRoot.Expanded = true;
		}

		/// <summary>
		/// Add Primers to the tree
		/// </summary>
		private void FillTreeWithPrimers()
		{
			// Booster list: non-fixed explosive resources flagged Primer, built with the same
			// grouping and roll-up as the other categories.
			_PrimersRoot = treeList1.AppendNode(new object[] { strResources.stBoosters, null }, null, CheckState.Indeterminate);

			List<ExplResource> resources = _PickList.ResourceMgr.SiteResources().OfType<ExplResource>().ToList();
			var deletedResources = new Dictionary<string, ExplResource>();
			foreach (ExplResource resource in resources)
			{
				// Both passes filter the same way, so the general list only contributes GRIDs the
				// site list lacks.
				if (resource.CosmosID != null && !resource.FixedProduct() && resource.Primer)
				{
					var grid = resource.GetGRID();
					if (!deletedResources.ContainsKey(grid))
					{
						deletedResources.Add(grid, resource);
						_LookupGrids.Add(grid, resource);
					}
				}
			}

			resources = _PickList.ResourceMgr.Resources().OfType<ExplResource>().ToList();
			foreach (ExplResource resource in resources)
			{
				if (resource.CosmosID != null && !resource.FixedProduct() && resource.Primer)
				{
					var grid = resource.GetGRID();
					if (!deletedResources.ContainsKey(grid))
					{
						deletedResources.Add(grid, resource);
						_LookupGrids.Add(grid, resource);
					}
				}
			}

			resources.Clear();
			resources.AddRange(deletedResources.Values);
			resources.Sort(new DynamicComparer<ExplResource>("SiteGuid,Name,PackName ASC"));

			TreeListNode brandNode = null;
			TreeListNode itemNode = null;
            TreeListNode lastParentNode = null;
            ExplResource lastResource = null;

            bool brandChecked = true;
            bool brandUnchecked = true;

            string[] grids = { "" };				// cater for (1)
			foreach (ExplResource res in resources)
			{
				string grid = res.GetGRID();
				grids = grid.Split(',');

				if (lastResource == null || !res.Name.Equals(lastResource.Name) || !res.SiteGuid.Equals(lastResource.SiteGuid))
				{
					string siten = string.Format("{0}{1}", res.Name, MultiLingualSite(res.SiteName));

					brandNode = treeList1.AppendNode(new object[] { siten, grids.Length == 1 ? grid : null }, _PrimersRoot, CheckState.Indeterminate);

					// The brand node is tagged here only when it stands for a single product; for
					// multi-pack brands it stays untagged, so SetList and SetFromList read the packs.
					brandNode.Tag = grids.Length == 1 ? grid : null;

					if (lastParentNode != null && lastParentNode.HasChildren)
					{
						if (brandChecked)
						{
							lastParentNode.Checked = true;
						}
						else if (brandUnchecked)
						{
							lastParentNode.Checked = false;
						}
						else
						{
							lastParentNode.CheckState = CheckState.Indeterminate;
						}
					}

					lastResource = res;
                    lastParentNode = brandNode;
                    brandChecked = true;
                    brandUnchecked = true;
                }

				if (grids.Length > 1)
				{
					brandNode.SetValue(1, null);
					itemNode = treeList1.AppendNode(new object[] { res.PackName, grid }, brandNode, CheckState.Indeterminate);
					itemNode.Tag = grid;
					itemNode.Checked = !res.Disabled;

					brandNode.Expanded = !_Blast.Resources.ContainsSiteProductGRID(grid);
    
					if (itemNode.Checked)
                    {
                        brandUnchecked = false;
                    }
                    if (!itemNode.Checked)
					{
						brandChecked = false;
					}
				}
				else
				{
					// show just single item
					brandNode.Checked = !res.Disabled;
                    brandNode.Tag = grid;
                }
            }

			if (lastParentNode != null && grids.Length > 1)
			{
				if (brandChecked)
				{
					lastParentNode.Checked = true;
				}
				else if (brandUnchecked)
				{
					lastParentNode.Checked = false;
				}
				else
				{
					lastParentNode.CheckState = CheckState.Indeterminate;
				}
			}

			_PrimersRoot.Expanded = true;
        }

        /// <summary>
        /// Update brush color based on selected color
        /// </summary>
        /// <param name="foreAppearance"></param>
        /// <param name="lineStyle"></param>
        /// <returns></returns>
        public static Brush ForceCreateLineBrush(AppearanceObject foreAppearance, LineStyle lineStyle)
		{
			// None gives a brush of Color.Empty, which has zero alpha and draws nothing; Solid
			// uses the appearance back colour; the caller owns the returned brush.
			if (lineStyle == LineStyle.None)
			{
				return new SolidBrush(Color.Empty);
			}
			if (lineStyle == LineStyle.Solid)
			{
				return new SolidBrush(foreAppearance.BackColor);
			}
			// Other styles are converted to a HatchStyle by numeric value and hatch the back
			// colour over Color.Empty.
			return new System.Drawing.Drawing2D.HatchBrush((System.Drawing.Drawing2D.HatchStyle)lineStyle, foreAppearance.BackColor, Color.Empty);
        }

        /// <summary>
        /// Draw the checkbox control for the nodes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeList1_CustomDrawNodeCheckBox(object sender, CustomDrawNodeCheckBoxEventArgs e)
		{
			// Category roots get tree lines in place of a check box; deeper nodes keep the default
			// check box.
			if (e.Node.Level == 0)
			{
				// x is the middle of one tree level; with bounds top 10 and height 16, midy is 18
				// and h is 9, so the vertical line runs from 18 to 27 and reaches past the box's
				// bottom edge towards the children.
				int x = (e.Bounds.Left + treeList1.ViewInfo.RC.LevelWidth / 2);
				int midy = e.Bounds.Top + e.Bounds.Height / 2;
				int h = e.Bounds.Height / 2 + 1;

				Rectangle r1 = new Rectangle(e.Bounds.Left, midy, e.Bounds.Width, 1);
				Rectangle r2 = new Rectangle(x, midy, 1, h);
				// The tree's own line brush is used when it has one; otherwise one is built from
				// the tree line style.
				Brush b = treeList1.ViewInfo.RC.TreeLineBrush ?? ForceCreateLineBrush(e.Appearance, treeList1.TreeLineStyle);
				e.Graphics.FillRectangle(b, r1);

				if (e.Node.Expanded)
				{
					e.Graphics.FillRectangle(b, r2);
				}

				// Marking the event handled stops the default check box from being drawn on roots.
				e.Handled = true;
			}
		}

		/// <summary>
		/// Expand all (tree selection visible)
		/// </summary>
		/// <param name="node"></param>
		private void ExpandNode(TreeListNode node)
		{
			// Opens the node and recurses only into checked children, so unchecked branches keep
			// their current expansion.
			node.Expanded = true;
			foreach (TreeListNode child in node.Nodes)
			{
				if (child.Checked)
				{
					ExpandNode(child);
				}
			}
		}

		/// <summary>
		/// Collapse all (tree collapsed visible)
		/// </summary>
		/// <param name="node"></param>
		/// <param name="mustDo"></param>
		private void CollapseNode(TreeListNode node, bool mustDo)
		{
			// Roots are never collapsed here; the recursion enters unchecked children, or every
			// child when mustDo is true.
			if (node.Level != 0)
			{
                node.Expanded = false;
            }

			foreach (TreeListNode child in node.Nodes)
			{
				if (!child.Checked || mustDo)
				{
					CollapseNode(child, mustDo);
				}
			}
		}

		/// <summary>
		/// Check/uncheck node handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void treeList1_AfterCheckNode(object sender, NodeEventArgs e)
		{
			// For a root the check only opens or closes it; no check is propagated down or up.
			if (e.Node.Level == 0)
			{
				e.Node.Expanded = e.Node.Checked;
				return;
			}

			// Checking opens the checked part of the subtree; unchecking collapses the unchecked
			// part.
			if (e.Node.Checked)
			{
				ExpandNode(e.Node);
			}
			else
			{
				CollapseNode(e.Node, false);
			}

			// The check is pushed down two levels, which covers brand to pack and any child below
			// a pack.
			foreach (TreeListNode node in e.Node.Nodes)
			{
				node.Checked = e.Node.Checked;
				foreach (TreeListNode node2 in node.Nodes)
				{
					node2.Checked = e.Node.Checked;
				}
			}

			// Checking a pack checks its brand; Level above 2 would also check the grandparent.
			if (e.Node.Checked)
			{
				if (e.Node.Level > 1)
				{
					e.Node.ParentNode.Checked = true;
				}
				if (e.Node.Level > 2)
				{
					e.Node.ParentNode.ParentNode.Checked = true;
				}
			}

			// Parent state is recomputed from its direct children: none checked unchecks it, all
			// checked checks it, anything else makes it indeterminate; one of three packs
			// unchecked leaves the brand indeterminate.
			bool notAChild = true;
			foreach (TreeListNode node in e.Node.ParentNode.Nodes)
			{
				notAChild = notAChild && !node.Checked;
			}
			bool allChildren = true;
			foreach (TreeListNode node in e.Node.ParentNode.Nodes)
			{
				allChildren = allChildren && node.Checked;
			}
			if (notAChild)
			{
				e.Node.ParentNode.Checked = false;
				return;
			}
			if (allChildren)
			{
				e.Node.ParentNode.Checked = true;
				return;
			}
			e.Node.ParentNode.CheckState = CheckState.Indeterminate;
		}

		/// <summary>
		/// Custom display of nodes
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void treeList1_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
		{
			// Root category rows are drawn bold at 10 points; a new Font is created for each call.
			if (e.Node.Level == 0)
			{
				e.Appearance.Font = new Font(treeList1.Font.FontFamily, 10, FontStyle.Bold);
			}
		}

		/// <summary>
		/// Handle mouse events to display the expand/collapse pop-up menu
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void treeList1_MouseUp(object sender, MouseEventArgs e)
		{
			TreeList tList = sender as TreeList;
			if (e.Button == MouseButtons.Right && ModifierKeys == Keys.None && tList.State == TreeListState.Regular)
			{
				TreeListHitInfo hitInfo = tList.CalcHitInfo(e.Location);
				if (hitInfo.HitInfoType == HitInfoType.Cell)
				{					
					// The menu is rebuilt on each right-click over a cell, so only the four items
					// added here are shown.
					popupMenu1.ClearLinks();

					BarItem item = new BarButtonItem(barManager1, strResources.stExpandAll);
					item.ItemClick += new ItemClickEventHandler(this.mnuExpandAll_Click);
					popupMenu1.AddItem(item);

					item = new BarButtonItem(barManager1, strResources.stCollapseAll);
					item.ItemClick += new ItemClickEventHandler(this.mnuCollapseAll_Click);
					popupMenu1.AddItem(item);

					item = new BarButtonItem(barManager1, strResources.stEnableAll);
					// Tag -1 makes AdjustAll treat the focused node as a category and set its
					// children, grandchildren and itself.
					item.Tag = -1;
					item.ItemClick += new ItemClickEventHandler(this.mnuShowAll_Click);
					popupMenu1.AddItem(item);

					item = new BarButtonItem(barManager1, strResources.stDisableAll);
					item.Tag = -1;
					item.ItemClick += new ItemClickEventHandler(this.mnuHideAll_Click);
					popupMenu1.AddItem(item);

					popupMenu1.ShowPopup(PointToScreen(e.Location));
				}
			}
		}

		/// <summary>
		/// Handle mouse buttons for node selection
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void treeList1_MouseDown(object sender, MouseEventArgs e)
		{
			TreeList treelist = sender as TreeList;
			if (e.Button == MouseButtons.Right && ModifierKeys == Keys.None && treelist.State == TreeListState.Regular)
			{
				TreeListHitInfo hitInfo = treelist.CalcHitInfo(e.Location);
				if (hitInfo.HitInfoType == HitInfoType.Cell)
				{
					// Focusing the right-clicked node first lets the popup handlers act on
					// treeList1.FocusedNode.
					treelist.FocusedNode = hitInfo.Node;
				}
			}
		}

		/// <summary>
		/// PopUp menu item handler for (recursive) expand all
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void mnuExpandAll_Click(object sender, EventArgs e)
		{
			// Expands the focused node and its checked descendants.
			TreeListNode node = treeList1.FocusedNode;
			ExpandNode(node);
		}

		/// <summary>
		/// PopUp menu item handler for (recursive) collapse all
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void mnuCollapseAll_Click(object sender, EventArgs e)
		{
			// mustDo true collapses the whole subtree below the focused node, checked or not.
			TreeListNode node = treeList1.FocusedNode;
			CollapseNode(node, true);
		}

		/// <summary>
		/// PopUp menu item handler for toggling the resource GID on the tree nodes
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mnuShowResourceIDs_CheckedChanged(object sender, EventArgs e)
		{
			BarCheckItem item = sender as BarCheckItem;
			// A sender that is not a BarCheckItem hides the RID column.
			colRID.Visible = item?.Checked ?? false;
		}

		/// <summary>
		/// Adjust if operations like show and hide
		/// </summary>
		/// <param name="level"></param>
		/// <param name="val"></param>
		private void AdjustAll(int level, bool val)
		{
			// Level 0 sets only the focused node's children, level 1 only its grandchildren, level
			// -1 children, grandchildren and the node itself; the popup menu passes -1 for both of
			// its items.
			if (level == 0) // delays: On or Off
			{
				foreach (TreeListNode node in treeList1.FocusedNode.Nodes)
				{
					node.Checked = val;
				}
				treeList1.FocusedNode.Expanded = true; // show nodes
			}
			else if (level == 1) // brand: On or Off
			{
				foreach (TreeListNode node in treeList1.FocusedNode.Nodes)
				{
					foreach (TreeListNode node2 in node.Nodes)
					{
						node2.Checked = val;
					}
					node.Expanded = true;   // show nodes
				}
				treeList1.FocusedNode.Expanded = true; // show nodes
			}
			else if (level == -1) // category/section: On or Off
			{
				foreach (TreeListNode node in treeList1.FocusedNode.Nodes)
				{
					foreach (TreeListNode node2 in node.Nodes)
					{
						node2.Checked = val;
					}
					node.Checked = val;
				}

                treeList1.FocusedNode.Checked = val;
			}

			// Whatever the level, the focused node ends fully expanded so the changed checks are
			// visible.
			treeList1.FocusedNode.ExpandAll();
		}

		/// <summary>
		/// PopUp menu item handler for enabling products
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mnuShowAll_Click(object sender, ItemClickEventArgs e)
		{
			// The item Tag is unboxed to int; a tag that is not an int throws
			// InvalidCastException.
			int val = (int)e.Item.Tag;
			AdjustAll(val, true);
		}

		/// <summary>
		/// PopUp menu item handler for disabling products
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mnuHideAll_Click(object sender, ItemClickEventArgs e)
		{
			int val = (int)e.Item.Tag;
			AdjustAll(val, false);
		}

		/// <summary>
		/// Save Exclusions to file
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnSave_Click(object sender, EventArgs e)
		{
			// The remembered folder is used only when one has been stored.
			if (!string.IsNullOrEmpty(_SearchDir))
			{
				saveFile.InitialDirectory = _SearchDir;
			}
			saveFile.FileName = _FileName;
			if (saveFile.ShowDialog(this) == DialogResult.OK)
			{
				_SearchDir = Path.GetDirectoryName(saveFile.FileName);
				_FileName = Path.GetFileName(saveFile.FileName);
				// The current checks are turned into exclusions before saving, so the file matches
				// what the tree shows.
				SetList();
				_PickList.ResourceMgr.SaveExclusions(saveFile.FileName);
			}
		}

		/// <summary>
		/// Load Exclusions from a file
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnLoad_Click(object sender, EventArgs e)
		{
			if (!string.IsNullOrEmpty(_SearchDir))
			{
				openFile.InitialDirectory = _SearchDir;
			}
			openFile.FileName = _FileName;
			if (openFile.ShowDialog(this) == DialogResult.OK)
			{
				_SearchDir = Path.GetDirectoryName(openFile.FileName);
				_FileName = Path.GetFileName(openFile.FileName);
				// The file's exclusions go into the resource manager first, then SetFromList
				// copies them onto the tree nodes.
				_PickList.ResourceMgr.LoadExclusions(openFile.FileName);
				SetFromList();
				treeList1.Refresh();
			}
		}

		/// <summary>
		/// Return the number of views for translation
		/// </summary>
		/// <returns></returns>
		public int GetNumTranslationViews()
		{
			// One translation view, shown modeless through ShowTranslationView.
			return 1;
		}

		/// <summary>
		/// Show a view for translation
		/// </summary>
		/// <param name="view"></param>
		public void ShowTranslationView(int view)
		{
			this.Show();
		}

		private void treeList1_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
		{
			// Only the first column of non-root rows is decorated.
			if (e.Node.Level > 0 && e.Column.AbsoluteIndex == 0)
			{
				// Only nodes whose tag is a key in _LookupGrids get a colour swatch and marker, so
				// multi-pack brand nodes, which carry no tag, are drawn plainly.
				if (e.Node.Tag != null && _LookupGrids.ContainsKey((string)e.Node.Tag))
				{
					var resource = _LookupGrids[(string)e.Node.Tag];
					Color resourceColor = Color.Transparent;
					ExplResource er = resource as ExplResource;
					if (er != null)
					{
						bool isDeactiveExplosive;
						// For explosives the loading colour comes first; the Cosmos colour
						// replaces it only when the explosive is not flagged deactive and a Cosmos
						// colour is set.
						resourceColor = LoadingColourLookup.GetExplosiveColor(er, out isDeactiveExplosive);
						if (isDeactiveExplosive == false)
						{
							if (er.CosmosColor != null)
							{
								resourceColor = er.CosmosColor.Value;
							}
						}
					}
					else
					{
						ISResource isr = resource as ISResource;
						if (isr != null)
						{
							if (isr.CosmosColor != null)
							{
								resourceColor = isr.CosmosColor.Value;
							}
						}
					}

					// The swatch is placed after the measured text, so longer names push it
					// further right.
					SizeF size = e.Graphics.MeasureString(e.CellText, treeList1.Font);
					var brush = new SolidBrush(resourceColor);
					// A 20-pixel wide swatch, 10 pixels after the text and 2 below the cell top,
					// as tall as the text, outlined in black.
					e.Graphics.FillRectangle(brush, new Rectangle(e.Bounds.Left + (int)size.Width + 10, e.Bounds.Top + 2, 20, (int)size.Height));
					e.Graphics.DrawRectangle(Pens.Black, new Rectangle(e.Bounds.Left + (int)size.Width + 10, e.Bounds.Top + 2, 20, (int)size.Height));

					var pen = new Pen(Brushes.Red, 2);
					// A red cross left of the cell marks a GRID the blast's site products do not
					// contain.
					if (!_Blast.Resources.ContainsSiteProductGRID((string)e.Node.Tag))
					{
						e.Graphics.DrawLine(pen, e.Bounds.Left - 30, e.Bounds.Top + 4, e.Bounds.Left - 20, e.Bounds.Bottom - 4);
						e.Graphics.DrawLine(pen, e.Bounds.Left - 30, e.Bounds.Bottom - 4, e.Bounds.Left - 20, e.Bounds.Top + 4);
					}
				}
			}
		}

		private async void btnRefresh_Click(object sender, EventArgs e)
		{
			// The three buttons are disabled for the whole async refresh and re-enabled in the
			// outer finally, including on the early returns.
			btnRefresh.Enabled = false;
			btnOK.Enabled = false;
			btnCancel.Enabled = false;
			try
			{
				// Current checks are saved as exclusions before the refresh, since UpdateTreeList
				// at the end rebuilds the tree from the resources.
				SetList();
				bool SplashClosed = false;

				// Nothing is fetched when Cosmos is unreachable; the else branch only reports it.
				bool isCosmosReachable = await CosmosAuthenticator.Instance.CosmosReachable();
				if (isCosmosReachable)
				{
					LoginResult loginResult;
					try
					{
						loginResult = await CosmosAuthenticator.Instance.AuthenticateWithUserLogin(this, true);
						// Only a Success status triggers the silent licence renewal; other
						// statuses continue to the product fetch.
						if (loginResult.Status == LoginResultStatus.Success)
						{
							CosmosLicenceMgr.SilentRenewActivation();
						}
					}
					catch (Exception exception)
					{
						CosmosHandleException.HandleException(exception, true, "RefreshProucts", this, null, _Blast.CosmosSettings?.SiteName, null, _Blast.CosmosSettings?.PlanName);
						XtraMessageBox.Show(this, strResources.stUnableToLogin, strResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Error);
						// A login failure is reported and ends the handler before the wait form is
						// shown.
						return;
					}

					// The wait form stays up during the fetch; SplashClosed guards every close so
					// it is closed once.
					splashScreenManager.ShowWaitForm();
					splashScreenManager.SetWaitFormDescription(strResources.stRetrievingData);
					// Refresh to avoid drawing artefacts during lengthy operation
					splashScreenManager.Invalidate();

					try
					{
						List<string> problems = new List<string>();
						int numUpdated = 0;

						// Country mode saves the country resources and, only if that succeeds,
						// updates products from the cache.
						if (_Blast.Project.UseCountryResources)
						{
							bool success = await CountrySupport.TrySaveCountryResources(this);
							if (success)
							{
								string status;
								CosmosProductMgr.UpdateCountryProductsFromCache(CountrySupport.CountryCode, _Blast, problems, ref numUpdated, out status);

								if (problems.Count > 0)
								{
									StringBuilder sb = new StringBuilder();
									// At most 20 problems are listed; with 35 problems the list
									// shows the first 20 while the summary still reports 35.
									for (int i = 0; i < Math.Min(problems.Count, 20); i++)
									{
										sb.AppendLine(problems[i]);
									}
									XtraMessageBox.Show(this, sb.ToString(), strResources.stCosmosProductValidation, MessageBoxButtons.OK, MessageBoxIcon.Error);
								}

								if (problems.Count == 0)
								{
									XtraMessageBox.Show(this, string.Format(strResources.stCosmosProductImported4, numUpdated, problems.Count, CountrySupport.CountryName), strResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
								}
								else
								{
									XtraMessageBox.Show(this, string.Format(strResources.stCosmosProductImported3, numUpdated, problems.Count, CountrySupport.CountryName), strResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
								}
							}
						}
						else
						{
							var siteId = _Blast.SiteId;
							if (siteId != null)
							{
								var SiteName = _Blast.Project.CosmosSettings?.SiteName;
								// Products are fetched for the project's site id once the blast's
								// site id is known to be set.
								SiteProductsArray products = await ProductService.GetProducts(_Blast.Project.SiteId);
								// No products stops the handler; the finally blocks still close
								// the wait form and re-enable the buttons, and the tree is not
								// rebuilt.
								if (products == null || products.Products.Count == 0)
								{
									XtraMessageBox.Show(this, strResources.stNoProductsFound, strResources.stBlastIQUpdateProducts, MessageBoxButtons.OK, MessageBoxIcon.Error);
									return;
								}

								CosmosProductMgr.RefreshProducts(_Blast, _Blast.Project.SiteId.Value, SiteName, CountrySupport.CountryCode, products, problems, ref numUpdated);

								// In site mode the wait form closes before the result messages are
								// shown.
								if (!SplashClosed)
								{
									splashScreenManager.CloseWaitForm();
								}
								SplashClosed = true;
								Application.DoEvents();

								if (problems.Count > 0)
								{
									StringBuilder sb = new StringBuilder();
									for (int i = 0; i < Math.Min(problems.Count, 20); i++)
									{
										sb.AppendLine(problems[i]);
									}
									XtraMessageBox.Show(this, sb.ToString(), strResources.stCosmosProductValidation, MessageBoxButtons.OK, MessageBoxIcon.Error);
								}

								if (problems.Count == 0)
								{
									XtraMessageBox.Show(this, string.Format(strResources.stCosmosProductImported2, numUpdated, problems.Count, _Blast.Project.CosmosSettings.SiteName), strResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
								}
								else
								{
									XtraMessageBox.Show(this, string.Format(strResources.stCosmosProductImported, numUpdated, problems.Count, _Blast.Project.CosmosSettings.SiteName), strResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
								}
							}
						}

						// After either mode the blast resources are updated and the blast marked
						// dirty.
						_Blast.Resources.UpdateResources();
						_Blast.IsDirty = true;
					}
					catch (Exception exception)
					{
						// A refresh failure closes the wait form before the exception is reported.
						if (!SplashClosed)
						{
							splashScreenManager.CloseWaitForm();
						}
						SplashClosed = true;
						CosmosHandleException.HandleException(exception, true, ExceptionSource, this);
					}
					finally
					{
						if (!SplashClosed)
						{
							splashScreenManager.CloseWaitForm();
						}
						SplashClosed = true;
					}
					Application.DoEvents();

					// The tree is rebuilt even after a failed refresh, from whatever resources are
					// now loaded.
					UpdateTreeList();
				}
				else
				{
					SplashClosed = true;
					XtraMessageBox.Show(this, strResources.stCosmosUnreachable, strResources.stError);
				}
			}
			finally
			{
				btnRefresh.Enabled = true;
				btnOK.Enabled = true;
				btnCancel.Enabled = true;
			}
		}

		private void btnLoadLocal_Click(object sender, EventArgs e)
		{
			// With no cached sites the user is told so and the cache picker is not opened.
			int cnt = CosmosProductMgr.GetSiteCount();
			if (cnt == 0)
			{
				XtraMessageBox.Show(this, strResources.stNoCachedSites, strResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			frmGetAvailableResourcesFromCache.Execute(this, _Blast);

			Application.DoEvents();
			// The tree is rebuilt whatever the picker returned.
			UpdateTreeList();
		}

		/// <summary>
		/// Save the user selection
		/// </summary>
		private void SetList()
		{
			// Excluded GRIDs are the tags of unchecked nodes that carry one; untagged roots and
			// multi-pack brands are skipped, so a pack's own check decides.
			List<string> lista = treeList1.GetNodeList().Where(x => !string.IsNullOrEmpty((string)x.Tag) && !x.Checked).Select(x => (string)x.Tag).ToList();
			_PickList.ResourceMgr.SetExclusions(lista);
			// The same list goes to the resource manager and to the project.
			_Blast.Project.SetExclusions(lista);
        }

		/// <summary>
		/// Load the exclusion list
		/// </summary>
		private void SetFromList()
		{
			// Tree updates are batched between BeginUpdate and EndUpdate.
			treeList1.BeginUpdate();
			foreach (var node in treeList1.GetNodeList())
			{
				if (!string.IsNullOrEmpty((string)node.Tag))
				{
					// A tagged node is checked unless its GRID is on the loaded exclusion list.
					node.Checked = !_PickList.ResourceMgr.CheckForExclusion((string)node.Tag);
				}
			}
			var nodes = treeList1.Nodes;
			// Each brand with children is then checked if any of its packs is checked and
			// unchecked otherwise.
			foreach (TreeListNode node in nodes)
			{
				var childNodes = node.Nodes;
				foreach (TreeListNode child in childNodes)
				{
					if (child.HasChildren)
					{
						child.Checked = child.Nodes.Any(x => x.Checked);
					}
				}
			}

			treeList1.EndUpdate();
		}

		/// <summary>
		/// Select another country/site
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private async void btnChangeSource_Click(object sender, EventArgs e)
		{
			// When Cosmos cannot be reached the user is told and offered the cached country and
			// site picker instead.
			bool isCosmosReachable = await CosmosAuthenticator.Instance.CosmosReachable();
			if (!isCosmosReachable)
			{
				XtraMessageBox.Show(this, strResources.stBlastIQNotAvail, strResources.stProductAvailability, MessageBoxButtons.OK, MessageBoxIcon.Information);

				// The tree is rebuilt only when the picker returns true.
				if (frmPickCachedCountrySite.Execute(this, _Blast))
				{
					UpdateTreeList();
				}

				return;
            }

			// Online, the country and site picker is used, and the tree is rebuilt only when it
			// returns true.
			if (frmPickCountrySite.Execute(this, _Blast))
			{
				UpdateTreeList();
			}
		}

    }
}
