/*
 * Adjusts the positions of unlocked holes in a blast row by row, asking the given user interface
 * for progress updates and whether to go on. Optimize first marks every hole for undo and clears
 * its optimized flag. It then visits row 0 of every baseline, then row 1, and so on, and
 * OptimizeRow moves each hole within burden limits. Both methods return false as soon as the
 * interface asks to stop; Optimize also returns false when there are no rows.
 */
using System;
using C5;
using Galmevo.CommonDesign;
using Galmevo.SPCommon.Properties;
using Galmevo.EVLibrary;
using QuateLio;

namespace Galmevo.SPCommon.Classes
{
	public class SPBlastOptimizer
	{		
		private SPBlast _Blast;
		private IOptimizerUserInterface _UI;

		public SPBlastOptimizer(SPBlast blast, IOptimizerUserInterface ui)
		{
			_Blast = blast;
			_UI = ui;
		}

		/// <summary>
		/// Rows with an index below rowSplit use the front-row setting, and later rows use the
		/// back-row setting.
		/// </summary>
		private bool OptimizeRow(int rowIndex, BaseRow baseRow, int rowSplit, bool frontRowsToMidPosition, bool backRowsToMidPosition)
		{
			SPRow row = baseRow as SPRow;

			for (int j = 0; j < row.Holes.Count; j++)
			{
				SPHole hole = row.Holes[j] as SPHole;
				if (hole != null && !hole.CollarLocked)
				{
					// update status
					if (!_UI.UpdateStatus(String.Format(StrResources.stBlastOptimizerOptimizeRowProgress, hole.HoleID, row.ID)))
						return false;

					// calculate burden limits
					double center = row.Burden;
					double max, min;
					HoleDesignData holeDesignData = BlastContext.Context.SPDesignData.HoleDefaults[hole.HoleType];
					// The limits keep the default spread around the row burden. With a row burden
					// of 4.0 and defaults of 3.5, max 4.0 and min 3.0, the range becomes 3.5 to
					// 4.5. A row burden of zero or less uses the defaults directly.
					if (center > 0)
					{
						max = center + (holeDesignData.MaxBurden - holeDesignData.Burden);
						min = center - (holeDesignData.Burden - holeDesignData.MinBurden);
					}
					else
					{
						center = holeDesignData.Burden;
						max = holeDesignData.MaxBurden;
						min = holeDesignData.MinBurden;
					}

					// save current position
					T3DVector savCoords = (T3DVector)hole.Coords.Clone();

					// optimize position
					if (rowIndex < rowSplit)
						hole.OptimizePosition(frontRowsToMidPosition, center, max, min);
					else
						hole.OptimizePosition(backRowsToMidPosition, center, max, min);

					if (!_UI.Continue())
						return false;
				}
			}

			return true;
		}

		public bool Optimize(int rowSplit, bool frontRowsToMidPosition, bool backRowsToMidPosition)
		{
			foreach (BaseNode node in _Blast.Nodes)
				if (node is SPHole)
				{
					BlastContext.Context.UndoManager.MarkForEditUndo(node);
					(node as SPHole).PositionOptimized = false;
				}
			if (!_UI.Continue())
				return false;

			// find max number of rows in blast
			int maxRows = 0;
			foreach (BaseBaseline baseLine in this._Blast.Baselines)
			{
				if (baseLine.Rows.Count > maxRows)
					maxRows = baseLine.Rows.Count;
				baseLine.InvalidateDisplay();
			}

			if (maxRows == 0)
				return false;

			// Interleaves baselines by row index, skipping a baseline once its rows run out.
			for (int i = 0; i < maxRows; i++)
			{
				foreach (BaseBaseline baseline in _Blast.Baselines)
				{
					if (i < baseline.Rows.Count)
					{
						if (!OptimizeRow(i, baseline.Rows[i], rowSplit, frontRowsToMidPosition, backRowsToMidPosition))
							return false;
					}
				}
			}

			return true;
		}
	}
}
