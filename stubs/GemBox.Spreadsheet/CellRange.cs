// Stand-in for GemBox.Spreadsheet.CellRange: a worksheet's cells by row and column (both from 0).
using System.Collections.Generic;

namespace GemBox.Spreadsheet
{
    public class CellRange
    {
        private readonly SortedDictionary<int, SortedDictionary<int, ExcelCell>> _Rows = new SortedDictionary<int, SortedDictionary<int, ExcelCell>>();

        public ExcelCell this[int row, int column]
        {
            get
            {
                if (!_Rows.TryGetValue(row, out var cells))
                    _Rows[row] = cells = new SortedDictionary<int, ExcelCell>();
                if (!cells.TryGetValue(column, out var cell))
                    cells[column] = cell = new ExcelCell();
                return cell;
            }
        }

        internal IEnumerable<KeyValuePair<int, SortedDictionary<int, ExcelCell>>> Rows => _Rows;
    }
}
