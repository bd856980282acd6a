/*
 * Wraps a DevExpress GridView so its cells can be read as the text the grid displays, either
 * column by column through DisplayColumn or row by row through DisplayRow, and optionally
 * converted back to each column's data type. Both wrappers hold the owning GridViewDisplayValues
 * and read the grid on every access, so they reflect the grid's state at read time rather than
 * when the wrapper was made. Every read passes the display text through the owner's optional
 * PreprocessValue callback first. Typed reads then hand that text to the owner's GetTypedValue,
 * which picks a parser from the column's type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Galmevo.SPCommon
{
    public class GridViewDisplayValues
    {
        public GridViewDisplayValues(GridView gridView, Func<string, GridColumn, string> PreprocessValue = null)
        {
            GridView = gridView ?? throw new ArgumentNullException(nameof(gridView));
            // A null callback is allowed. Readers check for it on each read, so setting the
            // property later changes every later read from DisplayColumn and DisplayRow objects
            // that already exist.
            this.PreprocessValue = PreprocessValue;
        }

        /// <summary>
        /// Counts visible columns only; hidden columns are skipped throughout this class, and
        /// column indexes elsewhere refer to this visible order.
        /// </summary>
        public int ColumnCount => GridView.VisibleColumns.Count;
        public GridView GridView { get; private set; }
        public Func<string, GridColumn, string> PreprocessValue { get; set; }
        public int RowCount => GridView.RowCount;



        public IReadOnlyList<DisplayColumn> Columns()
        {
            // Builds the list of wrappers for the visible columns at call time; a wrapper reads no
            // cell until asked.
            var columns = GridView.VisibleColumns.Select(x => new DisplayColumn(this, x)).ToList().AsReadOnly();

            return columns;
        }

        public IReadOnlyList<DisplayRow> Rows(bool selectedRowsOnly = false)
        {
            var rows = new List<DisplayRow>();

            // Indexes 0 to RowCount - 1 are used directly as row handles. Each DisplayRow stores
            // only its handle, so the list records which rows matched when this was called, while
            // cell text is read later.
            for (int i = 0; i < GridView.RowCount; i++)
            {
                if (!selectedRowsOnly || GridView.IsRowSelected(i))
                {
                    rows.Add(new DisplayRow(this, i));
                }
            }

            var output = rows.AsReadOnly();

            return output;
        }

        /// <summary>
        /// Converts display text to the given type, working on T when the type is
        /// Nullable&lt;T&gt;. Types not listed fall through to returning the text unchanged, so
        /// string columns get the text back.
        /// </summary>
        private object GetTypedValue(string value, Type type)
        {
            var underlyingType = Nullable.GetUnderlyingType(type) ?? type;

            // Empty text counts as missing only for nullable types. For a non-nullable type it
            // goes on to the parsers, where the Parse calls throw FormatException on it.
            if (value == null || (value.Length == 0 && underlyingType != type))
            {
                // When type is Nullable<T>, a null or empty value gives a null of that type.
                if (underlyingType != type)
                {
                    // Activator.CreateInstance of a Nullable<T> gives null once boxed, so int?
                    // with "" or null returns null.
                    return Activator.CreateInstance(type);
                }
                else
                {
                    // For reference types such as string this returns null.
                    return Convert.ChangeType(null, type);
                }
            }

            if (underlyingType == typeof(bool))
            {
                // Check-box cells display these words rather than True and False, so they are
                // mapped first; bool.Parse accepts True or False in any letter case and throws on
                // anything else.
                if (value == "Unchecked") value = "False";
                else if (value == "Checked") value = "True";

                return bool.Parse(value);
            }

            if (underlyingType == typeof(byte))
            {
                return byte.Parse(value);
            }

            if (underlyingType == typeof(char))
            {
                return char.Parse(value);
            }

            if (underlyingType == typeof(DateTime))
            {
                // Like the numeric parsers below, this uses the current culture and throws
                // FormatException on text it cannot read, such as a value shown with a custom
                // format or a symbol.
                return DateTime.Parse(value);
            }

            if (underlyingType == typeof(decimal))
            {
                return decimal.Parse(value);
            }

            if (underlyingType == typeof(double))
            {
                return double.Parse(value);
            }

            if (underlyingType == typeof(float))
            {
                return float.Parse(value);
            }

            if (underlyingType == typeof(int))
            {
                // Unlike the other types, int falls back to returning the text itself when parsing
                // fails. For example, "1,234" is rejected by int.TryParse's default integer style,
                // so the string "1,234" comes back instead of a number, and callers must expect
                // either type.
                if (int.TryParse(value, out int result))
                {
                    return result;
                }
                else
                {
                    return value;
                }                
            }

            if (underlyingType == typeof(long))
            {
                return long.Parse(value);
            }

            if (underlyingType == typeof(sbyte))
            {
                return sbyte.Parse(value);
            }

            if (underlyingType == typeof(short))
            {
                return short.Parse(value);
            }

            if (underlyingType == typeof(uint))
            {
                return uint.Parse(value);
            }

            if (underlyingType == typeof(ulong))
            {
                return ulong.Parse(value);
            }

            if (underlyingType == typeof(ushort))
            {
                return ushort.Parse(value);
            }
            return value;
        }

        /// <summary>
        /// Column-oriented view: indexing by row handle gives one cell's text, and enumeration
        /// walks handles 0 to RowCount - 1, yielding either strings or typed objects.
        /// </summary>
        public class DisplayColumn : IEnumerable<string>, IEnumerable<object>
        {
            public DisplayColumn(GridViewDisplayValues owner, GridColumn column)
            {
                Owner = owner ?? throw new ArgumentNullException(nameof(owner));
                Column = column ?? throw new ArgumentNullException(nameof(column));
            }

            public GridView GridView => Owner.GridView;

            public GridColumn Column { get; private set; }

            public string Caption => Column.Caption;

            public string FieldName => Column.FieldName;

            public Type DataType => Column.ColumnType;

            protected GridViewDisplayValues Owner { get; private set; }

            public string this[int rowHandle] => GetValue(rowHandle);

            public string GetValue(int rowHandle)
            {
                // Guards the indexer and single reads. The enumerators skip this check because
                // their loop stays within 0 to RowCount - 1.
                if (!GridView.IsValidRowHandle(rowHandle))
                {
                    throw new ArgumentOutOfRangeException(nameof(rowHandle), "The value is not a row handle for the current GridView.");
                }

                var value = GetValueInternal(rowHandle);

                return value;
            }

            public IEnumerable<string> GetValues(bool selectedRowsOnly = false)
            {
                // The iterator runs lazily, so RowCount and the selection are read as enumeration
                // proceeds, not when GetValues is called.
                for (int rowHandle = 0; rowHandle < GridView.RowCount; rowHandle++)
                {
                    if (!selectedRowsOnly || GridView.IsRowSelected(rowHandle))
                    {
                        var value = GetValueInternal(rowHandle);

                        yield return value;
                    }
                }
            }

            public object GetTypedValue(int rowHandle)
            {
                if (!GridView.IsValidRowHandle(rowHandle))
                {
                    throw new ArgumentOutOfRangeException(nameof(rowHandle), "The value is not a row handle for the current GridView.");
                }

                var value = GetTypedValueInternal(rowHandle);

                return value;
            }

            public IEnumerable<object> GetTypedValues(bool selectedRowsOnly = false)
            {
                for (int rowHandle = 0; rowHandle < GridView.RowCount; rowHandle++)
                {
                    if (!selectedRowsOnly || GridView.IsRowSelected(rowHandle))
                    {
                        var value = GetTypedValueInternal(rowHandle);

                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Enumerating through IEnumerable&lt;string&gt; or the non-generic interface gives
            /// display text; enumerating through IEnumerable&lt;object&gt; gives typed values.
            /// </summary>
            IEnumerator<string> IEnumerable<string>.GetEnumerator()
            {
                return GetValues()?.GetEnumerator();
            }

            IEnumerator<object> IEnumerable<object>.GetEnumerator()
            {
                return GetTypedValues()?.GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetValues()?.GetEnumerator();
            }

            private string GetValueInternal(int rowHandle)
            {
                var value = GridView.GetRowCellDisplayText(rowHandle, Column);

                // The callback receives the display text and the column, and its result replaces
                // the text for both string and typed reads.
                if (Owner.PreprocessValue != null)
                {
                    value = Owner.PreprocessValue(value, Column);
                }

                return value;
            }

            private object GetTypedValueInternal(int rowHandle)
            {
                var value = GetValueInternal(rowHandle);
                // The type comes from the column's data, while the text comes from display
                // formatting and PreprocessValue. Conversion therefore succeeds only when the
                // shown text is something that type's parser accepts.
                var typedValue = Owner.GetTypedValue(value, DataType);

                return typedValue;
            }
        }

        /// <summary>
        /// Row-oriented view over one row handle, which is checked once at construction; columns
        /// are addressed by visible index or by field name.
        /// </summary>
        public class DisplayRow : IEnumerable<string>, IEnumerable<object>
        {
            public DisplayRow(GridViewDisplayValues owner, int rowHandle)
            {
                Owner = owner ?? throw new ArgumentNullException(nameof(owner));

                // Owner must be assigned before this check because the GridView property reads
                // through Owner.
                if (!GridView.IsValidRowHandle(rowHandle))
                {
                    throw new ArgumentException("The value is not a valid row handle for the current GridView.", nameof(rowHandle));
                }

                RowHandle = rowHandle;
            }

            public GridView GridView => Owner.GridView;
            public int RowHandle { get; private set; }
            protected GridViewDisplayValues Owner { get; private set; }

            public string this[int columnIndex] => GetValue(columnIndex);
            public string this[string fieldName] => GetValue(fieldName);

            public string GetValue(int columnIndex)
            {
                var column = GetGridColumn(columnIndex);
                var value = GetValueInternal(column);

                return value;
            }

            public string GetValue(string fieldName)
            {
                var column = GetGridColumn(fieldName);
                var value = GetValueInternal(column);

                return value;
            }

            public IEnumerable<string> GetValues()
            {
                // VisibleColumns.Count is reread at each step, so columns shown or hidden during
                // enumeration change what is yielded.
                for (int columnIndex = 0; columnIndex < GridView.VisibleColumns.Count; columnIndex++)
                {
                    var column = GridView.VisibleColumns[columnIndex];
                    var value = GetValueInternal(column);

                    yield return value;
                }
            }

            public object GetTypedValue(int columnIndex)
            {
                var column = GetGridColumn(columnIndex);
                var value = GetTypedValueInternal(column);

                return value;
            }

            public object GetTypedValue(string fieldName)
            {
                var column = GetGridColumn(fieldName);
                var value = GetTypedValueInternal(column);

                return value;
            }

            public IEnumerable<object> GetTypedValues()
            {
                for (int columnIndex = 0; columnIndex < GridView.VisibleColumns.Count; columnIndex++)
                {
                    var column = GridView.VisibleColumns[columnIndex];
                    var value = GetTypedValueInternal(column);

                    yield return value;
                }
            }

            IEnumerator<string> IEnumerable<string>.GetEnumerator()
            {
                return GetValues()?.GetEnumerator();
            }

            IEnumerator<object> IEnumerable<object>.GetEnumerator()
            {
                return GetTypedValues()?.GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetValues()?.GetEnumerator();
            }

            private GridColumn GetGridColumn(int columnIndex)
            {
                // GetVisibleColumn gives null for an index outside the visible columns, and that
                // null is turned into an ArgumentOutOfRangeException.
                var column = GridView.GetVisibleColumn(columnIndex) ?? throw new ArgumentOutOfRangeException(nameof(columnIndex), "The value is not a valid column index for the current GridView.");

                return column;
            }

            private GridColumn GetGridColumn(string fieldName)
            {
                // Matches FieldName exactly (ordinal and case-sensitive) among visible columns
                // only. If two visible columns share a field name, the first in visible order
                // wins. A hidden column's field name is rejected.
                var column = GridView.VisibleColumns.FirstOrDefault(x => string.Equals(x.FieldName, fieldName)) ?? throw new ArgumentException("The value is not a valid field name for a column of the current GridView.", nameof(fieldName));

                return column;
            }

            private string GetValueInternal(GridColumn column)
            {
                var value = GridView.GetRowCellDisplayText(RowHandle, column);

                if (Owner.PreprocessValue != null)
                {
                    value = Owner.PreprocessValue(value, column);
                }

                return value;
            }

            private object GetTypedValueInternal(GridColumn column)
            {
                var value = GetValueInternal(column);
                // Same conversion path as DisplayColumn, using this column's ColumnType.
                var typedValue = Owner.GetTypedValue(value, column.ColumnType);

                return typedValue;
            }
        }
    }
}
