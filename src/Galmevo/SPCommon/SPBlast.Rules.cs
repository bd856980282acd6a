/*
 * Provides blast commands that turn selected polylines into holes, re-run loading and initiation
 * rules on holes, and export the timing linked list. Each rule command first zeroes its out
 * counters and then walks the SPHole nodes, calling LoadingRules.ApplyRules once per hole. After a
 * successful call it runs a post-step sequence: empty the template, validate the loading, trim
 * backfill, restore initiator times, fill unassigned times and snapshot. Blast-level invalidation
 * happens only when a counter shows a change, and at most one mixed-EBS warning is posted per
 * call. Only ReapplyRules and CreateHolesFromLines wrap their work in an undo transaction; the
 * Apply variants rely on per-hole MarkForEditUndo when provUndo is set. The Cosmos entry points
 * map imported ids to holes and delegate to ReapplyRules.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Properties;

using BlastContext = Galmevo.CommonDesign.BlastContext;


namespace Galmevo.SPCommon
{
	public partial class SPBlast : SPBaseBlast
	{
		#region Polyline tools

		/// <summary>
		/// Adds holes along selected polyline.
		/// </summary>
		public override void AddHolesAlongSelectedLines()
		{
			// After the loop, pSelected holds the last selected entity cast to a polyline, or null
			// if that entity is not a polyline.
			PolylineClass pSelected = null;
			foreach (BaseEntity entity in Selected())
			{
				pSelected = entity as PolylineClass;
			}

			// Together with the count test, this lets through only a single selected polyline that
			// is not of the Polydesign type.
			if (SelectionCount != 1 || pSelected == null || pSelected.PolylineType == PolylineClassType.Polydesign)
			{
				XtraMessageBox.Show(StrResources.stYouMustSelectOnePolyline);
				return;
			}

			IHoleDesignData hd;
			if (!GetHoleDesignData(out hd, false))
				return;

			// Spacing starts from the design data; the dialog may change it, along with the other
			// ref values initialised below.
			double spacing = ((HoleDesignData)hd).Spacing;
			double relHeight = 0.0;
			bool stem = false, toe = false, even=false, multi = false;
			// Drilling to the right is offered only when holes are not drilled from the bench to the
			// floor surface.
			bool checkEvenSpacing = !(((HoleDesignData)hd).DrillFromBench && ((HoleDesignData)hd).DrillMethod == DrillingMethodType.DrillToFloor);
			// Holes are added only if the dialog returns true; on cancel nothing changes and no
			// undo entry is made.
			if (frmAddHolesToLine.Execute(AppUtils.MainForm, pSelected, ref spacing, 
				ref relHeight, ref stem, ref toe, ref even, ref multi, checkEvenSpacing))
			{
				AddHolesAlongSelectedLines(hd, pSelected, spacing, relHeight, stem, toe, even, multi);
			}
		}

		#endregion

		#region Edit tools

		/// <summary>
		/// Creates holes along each selected line with 2 nodes
		/// </summary>
		public void CreateHolesFromLines()
		{
			// Only two-node lines qualify. If at least one such line exists, lines with other node
			// counts are skipped without a message.
			var lines = Selected().OfType<PolylineClass>().Where(x => x.CoordsList.Count == 2).ToList();
			if (lines.Count == 0)
			{
				XtraMessageBox.Show(StrResources.stYouMustSelectLinesOfTwoPoints);
				return;
			}

			IHoleDesignData holeData;
			if (!GetHoleDesignData(out holeData, false))
				return;

			// A single transaction spans all lines, so one undo removes every hole created here.
			UndoManager.BeginTransaction(StrResources.stCreateHolesFromLines);
			foreach (PolylineClass line in lines)
			{
				// get highest z
				if (line.CoordsList[0].Z > line.CoordsList[1].Z)
				{
					// The endpoint with the greater Z is passed first. For Z values of 12 and 5,
					// node 0 goes first; when both Z values are equal, the else branch passes node
					// 1 first.
					AddHole(line.CoordsList[0], line.CoordsList[1], holeData, Guid.NewGuid());
				}
				else
				{
					AddHole(line.CoordsList[1], line.CoordsList[0], holeData, Guid.NewGuid());
				}
			}
			UndoManager.CommitTransaction();
		}


		#region Reapply Rules

		/// <summary>
		/// Resolves each imported Cosmos id to the first SPHole with a matching CosmosGuid and
		/// reapplies rules to those holes with manual holes included. Ids with no matching hole are
		/// ignored, and the out counters are discarded.
		/// </summary>
		public void ReapplyRulesCosmosDisableRules(NotifyHolesImported holeImportResult)
        {
			var holesWithReapplyWithoutManualRules = new List<SPHole>();

			// Each id scans all holes. An id listed twice adds the same hole twice, so that hole
			// is then processed twice.
			foreach (var externalCosmosId in holeImportResult.HolesWithDisableRulesTrueIds)
			{
				var targetHole = Holes().OfType<SPHole>().FirstOrDefault(x => x.CosmosGuid == externalCosmosId);
				if (targetHole != null)
				{
					holesWithReapplyWithoutManualRules.Add(targetHole);
				}
			}

			if(holesWithReapplyWithoutManualRules.Count > 0 )
            {
				ReapplyRules(holesWithReapplyWithoutManualRules, true, out int holeCount, out int successCount, out int initCount, out int unprogrammedEBSInitCount); 
			}
		}

		/// <summary>
		/// Works the same way as the disable-rules entry point, but takes its ids from the holes
		/// that received new measurements.
		/// </summary>
		public void ReapplyRulesCosmosNewMeasurements(NotifyHolesImported holeImportResult)
		{
			var holesWithNewMeasurements = new List<SPHole>();

			foreach (var externalCosmosId in holeImportResult.HolesReceiveMeasurement)
			{
				var targetHole = Holes().OfType<SPHole>().FirstOrDefault(x => x.CosmosGuid == externalCosmosId);
				if (targetHole != null)
				{
                    holesWithNewMeasurements.Add(targetHole);
				}
			}

			if (holesWithNewMeasurements.Count > 0)
			{
				ReapplyRules(holesWithNewMeasurements, true, out int holeCount, out int successCount, out int initCount, out int unprogrammedEBSInitCount);
			}
		}

		/// <summary>
		/// Narrows the selection to its SPHole nodes and forwards every argument unchanged.
		/// </summary>
		public void ReapplyRules(ItemSelection itemSelection, bool inclManualHoles, out int holeCount, out int successCount, out int initCount, out int unprogrammedEBSInitCount)
		{
			ReapplyRules(NodesOfType<SPHole>(itemSelection), inclManualHoles, out holeCount, out successCount, out initCount, out unprogrammedEBSInitCount);
		}

		#endregion Reapply Rules


		#endregion

		#region Design tools

		/// <summary>
		/// Applies a list of loading rules on the given holes.
		/// </summary>
		/// <param name="holes"></param>
		/// <param name="inclManualHoles"></param>
		/// <param name="holeCount">Total number of holes the command is applied to </param>
		/// <param name="successCount">Number of given holes that had loading rules applied</param>
		/// <param name="initCount">Number of given holes that had init rules applied</param>
		public void ReapplyRules(IEnumerable<SPHole> holes, bool inclManualHoles, out int holeCount, out int successCount, out int initCount, out int unprogrammedEBSInitCount)
		{
			// The counters are zeroed before the EBS check so that an early return reports zero
			// holes.
			holeCount = 0;
			successCount = 0;
			unprogrammedEBSInitCount = 0;
			initCount = 0;

			// If this check declines, the method returns before any transaction is opened, leaving
			// nothing to abort.
			if (!SPHole.ContinueAfterEBSLoggingCheck(holes))
				return;

			bool mixed = false;

			UndoManager.BeginTransaction(StrResources.stReapplyLoadingRules);
			foreach (SPHole hole in holes)
			{
				// Manually edited holes are skipped unless inclManualHoles is true, and undrilled
				// holes are always skipped. Skipped holes do not count towards holeCount.
				if (!(inclManualHoles || !hole.Loading.ManuallyEditted))
					continue;
				if (hole.NotDrilled)
					continue;

				// The hole is marked before it is emptied so that undo restores the loading it had
				// before the command.
				UndoManager.MarkForEditUndo(hole);
				// The hole is emptied before the rules run, so when ApplyRules returns false the
				// hole stays empty but is still counted and invalidated below.
				hole.EmptyHole(true, inclManualHoles);
				bool ldSuccess, initSuccess;
				if (LoadingRules.ApplyRules(hole.Loading, hole, true, true, out ldSuccess, out initSuccess))
				{
					hole.LoadingTemplate.EmptyHole();
					hole.CheckForValidLoadingElseClear(true);
					if (hole.UseBackfill)
					{
						hole.Loading.RemoveExcessBackfill(BlastContext.Context.SPDesignData.GetBackfillTolerance(hole.HoleType));
					}

					// Restoring initiator times comes after the rules have rebuilt the loading,
					// and SetUnassignedTimes then fills whatever is left without a time.
					hole.RestoreInitiatorTimes();
					hole.SetUnassignedTimes();
					hole.MakeSnapshot(HoleUpdateSource.RulesLoading, null, null, null, false);

					if (ldSuccess)
						successCount++;
					if (initSuccess)
						initCount++;
					// Counts the EBS init points whose program time equals EBS_UNDEF_TIME. For
					// example, a hole with three EBS points, two of them undefined, adds 2.
					if (hole.HasSavedInitatorTimes)
						unprogrammedEBSInitCount += hole.InitPoints.Where(x => x.EBS).Where(x => x.InitPt.ProgramTime == ISResource.EBS_UNDEF_TIME).Count();
				}
				// holeCount includes every hole that passed the filters, whether or not ApplyRules
				// succeeded.
				holeCount++;
				hole.UpdateGolddetsAfterEdit(true);
				hole.CalcInholeTiming();
				hole.Invalidate(SPInvalidationSet.INVLD_TIMING);
				hole.Invalidate(SPInvalidationSet.INVLD_HOLEDATA);
				hole.InvalidateDisplay();

				if (hole.Loading.ContainsMixedInitModes())
				{
					mixed = true;
				}
			}

			// The transaction is committed only when at least one hole was processed; otherwise it
			// is aborted so that no empty undo step remains.
			if (holeCount > 0)
			{
				UndoManager.CommitTransaction();

				Invalidate(SPInvalidationSet.INVLD_HOLEDATA);
				Invalidate(SPInvalidationSet.INVLD_TIMING);
				IsDirty = true;
			}
			else
				UndoManager.AbortTransaction();

			if (mixed)
			{
				NotificationMgr.PostNotification(new NotificationInformWarning(StrResources.stMixedEBSWarn));
			}
		}

		#region Apply Rules

		/// <summary>
		/// Applies the initiation rules.
		/// </summary>
		/// <param name="itemSelection">The selection.</param>
		public override void ApplyInitRules(ItemSelection itemSelection, out int holeCount, out int successCount, out int unprogrammedEBSInitCount, bool provUndo)
		{
			holeCount = 0;
			successCount = 0;
			unprogrammedEBSInitCount = 0;

			bool mixed = false;

			var holes = NodesOfType<SPHole>(itemSelection);

			foreach (SPHole hole in holes)
			{
				// Holes with logged EBS data are skipped entirely and are not included in
				// holeCount.
				if (hole.HasEBSLogged())
					continue;

				if (provUndo)
					UndoManager.MarkForEditUndo(hole);

				// Times are cleared before the rules run and restored after a successful run. This
				// call passes false as the third ApplyRules argument, where the other commands
				// pass true.
				hole.ClearInitiatorTimes();
				bool ldSuccess, initSuccess;
				if (LoadingRules.ApplyRules(hole.Loading, hole, false, true, out ldSuccess, out initSuccess))
				{
					hole.RestoreInitiatorTimes();
					hole.SetUnassignedTimes();
					hole.CalcInholeTiming();
					hole.Invalidate(SPInvalidationSet.INVLD_TIMING);
					hole.Invalidate(SPInvalidationSet.INVLD_HOLEDATA);
					hole.InvalidateDisplay();

					hole.MakeSnapshot(HoleUpdateSource.RulesLoading, null, null, null, false);

					hole.UpdateGolddetsAfterEdit(provUndo);

					// successCount follows the return value of ApplyRules, not initSuccess.
					successCount++;
					if (hole.HasSavedInitatorTimes)
						unprogrammedEBSInitCount += hole.InitPoints.Where(x => x.EBS).Where(x => x.InitPt.ProgramTime == ISResource.EBS_UNDEF_TIME).Count();
				}

				if (hole.Loading.ContainsMixedInitModes())
				{
					mixed = true;
				}

				holeCount++;
			}

			// Besides hole data and timing, the layers are also invalidated when any hole
			// succeeded.
			if (successCount > 0)
			{
				IsDirty = true;
				Invalidate(SPInvalidationSet.INVLD_HOLEDATA);
				Invalidate(SPInvalidationSet.INVLD_TIMING);
				Invalidate(SPInvalidationSet.INVLD_LAYERS);
			}

			if (mixed)
			{
				NotificationMgr.PostNotification(new NotificationInformWarning(StrResources.stMixedEBSWarn));
			}
		}

		/// <summary>
		/// Applies the rules.
		/// </summary>
		/// <param name="itemSelection">The selection.</param>
		public override void ApplyRules(ItemSelection itemSelection, out int holeCount, out int successLoading, out int successInitiating, out int unprogrammedEBSInitCount, bool provUndo)
		{
			holeCount = 0;
			successLoading = 0;
			successInitiating = 0;
			unprogrammedEBSInitCount = 0;

			bool mixed = false;

			var holes = NodesOfType<SPHole>(itemSelection);

			foreach (SPHole hole in holes)
			{
				// Rules run only on holes that are empty, not manually edited and drilled. Other
				// holes still count towards holeCount and the mixed check below.
				if (hole.Loading.IsEmpty && !hole.Loading.ManuallyEditted && !hole.NotDrilled)
				{
					if (provUndo)
						UndoManager.MarkForEditUndo(hole);
					bool ldSuccess, initSuccess;
					if (LoadingRules.ApplyRules(hole.Loading, hole, true, true, out ldSuccess, out initSuccess))
					{
						hole.LoadingTemplate.EmptyHole();
						// Here the detector update runs before the backfill trim, whereas
						// ReapplyRules runs it after the loop body's rule steps.
						hole.CheckForValidLoadingElseClear(provUndo);
						hole.UpdateGolddetsAfterEdit(provUndo);
						if (hole.UseBackfill)
						{
							hole.Loading.RemoveExcessBackfill(BlastContext.Context.SPDesignData.GetBackfillTolerance(hole.HoleType));
						}

						hole.RestoreInitiatorTimes();
						hole.SetUnassignedTimes();
						hole.CalcInholeTiming();
						hole.Invalidate(SPInvalidationSet.INVLD_TIMING);
						hole.InvalidateDisplay();

						hole.MakeSnapshot(HoleUpdateSource.RulesLoading, null, null, null, false);

						if (ldSuccess)
							successLoading++;
						if (initSuccess)
							successInitiating++;

						if (hole.HasSavedInitatorTimes)
							unprogrammedEBSInitCount += hole.InitPoints.Where(x => x.EBS).Where(x => x.InitPt.ProgramTime == ISResource.EBS_UNDEF_TIME).Count();
					}
				}

				if (hole.Loading.ContainsMixedInitModes())
				{
					mixed = true;
				}
				holeCount++;
			}

			// Blast state changes if either counter is positive, and this path also invalidates
			// quantities.
			if ((successLoading + successInitiating) > 0)
			{
				IsDirty = true;
				Invalidate(SPInvalidationSet.INVLD_HOLEDATA);
				Invalidate(SPInvalidationSet.INVLD_TIMING);
				Invalidate(SPInvalidationSet.INVLD_LAYERS);
				Invalidate(SPInvalidationSet.INVLD_QUANTITIES);
			}

			if (mixed)
			{
				NotificationMgr.PostNotification(new NotificationInformWarning(StrResources.stMixedEBSWarn));
			}
		}

		/// <summary>
		/// Applies loading only rules
		/// </summary>
		/// <param name="holes"></param>
		/// <param name="holeCount"></param>
		/// <param name="successCount"></param>
		/// <param name="provUndo"></param>
		public override void ApplyLoadingRules(IEnumerable<BaseHole> holes, out int holeCount, out int successCount, out int unprogrammedEBSInitCount, bool provUndo)
		{
			holeCount = 0;
			successCount = 0;
			unprogrammedEBSInitCount = 0;
			bool mixed = false;

			// A null or empty holes argument leaves every counter at zero and posts nothing.
			var blastHoles = holes?.OfType<SPHole>();
			if (blastHoles != null && blastHoles.Any())
			{
				foreach (SPHole hole in blastHoles)
				{
					if (hole.NotDrilled)
						continue;

					// Holes that already carry actual charging data keep their loading but are
					// still counted. In this method provUndo is used only by the validity check
					// and the detector update.
					if (!hole.HasActualChargingData(null))
					{
						// Unlike ReapplyRules, the hole is not emptied before the rules are
						// applied.
						if (LoadingRules.ApplyRules(hole.Loading, hole, true, true, out bool ldSuccess, out bool initSuccess))
						{
							hole.LoadingTemplate.EmptyHole();
							hole.CheckForValidLoadingElseClear(provUndo);
							if (hole.UseBackfill)
							{
								hole.Loading.RemoveExcessBackfill(BlastContext.Context.SPDesignData.GetBackfillTolerance(hole.HoleType));
							}

							hole.RestoreInitiatorTimes();
							hole.UpdateGolddetsAfterEdit(provUndo);

							hole.SetUnassignedTimes();
							hole.Invalidate(SPInvalidationSet.INVLD_TIMING);
							hole.InvalidateDisplay();
							successCount++;
							if (hole.HasSavedInitatorTimes)
								unprogrammedEBSInitCount += hole.InitPoints.Where(x => x.EBS).Where(x => x.InitPt.ProgramTime == ISResource.EBS_UNDEF_TIME).Count();
						}
					}

					if (hole.Loading.ContainsMixedInitModes())
					{
						mixed = true;
					}

					holeCount++;
				}

				// The blast is marked dirty and invalidated only when at least one hole succeeded.
				if (successCount > 0)
				{
					IsDirty = true;
					Invalidate(SPInvalidationSet.INVLD_HOLEDATA);
					Invalidate(SPInvalidationSet.INVLD_TIMING);
				}

				if (mixed)
				{
					NotificationMgr.PostNotification(new NotificationInformWarning(StrResources.stMixedEBSWarn));
				}
			}
		}

		#endregion Apply Rules

		#endregion

		#region Export Data

		/// <summary>
		/// Writes the timing linked list.
		/// </summary>
		/// <param name="aStream">Memory stream to write</param>
		/// <param name="totalNodes">Total number of nodes</param>
		/// <param name="totalCharges">Total number of charges</param>
		/// <param name="useScales">Include scale points</param>
		/// <param name="aFormat">The file format</param>
		public void WriteTimingLinkedList(out MemoryStream aStream, out int totalNodes, out int totalCharges, bool useScales, int aFormat, bool errorIfMissingAFiringEvent = true, bool useActuals = false)
		{
			// The text is built first and then UTF-8 encoded into a new stream, whose position is
			// set to 0 so that the caller reads from the start.
			string resultData = WriteTimingLinkedList(out totalNodes, out totalCharges, useScales, aFormat, errorIfMissingAFiringEvent, useActuals);
			aStream = new MemoryStream(Encoding.UTF8.GetBytes(resultData));
			aStream.Position = 0;
		}

		/// <summary>
		/// Writes the timing linked list.
		/// </summary>
		/// <param name="totalNodes">Total number of nodes</param>
		/// <param name="totalCharges">Total number of charges</param>
		/// <param name="useScales">Include scale points</param>
		/// <param name="aFormat">The file format</param>
		public string WriteTimingLinkedList(out int totalNodes, out int totalCharges, bool useScales, int aFormat, bool errorIfMissingAFiringEvent = true, bool useActuals = false)
		{
			// Exports only nodes available for vibration models under the design state, or under
			// design and actuals when useActuals is true. ToList takes a snapshot before writing.
			return WriteTimingLinkedList(_Nodes.Where(x => x.IsAvailableForVibModels(useActuals ? DesignStateType.DesignAndActuals : DesignStateType.Design)).ToList(), out totalNodes, out totalCharges, useScales, aFormat, errorIfMissingAFiringEvent, useActuals);
		}

		#endregion Export
	}
}
