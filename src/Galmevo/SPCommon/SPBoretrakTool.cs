/*
 * A design-mode selection tool that opens a frmBoretrakToolWorkbox owned by the main form and
 * passes it whichever SPHole the user picks. OnClick builds the workbox, Closing only hides it,
 * and ClearProject drops the reference. Because multiple selection is switched off,
 * OnSingleObjectSelect hands over one hole at a time. Other entity types reach the base class but
 * are not passed to the workbox.
 */
using Galmevo;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Properties;
using Calnoza.WinForms;
using Calnoza.Utils;
using Galmevo.SPReporting;
using System.Windows.Forms;

namespace Galmevo.SPCommon
    {
    public class SPBoretrakTool : EVBaseSelectTool
        {
        private frmBoretrakToolWorkbox _Workbox;

        public SPBoretrakTool()
            {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stBoretrakTool;
            _ToolHint = StrResources.stBoretrakToolHint;
            // Single selection keeps the workbox tied to exactly one hole at a time.
            _AllowMultipleSelect = false;
            }

        public SPBoretrakTool(DevExpress.XtraBars.BarButtonItem button)
            : base(button)
            {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stBoretrakTool;
            _ToolHint = StrResources.stBoretrakToolHint;
            _AllowMultipleSelect = false;
            }

        public override Cursor Cursor
            {
            get
                {
                return System.Windows.Forms.Cursors.Arrow;
                }
            }

        public override void OnClick()
            {
            // A new workbox is built on every click and replaces the reference held before. The
            // tool passes itself in as Tool.
            _Workbox = new frmBoretrakToolWorkbox() { Owner = AppUtils.MainForm, Tool = this };
            _Workbox.Show();
            }

        public override void Closing()
            {
            // The workbox is hidden rather than discarded, so its reference stays until the next
            // OnClick or ClearProject.
            _Workbox?.Hide();
            }

        public override void ClearProject()
            {
            _Workbox = null;
            }

        public override void OnSingleObjectSelect(BaseEntity entity)
            {
            base.OnSingleObjectSelect(entity);
            // Entities that are not SPHole are left to the base handling only. Reaching the
            // workbox assumes OnClick has already created it.
            var hole = entity as SPHole;
            if (hole != null)
                {
                _Workbox.SelectedHole = hole;
                }
            }
        }
    }
