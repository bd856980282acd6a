/*
 * Builds comma-separated exports from a blast's consumption results and hole loading, and moves
 * strata intercepts between holes and delimited files. ExportQuantitiesList counts consumption
 * items per category and sorts them once. It then walks the sorted list three times to write the
 * initiation, explosive and drilling sections, adds a hole summary from CountHoles, and returns
 * UTF-8 bytes in a MemoryStream. WriteDeckTable writes one row per hole, sorted by CompareHoleID,
 * into a fixed eight-deck grid. ExportIntercepts saves chosen holes' intercepts through a GemBox
 * workbook as CSV, and ImportIntercepts applies dialog-parsed rows inside one undo transaction
 * before refreshing views and reporting results.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using C5;
using System.Drawing.Drawing2D;
using Calnoza.WinForms;
using System.Windows.Forms;
using Galmevo.RMLibrary;
using static Galmevo.RMLibrary.RMConsumption;
using Cosmos.ExternalApi.Contracts;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.EVLibrary;
using System.IO;
using Cosmos.SiteConfig.Contracts;
using System.Globalization;
using GemBox.Spreadsheet;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraEditors;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Properties;
using QuateLio;
using Cosmos.HoleLogic.DesignAdjustments;
using Galmevo.SPCommon.Vibration;
using Galmevo.SPReporting;

#endregion

namespace Galmevo.SPCommon
{
	/// <summary>
	/// Progression Blast
	/// </summary>
	public partial class SPBlast : SPBaseBlast, ITieOwner
		   , IBlastContext, Galmevo.RMLibrary.IBaseBlastContext
		   , IModuleAppSettings
		   ,IReportDataGenerator
		   ,ITimingCalculation
           ,IHoleVisibilityOwner
		   , IMSWVibrationProvider
    {
		#region Consumption

		#region SPBlast.ExportQuantitiesList

		/// <summary>
		/// Builds a quoted CSV text whose sections are written only when their counter is above
		/// zero; all numbers are formatted with the invariant culture so a decimal comma cannot
		/// split a field.
		/// </summary>
		public override void ExportQuantitiesList(out MemoryStream aStream)
		{
			CultureInfo lCultureInfo = CultureInfo.InvariantCulture;
			StringBuilder lStrList = new StringBuilder();

			// These counters only decide whether a section is written and supply the count printed
			// in its heading line.
			int lNumExplSys = 0;
			int lNumInitSys = 0;
			int lNumDrill = 0;
			// Collect Information
			foreach (ConsumptionItem lItem in Consumption.Consumption.Values)
			{
				if (lItem.Type == RMConsumptionType.DetTieSurface || lItem.Type == RMConsumptionType.ISItems)
					lNumInitSys++;
                
                if (lItem.Type == RMConsumptionType.ISLength || lItem.Type == RMConsumptionType.ExplItems ||
                    lItem.Type == RMConsumptionType.GrainLoaded || lItem.Type == RMConsumptionType.ExplWeight)
                {
                    // For the four explosive types, the heading count leaves out any resource
                    // whose GRID equals the air GRID.
                    if (!lItem.Resource.GetGRID().Equals(ExplResource.GRID_AIR))
                        lNumExplSys++;
                }
                    
				if (lItem.Type == RMConsumptionType.DrillLength)
					lNumDrill++;
            }

            // Copying into a list and sorting with ConsumptionItem.Compare makes all three section
            // loops list items in the same order, independent of the dictionary's enumeration
            // order.
            List<ConsumptionItem> lItems = new List<ConsumptionItem>();
            
            foreach (ConsumptionItem lItem in Consumption.Consumption.Values)
            {
                lItems.Add(lItem);
            }

            lItems.Sort(ConsumptionItem.Compare);
            
			// quantities for initiation system
			if (lNumInitSys > 0)
			{
				// The heading is one quoted field joining the heading text, the item-count label
				// and the counter, for example a count of 3 ends the field with "3".
				lStrList.AppendLine(string.Format("\"{0} {1} {2:d}\"", StrResources.stQuantInitSysHeading, StrResources.stQuantNumItems, lNumInitSys));
				lStrList.AppendLine(string.Format("\"{0}\",\"{1}\",\"{2}\",\"{3}\",\"{4}\"", StrResources.stQuantItem, StrResources.stQuantType, StrResources.stQuantProduct, StrResources.stQuantDelay, StrResources.stQuantAmount));
				int lItemNum = 1;
                foreach (ConsumptionItem lItem in lItems)
				{
					// Detonators and connectors are consumed as a count of items (ISItems).
					if (lItem.Type == RMConsumptionType.ISItems)
					{
						ISResource lRes = lItem.Resource as ISResource;
                        // These tie types get a delay column built from Nom1 and DelayNum, or the
                        // electronic marker text; any other tie type falls to the leadline row
                        // keyed on PackName.
                        if (lRes.TieType == (int)TieType.Exploder || lRes.TieType == (int)TieType.Ezidet || lRes.TieType == (int)TieType.Trilite || lRes.TieType == (int)TieType.TriliteRoll || lRes.TieType == (int)TieType.Electronic)
                        {
                            //Non leadlines
                            lStrList.Append(string.Format("{0:d},{1:d},\"{2}\",", lItemNum, (int)lItem.Type, lRes.Name));
                            if (lRes.TieType != (int)TieType.Electronic)
                                lStrList.Append(string.Format("\"{0} ms #{1}\",", lRes.Nom1.ToString("f0", lCultureInfo), lRes.DelayNum));
                            else
                                lStrList.Append("\"" + StrResources.stQuantElectronic + "\",");
                            // Both branches write the same values and differ only in the spacing
                            // around the plus sign in the last field. Math.Round uses banker's
                            // rounding, so a quantity of 12.5 prints as 12 and 13.5 as 14.
                            if (lItem.Error == true)
                                lStrList.Append(string.Format("{0},\"({1}{2})+ {3}\"", Math.Round(lItem.Quantity).ToString("f0", lCultureInfo),
                                        UnitsMgr.Convert(lRes.UnitLength, UnitType.Length).ToString("f1", lCultureInfo),
                                        UnitsMgr.UnitStr(UnitType.Length), StrResources.stQuantItems));
                            else
                                lStrList.Append(string.Format("{0},\"({1}{2}) +{3}\"", Math.Round(lItem.Quantity).ToString("f0", lCultureInfo),
                                        UnitsMgr.Convert(lRes.UnitLength, UnitType.Length).ToString("f1", lCultureInfo),
                                        UnitsMgr.UnitStr(UnitType.Length), StrResources.stQuantItems));
                            lStrList.AppendLine();

                        }
                        else
                        {
						    //Leadlines
						    lStrList.AppendLine(string.Format("{0:d},{1:d},\"{2}\",\"{3} ms #{4}\",{5},\"{6}\"", 
												lItemNum, (int)lItem.Type, lRes.PackName, lRes.Nom1.ToString("f0", lCultureInfo), lRes.DelayNum,
												Math.Round(lItem.Quantity).ToString("f0", lCultureInfo), StrResources.stQuantItems));
                        }
					}
					else if (lItem.Type == RMConsumptionType.DetTieSurface)
					{
						// Surface ties are exported as a length converted to the display length
						// unit with one decimal, with the no-delay text in the delay column.
						ISResource lRes = lItem.Resource as ISResource;
						lStrList.AppendLine(string.Format("{0:d},{1:d},\"{2}\",\"{3}\",{4},\"{5}\"", 
										lItemNum, (int)lItem.Type, lRes.PackName, StrResources.stQuantNoDelay,
										UnitsMgr.Convert(lItem.Quantity, UnitType.Length).ToString("f1", lCultureInfo), UnitsMgr.UnitStr(UnitType.Length)));
					}
					lItemNum++;
				}
			}
			// Quantities for assembled explosives 
            if (lNumExplSys > 0)
			{
				lStrList.AppendLine(string.Format("\"{0} {1} {2:d}\"", StrResources.stQuantExplosivesHeading, StrResources.stQuantNumItems, lNumExplSys));
                // The explosive and drilling sections share this six-column header, adding subtype
                // and units columns to the initiation layout.
                lStrList.AppendLine(string.Format("\"{0}\",\"{1}\",\"{2}\",\"{3}\",\"{4}\",\"{5}\"",
					StrResources.stQuantItem, StrResources.stQuantType, 
								StrResources.stQuantProduct, StrResources.stQuantSubtype, StrResources.stQuantAmount, StrResources.stQuantUnits));
				int lItemNum = 1;
                foreach (ConsumptionItem lItem in lItems)
				{
					// Initiation lengths appear in the explosive section, with the resource name,
					// its pack name and a quantity rounded to whole items.
					if (lItem.Type == RMConsumptionType.ISLength)
					{
						ExplResource lExp = lItem.Resource as ExplResource;
                        lStrList.Append(string.Format("{0:d},{1:d},\"{2}\",", 
                            lItemNum, (int)lItem.Type, lItem.Resource.Name));
                        lStrList.Append(string.Format("\"{0}\",", lExp.PackName));
                        lStrList.AppendLine(string.Format("\"{0}\",\"{1}\"",
                                                Math.Round(lItem.Quantity).ToString("f0", lCultureInfo), StrResources.stQuantItems));
                        lItemNum++;
					}
					else if (lItem.Type == RMConsumptionType.ExplWeight)
					{
						// Bulk products are consumed by weight (ExplWeight), in kg.
						ExplResource lExp = lItem.Resource as ExplResource;
                        lStrList.Append(string.Format("{0:d},{1:d},\"{2}\",", lItemNum, (int)lItem.Type, lExp.PackName));
                        // Density is printed with two decimals and a fixed g/cc suffix; it is not
                        // passed through UnitsMgr.
                        lStrList.Append(string.Format("\"{0} g/cc\",", lExp.Density.ToString("f2", lCultureInfo)));
						lStrList.AppendLine(string.Format("{0},\"{1}\"", 
										UnitsMgr.Convert(lItem.Quantity, UnitType.ProductWeight).ToString("f1", lCultureInfo), UnitsMgr.UnitStr(UnitType.ProductWeight)));
						lItemNum++;
					}
					else if (lItem.Type == RMConsumptionType.ExplItems)
					{
						ExplResource lExp = lItem.Resource as ExplResource;
                        lStrList.Append(string.Format("{0:d},{1:d},\"{2}\",", lItemNum, (int)lItem.Type, lExp.PackName));
						lStrList.Append(string.Format("\"{0} g/cc\",", lExp.Density.ToString("f2", lCultureInfo)));
						// Packaged products (boosters, cartridges) are consumed as a count of items.
						lStrList.AppendLine(string.Format("{0},\"{1}\"", 
										UnitsMgr.Convert(lItem.Quantity, UnitType.Item).ToString("f1", lCultureInfo), UnitsMgr.UnitStr(UnitType.Item)));
						lItemNum++;
					}
                    else if (lItem.Type == RMConsumptionType.GrainLoaded)
                    {
                        ExplResource lExp = lItem.Resource as ExplResource;
                        // Air grains are skipped here, and lItemNum advances only when a row is
                        // written, so numbering in this section stays continuous.
                        if (!lExp.GetGRID().Equals(ExplResource.GRID_AIR))
                        {
                            lStrList.Append(string.Format("{0:d},{1:d},\"{2}\",", lItemNum, (int)lItem.Type, lExp.PackName));
                            lStrList.Append(string.Format("\"{0} g/cc\",", lExp.Density.ToString("f2", lCultureInfo)));
                            lStrList.AppendLine(string.Format("{0},\"{1}\"",
                                            UnitsMgr.Convert(lItem.Quantity, UnitType.Item).ToString("f1", lCultureInfo), UnitsMgr.UnitStr(UnitType.Item)));
                            lItemNum++;
                        }
                    }
				}
			}
			// quantities for drilling holes
			if (lNumDrill > 0)
			{
				lStrList.AppendLine(string.Format("\"{0} {1} {2:d}\"", StrResources.stQuantDrillingHeading, StrResources.stQuantNumItems, lNumDrill));
				lStrList.AppendLine(string.Format("\"{0}\",\"{1}\",\"{2}\",\"{3}\",\"{4}\",\"{5}\"",
					StrResources.stQuantItem, StrResources.stQuantType, 
								StrResources.stQuantProduct, StrResources.stQuantSubtype, StrResources.stQuantAmount, StrResources.stQuantUnits));
				int lItemNum = 1;
                foreach (ConsumptionItem lItem in lItems)
				{
					if (lItem.Type == RMConsumptionType.DrillLength)
					{
						// The amount is written at full precision, in the invariant culture like
						// the other columns.
						lStrList.AppendLine(string.Format("{0:d},{1:d},\"{2}\",\"{3}{4}\",{5},\"{6}\"", 
								lItemNum, (int)lItem.Type, 
								RMLibrary.Properties.StrResources.stDrill, UnitsMgr.Convert(lItem.DrillDiameter, QuateLio.UnitType.Diameter).ToString("f1", lCultureInfo), UnitsMgr.UnitStr(QuateLio.UnitType.Diameter),
								UnitsMgr.Convert(lItem.Quantity, UnitType.Length).ToString(lCultureInfo), UnitsMgr.UnitStr(UnitType.Length)));
						lItemNum++;
					}
				}
			}

			// CountHoles must return every key read below, since the dictionary indexer throws
			// KeyNotFoundException for a missing key.
			Dictionary<CountHoleTypes, int> lCounts;
			// Count Holes
			lCounts = CountHoles();

			// Holeinformation
			lStrList.AppendLine("\"" + StrResources.stQuantHoleSummary + "\"");
			lStrList.AppendLine("\"" + StrResources.stQuantNumHolesSum + "\"," + lCounts[CountHoleTypes.nHoles].ToString());
			lStrList.AppendLine("\"" + StrResources.stQuantNumBlastHoleSum + "\"," + lCounts[CountHoleTypes.nBlast].ToString());
			lStrList.AppendLine("\"" + StrResources.stQuantNumIkon + "\"," + lCounts[CountHoleTypes.nIkon].ToString());
			lStrList.AppendLine("\"" + StrResources.stQuantNumDummyHoles + "\"," + lCounts[CountHoleTypes.nDummy].ToString());
			lStrList.AppendLine("\"" + StrResources.stQuantNumNotFiring + "\"," + lCounts[CountHoleTypes.nNotFire].ToString());
			lStrList.AppendLine("\"" + StrResources.stQuantNumNotConnected + "\"," + lCounts[CountHoleTypes.nNotConn].ToString());
			lStrList.AppendLine("\"" + StrResources.stQuantNumNoLeadin + "\"," + lCounts[CountHoleTypes.nNoLeadin].ToString());
			lStrList.AppendLine("\"" + StrResources.stQuantNumNoLogger + "\"," + lCounts[CountHoleTypes.nNoLogger].ToString());
		
			// Encoding.UTF8.GetBytes emits no byte-order mark, so the stream holds only the text
			// bytes.
			aStream = new MemoryStream(Encoding.UTF8.GetBytes(lStrList.ToString()));
			aStream.Position = 0;
		}

		#endregion
        
		#region SPBlast.ResourceUsage

        /// <summary>
        /// Returns the RID of every resource keyed in the consumption calculator's result, sorted
        /// with the default string comparer, which is culture-sensitive.
        /// </summary>
        public string[] ResourceUsage()
        {
            return _ConsumptionCalc.Result.Consumption.Keys.Select(x => x.RID).OrderBy(x => x).ToArray();
        }
        #endregion

        #endregion

        #region Deck Table

        #region SPBlast.WriteDeckTable

        /// <summary>
        /// Returns one header line plus one line per SPHole, each row holding up to eight groups of
        /// product, length, weight and top, followed by a stemming length.
        /// </summary>
        public string WriteDeckTable()
		{
            string lComma = ",";
			StringBuilder lStrList = new StringBuilder();

			int lMaxNumDecks = 0;
			int lStmgOffSet;
			// get maximum number of decks
			foreach (BaseNode lNode in _Nodes)
			{
                if (lNode is SPHole)
				{
                    SPHole lHole = lNode as SPHole;
					lStmgOffSet = 0;
					if (lHole.Loading != null)
					{
						if (lHole.Loading.Decks[0].Explosive != null)
							if (lHole.Loading.Decks[0].Explosive.Stemming == true)
								lStmgOffSet = 1;
					}
					if (lMaxNumDecks < (lHole.Loading.NumDecks - lStmgOffSet))
						lMaxNumDecks = (lHole.Loading.NumDecks - lStmgOffSet);
				}
			}

			// table header information
			lStrList.Append(StrResources.stHoleShort + lComma + StrResources.stDepth);
			// The header always has exactly eight deck groups of four columns, regardless of how
			// many decks any hole has.
			for (int lNum = 1; lNum <= 8; lNum++)
			{
				lStrList.Append(lComma + StrResources.stDeck + " " + lNum.ToString()
													+ " " + StrResources.stProduct
													+ lComma + StrResources.stDeck + " " + lNum.ToString() + " " + StrResources.stLength
													+ lComma + StrResources.stDeck + " " + lNum.ToString() + " " + StrResources.stWeight
													+ lComma + StrResources.stDeck + " " + lNum.ToString() + " " + StrResources.stTop);
			}
			// Stemming is reported once, in the last column, rather than as a deck group.
			lStrList.Append(lComma + StrResources.stStemming);
			lStrList.AppendLine();
            
			// Hole information for each Hole
			// Sort Hole by Hole No
			List<SPHole> lSIDs = new List<SPHole>();

			foreach (BaseNode lNode in _Nodes)
			{
                if (lNode is SPHole)
					lSIDs.Add(lNode as SPHole);
			}
			
			// Rows follow CompareHoleID order, not the order of _Nodes.
			lSIDs.Sort(CompareHoleID);

			foreach (SPHole lHole in lSIDs)
			{
				lStrList.Append(lHole.HoleID);
				lStrList.Append(lComma + UnitsMgr.Convert(lHole.Length, UnitType.Length).ToString("f2"));
				lStmgOffSet = 0;
				double lStrLength;
				if (lHole.Loading != null)
				{
					// Deck 0 is treated as stemming when it has no explosive or its explosive is
					// flagged as stemming; it is then left out of the deck groups and only its
					// length (0 when it has no explosive) goes to the stemming column.
					if (lHole.Loading.Decks[0].Explosive == null || lHole.Loading.Decks[0].Explosive.Stemming == true)
					{
						lStrLength = lHole.Loading.Decks[0].Explosive == null ? 0 : lHole.Loading.Decks[0].Length;
						lStmgOffSet = 1;
					}
					else
					{
						lStrLength = 0;
					}
				}
				else
				{
					lStrLength = 0;
				}
				// Decks are written from the highest index down to the first non-stemming deck;
				// for four decks with stemming at index 0, the groups come from indices 3, 2 and
				// 1.
				for (int lNum = (lHole.Loading.NumDecks - 1); lNum >= lStmgOffSet; lNum--)
				{
					if (lHole.Loading.Decks[lNum].Explosive == null)
					{
						lStrList.Append(lComma + StrResources.stAir);
					}
					else
					{
						lStrList.Append(lComma + lHole.Loading.Decks[lNum].Explosive.Abbrev);
					}
					lStrList.Append(lComma + UnitsMgr.Convert(lHole.Loading.Decks[lNum].Length, UnitType.Length).ToString("f2"));
					lStrList.Append(lComma + UnitsMgr.Convert(lHole.Loading.Decks[lNum].Weight, UnitType.ProductWeight).ToString("f2"));
					lStrList.Append(lComma + UnitsMgr.Convert(lHole.Loading.Decks[lNum].DeckStart, UnitType.Length).ToString("f2"));
				}
				// Pads the row to eight groups with four empty fields each: four decks with
				// stemming writes 3 groups and pads lNum 4..8, giving 5 more; without stemming it
				// writes 4 and pads 5..8. With more than eight decks no padding is added and the
				// row outruns the header.
				for (int lNum = (lHole.Loading.NumDecks + 1 - lStmgOffSet); lNum <= 8; lNum++)
				{
					lStrList.Append(lComma + lComma + lComma + lComma);
				}
				lStrList.Append(lComma + UnitsMgr.Convert(lStrLength, UnitType.Length).ToString("f2"));
				lStrList.AppendLine();
			}
			return lStrList.ToString();
		}

		#endregion

		#endregion

		/// <summary>
		/// Returns a lazily evaluated sequence: Visible filters on IsVisible, Selected on the
		/// Selected flag, and any other selection value yields every SPHole in Nodes.
		/// </summary>
		private IEnumerable<SPHole> GetHoles(ItemSelection selection)
		{
			switch (selection)
			{
				case ItemSelection.Visible:
					return Nodes.OfType<SPHole>().Where(x => x.IsVisible());
				case ItemSelection.Selected:
					return Nodes.OfType<SPHole>().Where(x => x.Selected);
				default:
					return Nodes.OfType<SPHole>();
			}
		}

		/// <summary>
		/// Exports holes that have at least one intercept whose absolute value is not 1000, which
		/// marks an unused slot. holeCount doubles as the row index: row 0 is the header and the
		/// nth exported hole lands on row n. interceptCount totals the written values.
		/// </summary>
		public void ExportIntercepts(string fileName, ItemSelection selection, bool returnMeasuredOnly, out int holeCount, out int interceptCount)
		{
			int notUsed = 1000;
			List<SPHole> holes = GetHoles(selection).Where(o => o.Intercepts.Any(p => Math.Abs(p) != notUsed)).ToList();

            // Measured-only export further restricts the list to holes flagged
            // UseManualIntercepts; the Source column reports the same flag.
            if (returnMeasuredOnly)
                holes = holes.Where(o => o.UseManualIntercepts).ToList();

			SpreadsheetInfo.SetLicense("GEMBOX-LICENSE-KEY");
			ExcelFile spreadSheet = new ExcelFile();
			ExcelWorksheet worksheet = spreadSheet.Worksheets.Add("CannotBeBlank");
			int col = 0;

			holeCount = 0;
			interceptCount = 0;

			worksheet.Cells[holeCount, 0].Value = "HoleID";
			worksheet.Cells[holeCount, 1].Value = "Source";
			// Header letters come from the character code, so i = 1 gives InterceptA and i = 3
			// gives InterceptC, for MAX_INTERCEPTS columns.
			for (int i = 1; i <= CDDefinitions.MAX_INTERCEPTS; i++)
				worksheet.Cells[holeCount, i + 1].Value = string.Format("Intercept{0}", (char)(i + 64));

			foreach (SPHole hole in holes)
			{
				holeCount++;
				col = 0;

				worksheet.Cells[holeCount, col++].Value = hole.HoleID;
				worksheet.Cells[holeCount, col++].Value = hole.UseManualIntercepts ? "Measured" : "Interpolated";
				
				foreach (double intercept in hole.Intercepts)
				{
					col++;

					// Unused slots become empty cells and are not counted; used values are written
					// as text with one decimal.
					if (Math.Abs(intercept) == notUsed)
						worksheet.Cells[holeCount, col].Value = string.Empty;
					else
					{
						worksheet.Cells[holeCount, col].Value = intercept.ToString("0.0");
						interceptCount++;
					}
				}
			}

			// Only the CSV form of the workbook is written to fileName.
			spreadSheet.Save(fileName, SaveOptions.CsvDefault);
		}

		/// <summary>
		/// Reads intercepts from a delimited file through frmUniversalTextImportDlg and writes them
		/// onto holes matched by HoleID, keeping each hole's intercepts strictly increasing.
		/// </summary>
		public void ImportIntercepts(IWin32Window parentWin, string filename)
		{
			// These strings are semicolon-separated column specifications passed to the import
			// dialog: required column names, their types, and a per-column flag, with defaults
			// passed by reference.
			string colsRequired = "HoleID;InterceptA;InterceptB;InterceptC;InterceptD;InterceptE;InterceptF";
			string colsTypes = "string;double;double;double;double;double;double";
			string colsMultiple = "true;false;false;false;false;false;false";
			string colsDefaults = "0;,;HoleID;InterceptA;InterceptB;InterceptC;InterceptD;InterceptE;InterceptF";

			int numberOfIntercepts = 6;

			if (SPFeatures.Allow12Intercepts)
			{
				colsRequired = "HoleID;InterceptA;InterceptB;InterceptC;InterceptD;InterceptE;InterceptF;InterceptG;InterceptH;InterceptI;InterceptJ;InterceptK;InterceptL";
				colsTypes = "string;double;double;double;double;double;double;double;double;double;double;double;double";
				colsMultiple = "true;false;false;false;false;false;false;false;false;false;false;false;false;";
				colsDefaults = "0;,;HoleID;InterceptA;InterceptB;InterceptC;InterceptD;InterceptE;InterceptF;InterceptG;InterceptH;InterceptI;InterceptJ;InterceptK;InterceptL";
				numberOfIntercepts = 12;
			}

			// The 24-intercept check comes last, so it wins when both feature flags are set; with
			// neither set six intercepts are read.
			if (SPFeatures.Allow24Intercepts)
			{
				colsRequired = "HoleID;InterceptA;InterceptB;InterceptC;InterceptD;InterceptE;InterceptF;InterceptG;InterceptH;InterceptI;InterceptJ;InterceptK;InterceptL;InterceptM;InterceptN;InterceptO;InterceptP;InterceptQ;InterceptR;InterceptS;InterceptT;InterceptU;InterceptV;InterceptW;InterceptX";
				colsTypes = "string;double;double;double;double;double;double;double;double;double;double;double;double;double;double;double;double;double;double;double;double;double;double;double;double;";
				colsMultiple = "true;false;false;false;false;false;false;false;false;false;false;false;false;false;false;false;false;false;false;false;false;false;false;false;false;";
				colsDefaults = "0;,;HoleID;InterceptA;InterceptB;InterceptC;InterceptD;InterceptE;InterceptF;InterceptG;InterceptH;InterceptI;InterceptJ;InterceptK;InterceptL;InterceptM;InterceptN;InterceptO;InterceptP;InterceptQ;InterceptR;InterceptS;InterceptT;InterceptU;InterceptV;InterceptW;InterceptX";			
				numberOfIntercepts = 24;
			}

			List<object[]> lRows = default(List<object[]>);

			// Nothing is changed unless the dialog returns true with parsed rows.
			if (frmUniversalTextImportDlg.Execute(parentWin, filename, colsRequired, StrResources.stImportInterceptsNames, colsTypes, colsMultiple, 0, ref colsDefaults, out lRows))
			{
				// When several holes share a HoleID, only the first in _Nodes is kept, so later
				// duplicates are never updated by an import.
				Dictionary<string, SPHole> lDict = new Dictionary<string, SPHole>();
				foreach (BaseNode lNode in _Nodes)
				{
					SPHole lHole = lNode as SPHole;
					if (lHole != null)
					{
						if (!lDict.ContainsKey(lHole.HoleID))
							lDict.Add(lHole.HoleID, lHole);
					}
				}
				List<string> lStrErrors = new List<string>();

				int lHoleCount = 0;
				// All hole edits in the loop share one undo transaction, committed after the last
				// row.
				UndoManager.BeginTransaction(StrResources.stUndoImportStrata);
				foreach (object[] lRow in lRows)
				{
					if (lRow[0] != null)
					{
						string lHID = lRow[0] as string;
						// Tabs and surrounding spaces are removed before lookup, and the
						// dictionary's default comparer makes the match exact and case-sensitive.
						lHID = lHID.Replace("\t", "").Trim();

						// look for holeid
						if (!lDict.ContainsKey(lHID))
						{
							lStrErrors.Add(string.Format(StrResources.stHoleNotFound, lHID));
						}
						else
						{
							SPHole lHole = lDict[lHID];
							UndoManager.MarkForEditUndo(lHole); // Save Undo info
							bool[] lNullStrata = new bool[numberOfIntercepts]; // In case user entered disordered intercepts
							// Starting at -1000 lets any first value above -1000 be accepted.
							// Example row 10, empty, 5, 20: index 0 gets 10, index 1 copies 10 and
							// is marked empty, index 2 logs an order error and keeps 10, index 3
							// gets 20.
							double lPreviousStratum = -1000;
							for (int lInt = 0; lInt < numberOfIntercepts; lInt++)
							{
								if (lRow[lInt + 1] == null)
								{
									lHole.Intercepts[lInt] = lPreviousStratum;
									lNullStrata[lInt] = true;
								}
								else
								{
									double lNewStratum = (double)lRow[lInt + 1];
									if (lNewStratum > lPreviousStratum)
									{
										// A value outside plus or minus 999 still becomes the
										// comparison baseline, but the hole's intercept at that
										// index is left as it was.
										if (lNewStratum >= -999 && lNewStratum <= 999)
										{
											lHole.EnterUpdatedMode(true);
											lHole.Intercepts[lInt] = lNewStratum;
											lHole.UseManualIntercepts = true;
											lHole.ActualIntercepts[lInt] = true;
										}
										lPreviousStratum = lNewStratum;
										lNullStrata[lInt] = false;
									}
									else
									{
										lStrErrors.Add(
											string.Format(StrResources.stStrataImportOutofOrder, lHID, lNewStratum, lPreviousStratum)
										);
										// Carry forward last valid number
										lHole.Intercepts[lInt] = lPreviousStratum;
										lNullStrata[lInt] = false;
									}
								}
							}
							// Walks from the last slot downward, resetting to the unused value
							// every slot at or beyond numberOfIntercepts and every trailing empty
							// imported slot, and stops at the first non-empty imported slot. With
							// six imported and the last two empty, slots 5 and 4 and all higher
							// slots are reset.
							for (int lInt = CDDefinitions.MAX_INTERCEPTS - 1; lInt >= 0; lInt--)
							{
								if (lInt < numberOfIntercepts)
								{
									if (!lNullStrata[lInt])
										break;
								}
								// Set null stratum or above imported range to INTERCEPT_NOT_USED.
								lHole.Intercepts[lInt] = 1000;
								lHole.ActualIntercepts[lInt] = false;
							}

							// Intercept-dependent data is invalidated, and drill surfaces too when
							// the hole drills to floor on a surface that SPSurfaceMgr reports as a
							// strata surface.
							lHole.Invalidate(SPInvalidationSet.INVLD_INTERCEPTS);
							if (lHole.DrillMethod == DrillingMethodType.DrillToFloor
								&& SPSurfaceMgr.IsStrataSurface(SPSurfaceMgr.DrillSurfIndexToID(lHole.DrillSurface)))
							{
								lHole.Invalidate(SPInvalidationSet.INVLD_DRILLSURFACES);
							}
							// Rules are reapplied before the snapshot so the recorded import state
							// includes the recalculated hole.
							lHole.ReapplyRules(false, false);
							lHole.MakeSnapshot(HoleUpdateSource.Import, null, null, "strata intercepts");
							// Counts every matched hole, including ones that logged order errors.
							lHoleCount++;
						}
					}
				}
				UndoManager.CommitTransaction();
				// Views are refreshed once after the transaction is committed, not per hole.
				RefreshViews();

				// check for warnings
				if (lStrErrors.Count > 0)
				{
					// When any problem was logged, only the problem list is shown and the
					// imported-record count is not reported.
					frmMemoOutput.Execute(parentWin, StrResources.stProblemsImportStrata, lStrErrors);
				}
				else
				{
					XtraMessageBox.Show(string.Format(StrResources.stRecordsImported, lHoleCount));
				}
			}
		}
	}
}
