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
    /// The workbox of the section tool: the ID the next section gets. Each section drawn takes the
    /// ID shown, and the box moves on to the next ID (S1, S2, ...).
    /// </summary>
    public class frmSectionToolWorkbox : XtraForm
    {
        private readonly TextBox txtID = new TextBox { Dock = DockStyle.Top, Text = "S1" };

        public frmSectionToolWorkbox()
        {
            Text = "Section";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            Width = 220;
            Height = 80;
            Controls.Add(txtID);
            Controls.Add(new Label { Dock = DockStyle.Top, Text = "Next section ID", Height = 18 });
        }

        public SPSectionTool Tool { get; set; }

        /// <summary>Gives the ID shown and moves the box on to the next one.</summary>
        public string GetNextSectionID()
        {
            string id = txtID.Text.Trim();
            string next = BaseHole.ChangeHoleIDHole(id, true);
            // An ID that ends in no number gets one.
            txtID.Text = next == id ? id + "1" : next;
            return id;
        }
    }
}
