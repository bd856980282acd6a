// Stand-in for GemBox.Spreadsheet.ExcelFile: a workbook that saves as an Open XML workbook (.xlsx,
// the default) or, for a ".csv" name or SaveOptions.CsvDefault, its first sheet as comma-separated text.
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security;
using System.Text;

namespace GemBox.Spreadsheet
{
    public class ExcelFile
    {
        public ExcelWorksheetCollection Worksheets { get; } = new ExcelWorksheetCollection();

        public void Save(string path)
        {
            Save(path, string.Equals(Path.GetExtension(path), ".csv", StringComparison.OrdinalIgnoreCase) ? SaveOptions.CsvDefault : SaveOptions.XlsxDefault);
        }

        public void Save(string path, SaveOptions options)
        {
            if (options.FileFormat == SaveOptions.Format.Csv)
                SaveCsv(path);
            else
                SaveXlsx(path);
        }

        private void SaveCsv(string path)
        {
            var text = new StringBuilder();
            if (Worksheets.Count > 0)
            {
                int lastRow = -1;
                foreach (var row in Worksheets[0].Cells.Rows)
                {
                    for (int r = lastRow + 1; r < row.Key; r++)
                        text.AppendLine();
                    lastRow = row.Key;
                    var fields = new string[row.Value.Keys.Max() + 1];
                    foreach (var cell in row.Value)
                        fields[cell.Key] = CsvField(cell.Value.Value);
                    text.AppendLine(string.Join(",", fields.Select(f => f ?? "")));
                }
            }
            File.WriteAllText(path, text.ToString());
        }

        private static string CsvField(object value)
        {
            string s = Convert.ToString(value, CultureInfo.InvariantCulture) ?? "";
            return s.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0 ? "\"" + s.Replace("\"", "\"\"") + "\"" : s;
        }

        private void SaveXlsx(string path)
        {
            const string main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
            const string rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
            var sheets = Worksheets.Count > 0 ? Worksheets.ToList() : new[] { new ExcelWorksheet("Sheet1") }.ToList();

            using (var stream = File.Create(path))
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create))
            {
                var types = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">"
                    + "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/>"
                    + "<Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/>");
                var workbook = new StringBuilder($"<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><workbook xmlns=\"{main}\" xmlns:r=\"{rel}\"><sheets>");
                var workbookRels = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">");
                for (int i = 1; i <= sheets.Count; i++)
                {
                    types.Append($"<Override PartName=\"/xl/worksheets/sheet{i}.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/>");
                    workbook.Append($"<sheet name=\"{SecurityElement.Escape(sheets[i - 1].Name)}\" sheetId=\"{i}\" r:id=\"rId{i}\"/>");
                    workbookRels.Append($"<Relationship Id=\"rId{i}\" Type=\"{rel}/worksheet\" Target=\"worksheets/sheet{i}.xml\"/>");
                    Write(zip, $"xl/worksheets/sheet{i}.xml", SheetXml(sheets[i - 1], main));
                }
                Write(zip, "[Content_Types].xml", types.Append("</Types>").ToString());
                Write(zip, "_rels/.rels", "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
                    + $"<Relationship Id=\"rId1\" Type=\"{rel}/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
                Write(zip, "xl/workbook.xml", workbook.Append("</sheets></workbook>").ToString());
                Write(zip, "xl/_rels/workbook.xml.rels", workbookRels.Append("</Relationships>").ToString());
            }
        }

        private static string SheetXml(ExcelWorksheet sheet, string ns)
        {
            var xml = new StringBuilder($"<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><worksheet xmlns=\"{ns}\"><sheetData>");
            foreach (var row in sheet.Cells.Rows)
            {
                xml.Append($"<row r=\"{row.Key + 1}\">");
                foreach (var cell in row.Value)
                {
                    object value = cell.Value.Value;
                    if (value == null)
                        continue;
                    string reference = ColumnName(cell.Key) + (row.Key + 1);
                    if (value is bool b)
                        xml.Append($"<c r=\"{reference}\" t=\"b\"><v>{(b ? 1 : 0)}</v></c>");
                    else if (value is DateTime d)
                        xml.Append($"<c r=\"{reference}\"><v>{d.ToOADate().ToString("R", CultureInfo.InvariantCulture)}</v></c>");
                    else if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint || value is long || value is ulong || value is float || value is double || value is decimal)
                        xml.Append($"<c r=\"{reference}\"><v>{Convert.ToString(value, CultureInfo.InvariantCulture)}</v></c>");
                    else
                        xml.Append($"<c r=\"{reference}\" t=\"inlineStr\"><is><t xml:space=\"preserve\">{SecurityElement.Escape(Convert.ToString(value, CultureInfo.InvariantCulture))}</t></is></c>");
                }
                xml.Append("</row>");
            }
            return xml.Append("</sheetData></worksheet>").ToString();
        }

        private static string ColumnName(int column)
        {
            string name = "";
            for (int n = column + 1; n > 0; n = (n - 1) / 26)
                name = (char)('A' + (n - 1) % 26) + name;
            return name;
        }

        private static void Write(ZipArchive zip, string name, string text)
        {
            using (var writer = new StreamWriter(zip.CreateEntry(name).Open(), new UTF8Encoding(false)))
                writer.Write(text);
        }
    }
}
