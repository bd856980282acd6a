using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace QuateLio
{
    public static partial class Utilities
    {
        /// <summary>
        /// Runs an external calculation program and waits until it has exited, showing a progress
        /// window titled caption whose bar follows getProgress (percent). With allowCancel the window
        /// has a button (cancelCaption) that calls onCancel; the program is expected to stop by itself.
        /// result holds the error text when the program cannot be started.
        /// </summary>
        public static bool RunExeProgram(string appName, string workingDir, bool runSilent, string caption,
            Func<int> getProgress, bool allowCancel, string cancelCaption, EventHandler onCancel, out string result)
        {
            result = "";
            using (var form = new Form())
            {
                form.Text = caption;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.ControlBox = false;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.ClientSize = new System.Drawing.Size(320, allowCancel ? 80 : 44);
                var bar = new ProgressBar { Left = 12, Top = 12, Width = 296, Height = 20, Minimum = 0, Maximum = 100 };
                form.Controls.Add(bar);
                if (allowCancel)
                {
                    var cancel = new Button { Text = cancelCaption, Left = 233, Top = 44, Width = 75 };
                    cancel.Click += (s, e) => { cancel.Enabled = false; onCancel?.Invoke(s, e); };
                    form.Controls.Add(cancel);
                }

                try
                {
                    var startInfo = new ProcessStartInfo(appName)
                    {
                        UseShellExecute = false,
                        CreateNoWindow = runSilent,
                        WorkingDirectory = workingDir
                    };
                    using (var p = Process.Start(startInfo))
                    {
                        form.Show();
                        while (!p.HasExited)
                        {
                            if (getProgress != null)
                                bar.Value = Math.Max(0, Math.Min(100, getProgress()));
                            Application.DoEvents();
                            Thread.Sleep(100);
                        }
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    result = ex.Message;
                    return false;
                }
                finally
                {
                    form.Close();
                }
            }
        }
    }
}
