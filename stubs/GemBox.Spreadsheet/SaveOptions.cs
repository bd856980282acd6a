// Stand-in for GemBox.Spreadsheet.SaveOptions: the file formats the program saves in.
namespace GemBox.Spreadsheet
{
    public class SaveOptions
    {
        internal enum Format { Xlsx, Csv }

        internal Format FileFormat { get; }

        internal SaveOptions(Format format)
        {
            FileFormat = format;
        }

        public static SaveOptions XlsxDefault { get; } = new SaveOptions(Format.Xlsx);

        public static SaveOptions CsvDefault { get; } = new SaveOptions(Format.Csv);
    }
}
