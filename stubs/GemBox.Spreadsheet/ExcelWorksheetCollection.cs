// Stand-in for GemBox.Spreadsheet.ExcelWorksheetCollection: the sheets of a workbook, in order.
using System.Collections;
using System.Collections.Generic;

namespace GemBox.Spreadsheet
{
    public class ExcelWorksheetCollection : IEnumerable<ExcelWorksheet>
    {
        private readonly List<ExcelWorksheet> _Sheets = new List<ExcelWorksheet>();

        public ExcelWorksheet Add(string name)
        {
            var sheet = new ExcelWorksheet(name);
            _Sheets.Add(sheet);
            return sheet;
        }

        public int Count => _Sheets.Count;

        public ExcelWorksheet this[int index] => _Sheets[index];

        public IEnumerator<ExcelWorksheet> GetEnumerator() => _Sheets.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
