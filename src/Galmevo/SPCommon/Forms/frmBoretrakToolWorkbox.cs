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
    /// The Boretrak tool's workbox: shows the hole picked in the view (its ID, collar and
    /// survey state) while the tool reads surveys into it.
    /// </summary>
    public class frmBoretrakToolWorkbox : XtraForm
    {
        private SPHole _SelectedHole;
        private readonly Label lblHole = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 60 };

        public frmBoretrakToolWorkbox()
        {
            Text = "Boretrak";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            Width = 280;
            Height = 120;
            Controls.Add(lblHole);
        }

        public SPBoretrakTool Tool { get; set; }

        public SPHole SelectedHole
        {
            get { return _SelectedHole; }
            set
            {
                _SelectedHole = value;
                lblHole.Text = value == null ? string.Empty
                    : string.Format("{0}\r\n{1:f2}, {2:f2}, {3:f2}", value.HoleID, value.Coords.X, value.Coords.Y, value.Coords.Z);
            }
        }
    }
}
