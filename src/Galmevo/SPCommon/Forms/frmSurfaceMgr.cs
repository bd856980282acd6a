using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// The surface tool's window: lists the blast's surfaces by name; the one picked is the
    /// active surface the tool drapes the cursor onto.
    /// </summary>
    public class frmSurfaceMgr : XtraForm
    {
        private readonly SPBlast _Blast;
        private readonly BaseTool _Tool;
        private readonly ListBox listSurfaces = new ListBox();

        public frmSurfaceMgr(SPBlast blast, BaseTool tool)
        {
            _Blast = blast;
            _Tool = tool;

            Text = Properties.StrResources.stSurfaceTool;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(220, 240);
            listSurfaces.Dock = DockStyle.Fill;
            listSurfaces.DisplayMember = "Text";
            Controls.Add(listSurfaces);

            PopulateSurfaces();
        }

        /// <summary>
        /// The surface picked in the list, or null when none is.
        /// </summary>
        public ISurface ActiveSurface
        {
            get { return (listSurfaces.SelectedItem as SurfaceItem)?.Surface; }
        }

        private void PopulateSurfaces()
        {
            listSurfaces.Items.Clear();
            if (_Blast == null) return;

            foreach (ISurface surface in _Blast.SurfaceMgr.Surfaces())
                listSurfaces.Items.Add(new SurfaceItem { Surface = surface, Text = SPSurfaceMgr.SurfaceName(surface.SurfaceID) });

            if (listSurfaces.Items.Count > 0)
                listSurfaces.SelectedIndex = 0;
        }

        private class SurfaceItem
        {
            public ISurface Surface { get; set; }
            public string Text { get; set; }
        }
    }
}
