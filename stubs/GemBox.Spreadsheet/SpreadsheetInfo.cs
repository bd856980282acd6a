// Stand-in for GemBox.Spreadsheet.SpreadsheetInfo: the library's key is not needed by this stand-in.
namespace GemBox.Spreadsheet
{
    public static class SpreadsheetInfo
    {
        public static string LicenseKey { get; private set; }

        public static void SetLicense(string licenseKey)
        {
            LicenseKey = licenseKey;
        }
    }
}
