/*
 * A design-mode selection tool that keeps one frmCurvedReferenceWorkbox per project and routes
 * render and selection events to it. The first click creates the workbox bound to the current
 * entity owner. Later clicks reuse it and re-run its checks and hole-position calculation before
 * showing it again. ClearProject forgets the workbox so the next click builds one for the new
 * data.
 */
using Galmevo;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;
using Calnoza.WinForms;
using Calnoza.Utils;

namespace Galmevo.SPCommon
    {
    public class SPCurvedReferenceTool : SelectTool
        {
        private Forms.frmCurvedReferenceWorkbox _Workbox;

        public SPCurvedReferenceTool()
            {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stCurvedReferenceTool;
            _ToolHint = StrResources.stCurvedReferenceToolHint;
            }

        public SPCurvedReferenceTool(DevExpress.XtraBars.BarButtonItem button)
            : base(button)
            {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stCurvedReferenceTool;
            _ToolHint = StrResources.stCurvedReferenceToolHint;
            }

        public override void OnClick()
            {
            if (_Workbox == null)
                {
                // This is created only once per project, with DataOwner fixed to the entity owner
                // that is current at that moment.
                _Workbox = new Forms.frmCurvedReferenceWorkbox() { Owner = AppUtils.MainForm, DataOwner = _Manager.EntityOwner, Tool = this };
                }
            else
                {
                // A reused workbox runs these three steps in this order: existing settings, then
                // starting selection, then hole positions. A fresh one skips them here.
                _Workbox.CheckExistingSettings();
                _Workbox.CheckStartingSelection();
                _Workbox.CalculateHolePositions();
                }

            _Workbox.Show();
            }

        public override void Closing()
            {
            _Workbox?.Hide();
            }

        public override void ClearProject()
            {
            // Dropping the reference makes the next OnClick build a new workbox against the
            // then-current entity owner.
            _Workbox = null;
            }

        public override void AfterRender(EVOpenGLControl glcontrol)
            {
            // This hook and SelectionChanged both call the workbox directly. They rely on OnClick
            // having run since the last ClearProject.
            _Workbox.AfterRender();
            }

        protected override void SelectionChanged()
            {
            _Workbox.UpdateSelection();
            }
        }
    }
