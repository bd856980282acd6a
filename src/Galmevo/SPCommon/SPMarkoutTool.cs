/*
 * A single-select tool that shows a markout workbox and feeds it the hole picked on the view.
 * OnClick builds a new workbox each time, owned by the main window. It initialises the workbox
 * before showing it and loads its data afterwards. CanClose returns false in every case, Closing
 * only hides the workbox, and ClearProject drops the reference.
 */
using System.Windows.Forms;

using DevExpress.XtraBars;

using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// The Markout tool (completion status etc)
    /// </summary>
    public class SPMarkoutTool : EVBaseSelectTool
    {
        Forms.frmMarkoutToolWorkbox _Workbox;


        /// <summary>
        /// Default constructor
        /// </summary>
        public SPMarkoutTool()
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stMarkoutTool;
            _ToolHint = StrResources.stMarkoutToolHint;
            _AllowMultipleSelect = false;
        }

        /// <summary>
        /// Constructor for global tools
        /// </summary>
        public SPMarkoutTool(BarButtonItem button)
            : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stMarkoutTool;
            _ToolHint = StrResources.stMarkoutToolHint;
            _AllowMultipleSelect = false;
        }

        /// <summary>
        /// Cursor used with this tool
        /// </summary>
        public override Cursor Cursor
        {
            get
            {
                return Cursors.Arrow;
            }
        }

        /// <summary>
        /// Handle the menu selection
        /// </summary>
        public override void OnClick()
        {
            // Unlike the hole measurement tool, this tool does not reuse its workbox: every click
            // replaces the reference with a new form.
            _Workbox = new Forms.frmMarkoutToolWorkbox();
            _Workbox.Owner = Calnoza.WinForms.AppUtils.MainForm;
            _Workbox.Tool = this;
            // Initialise runs before Show and InitialiseData runs after it, in that order on every
            // click.
            _Workbox.Initialise();
            _Workbox.Show();
            _Workbox.InitialiseData();
        }

        public override bool CanClose()
        {
            return false;
        }

        public override void Closing()
        {
            if (_Workbox != null)
            {
                // The form is only hidden and the reference kept, so a later selection still
                // reaches it.
                _Workbox.Hide();
            }
        }

        public override void ClearProject()
        {
            // The reference is dropped without closing the form.
            _Workbox = null;
        }

        public override void OnSingleObjectSelect(BaseEntity entity)
        {
            base.OnSingleObjectSelect(entity);
            // The base selection handling runs for every entity first; only SPHole selections are
            // passed on to the workbox.
            SPHole hole = entity as SPHole;
            if (hole != null)
            {
                _Workbox.SelectedHole = hole;
            }
        }

    }
}
