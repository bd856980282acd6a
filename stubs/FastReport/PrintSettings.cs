// Stand-in for FastReport's PrintSettings: the printer choices of a report.
namespace FastReport
{
    public class PrintSettings
    {
        /// <summary>Show the printer dialog before printing.</summary>
        public bool ShowDialog { get; set; } = true;

        public string Printer { get; set; } = "";

        public int Copies { get; set; } = 1;

        public void Assign(PrintSettings source)
        {
            ShowDialog = source.ShowDialog;
            Printer = source.Printer;
            Copies = source.Copies;
        }
    }
}
