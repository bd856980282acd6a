/*
 * Adds entry points that wrap a GridView in GridViewDisplayValues and copy its displayed cells
 * into a DataTable with typed columns. DisplayValues and ToDataTable both pass a null input
 * through as null, so a chained call on a null grid yields null instead of throwing.
 */
using System.Data;
using System.Linq;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Galmevo.SPCommon
{
    public static class GridViewDisplayValuesExtensions
    {
        public static GridViewDisplayValues DisplayValues(this GridView gridView, System.Func<string, GridColumn, string> PreprocessValue = null)
        {
            var values = gridView == null ? null : new GridViewDisplayValues(gridView, PreprocessValue);

            return values;
        }

        public static DataTable ToDataTable(this GridViewDisplayValues gridViewDisplayValues, bool selectedRowsOnly = false)
        {
            DataTable dataTable = null;

            if (gridViewDisplayValues != null)
            {
                dataTable = new DataTable();

                var columns = gridViewDisplayValues.Columns().ToList();
                var rows = gridViewDisplayValues.Rows(selectedRowsOnly).ToList();

                foreach (var column in columns)
                {
                    var underlyingType = System.Nullable.GetUnderlyingType(column.DataType) ?? column.DataType;
                    // DataTable columns cannot be Nullable<T>, so the underlying type is used.
                    // FieldName becomes the column name, and a repeated field name makes Add throw
                    // DuplicateNameException.
                    var dataColumn = dataTable.Columns.Add(column.FieldName, underlyingType);

                    dataColumn.Caption = column.Caption;
                }

                foreach (var row in rows)
                {
                    var dataRow = dataTable.NewRow();

                    // The row is added before it is filled; its cells start as DBNull.
                    dataTable.Rows.Add(dataRow);

                    for (int i = 0; i < columns.Count; i++)
                    {
                        // Index i matches both the DataTable column and the visible column because
                        // both come from the same visible order. A null typed value is not
                        // assigned, so that cell stays DBNull.
                        var value = row.GetTypedValue(i);

                        if (value != null)
                        {
                            dataRow[i] = value;
                        }
                    }
                }
            }

            return dataTable;
        }
    }
}
