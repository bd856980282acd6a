// Stand-in for GemBox.Spreadsheet.ExcelWorksheet: a named sheet of cells.
namespace GemBox.Spreadsheet
{
    public class ExcelWorksheet
    {
        internal ExcelWorksheet(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public CellRange Cells { get; } = new CellRange();
    }
}
