using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// The workbox of the advanced EBS timing line tool: swipe mode and the two quadrant angles
    /// (in radians) that the tool turns its timing lines by.
    /// </summary>
    public class frmEBSAdvTimingAddBox : XtraForm
    {
        private readonly CheckEdit chkSwipe = new CheckEdit { Dock = DockStyle.Top };
        private readonly SpinEdit spnQuad1 = new SpinEdit { Dock = DockStyle.Top };
        private readonly SpinEdit spnQuad2 = new SpinEdit { Dock = DockStyle.Top };

        public frmEBSAdvTimingAddBox()
        {
            Text = "EBS timing";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            Width = 260;
            Height = 150;
            chkSwipe.Text = "Swipe";
            Controls.Add(spnQuad2);
            Controls.Add(spnQuad1);
            Controls.Add(chkSwipe);
        }

        public SPEBSAdvTimingLineTool Tool { get; set; }

        public bool SwipeMode
        {
            get { return chkSwipe.Checked; }
            set { chkSwipe.Checked = value; }
        }

        /// <summary>Angle of the first quadrant, entered in degrees, given in radians.</summary>
        public double Quad1Angle
        {
            get { return Convert.ToDouble(spnQuad1.Value) * Math.PI / 180.0; }
        }

        /// <summary>Angle of the second quadrant, entered in degrees, given in radians.</summary>
        public double Quad2Angle
        {
            get { return Convert.ToDouble(spnQuad2.Value) * Math.PI / 180.0; }
        }

        /// <summary>Brings the controls up to date after the tool changed its state.</summary>
        public void UpdateForm()
        {
            Refresh();
        }
    }
}
