using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// The EBS time-setting panel of the EBS set tools: the time the next hole gets and the step
    /// between holes. Each hole set takes the time shown and moves it on by the step, up to the
    /// blast's maximum EBS firing time. The step is kept in the user's preferences.
    /// </summary>
    public class ucEBSToolBar : XtraUserControl, INotifyObserver
    {
        private const string PREF_EBSTOOLSTEP = "SPDesignData/EBSToolStep";
        private const double DEF_EBSTOOLSTEP = 10.0;

        private readonly NumericUpDown spnTime = new NumericUpDown { Maximum = 1000000, DecimalPlaces = 1, Width = 90 };
        private readonly NumericUpDown spnStep = new NumericUpDown { Minimum = -100000, Maximum = 100000, DecimalPlaces = 1, Width = 90 };
        private readonly CheckBox chkHoleView = new CheckBox { Text = "Hole view", AutoSize = true };
        private readonly Label lblHole = new Label { AutoSize = true };

        public ucEBSToolBar()
        {
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
            panel.Controls.AddRange(new Control[]
            {
                new Label { Text = "Time (ms)", AutoSize = true }, spnTime,
                new Label { Text = "Step (ms)", AutoSize = true }, spnStep,
                chkHoleView, lblHole,
            });
            chkHoleView.CheckedChanged += (s, e) => NotificationMgr.PostNotification(new NotifyEBSToolState(chkHoleView.Checked));
            Controls.Add(panel);
        }

        /// <summary>Whether the hole under the mouse is shown while the tool runs.</summary>
        public bool DisplayHoleView
        {
            get { return chkHoleView.Checked; }
            set { chkHoleView.Checked = value; }
        }

        /// <summary>The most a time may be: the blast's maximum EBS firing time.</summary>
        private double MaxTime
        {
            get
            {
                var context = BlastContext.Context;
                return context?.SPDesignData != null ? context.SPDesignData.EBSMaxFiringTime : DesignData.DEF_EBS_MAX_TIME;
            }
        }

        /// <summary>Takes the step from the preferences and the limit from the blast.</summary>
        public void Sync()
        {
            spnTime.Maximum = (decimal)Math.Max(0, MaxTime);
            spnStep.Value = (decimal)PreferenceMgr.UserData.asDouble(PREF_EBSTOOLSTEP, DEF_EBSTOOLSTEP);
        }

        /// <summary>Keeps the step for the next time the tool runs.</summary>
        public void SaveDefaults()
        {
            PreferenceMgr.UserData.SetDouble(PREF_EBSTOOLSTEP, (double)spnStep.Value);
        }

        /// <summary>The time the next hole gets.</summary>
        public void SetTime(double time)
        {
            spnTime.Value = Math.Min(spnTime.Maximum, Math.Max(spnTime.Minimum, (decimal)time));
        }

        /// <summary>
        /// Gives the time shown and moves it on by the step. <paramref name="last"/> turns true when
        /// the time after this one (with the hole's largest in-hole offset) would pass the maximum
        /// firing time or go below zero: no more times can be given.
        /// </summary>
        public double GetNextTime(ref bool last, double maxOffset)
        {
            double time = (double)spnTime.Value;
            double next = time + (double)spnStep.Value;
            if (next < 0 || next + maxOffset > MaxTime)
                last = true;
            else
                spnTime.Value = (decimal)next;
            return time;
        }

        /// <summary>Shows the hole under the mouse and its time.</summary>
        public void Notification(NotificationMessage anObject)
        {
            var over = anObject as NotifyMouseOverHole;
            if (over == null)
                return;
            lblHole.Text = over._Hole == null ? string.Empty
                : over._Hole.HoleID + (over._Hole.ProgramTime == ISResource.EBS_UNDEF_TIME ? string.Empty : ": " + over._Hole.ProgramTime.ToString("f1") + " ms");
        }
    }
}
