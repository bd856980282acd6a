/*
 * A multi-select tool that opens a loading form for the current blast and forwards single hole
 * selections to it. Each OnClick builds a new form, passing it the owner as SPBlast (null if the
 * owner is not one) and the tool, then makes layer 2 visible. Closing closes and releases the form
 * before running the base closing logic.
 */
using System.Windows.Forms;

using DevExpress.XtraBars;

using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;


namespace Galmevo.SPCommon
{
    /// <summary>
    /// The global loading tools
    /// </summary>
    public class SPLoadingTool : EVBaseSelectTool
    {
        Forms.frmLoadingTool _WorkBox;

        /// <summary>
        /// Constructor
        /// </summary>
        public SPLoadingTool()
        {
            _ToolName = StrResources.stLoadingTool;
            _ToolHint = StrResources.stLoadingToolHint;
            _AllowMultipleSelect = true;
        }

        /// <summary>
        /// Constructor for global tools
        /// </summary>
        public SPLoadingTool(BarButtonItem button)
            : base(button)
        {
            _ToolName = StrResources.stLoadingTool;
            _ToolHint = StrResources.stLoadingToolHint;
            _AllowMultipleSelect = true;
        }

        public override void OnClick()
        {
            // A new form is built on every click; an earlier form is not reused here.
            _WorkBox = new Forms.frmLoadingTool(_Manager.EntityOwner as SPBlast, this);
            _WorkBox.Show(Calnoza.WinForms.AppUtils.MainForm);
            EnsureLayerVisible(2, true);
        }

        public override void Closing()
        {
            if (_WorkBox != null)
            {
                _WorkBox.Close();
                // The reference is cleared so a second Closing call does nothing to the form.
                _WorkBox = null;
            }
            base.Closing();
        }

        public override void OnSingleObjectSelect(BaseEntity entity)
        {
            base.OnSingleObjectSelect(entity);
            // Only BaseHole selections reach the form; other entities get only the base handling.
            if (entity is BaseHole)
            {
                _WorkBox.SelectHole(entity as BaseHole);
            }
        }
    }
}
