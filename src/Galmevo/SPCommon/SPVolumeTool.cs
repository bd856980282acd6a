using DevExpress.XtraBars;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Properties;
using Calnoza.WinForms;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Class implementing the Surface Powder Volume tool.
    /// </summary>
    public class SPVolumeTool : SelectTool
    {
        /// <summary>
        /// Created once on the first click and then only hidden and shown; the reference is dropped
        /// only by ClearProject.
        /// </summary>
        private frmVolumeWizard _Workbox;

        //-------------------------------------------------------------------------------
        /// <summary>
        /// Default constructor
        /// </summary>
        //-------------------------------------------------------------------------------
        public SPVolumeTool()
            : base()
        {
            // Set the class data
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stVolumeTool;
            _ToolHint = StrResources.stVolumeToolHint;
        } // SPVolumeTool


        //-------------------------------------------------------------------------------
        /// <summary>
        /// Constructor with a link to its main window button.
        /// </summary>
        /// <param name="button">The button which represents this tool on the main window.</param>
        //-------------------------------------------------------------------------------
        public SPVolumeTool(BarButtonItem button)
            : base(button)
        {
            // Set the class data
            _ToolType = ToolMode.Design;
            // Keep in step with the default constructor; both set the same type, name and hint.
            _ToolName = StrResources.stVolumeTool;
            _ToolHint = StrResources.stVolumeToolHint;
        } // SPVolumeTool


        //-------------------------------------------------------------------------------
        /// <summary>
        /// Virtual function for invocation when the left mouse button has been clicked.
        /// </summary>
        //-------------------------------------------------------------------------------
        public override void OnClick()
        {
            // If the workbox has not been created, create it now
            if (_Workbox == null)
            {
                // Tool is passed in so the wizard can call back into this tool, and Owner keeps it
                // on top of the main form.
                _Workbox = new frmVolumeWizard {Owner = AppUtils.MainForm, Tool = this};
            }

            // Now show our volume workbox
            _Workbox.Show();
        } // OnClick


        //---------------------------------------------------------------------------------
        /// <summary>
        /// Closing.  If the workbox is open, hide it.
        /// </summary>
        //---------------------------------------------------------------------------------
        public override void Closing()
        {
            // If the workbox hasn't yet been created then there
            // is no need to hide it...
            _Workbox?.Hide();
        } // Closing


        //-------------------------------------------------------------------------------
        /// <summary>
        /// Clear the old project data.
        /// </summary>
        //-------------------------------------------------------------------------------
        public override void ClearProject()
        {
            // Clear all cached data
            _Workbox = null;
        } // ClearProject


        //-------------------------------------------------------------------------------
        /// <summary>
        /// Handle a change in the blast data selection state.
        /// </summary>
        //-------------------------------------------------------------------------------
        protected override void SelectionChanged()
        {
            // The workbox exists only after the first OnClick, so there is nothing to update if the
            // selection changes before the tool has been clicked.
            _Workbox?.UpdateSelection();
        } // SelectionChanged


        /// <summary>
        /// The blast's views were refreshed (e.g. after Edit > Select All): the workbox shows its selection again.
        /// </summary>
        public override void NotifyOwnerRefreshed()
        {
            _Workbox?.UpdateSelection();
        } // NotifyOwnerRefreshed
    } // SPVolumeTool
} // Galmevo.SPCommon
