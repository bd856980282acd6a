/*
 * Selection tool for the section view, set up in design mode with an arrow cursor. By default it
 * allows single selection only and has measuring off. The second constructor lets callers turn on
 * multiple selection, lasso and measuring, and sets whether orientation reset is allowed.
 * Single-object selection is passed straight to the base select tool.
 */
using DevExpress.XtraBars;
using Galmevo.SPCommon.Properties;
using Galmevo.EVLibrary;
using System.Windows.Forms;

namespace Galmevo.SPCommon
{
    public class SPSectionViewSelectTool : EVBaseSelectTool
    {
        // Fields:
        private readonly bool _AllowResetOrientation = true;

        // Default Constructor:
        public SPSectionViewSelectTool() : base()
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stMergeZoneSelectTool;
            _ToolHint = StrResources.stMergeZoneSelectToolHint;
            _AllowMeasure = false;
            _AllowMultipleSelect = false;
        }

        // Constructor:
        public SPSectionViewSelectTool(BarButtonItem button, bool allowResetOrientation = true, bool allowMultipleSelect = false, bool allowLasso = false, bool allowMeasure = false) : base(button, allowLasso)
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stMergeZoneSelectTool;
            _ToolHint = StrResources.stMergeZoneSelectToolHint;
            _AllowMeasure = allowMeasure;
            _AllowMultipleSelect = allowMultipleSelect;
            _AllowResetOrientation = allowResetOrientation;
        }

        public override Cursor Cursor => System.Windows.Forms.Cursors.Arrow;

        public override void OnSingleObjectSelect(BaseEntity entity)
        {
            base.OnSingleObjectSelect(entity);
        }
    }
}
