// Stand-in for GemBox.Spreadsheet.ExcelCell: one cell's value.
namespace GemBox.Spreadsheet
{
    public class ExcelCell
    {
        public object Value { get; set; }
    }
}
