/*
 * Builds tabular report data for a blast from its holes, decks, survey stations, hole tracking
 * history and fragmentation results, and provides commands that move selected holes into, out of
 * or into a new row. Most report builders take an untyped dataItems object that must be a List of
 * the matching RPT record type, append rows to it and, when selectedOnly is set, skip unselected
 * items; MakeAsLoadedData returns its list instead, and MakeDipHistogramData hands dataItems on to
 * OutputHistogram. The row commands check the selection and report problems with message boxes
 * before opening an UndoManager transaction, so every change they make falls inside one undo step.
 * ClearCachedData resets per-entity ReportData and the blast's cached report fields when a
 * reporting session begins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using GemBox.Spreadsheet;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.RMLibrary.Classes;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Fragmentation;
using Galmevo.SPCommon.HoleTracking;
using Galmevo.SPReporting;
using Galmevo.SPReporting.Classes;
using QuateLio;
using Calnoza.Utils;
using Galmevo.SPCommon.Vibration;
using System.Windows.Forms;
using Galmevo.SPCommon.Properties;


namespace Galmevo.SPCommon
{
	/// <summary>
	/// Concrete Blast class containing Survey Station data and other data. Also implements IReportDataGenerator
	/// </summary>
    public partial class SPBlast : SPBaseBlast, ITieOwner, IBlastContext, Galmevo.RMLibrary.IBaseBlastContext, IModuleAppSettings, IReportDataGenerator, ITimingCalculation, IHoleVisibilityOwner, IMSWVibrationProvider
	{
        #region protected methods

        /// <summary>
        /// Gathers the decks of both the final and the actual loading of each hole, drops decks
        /// with no explosive or with a stemming product, groups them by explosive name and sums the
        /// deck weights into Actual (decks whose loading type is Actual) and Design (all other
        /// decks); for example, an actual deck of 105 and a design deck of 100 of one product give
        /// Actual 105 and Design 100.
        /// </summary>
        protected List<RPTAsLoaded> MakeAsLoadedData(bool selectedOnly)
		{
			var holes = NodesOfType<SPHole>(selectedOnly);
			var decks = from h in holes from d in h.FinalLoading.Decks select d;
			var decks2 = from h in holes from d in h.ActualLoading.Decks select d;
			// Union uses default equality, so a deck object that appears in both sequences is
			// counted only once.
			var decks3 = decks.Union(decks2).Where(d => d.Explosive != null).Where(d => !d.Explosive.Stemming);
			var results = decks3.GroupBy(d => d.Explosive.Name).Select(g => new RPTAsLoaded() { Explosive = g.Key, Actual = g.Where(d => d.Loading.LoadingType == HoleLoadingType.Actual).Sum(d => d.Weight), Design = g.Where(d => d.Loading.LoadingType != HoleLoadingType.Actual).Sum(d => d.Weight) });

			return results.ToList();
		}

		/// <summary>
		/// Emits five histogram kinds to OutputHistogram, numbered 1 to 5, where the third argument
		/// is -1 for all holes or a hole type index for a per-type histogram; kinds 1 and 2 use the
		/// user's bin width converted to display units, kinds 3 and 5 use 0.1 and kind 4 uses 5.
		/// </summary>
		protected void MakeDipHistogramData(object dataItems, bool selectedOnly)
		{
		    var binWidthInDisplayUnits = UnitsMgr.Convert(this.UserSettings.DipHistogramBinWidth, UnitType.Length);

			List<double> dipHoleLevel =  new List<double>();

			foreach (SPHole h in this.NodesOfType<SPHole>(selectedOnly))
			{
				// A missing or zero initial dip excludes the hole; the value is the dip minus the
				// design length, with a missing design length taken as 0, so a dip of 12.5 on a 12
				// design gives 0.5.
				double initialDip = h.GetInitialDip() ?? 0;
				if (initialDip != 0)
                {
					dipHoleLevel.Add(initialDip - (h.DesignLength ?? 0));
				}
			}
			OutputHistogram(dataItems, 1, -1, dipHoleLevel.ToArray(), binWidthInDisplayUnits);

			dipHoleLevel.Clear();

			// Kind 2 still requires an initial dip but prefers the final dip when one exists,
			// falling back to the initial dip, so each hole that contributed to kind 1 also
			// contributes here.
			foreach (SPHole h in this.NodesOfType<SPHole>(selectedOnly))
			{
				double initDip = h.GetInitialDip() ?? 0;
				if (initDip != 0)
                {
					double dip = h.GetFinalDip() ?? 0;
					if (dip == 0)
                    {
						dipHoleLevel.Add(initDip - (h.DesignLength ?? 0));
					}
					else
                    {
						dipHoleLevel.Add(dip - (h.DesignLength ?? 0));
					}
				}
			}
			OutputHistogram(dataItems, 2, -1, dipHoleLevel.ToArray(), binWidthInDisplayUnits);

			// Repeats kinds 1 and 2 for each configured hole type, matching the hole's HoleType
			// against the type's index in the defaults list.
			for (int iholetype = 0; iholetype < SPDesignData.HoleDefaults.HoleTypes.Count; iholetype++)
			{
				dipHoleLevel.Clear();

				foreach (SPHole h in this.NodesOfType<SPHole>(selectedOnly).Where(x => x.HoleType == iholetype))
				{
					double initialDip = h.GetInitialDip() ?? 0;
					if (initialDip != 0)
					{
						dipHoleLevel.Add(initialDip - (h.DesignLength ?? 0));
					}
				}
				OutputHistogram(dataItems, 1, iholetype, dipHoleLevel.ToArray(), binWidthInDisplayUnits);

				dipHoleLevel.Clear();

				foreach (SPHole h in this.NodesOfType<SPHole>(selectedOnly).Where(x => x.HoleType == iholetype))
				{
					if (h.HoleType == iholetype)
					{
						double initDip = h.GetInitialDip() ?? 0;
						if (initDip != 0)
						{
							double dip = h.GetFinalDip() ?? 0;
							if (dip == 0)
                            {
								dipHoleLevel.Add(initDip - (h.DesignLength ?? 0));
							}
							else
                            {
								dipHoleLevel.Add(dip - (h.DesignLength ?? 0));
							}
						}
					}
				}
				OutputHistogram(dataItems, 2, iholetype, dipHoleLevel.ToArray(), binWidthInDisplayUnits);
			}

			/* From here onwards, the histograms have finer 'sub meter' resolution. */
			dipHoleLevel.Clear();

			// Kind 3 walks the decks of the final loading and reads the actual horizon for the
			// same deck index from the actual loading, so the two loadings are assumed to share
			// deck numbering; decks without an actual horizon or with a non-positive start are
			// left out.
			foreach (SPHole h in NodesOfType<SPHole>(selectedOnly))
			{
				HoleLoading hl = h.FinalLoading;
				for (int d = 0; d < hl.NumDecks; ++d)
				{
					HoleLoadingDeck deck = hl.Decks[d];
					double actualTop = h.ActualLoading.GetActualHorizon(d) ?? 0;
					if (actualTop != 0 && deck.DeckStart > 0)
					{
						dipHoleLevel.Add(actualTop - deck.DeckStart);
					}
				}
			}

			// The 0.1 bin width is passed as is, without the unit conversion applied to the bin
			// width of kinds 1 and 2.
			OutputHistogram(dataItems, 3, -1, dipHoleLevel.ToArray(), 0.1);

			dipHoleLevel.Clear();

			foreach (SPHole h in this.NodesOfType<SPHole>(selectedOnly))
			{
				HoleLoading hl = h.FinalLoading;
				for (int d = 0; d < hl.NumDecks; ++d)
				{
					HoleLoadingDeck deck = hl.Decks[d];
					// Kind 4 is actual minus design weight per deck that has an explosive; an
					// actual 105 against a design 100 gives 5, which lands in one 5-wide bin.
					double actw = h.ActualLoading.GetActualWeight(d) ?? 0;
					if (actw != 0 && deck.Explosive != null)
					{
						dipHoleLevel.Add(actw - deck.Weight);
					}
				}
			}

			OutputHistogram(dataItems, 4, -1, dipHoleLevel.ToArray(), 5);

			dipHoleLevel.Clear();

			foreach (SPHole h in this.NodesOfType<SPHole>(selectedOnly))
			{
				HoleLoading hl = h.FinalLoading;
				// Kind 5 looks only at the second deck (index 1), so holes with fewer than two
				// decks contribute nothing.
				int d = 1;
				if (d < hl.NumDecks)
				{
					HoleLoadingDeck deck = hl.Decks[d];
					double actualTop = h.ActualLoading.GetActualHorizon(d) ?? 0;
					if (actualTop != 0 && deck.DeckStart > 0)
					{
						dipHoleLevel.Add(actualTop - deck.DeckStart);
					}
				}
			}

			OutputHistogram(dataItems, 5, -1, dipHoleLevel.ToArray(), 0.1);
		}

		/// <summary>
		/// Adds one row per recorded hole measurement; dataItems must be a
		/// List&lt;RPTHoleMeasurements&gt;, since the as cast yields null for any other type.
		/// </summary>
		protected void MakeHoleMeasurementsHistory(object dataItems, bool selectedOnly)
		{
			foreach (SPHole h in Nodes.OfType<SPHole>())
			{
				if (selectedOnly && !h.Selected)
					continue;
				foreach (SPCosmosHoleMeasurement m in h.CosmosMeasurements.HoleMeasurements)
				{
					// FloatValue is null when the measurement text does not parse as a double
					// under the current culture, while Value keeps the raw text either way.
					RPTHoleMeasurements rpt = new RPTHoleMeasurements()
					{
						HoleIndex = h.LoadingOrder,
						HoleID = h.HoleID,
						Property = m.Property.ToString(),
						Value = m.Value,
						FloatValue = double.TryParse(m.Value, out double f) ? f : (double?)null,
						TimeOccurred = m.TimeOccurred,
						TimeReceived = m.TimeReceived,
						UserName = m.UserName,
						DeviceName = m.DeviceName,
						EquipmentName = m.EquipmentName,
					};
					var e = dataItems as List<RPTHoleMeasurements>;
					e.Add(rpt);
				}
			}
		}

		/// <summary>
		/// Adds one row per initiator recorded against each hole; a missing depth is written as 0.
		/// </summary>
		protected void MakeActualInitiatorsData(object dataItems, bool selectedOnly)
		{
			foreach (SPHole h in Nodes.OfType<SPHole>())
			{
				if (selectedOnly && !h.Selected)
					continue;
				foreach (SPCosmosInitiator i in h.CosmosMeasurements.Initiators)
				{
					RPTActualInitiator rpt = new RPTActualInitiator()
					{
						HoleID = h.HoleID,
						ProductName = i.ProductName,
						PackName = i.PackName,
						Abbreviation = i.Abbreviation,
						Depth = (i.Depth ?? 0),
						InitiatorType = i.InitiatorType.ToString(),
					};
					var e = dataItems as List<RPTActualInitiator>;
					e.Add(rpt);
				}
			}
		}


		/// <summary>
		/// Produces a single blast-level row, with per-hole rows nested in its Holes list;
		/// dataItems must be a List&lt;RPTBlastFragmentation&gt;.
		/// </summary>
		protected void MakeBlastFragmentationData(object dataItems, bool selectedOnly)
		{
			Func<SPHole, bool> onlySelectedHole =
				(SPHole x) => { if (selectedOnly) { return x.Selected; } else return true; };

			// Without modelling results only a placeholder row marked N/A is added, and no mapping
			// values or hole rows are filled in.
			if (_FragmentationModelling == null || _FragmentationModelling.Results == null)
			{
				var e = dataItems as List<RPTBlastFragmentation>;
				e.Add(new RPTBlastFragmentation()
				{
					PercentPassing = 0,
					PercentPassingStr = "N/A",
					SizePassing = 0,
					SizePassingStr = "N/A"
				});


				return;
			}

			var items = new List<FragmentationResultItem>();
			// Collects the result for each filtered hole by matching GUIDs; holes with no result
			// are skipped.
			foreach (var hole in Nodes.OfType<SPHole>().Where(onlySelectedHole))
			{
				var item = _FragmentationModelling.Results.Results.FirstOrDefault(x => x.HoleGuid == hole.Guid);
				if (item != null)
				{
					items.Add(item);
				}
			}

			double blastSize = 0, blastPassing = 0;
			// With no matching results, blastSize and blastPassing stay 0 and the blast row
			// reports zeros.
			if (items.Count > 0)
			{
				// The blast-wide curve is built from the combined hole results, then interpolated
				// at the mapping percentage for blastPassing and at the mapping size for
				// blastSize.
				var blastResults = FragmentationResultSet.MakeResults(items, this);

				// find the size that passes a given percentage
				FragmentationResultCurve cr1 = new FragmentationResultCurve(blastResults);

				blastPassing = cr1.InterpolatePassing(_FragmentationModelling.Results.MappingPercentagePassing);
				blastSize = cr1.Interpolate(_FragmentationModelling.Results.MappingSizePassing);
			}

			// SizePassingStr divides by 100 and formats as a whole percentage, so a size of 45
			// prints as 45% in the current culture's percent format.
			var blastRpt = new RPTBlastFragmentation()
			{
				PercentPassing = UnitsMgr.Convert(blastPassing, UnitType.Item),
				PercentPassingStr = UnitsMgr.DisplayStrWithUnits(blastPassing, UnitType.Item, "F0"),
				SizePassing = blastSize,
				SizePassingStr = (blastSize / 100.0).ToString("P0"), // I'm not sure why this is special cased
				MappingSizePassing = _FragmentationModelling.Results.MappingSizePassing,
				MappingSizePassingStr = UnitsMgr.DisplayStrWithUnits(_FragmentationModelling.Results.MappingSizePassing, UnitType.Item, "F0"),
				MappingPercentagePassing = _FragmentationModelling.Results.MappingPercentagePassing,
				MappingPercentagePassingStr = string.Format("{0:F0}%", _FragmentationModelling.Results.MappingPercentagePassing)
			};

			var holes = new List<RPTHoleFragmentation>();
			// Walks every stored result rather than the filtered items list, skipping results
			// whose hole is not found and, when selectedOnly is set, unselected holes; reusing
			// blastPassing and blastSize is harmless because the blast row has already copied
			// them.
			foreach (var result in _FragmentationModelling.Results.Results)
			{
				var hole = FindHoleByGUID(result.HoleGuid);
				if (hole != null)
				{
					if (selectedOnly && !hole.Selected)
						continue;

					blastPassing = result.InterpolatePassing(_FragmentationModelling.Results.MappingPercentagePassing);
					blastSize = result.Interpolate(_FragmentationModelling.Results.MappingSizePassing);

					holes.Add(new RPTHoleFragmentation()
					{
						HoleID = hole.HoleID,
						PercentPassing = UnitsMgr.Convert(blastPassing, UnitType.Item),
						PercentPassingStr = UnitsMgr.DisplayStrWithUnits(blastPassing, UnitType.Item, "F0"),
						SizePassing = blastSize,
						SizePassingStr = (blastSize / 100.0).ToString("P0")
					});
				}
			}

			// The hole rows live only inside the blast row, which is the single item appended to
			// dataItems.
			blastRpt.Holes.AddRange(holes);

			var t = dataItems as List<RPTBlastFragmentation>;
			t.Add(blastRpt);
		}

		/// <summary>
		/// Return a summary of the dip measurements received during the last blast.
		/// This method is called from the reporting routine as a reporting source
		/// </summary>
		/// <param name="dataItems">The list to add the report items to, which should be: List&lt;RPTDipHistory&gt;</param>
		/// <param name="selectedOnly">Restricts the items added to the selected ones only</param>
		protected void MakeDipHistoryData(object dataItems, bool selectedOnly)
		{
			List<RPTDipHistory> rpt = dataItems as List<RPTDipHistory>;

			foreach (SPHole h in Nodes.OfType<SPHole>())
			{
				if (selectedOnly && !h.Selected)
					continue;

				// Rows for a hole are grouped by measurement type in the order of these loops, not
				// interleaved by time.
				foreach (HoleParamValue v in h.LoadingTracking.GetParameterHistory(HoleModeQuery.Loaded, HoleParamType.DippedLength, false))
				{
					rpt.Add(new RPTDipHistory()
					{
						HoleID = h.HoleID,
						HoleIndex = h.LoadingOrder,
						MeasType = "depth",
						MeasTime = v.Timestamp,
						SetBy = v.Snapshot.Username,
						AsDouble = UnitsMgr.Convert(v.Value.Value, UnitType.Length)
					});
				}

				foreach (HoleParamValue v in h.LoadingTracking.GetParameterHistory(HoleModeQuery.Loaded, HoleParamType.Temperature, false))
				{
					rpt.Add(new RPTDipHistory()
					{
						HoleID = h.HoleID,
						HoleIndex = h.LoadingOrder,
						MeasType = "temperature",
						MeasTime = v.Timestamp,
						SetBy = v.Snapshot.Username,
						AsDouble = UnitsMgr.Convert(v.Value.Value, UnitType.Temperature)
					});
				}

				// Depth to water is the hole length minus the recorded water start, so a 15 length
				// with water starting at 9 reports 6 before unit conversion.
				foreach (HoleParamValue v in h.LoadingTracking.GetParameterHistory(HoleModeQuery.Loaded, HoleParamType.WaterStart, false))
				{
					rpt.Add(new RPTDipHistory()
					{
						HoleID = h.HoleID,
						HoleIndex = h.LoadingOrder,
						MeasType = "depthToWater",
						MeasTime = v.Timestamp,
						SetBy = v.Snapshot.Username,
						AsDouble = UnitsMgr.Convert(h.Length - v.Value.Value, UnitType.Length),
					});
				}

				foreach (HoleParamValue v in h.LoadingTracking.GetParameterHistory(HoleModeQuery.Loaded, HoleParamType.WetSides, false))
				{
					rpt.Add(new RPTDipHistory()
					{
						HoleID = h.HoleID,
						HoleIndex = h.LoadingOrder,
						MeasType = "wetSide",
						MeasTime = v.Timestamp,
						SetBy = v.Snapshot.Username,
						AsDouble = UnitsMgr.Convert(v.Value.Value, UnitType.Length),
					});
				}

				// This is a horrid hack, since the dipper doesn't currently supply wet state.
				// We may need to persist the value into the hole tracking data.
				foreach (HoleParamValue v in h.LoadingTracking.GetParameterHistory(HoleModeQuery.Loaded, HoleParamType.WetSides, false))
				{
					// The wetState rows are read from the same WetSides history as the loop above,
					// so each WetSides entry yields two rows holding the same value.
					rpt.Add(new RPTDipHistory()
					{
						HoleID = h.HoleID,
						HoleIndex = h.LoadingOrder,
						MeasType = "wetState",
						MeasTime = v.Timestamp,
						SetBy = v.Snapshot.Username,
						AsDouble = UnitsMgr.Convert(v.Value.Value, UnitType.Length),
					});
				}

				// Comment rows carry their text in AsString and leave AsDouble unset.
				foreach (HoleParamValue v in h.LoadingTracking.GetParameterHistory(HoleModeQuery.Loaded, HoleParamType.Comment, false))
				{
					rpt.Add(new RPTDipHistory()
					{
						HoleID = h.HoleID,
						HoleIndex = h.LoadingOrder,
						MeasType = "comment",
						MeasTime = v.Timestamp,
						SetBy= v.Snapshot.Username,
						AsString = v.ValueString
					});
				}
			}
		}


		/// <summary>
		/// recnum numbers the stations that pass the filter, while readnum numbers readings
		/// continuously across all of them; a first station with 3 readings gets 1 to 3, and the
		/// next station's readings start at 4.
		/// </summary>
		protected void MakeSurveyData(object dataItems, bool selectedOnly)
		{
			int recnum = 1;
            int readnum = 1;
			foreach (SPSurveyStationClass s in _SurveyStations)
			{
				// Equivalent to including the station when selectedOnly is false or the station is
				// selected.
				if (!(selectedOnly && !s.Selected))
				{
					RPTSurveyStation rec = new RPTSurveyStation();
					rec.StationName = s.Name;
					rec.StationID = s.ID;
					rec.DummyStationIndex = recnum;
					rec.RecNum = recnum;
					rec.InstrumentType = s.InstrumentType();
					rec.DateCode = s.InstrumentDate;
					rec.FaceCode = s.FaceCode;
					rec.Height1 = s.TargetHeight1;
					rec.Height2 = s.TargetHeight2;
					rec.Height3 = s.TargetHeight3;
					rec.InstHeight = s.InstrumentHeight;
					rec.Correction = s.Correction;
					rec.SurveyStEast = s.Coords.X;
					rec.SurveyStNorth = s.Coords.Y;
					rec.SurveyStElevation = s.Coords.Z;
					foreach (SurveyReading reading in s.RawData)
					{
						RPTSurveyStationRaw data = new RPTSurveyStationRaw();
                        data.StationID = s.ID;
                        data.ReadingID = readnum;
						data.RecNum = readnum;
						data.StationName = s.Name;
						data.Profile = reading.Profile;
						data.HorAngle = reading.HorzAngle();
						data.VerAngle = reading.VertAngle();
						data.Range = reading.Length;
						data.Easting = reading.EndPoint().X;
						data.Northing = reading.EndPoint().Y;
						data.Elevation = reading.EndPoint().Z;
						rec.RawData.Add(data);
                        readnum++;
					}
					(dataItems as List<RPTSurveyStation>).Add(rec);
					recnum++;
				}
			}
		}

        #endregion

        #region public methods

        /// <summary>
        /// Requires exactly one selected SPRow and attaches to it every selected node that is not
        /// already in a row; the foreach below casts these nodes to BaseHole, so they must all be
        /// holes.
        /// </summary>
        public void AddHolesToRow()
		{
			var holes = new List<BaseNode>();
			SPRow row = null;
			int nSelectedRows = 0;
			foreach (var r in Rows)
			{
				if (r is SPRow && r.Selected)
				{
					++nSelectedRows;
					row = r as SPRow;
				}
			}
			// More than one selected row, or none, stops the command before anything is changed.
			if (nSelectedRows > 1 || row == null)
			{
				XtraMessageBox.Show(StrResources.stAddHolesToRowErr1,
					StrResources.stAddHolesToRow,
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				return;
			}
			int sheltered = 0;
			foreach (BaseNode h in Nodes)
			{
				if (h.Selected)
				{
					if (h.Row == null)
					{
						holes.Add(h);
					}
					else
					{
						++sheltered;
					}
				}
			}
			// Holes that already belong to a row are left out with a warning, but the remaining
			// holes are still processed.
			if (sheltered > 0)
			{
				//display error msg
				XtraMessageBox.Show(StrResources.stAddHolesToRowErr2,
					StrResources.stAddHolesToRow,
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
			}

			if (holes.Count == 0)
			{
				//display error msg
				XtraMessageBox.Show(StrResources.stAddHolesToRowErr3,
					StrResources.stAddHolesToRow,
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				return;
			}

			// The starting label is taken from the row's first hole, or its last when labels run
			// in reverse, and stays empty for an empty row; it seeds the optional relabel below.
			String startID = "";
			if (row.Count > 0)
			{
				if (row.RevLabelOrder)
				{
					startID = (row.Holes[row.Count - 1] as BaseHole).HoleID;
				}
				else
				{
					startID = (row.Holes[0] as BaseHole).HoleID;
				}
			}

			// The transaction opens only after every early return, so no path leaves it open.
			UndoManager.BeginTransaction(StrResources.stUndoAddHolesToRows);

			// The answer to this prompt is passed to AttachHoleToRow as its relabel flag for each
			// hole.
			bool relabel = (XtraMessageBox.Show(StrResources.stAddHolesToRow2,
					StrResources.stAddHolesToRow,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question) == DialogResult.Yes);
			foreach (BaseHole h in holes)
			{
				row.AttachHoleToRow(h, true, relabel);
				// Holes added to the row with index 0 are given hole type 0.
				if (row.RowIndex() == 0)
				{
					h.HoleType = 0;
				}
			}

			// The baseline is computed only when the row has none yet.
			if (row.Baseline == null)
			{
				// must calculate the baseline
				row.ResetRowEndPoints(true);
				row.InvalidateDisplay();
			}

			// A second prompt decides whether the whole row is relabelled from startID, which
			// RelabelHoles receives by reference.
			bool relabelOption = (XtraMessageBox.Show(StrResources.stAddHolesToRow3,
			StrResources.stAddHolesToRow,
			MessageBoxButtons.YesNo,
			MessageBoxIcon.Question) == DialogResult.Yes);

			if (relabelOption)
			{
				row.RelabelHoles(ref startID, row.RevLabelOrder, row.LabelStep, true);
			}

			UndoManager.CommitTransaction();
		}

		/// <summary>
		/// Builds a new row from the selected holes that belong to no row, with burden 0, spacing
		/// from the primary design defaults and the layer with ID 14.
		/// </summary>
		public void CreateRow()
		{
			List<SPHole> holes = new List<SPHole>();
			foreach (BaseEntity ent in Selected())
			{
				if ((ent is SPHole) && ((ent as SPHole).Row == null))
				{
					holes.Add(ent as SPHole);
				}
			}
			if (holes.Count == 0)
			{
				XtraMessageBox.Show(StrResources.stNoIndepHoles);
				return;
			}

			UndoManager.BeginTransaction(StrResources.stUndocreateRow);

			SPRow r = new SPRow();
			r.Burden = 0;
			r.Spacing = SPDesignData.HoleDefaults.PrimaryDesignData().Spacing;
			r.Layer = LayerManager.LayerByID(14);
			// The row is added and registered for add-undo before holes are attached, all inside
			// the same transaction.
			AddEntity(r, false);
			UndoManager.MarkForAddUndo(r);
			foreach (SPHole h in holes)
			{
				r.AddHole(h, false);
			}
			// The position is calculated once, after all holes have been added.
			r.CalculatePosition();
			UndoManager.CommitTransaction();
		}

		/// <summary>
		/// Clears the row of every selected hole that has one, as a single undoable step.
		/// </summary>
		public void DetachHolesFromRow()
		{
			List<SPHole> holes = new List<SPHole>();
			foreach (BaseEntity ent in Selected())
			{
				if ((ent is SPHole) && ((ent as SPHole).Row != null))
				{
					holes.Add(ent as SPHole);
				}
			}
			if (holes.Count == 0)
			{
				XtraMessageBox.Show(StrResources.stNoDependentHoles);
				return;
			}

			UndoManager.BeginTransaction(StrResources.stUndoDetachHole);
			foreach (SPHole hole in holes)
			{
				// Each hole is marked for edit-undo before its Row is cleared, so undoing restores
				// the previous row.
				UndoManager.MarkForEditUndo(hole);
				hole.Row = null;
			}
			UndoManager.CommitTransaction();
		}

		/// <summary>
		/// Scans the MWD profile data of every hole for the lowest minimum and highest maximum
		/// limit, discarding the points; it returns false when no hole was seen, because minVal
		/// stays at double.MaxValue and maxVal at double.MinValue.
		/// </summary>
		private bool CalcMWDDataRage(out double minVal, out double maxVal)
		{
			minVal = double.MaxValue;
			maxVal = double.MinValue;
			foreach (var hole in Holes())
			{
				XYSeries data = new XYSeries(XYSeries.XYSeriesType.Scatter, Color.Red, 0, 0);
				(hole as SPHole).GetProfileData(ProfileDataType.Mwd, out data.Points, out data.MinLimit, out data.MaxLimit, out data.Name);
				if (data.MaxLimit > maxVal)
					maxVal = data.MaxLimit;
				if (data.MinLimit < minVal)
					minVal = data.MinLimit;
			}
			return minVal <= maxVal;
		}

		public void GetMWDDataRage(out double minVal, out double maxVal)
		{
			minVal = 0;
			maxVal = 0;
		}

		#endregion

		#region IReportDataGenerator Implementation

		/// <summary>
		/// Called to start a new report session, so we must clear any caches!
		/// </summary>
		public void BeginReportingSession()
		{
			// Starting a session only clears caches, so report data is rebuilt fresh for each
			// session.
			ClearCachedData();
		}

		/// <summary>
		/// Clear any cached/temporal report data.
		/// This is called at the start of a reporting session
		/// </summary>
		public void ClearCachedData()
		{
			// Per-entity report data is cleared first, then the blast's own report data and each
			// cached report data set.
			foreach (BaseEntity e in Entities())
			{
				e.ReportData = null;
			}
			ReportData = null;
			_DeckLoadingData = null;
			_ConsumptionData = null;
			_DesignDataData = null;
			_EnvSummaryData = null;
			_BlastSummaryData = null;
			_InterceptData = null;
			_BoretrackData = null;
			_BoretrackSummaryData = null;
			_SurveySummaryData = null;
			_DipHistoryData = null;
			_DipHistogramData = null;
			_AsLoadedData = null;
			_ReportImages = null;
			_HoleProximity = null;
			_HoleMeasurementsData = null;
			_ActualInitiatorsData = null;
			_BlastFragmentation = null;
		}

		/// <summary>
		/// Called when the reporting session ends.
		/// </summary>
		public void EndReportingSession()
		{
		}

		public string MainWindowBitmapFilename
		{
			get; set;
		}

		#endregion
	}
}
