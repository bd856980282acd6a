/*
 * A selection tool that drives a hole measurement workbox form. The first click creates the
 * workbox once, owned by the main window, and later clicks reuse that same form, showing it and
 * reloading its data. Selecting a single hole on the view passes that hole to the workbox. Closing
 * the tool only hides the form, and clearing the project drops the reference so the next click
 * builds a new one.
 */
using System.Windows.Forms;

using DevExpress.XtraBars;

using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// The Hole Measurement Tool
    /// </summary>
    public class SPHoleMeasurementTool : EVBaseSelectTool
    {


        Forms.frmHoleMeasurementToolWorkbox _Workbox;

        /// <summary>
        /// Keep the workbox around
        /// </summary>
        public Form Workbox
        {
            get { return _Workbox; }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public SPHoleMeasurementTool()
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stHoleMeasurementTool;
            _ToolHint = StrResources.stHoleMeasurementToolHint;
        }

        /// <summary>
        /// Constructor for global tools
        /// </summary>
        public SPHoleMeasurementTool(BarButtonItem button)
            : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stHoleMeasurementTool;
            _ToolHint = StrResources.stHoleMeasurementToolHint;
        }

        /// <summary>
        /// Handle the menu selection
        /// </summary>
        public override void OnClick()
        {
            // The workbox is created lazily and kept across Closing, which only hides it, so
            // repeated clicks reuse one form.
            if (_Workbox == null) {
                _Workbox = new Forms.frmHoleMeasurementToolWorkbox();
                _Workbox.Owner = Calnoza.WinForms.AppUtils.MainForm;
                _Workbox.Tool = this;
            }
            _Workbox.Show();
            // InitialiseData runs after Show on every click, so a reused workbox reloads its data.
            _Workbox.InitialiseData();
        }

        public override void Closing()
        {
            if (_Workbox != null)
            {
                _Workbox.Hide();
            }
        }

        public override void OnSingleObjectSelect(BaseEntity entity)
        {
            base.OnSingleObjectSelect(entity);
            // Other entity types still go through the base selection handling but are not passed
            // to the workbox.
            SPHole hole = entity as SPHole;
            if (hole != null)
            {
                _Workbox.SelectedHole = hole;
            }
        }


        public override void ClearProject()
        {
            // The reference is dropped without closing the form, so the next OnClick builds a
            // fresh workbox.
            _Workbox = null;
        }



    }
}
