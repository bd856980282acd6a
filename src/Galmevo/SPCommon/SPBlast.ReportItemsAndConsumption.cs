/*
 * Builds the report data for a blast design and also projects a selected polygon onto a surface as
 * a new polyline. Most report builders take an untyped dataItems object, cast it to a List of one
 * RPT row type and append rows to it, so the caller must pass a list of the matching type.
 * Consumption rows come from an RMConsumption filled by UpdateConsumption, filtered against the
 * recorded blast outcomes and mapped one by one through MakeRPTConsumption. MakeReportItem instead
 * stores a single header in _ReportData. The projection step asks the user for a layer and options
 * through two dialogs, then adds the result inside one undo transaction.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Galmevo.CommonDesign;
using EV = Galmevo.EVLibrary;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.SPCommon.Classes;
using Galmevo.SPReporting.Classes;
using QuateLio;
using Galmevo.WinForms;
using Calnoza.Utils;
using System.Collections.Generic;
using System.Drawing;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Vibration;
using DevExpress.XtraEditors;
using Galmevo.SPReporting;
using IOPath = System.IO.Path;
using Galmevo.SPCommon.Properties;
using IDictionary = System.Collections.IDictionary;
using Cosmos.Contracts.Api;

namespace Galmevo.SPCommon
{
	public partial class SPBlast:SPBaseBlast
		, ITieOwner
		, Galmevo.CommonDesign.IBlastContext
		, Galmevo.RMLibrary.IBaseBlastContext
		, Calnoza.WinForms.IModuleAppSettings
		, Galmevo.SPReporting.IReportDataGenerator
		, ITimingCalculation
		, IHoleVisibilityOwner
		, IMSWVibrationProvider
	{
		#region - Report making -

		/// <summary>
		/// Uses the first selected polygon to build a new polyline from surface intercepts. In
		/// floorline mode each vertex is dropped onto the ProgramGrid surface. Otherwise each
		/// segment is turned into a sideways line of length howFar and intersected with the Polygon
		/// surface. Cancelling either dialog returns before anything is changed.
		/// </summary>
		public void ProjectPolylineToSurface()
		{
			EV.PolylineClass poly = null;
			// Only the first polyline of Polygon type counts; other entities and open polylines in
			// the selection are skipped.
			foreach (EV.BaseEntity entity in Selected())
			{
				if (entity is EV.PolylineClass)
				{
					if (((entity as EV.PolylineClass) as EV.BasePolyline).PolylineType == EV.PolylineClassType.Polygon)
					{
						poly = (entity as EV.PolylineClass);
						break;
					}
				}
			}

			EV.ISurface polySurface = SurfaceMgr.SurfaceByID(EV.SPSurfaceType.Polygon);
			// The same message is shown whether the polygon surface is missing or no polygon is
			// selected.
			if (polySurface == null || poly == null)
			{
				XtraMessageBox.Show(StrResources.stProjectPolylineNoneSelected);
				return;
			}

			EV.ILayer layer;
			if (!frmSelectLayerDlg.Execute(AppUtils.MainForm, StrResources.stInterceptTwoSurfacesNewLayer, LayerManager as EV.BaseLayerManager, (LayerManager as EV.BaseLayerManager).GroupByID(LayerGroups.SURFACE), LayerManager.DefaultLayer, true, out layer))
			{
				return;
			}


			double howFar = 0;
			// howFar is passed by ref, so the dialog receives 0 as its starting value and returns
			// the edited distance.
			if (!frmProjectLineToSurfaceInput.Execute(AppUtils.MainForm, ref howFar, out bool upslope, out bool floorline, out bool joinEnds))
			{
				return;
			}

			EV.T3DVector intercept = new EV.T3DVector();
			// One triFaceIndex variable is carried through every intercept call rather than being
			// reset for each point.
			int triFaceIndex = 0;
			List<EV.T3DVector> joinPoints = new List<EV.T3DVector>();

			if (floorline)
			{
				EV.ISurface progSurface = SurfaceMgr.SurfaceByID(EV.SPSurfaceType.ProgramGrid);
				if (progSurface == null)
				{
					XtraMessageBox.Show(StrResources.stProjectPolylineNoneSelected);
					return;
				}
				foreach (var t3DVector in poly.CoordsList)
				{
					// Only vertices whose intercept call returns 0 add a point, so the result can
					// have fewer points than the polygon.
					if (progSurface.FindDownHoleGridIntercept(t3DVector, ref intercept, ref triFaceIndex) == 0)
					{
						joinPoints.Add(intercept);
					}
				}
			}
			else
			{
				// Each pass uses vertices i and i+1, so the loop ends one short of Count; a
				// polygon with fewer than two points gives no points here.
				for (int i = 0; i < (poly as EV.BasePolyline).CoordsList.Count - 1; i++)
				{
					EV.PolarVector line = new EV.PolarVector((poly as EV.BasePolyline).CoordsList[i], (poly as EV.BasePolyline).CoordsList[i + 1]);
					// Adding a quarter turn (PI/2) or three quarters (3*PI/2) to the segment
					// bearing gives a direction perpendicular to the segment, on one side or the
					// other. For example, a bearing of 0 becomes PI/2 downslope and 3*PI/2
					// upslope.
					double angle = upslope ? line.HorzAngle() + (3.0 * Math.PI / 2.0) : line.HorzAngle() + (Math.PI / 2.0);
					line.AssignFromAngles(angle, howFar, 1.0);

					// A failed intercept is swallowed so one bad segment does not abort the whole
					// projection.
					try
					{
						if (polySurface.FindLineIntercept(line, upslope, out intercept, ref triFaceIndex) == 0)
						{
							joinPoints.Add(intercept);
						}
					}
					catch (Exception)
					{
						//ignore if we cant get an intercept
					}

					try
					{
						// Keeps the same direction and length but starts the line at the segment's
						// end vertex. Each segment can therefore add up to two points, and a
						// vertex shared by two segments is tested twice.
						line.AssignStart((poly as EV.BasePolyline).CoordsList[i + 1]);
						if (polySurface.FindLineIntercept(line, upslope, out intercept, ref triFaceIndex) == 0)
						{
							joinPoints.Add(intercept);
						}
					}
					catch (Exception)
					{
						//ignore if we cant get an intercept
					}
				}
			}

			// Loops are removed from the collected points before the new polyline is built from
			// them.
			joinPoints = EVGeometricAlgor.RemoveLoops(joinPoints.ToArray());


			// The entity is added and marked for undo inside one named transaction, which is
			// committed before the views refresh.
			UndoManager.BeginTransaction(StrResources.stProjectPolylineToSurface);

			var newPoly = new EV.PolylineClass(EV.PolylineClassType.Polyline);
			newPoly.Layer = layer;
			newPoly.CoordsList.AddRange(joinPoints);
			// Extra points are added along the line via SurfaceMgr only when the user chose to
			// join the ends.
			if(joinEnds)
				newPoly.AddIntermediatePoints(SurfaceMgr);
			AddEntity(newPoly, false);
			UndoManager.MarkForAddUndo(newPoly);

			UndoManager.CommitTransaction();
			RefreshViews(false);
		}

		/// <summary>
		/// Fills _ReportData with one header built from the file header, the blast header, display
		/// unit strings and the optional print images.
		/// </summary>
		protected void MakeReportItem()
		{
			string firingDate = "";
			string firingTime = "";
			// When no firing time is set, the date and time strings stay empty; otherwise they use
			// the "d" and "t" formats of the current culture.
			if (BlastHeader.FiringTime != null)
			{
				firingDate = BlastHeader.FiringTime.Value.ToString("d");
				firingTime = BlastHeader.FiringTime.Value.ToString("t");
			}

			Image img1 = null;
			Image img2 = null;
			// An image is loaded only when its path is set and the file exists; otherwise null is
			// passed to the header.
			if (!string.IsNullOrEmpty(PrintOptions.Image1Location) && File.Exists(PrintOptions.Image1Location))
			{
				img1 = new Bitmap(PrintOptions.Image1Location);
			}
			if (!string.IsNullOrEmpty(PrintOptions.Image2Location) && File.Exists(PrintOptions.Image2Location))
			{
				img2 = new Bitmap(PrintOptions.Image2Location);
			}

			Image appIcon = Properties.Resources.ProgramLogo;
			// The constructor takes its arguments by position, so their order must match RPTHeader
			// exactly; the PWaveVelocity and Length unit strings are each passed twice.
			_ReportData = new RPTHeader(
				 FileHeader.Title, FileHeader.Author, FileHeader.Description, IOPath.GetFileName(DataFileMgr.Filename),
				 Application.ProductVersion, SPFeatures.AppDisplayName, FileHeader.Revision,
				 BlastHeader.Mine, BlastHeader.Location, BlastHeader.Customer, BlastHeader.Comment, BlastHeader.ProfileComment,
				 BlastHeader.ShotFirer, BlastHeader.Surveyer, BlastHeader.Boretracker,
				 BlastHeader.BlastType, BlastHeader.RockType, BlastHeader.OrderNo,
				 UnitsMgr.UnitStr(UnitType.Length), UnitsMgr.UnitStr(UnitType.Depth), UnitsMgr.UnitStr(UnitType.Diameter),
				 UnitsMgr.UnitStr(UnitType.ProductWeight), UnitsMgr.UnitStr(UnitType.PWaveVelocity), UnitsMgr.UnitStr(UnitType.PWaveVelocity),
				 UnitsMgr.UnitStr(UnitType.Length), UnitsMgr.UnitStr(UnitType.Volume), UnitsMgr.UnitStr(UnitType.PF), UnitsMgr.UnitStr(UnitType.Item),
				 UnitsMgr.UnitStr(UnitType.BulkWeight),
				 BlastHeader.FiringTime, firingDate, firingTime,
				 img1, img2, UserSettings.RockDensity, appIcon, BlastHeader.SurveyTime, BlastHeader.BoretrackTime, BlastHeader.Descriptor1, BlastHeader.Descriptor2);
		}

		/// <summary>
		/// Renders three fixed 2000 by 1000 tiles with different layer sets and appends a single
		/// RPTImages to a list of RPTImages.
		/// </summary>
		protected void MakeReportImages(object dataItems, bool selectedOnly)
		{
			RPTImages imgs = new RPTImages();
			ImageGenerator generator = new ImageGenerator(this, new Font("Tahoma", 10), new Font("Tahoma", 8), 2000, 1000);
			// The three tiles all show collars and hole IDs; the second adds surface ties and the
			// third adds water depth.
			imgs.MainWindow = new Bitmap(generator.GenerateTile(new Set<ImageGenerator.LayerType>(ImageGenerator.LayerType.HoleCollars, ImageGenerator.LayerType.HoleID)).Image);
			imgs.InitSysWindow = new Bitmap(generator.GenerateTile(new Set<ImageGenerator.LayerType>(ImageGenerator.LayerType.HoleCollars, ImageGenerator.LayerType.HoleID, ImageGenerator.LayerType.SurfaceTie)).Image);
			imgs.WaterWindow = new Bitmap(generator.GenerateTile(new Set<ImageGenerator.LayerType>(ImageGenerator.LayerType.HoleCollars, ImageGenerator.LayerType.HoleID, ImageGenerator.LayerType.WaterDepth)).Image);
			// CurrentWindow is loaded from the saved main window bitmap only when a filename is
			// set; otherwise it is left unset.
			if (!string.IsNullOrEmpty(MainWindowBitmapFilename))
			{
				imgs.CurrentWindow = Image.FromFile(MainWindowBitmapFilename);
			}
			((List<RPTImages>)dataItems).Add(imgs);
		}

		protected void MakeHoleProximity(object dataItems, bool selectedOnly)
		{
			// Must run first: the rows below read the minimum burden and spacing values from each
			// hole's AverageData.
			GetMinSpacingAndBurden(true, selectedOnly);
			foreach (SPHole hole in Holes())
			{
				// With selectedOnly false, every hole gets a row.
				if (!selectedOnly || hole.Selected)
				{
					RPTHoleProximity item = new RPTHoleProximity();
					item.HoleID = hole.HoleID;
					// HoleIndex takes the hole's loading order, not its position in Holes().
					item.HoleIndex = hole.LoadingOrder;
					item.MinBurden = hole.AverageData.MinBurden;
					item.MinBurdenDepth = hole.AverageData.MinBurdenDepth;
					item.MinLSpacing = hole.AverageData.MinLeftSpacing;
					item.MinLSpacingDepth = hole.AverageData.MinLeftSpacingDepth;
					item.MinRSpacing = hole.AverageData.MinRightSpacing;
					item.MinRSpacingDepth = hole.AverageData.MinRightSpacingDepth;

					((List<RPTHoleProximity>)dataItems).Add(item);
				}
			}
		}

		protected void MakeDataConsumption(object dataItems, bool selectedOnly)
		{
			RMConsumption consumption = new RMConsumption();
			UpdateConsumption(consumption, selectedOnly);

			// make the export data to records
			foreach (ConsumptionItem item in consumption.Consumption.Values)
			{
				// Only resources that pass the outcome filter are mapped into rows.
				if (OutcomeResourcesHasItem(item.Resource))
				{
					var rpt = MakeRPTConsumption(item, _BlastOutcomes.Resources);
					// MakeRPTConsumption returns null for air decks and unknown resource kinds,
					// and those are dropped.
					if (rpt != null)
						((List<RPTConsumption>)dataItems).Add(rpt);
				}
			}
		}

		/// <summary>
		/// Maps one consumption item to a report row, choosing the item type, subtype, tags and
		/// amounts from the kind of resource. Returns null for items that should not be reported.
		/// When outcome usage for the same resource exists, its recorded amounts replace the
		/// computed ones.
		/// </summary>
		public static RPTConsumption MakeRPTConsumption(ConsumptionItem item, List<ResourceUsage> resourceUsage)
		{
			// All tags start false; UNClass is null when the item has no resource.
			RPTConsumption rptItem = new RPTConsumption
			{
				ExplTag = false,
				InitTag = false,
				DrillTag = false,
				StemmingTag = false,
				UNClass = item.Resource?.Group
			};

			ExplResource expl = item.Resource as ExplResource;
			if (expl != null)
			{
				rptItem.ItemType = StrResources.stExplosives;
				rptItem.AltUnit = "Kg";
				// Air decks return null after ItemType and AltUnit have already been set, so no
				// row is produced.
				if (expl.GetGRID() == ExplResource.GRID_AIR)
					return null;

				rptItem.Name = expl.PackName;
				rptItem.ExplTag = true;
				rptItem.SAPCode = expl.ICICode;

				// The order of checks matters. A packaged, decoupled stemming product becomes a
				// DEVICE counted in items, and any other stemming becomes BULK stemming by volume.
				// With density 1.2 and quantity 2, the alternate weight is 1.2*2*1000 = 2400
				// before conversion.
				if (expl.Packaged && expl.Stemming && expl.Decoupled)
				{
					rptItem.ItemType = StrResources.stStemming;
					rptItem.ItemSubType = "DEVICE";
					rptItem.StemmingTag = true;
					rptItem.AmountDesignAlt = 0.0;
					rptItem.AmountDesign = UnitsMgr.Convert(item.Quantity, UnitType.Item);		// hack to get packs 
				}
				else if (expl.Stemming)
				{
					rptItem.ItemType = StrResources.stStemming;
					rptItem.ItemSubType = "BULK";
					rptItem.StemmingTag = true;
					rptItem.AmountDesignAlt = UnitsMgr.Convert(expl.Density * item.Quantity * 1000.0, UnitType.ProductWeight);	// Density in g/cc * m3 -> kg
					rptItem.AmountDesign = UnitsMgr.Convert(item.Quantity, UnitType.Volume);
				}
				else if (expl.Primer)
				{
					// A primer moves from the explosive tag to the initiation tag; its weight is
					// pack weight times count.
					rptItem.ExplTag = false;
					rptItem.InitTag = true;
					rptItem.ItemType = StrResources.stIS;
					rptItem.ItemSubType = "PRIMER";
					rptItem.AmountDesignAlt = UnitsMgr.Convert(item.PackWeight * item.Quantity, UnitType.ProductWeight);
					rptItem.AmountDesign = UnitsMgr.Convert(item.Quantity, UnitType.Item);		// hack to get packs 
				}
				else if (expl.Packaged)
				{
					rptItem.ItemSubType = "PACKAGED";
					rptItem.AmountDesignAlt = UnitsMgr.Convert(item.PackWeight * item.Quantity, UnitType.ProductWeight);
					rptItem.AmountDesign = UnitsMgr.Convert(item.Quantity, UnitType.Item);		// hack to get packs 
				}
				else
				{
					rptItem.ItemSubType = "BULK";
					// The raw quantity is kept unconverted in AmountDesignAlt, while AmountDesign
					// holds it converted to the display weight unit.
					rptItem.AmountDesignAlt = item.Quantity;	// kg
					rptItem.AmountDesign = UnitsMgr.Convert(item.Quantity, UnitType.ProductWeight);
				}
			}
			else
			{
				ISResource isr = item.Resource as ISResource;
				if (isr != null)
				{
					rptItem.ItemType = StrResources.stIS;
					// CORD and WIRE are measured by length, and the other kinds by item count. For
					// example, an INHOLE2 resource with PackName X, Nom1 17 and Nom2 42 is named
					// "X 17/42ms".
					if (isr.TieType == (int)ISTieType.CORD)
					{
						rptItem.Name = isr.Name;
						rptItem.ItemSubType = "CORD";
						rptItem.AmountDesign = UnitsMgr.Convert(item.Quantity, UnitType.Length);
					}
					else if (isr.TieType == (int)ISTieType.WIRE)
					{
						rptItem.Name = isr.Name;
						rptItem.ItemSubType = "WIRE";
						rptItem.AmountDesign = UnitsMgr.Convert(item.Quantity, UnitType.Length);
					}
					else if (isr.TieType == (int)ISTieType.INHOLE2)
					{
						rptItem.Name = string.Format("{0} {1}/{2}ms", isr.PackName, isr.Nom1, isr.Nom2);
						rptItem.ItemSubType = "DELAY2";
						rptItem.AmountDesign = UnitsMgr.Convert(item.Quantity, UnitType.Item);
					}
					else if (isr.SurfaceOnly)
					{
						rptItem.Name = string.Format("{0} {1}ms", isr.PackName, isr.Nom1);
						rptItem.ItemSubType = "SURF";
						rptItem.AmountDesign = UnitsMgr.Convert(item.Quantity, UnitType.Item);
					}
					else
					{
						rptItem.Name = string.Format("{0} #{1} {2}ms", isr.PackName, isr.DelayNum, isr.Nom1);
						rptItem.ItemSubType = "INHOLE";
						rptItem.AmountDesign = UnitsMgr.Convert(item.Quantity, UnitType.Item);
					}
					rptItem.InitTag = true;
					rptItem.SAPCode = isr.ICICode;
				}
				else if (item.Resource == null)
				{
					rptItem.ItemType = StrResources.stDrilling;
					rptItem.ItemSubType = "DRILL";
					rptItem.Name = string.Format("{0} {1}", Galmevo.RMLibrary.Properties.StrResources.stDrill, UnitsMgr.DisplayStrWithUnits(item.DrillDiameter, UnitType.Diameter, UIEditControlsMgr.DecimalFormatStr("DIAMETER")));
					rptItem.DrillTag = true;
					rptItem.AmountDesign = UnitsMgr.Convert(item.Quantity, UnitType.Length);
				}
				else if (item.Resource is CustomResource)
				{
					CustomResource cst = item.Resource as CustomResource;
					rptItem.Name = cst.Name;
					rptItem.ItemType = StrResources.stCustom;
					rptItem.ItemSubType = StrResources.stCustom;

					// A custom resource starts with the custom type and subtype. EXPL or IS
					// changes the type and tag, but its subtype is used only when it is in the
					// listed set; otherwise it stays custom.
					if (cst.ResType == "EXPL")
					{
						rptItem.ItemType = StrResources.stExplosives;
						rptItem.ExplTag = true;

						if (cst.SubType == "DEVICE" || cst.SubType == "BULK" || cst.SubType == "PRIMER" || cst.SubType == "PACKAGED")
						{
							rptItem.ItemSubType = cst.SubType;
						}
					}
					else if (cst.ResType == "IS")
					{
						rptItem.ItemType = StrResources.stIS;
						rptItem.InitTag = true;

						if (cst.SubType == "CORD" || cst.SubType == "WIRE" || cst.SubType == "SURF" || cst.SubType == "INHOLE" || cst.SubType == "DELAY2")
						{
							rptItem.ItemSubType = cst.SubType;
						}
					}

					rptItem.UNClass = cst.Group;
					rptItem.SAPCode = cst.ICICode;
					// Custom amounts are always converted as an item count, whatever the subtype.
					rptItem.AmountDesign = UnitsMgr.Convert(item.Quantity, UnitType.Item);
				}
				else if (item.Resource is ExtraResource)
				{
					rptItem.ItemType = StrResources.stExtraResource;
					rptItem.ItemSubType = "EXTRA";
					rptItem.Name = item.Resource.Name;
					// Extra resources keep their raw quantity without unit conversion.
					rptItem.AmountDesign = item.Quantity;
				}
				else
				{
					return null;
				}
			}

			rptItem.AmountActual = 0.0;
			// The first usage whose resource equals the item's resource overwrites both amounts
			// with the recorded values, bypassing the unit conversions above. Without a match,
			// AmountActual stays 0.
			if (resourceUsage != null)
			{
				foreach (ResourceUsage usage in resourceUsage)
				{
					if (usage.Resource == item.Resource)
					{
						rptItem.AmountDesign = usage.DesignQuantity;
						rptItem.AmountActual = usage.Quantity;
						break;
					}
				}
			}
			
			// Costs are always reported as zero, and Unit takes the item's raw unit string.
			rptItem.CostActual = 0;
			rptItem.CostDesign = 0;
			rptItem.Unit = item.RawUnits;

			return rptItem;
		}

		/// <summary>
		/// should this resource be displayed in a list of resource outcomes
		/// </summary>
		private bool OutcomeResourcesHasItem(BaseResource resource)
		{
			if (_BlastOutcomes.Resources == null)		// no outcomes - so everything shows
				return true;

			if (_BlastOutcomes.Resources.Count == 0)	// technically no outcomes
				return true;

			// When outcomes exist, only resources found in the list pass, compared with ==.
			foreach (ResourceUsage usage in _BlastOutcomes.Resources)
			{
				if (usage.Resource == resource)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Appends one RPTDeckLoading row per loading deck of each SPHole in _Nodes, skipping nodes
		/// that are not holes. The row and baseline indices stay -1 when the hole has no row or the
		/// row has no baseline.
		/// </summary>
		protected void MakeDataDeckLoading(object dataItems, bool selectedOnly)
		{
			foreach (BaseNode node in _Nodes)
			{
				if (node is SPHole)
				{
					if (!selectedOnly || node.Selected)
					{
						int baselineIndex = -1;
						int rowIndex = -1;
						if (node.Row != null)
						{
							// The index is looked up in the owning blast's Rows list, and IndexOf
							// also gives -1 if the row is not found.
							rowIndex = (node.Owner as SPBlast).Rows.IndexOf((SPRow)node.Row);
						}
						if (node.Row?.Baseline != null)
						{
							baselineIndex = (node.Owner as SPBlast).Baselines.IndexOf(node.Row.Baseline);
						}

						foreach (HoleLoadingDeck deck in (node as SPHole).Loading.Decks)
						{
							RPTDeckLoading rptDeck = new RPTDeckLoading();
							rptDeck.BaselineIndex = baselineIndex;
							rptDeck.RowIndex = rowIndex;
							rptDeck.RowID = (node as SPHole).RowID;
							rptDeck.HoleID = (node as SPHole).HoleID;
							rptDeck.DeckNumber = deck.DeckInx;
							rptDeck.ProductName = deck.Explosive.Abbrev;
							// Stemming is checked first, so a packaged stemming product is
							// reported by length. Packaged products use the rounded item count,
							// and everything else uses weight.
							if (deck.Explosive.Stemming)
							{
								rptDeck.AmountUnit = UnitsMgr.UnitStr(UnitType.Length);
								rptDeck.Amount = UnitsMgr.Convert(deck.Length, UnitType.Length);
							}
							else if (deck.Explosive.Packaged)
							{
								rptDeck.AmountUnit = UnitsMgr.UnitStr(UnitType.Item);    // hack to get "items"
								rptDeck.Amount = deck.RoundedNItems;
							}
							else
							{
								rptDeck.AmountUnit = UnitsMgr.UnitStr(UnitType.ProductWeight);
								rptDeck.Amount = UnitsMgr.Convert(deck.Weight, UnitType.ProductWeight);
							}
							rptDeck.SAPCode = deck.Explosive.ICICode;
							rptDeck.UNClass = deck.Explosive.Group;
							rptDeck.DeckStart = UnitsMgr.Convert(deck.DeckStart, UnitType.Length);
							rptDeck.DeckEnd = UnitsMgr.Convert(deck.DeckEnd, UnitType.Length);
							rptDeck.RWEE = deck.Explosive.EffEnergy;
							rptDeck.Length = UnitsMgr.Convert(deck.Length, UnitType.Length);
							// Bulk means neither packaged nor stemming. Air decks are still listed
							// here, flagged by AirDeck, unlike in the consumption rows.
							rptDeck.Bulk = deck.Explosive.Packaged == false && deck.Explosive.Stemming == false;
							rptDeck.Packaged = deck.Explosive.Packaged;
							rptDeck.Stemming = deck.Explosive.Stemming;
							rptDeck.AirDeck = deck.Explosive.GetGRID() == ExplResource.GRID_AIR;
							((List<RPTDeckLoading>)dataItems).Add(rptDeck);
						}
					}
				}
			}
		}

		/// <summary>
		/// Appends one RPTDesignData holding two full sets of converted values: the primary design
		/// data, then HoleDefaults[0]. HoleDefaults must therefore have at least one entry. A null
		/// bench height becomes 20.0 and null tolerances become 0 before conversion. The last two
		/// arguments are passed unconverted.
		/// </summary>
		protected void MakeDataDesignData(object dataItems, bool selectedOnly)
		{
			var bulkDefault = _DesignData.HoleDefaults[0];
			var designData = _DesignData.HoleDefaults.PrimaryDesignData();
			((List<RPTDesignData>)dataItems).Add(new RPTDesignData(
				UnitsMgr.Convert(designData.Burden, UnitType.Length),
				UnitsMgr.Convert(designData.Spacing, UnitType.Length),
				UnitsMgr.Convert(designData.Angle, UnitType.Angle),
				UnitsMgr.Convert(designData.Subdrill, UnitType.Length),
				UnitsMgr.Convert(designData.BenchHeight ?? 20.0, UnitType.Length),
				UnitsMgr.Convert(designData.TargetPF, UnitType.PF),
				UnitsMgr.Convert(designData.Stemming, UnitType.Length),
				UnitsMgr.Convert(designData.MaxBurden, UnitType.Length),
				UnitsMgr.Convert(designData.MaxSpacing, UnitType.Length),
				UnitsMgr.Convert(designData.MaxAngle, UnitType.Angle),
				UnitsMgr.Convert(designData.MaxSubdrill, UnitType.Length),
				UnitsMgr.Convert(designData.MaxBenchHeight, UnitType.Length),
				UnitsMgr.Convert(designData.MaxTargetPF, UnitType.PF),
				UnitsMgr.Convert(designData.MaxStemming, UnitType.Length),
				UnitsMgr.Convert(designData.MaxSideAngle, UnitType.Angle),
				UnitsMgr.Convert(designData.MinBurden, UnitType.Length),
				UnitsMgr.Convert(designData.MinSpacing, UnitType.Length),
				UnitsMgr.Convert(designData.MinAngle, UnitType.Angle),
				UnitsMgr.Convert(designData.MinSubdrill, UnitType.Length),
				UnitsMgr.Convert(designData.MinBenchHeight, UnitType.Length),
				UnitsMgr.Convert(designData.MinTargetPF, UnitType.PF),
				UnitsMgr.Convert(designData.MinStemming, UnitType.Length),
				UnitsMgr.Convert(designData.MinSideAngle, UnitType.Angle),
				UnitsMgr.Convert(designData.BackfillTolerance ?? 0, UnitType.Length),
				UnitsMgr.Convert(designData.RedrillTolerance ?? 0, UnitType.Length),
				Galmevo.RMLibrary.Properties.StrResources.stDrill,
				UnitsMgr.Convert(designData.DrillDiameter, UnitType.Diameter),

				UnitsMgr.Convert(bulkDefault.Burden, UnitType.Length),
				UnitsMgr.Convert(bulkDefault.Spacing, UnitType.Length),
				UnitsMgr.Convert(bulkDefault.Angle, UnitType.Angle),
				UnitsMgr.Convert(bulkDefault.Subdrill, UnitType.Length),
				UnitsMgr.Convert(bulkDefault.BenchHeight ?? 20.0, UnitType.Length),
				UnitsMgr.Convert(bulkDefault.TargetPF, UnitType.PF),
				UnitsMgr.Convert(bulkDefault.Stemming, UnitType.Length),
				UnitsMgr.Convert(bulkDefault.MaxBurden, UnitType.Length),
				UnitsMgr.Convert(bulkDefault.MaxSpacing, UnitType.Length),
				UnitsMgr.Convert(bulkDefault.MaxAngle, UnitType.Angle),
				UnitsMgr.Convert(bulkDefault.MaxSubdrill, UnitType.Length),
				UnitsMgr.Convert(bulkDefault.MaxBenchHeight, UnitType.Length),
				UnitsMgr.Convert(bulkDefault.MaxTargetPF, UnitType.PF),
				UnitsMgr.Convert(bulkDefault.MaxStemming, UnitType.Length),
				UnitsMgr.Convert(bulkDefault.MaxSideAngle, UnitType.Angle),
				UnitsMgr.Convert(bulkDefault.MinBurden, UnitType.Length),
				UnitsMgr.Convert(bulkDefault.MinSpacing, UnitType.Length),
				UnitsMgr.Convert(bulkDefault.MinAngle, UnitType.Angle),
				UnitsMgr.Convert(bulkDefault.MinSubdrill, UnitType.Length),
				UnitsMgr.Convert(bulkDefault.MinBenchHeight, UnitType.Length),
				UnitsMgr.Convert(bulkDefault.MinTargetPF, UnitType.PF),
				UnitsMgr.Convert(bulkDefault.MinStemming, UnitType.Length),
				UnitsMgr.Convert(bulkDefault.MinSideAngle, UnitType.Angle),
				UnitsMgr.Convert(bulkDefault.BackfillTolerance ?? 0, UnitType.Length),
				UnitsMgr.Convert(bulkDefault.RedrillTolerance ?? 0, UnitType.Length),
				Galmevo.RMLibrary.Properties.StrResources.stDrill,
				UnitsMgr.Convert(bulkDefault.DrillDiameter, UnitType.Diameter),
				_UserSettings.ExceptionLoadingTolerancePc,
				BlastContext.Context.BaseDesignData.NewDeckTolerance
				));
		}
		#endregion
	}
}
