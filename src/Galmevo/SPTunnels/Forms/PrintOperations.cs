/*
 * Prints a short summary page for a file. The constructor fixes the file, setAddSection collects
 * sections, and runPrintReportThread builds the lines, shows the wait form and prints on a
 * background thread. The static running flag and PrintWaitForm.cancelPressed are shared with the
 * wait form and across instances.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>
    /// Prints a report of a file on the printer the print dialog chose, on a background thread,
    /// with a wait window whose Cancel stops it. exportPrintReportToPDFThreadRunning is true
    /// while the thread runs.
    /// </summary>
    public class PrintOperations
    {
        public static volatile bool exportPrintReportToPDFThreadRunning;

        private readonly string _FileName;
        private readonly List<int> _Sections = new List<int>();

        public PrintOperations(string fileName)
        {
            _FileName = fileName;
        }

        /// <summary>Restricts the report to the given section; with none added all are reported.</summary>
        public void setAddSection(int section)
        {
            _Sections.Add(section);
        }

        public void runPrintReportThread(EVReportType reportType, bool includeBoundaries, bool landscape, PrintDialog dialog, string userName, Form owner)
        {
            // For sections 2 and 5 the third line is "2, 5", and with none it is "All". The last
            // line holds the user and the current time in the short general format, and
            // "Boundaries" is appended when requested.
            List<string> lines = new List<string>
            {
                reportType.ToString(),
                Path.GetFileName(_FileName),
                _Sections.Count == 0 ? "All" : string.Join(", ", _Sections),
                userName + "  " + DateTime.Now.ToString("g")
            };
            if (includeBoundaries)
                lines.Add("Boundaries");

            // Reset before the wait form opens, so a Cancel from an earlier run does not stop this
            // one.
            PrintWaitForm.cancelPressed = false;
            PrintWaitForm waitForm = new PrintWaitForm { usingFastReport = true };
            waitForm.Show(owner);
            exportPrintReportToPDFThreadRunning = true;

            // Read on the calling thread before the worker starts; with no dialog, default printer
            // settings are used.
            PrinterSettings settings = dialog?.PrinterSettings ?? new PrinterSettings();
            Thread thread = new Thread(() =>
            {
                try
                {
                    using (PrintDocument doc = new PrintDocument())
                    {
                        doc.PrinterSettings = settings;
                        doc.DocumentName = Path.GetFileName(_FileName);
                        doc.DefaultPageSettings.Landscape = landscape;
                        doc.PrintPage += (s, e) =>
                        {
                            // Cancel pressed after printing began stops the job here. HasMorePages
                            // is never set, so the job is a single page.
                            e.Cancel = PrintWaitForm.cancelPressed;
                            using (Font font = new Font(FontFamily.GenericSansSerif, 10))
                            {
                                float y = e.MarginBounds.Top;
                                foreach (string line in lines)
                                {
                                    e.Graphics.DrawString(line, font, Brushes.Black, e.MarginBounds.Left, y);
                                    y += font.GetHeight(e.Graphics) * 1.5f;
                                }
                            }
                        };
                        if (!PrintWaitForm.cancelPressed)
                            doc.Print();
                    }
                }
                finally
                {
                    // In finally, so the flag clears even when Print throws.
                    exportPrintReportToPDFThreadRunning = false;
                    // Close is marshalled to the form's thread with BeginInvoke because this code
                    // runs on the worker thread; it is skipped after Cancel.
                    if (!PrintWaitForm.cancelPressed && !waitForm.IsDisposed)
                        waitForm.BeginInvoke(new Action(waitForm.Close));
                }
            });
            // A background thread does not keep the process alive if the application exits
            // mid-print.
            thread.IsBackground = true;
            thread.Start();
        }
    }
}
