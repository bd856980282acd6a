/*
 * Keeps a preferred position for every column of a DevExpress GridView and reapplies it whenever
 * columns are shown or hidden, so a column that returns takes its remembered place. The ordering
 * is built only at construction or by SetVisibleOrdering, so columns added to the view later are
 * not in it. Show, Hide and SetVisibility change Visible inside BeginUpdate/EndUpdate. They then
 * write each visible column's slot number into its VisibleIndex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace Galmevo.WinForms
{
    public class GridViewColumnVisibilityManager
    {
        /// <summary>
        /// The key is the slot number (0, 1, 2, ...) and the value is the column holding that slot.
        /// Hidden columns keep their slots too.
        /// </summary>
        private Dictionary<int, GridColumn> visibleOrdering;

        public GridViewColumnVisibilityManager(GridView gridView)
        {
            if (gridView == null)
                throw new ArgumentNullException(nameof(gridView));

            GridView = gridView;
            // Takes the grid's current column order as the preferred order.
            SetVisibleOrderingFromGridView();
        }

        public GridViewColumnVisibilityManager(GridView gridView, params GridColumn[] columns) : this(gridView, (IEnumerable<GridColumn>)columns) { }
        public GridViewColumnVisibilityManager(GridView gridView, IEnumerable<GridColumn> columns)
        {
            if (gridView == null)
                throw new ArgumentNullException(nameof(gridView));

            GridView = gridView;
            SetVisibleOrdering(columns);
        }

        public IEnumerable<GridColumn> AllColumns => visibleOrdering.Values;
        public GridView GridView { get; }
        /// <summary>
        /// Returns a list built at the time of the call, not a live view.
        /// </summary>
        public IEnumerable<GridColumn> VisibleColumns => visibleOrdering.Values.Where(x => x.Visible).ToList();

        public void Hide(params GridColumn[] columns) { Hide((IEnumerable<GridColumn>)columns); }
        public void Hide(IEnumerable<GridColumn> columns)
        {
            // Drops nulls, columns of other views and columns that are already hidden, so the grid
            // is not updated when no column changes.
            var columnsToSetVisible = columns?
                .Where(x => x != null)
                .Where(x => x.View == GridView)
                .Where(x => x.Visible).ToList();
            if (columnsToSetVisible != null && columnsToSetVisible.Any())
            {
                GridView.BeginUpdate();

                columnsToSetVisible.ForEach(x =>
                {
                    x.Visible = false;
                });
                ApplyVisibleOrdering();

                GridView.EndUpdate();
            }
        }

        public void SetVisibleOrdering(params GridColumn[] columns) { SetVisibleOrdering((IEnumerable<GridColumn>)columns); }
        public void SetVisibleOrdering(IEnumerable<GridColumn> columns)
        {
            // Throws ArgumentNullException if the list is null or empty after filtering. This also
            // happens when columns are given but none of them belongs to this view.
            columns = columns?.Where(x => x != null).Where(x => x.View == GridView).ToList();
            if (columns == null || !columns.Any())
                throw new ArgumentNullException(nameof(columns));

            // The given columns take the first slots, in the order given. The view's other columns
            // follow in the order OrderColumns sorts them. A column given twice takes two slots.
            visibleOrdering = columns.Concat(OrderColumns(((ColumnView)GridView).Columns.Except(columns)))
                .Select((x, i) => new { Column = x, VisibleIndex = i })
                .ToDictionary(x => x.VisibleIndex, x => x.Column);
        }
        public void SetVisibleOrderingFromGridView()
        {
            visibleOrdering = OrderColumns(((ColumnView)GridView).Columns)
                .Select((x, i) => new { Column = x, VisibleIndex = i })
                .ToDictionary(x => x.VisibleIndex, x => x.Column);
        }

        public void SetVisibility(params Tuple<GridColumn, bool>[] columnsWithVisibleState) { SetVisibility((IEnumerable<Tuple<GridColumn, bool>>)columnsWithVisibleState); }
        public void SetVisibility(IEnumerable<Tuple<GridColumn, bool>> columnsWithVisibleState)
        {
            var columns = columnsWithVisibleState?
                .Where(x => x.Item1 != null)
                .Where(x => x.Item1.View == GridView)
                .Where(x => x.Item1.Visible != x.Item2).ToList();
            // This guard tests the argument, not the filtered list. A non-empty argument therefore
            // still runs the update and reapplies the ordering even when no column changes.
            if (columnsWithVisibleState != null && columnsWithVisibleState.Any())
            {
                GridView.BeginUpdate();

                columns.ForEach(x =>
                {
                    x.Item1.Visible = x.Item2;
                });
                ApplyVisibleOrdering();

                GridView.EndUpdate();
            }
        }

        public void Show(params GridColumn[] columns) { Show((IEnumerable<GridColumn>)columns); }
        public void Show(IEnumerable<GridColumn> columns)
        {
            var columnsToSetVisible = columns?
                .Where(x => x != null)
                .Where(x => x.View == GridView)
                .Where(x => !x.Visible).ToList();
            if (columnsToSetVisible != null && columnsToSetVisible.Any())
            {
                GridView.BeginUpdate();

                columnsToSetVisible.ForEach(x =>
                {
                    x.Visible = true;
                });
                ApplyVisibleOrdering();

                GridView.EndUpdate();
            }
        }

        private void ApplyVisibleOrdering()
        {
            foreach (var i in visibleOrdering.Keys)
            {
                var x = visibleOrdering[i];
                // Skipping hidden columns lets them keep their slot without becoming visible.
                if (x.Visible)
                {
                    x.VisibleIndex = i;
                }
            }
        }

        /// <summary>
        /// false sorts before true, so hidden columns (VisibleIndex below 0) come first. Visible
        /// columns follow by VisibleIndex, with AbsoluteIndex breaking ties. Example: A visible at
        /// 1, B hidden and C visible at 0 give B, C, A in slots 0, 1, 2.
        /// </summary>
        private IEnumerable<GridColumn> OrderColumns(IEnumerable<GridColumn> columns) =>
            columns?
                .OrderBy(x => x.VisibleIndex >= 0)
                .ThenBy(x => x.VisibleIndex)
                .ThenBy(x => x.AbsoluteIndex)
                .ToList();
    }
}
