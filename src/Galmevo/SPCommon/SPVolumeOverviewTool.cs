using System;
using DevExpress.XtraBars;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Properties;
using Calnoza.WinForms;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Class implementing the Surface Powder Volume Overview tool.
    /// </summary>
    [Obsolete("This tool is not being used now")]
    public class SPVolumeOverviewTool : EVBaseSelectTool
    {
        /// <summary>
        /// Created on the first click and kept between clicks; Closing closes it and ClearProject
        /// drops it, so the next click builds a new one.
        /// </summary>
        private frmVolumeOverview _Workbox;

        //-------------------------------------------------------------------------------
        /// <summary>
        /// Default constructor
        /// </summary>
        //-------------------------------------------------------------------------------
        public SPVolumeOverviewTool()
            : base()
        {
            // Set the class data
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stVolumeOverviewTool;
            _ToolHint = StrResources.stVolumeOverviewToolHint;
            // Both constructors set the same values, so a change here must also be made in the
            // other one.
            _AllowMultipleSelect = true;
        } // SPVolumeOverviewTool


        //-------------------------------------------------------------------------------
        /// <summary>
        /// Constructor with a link to its main window button.
        /// </summary>
        /// <param name="button">The button which represents this tool on the main window.</param>
        //-------------------------------------------------------------------------------
        public SPVolumeOverviewTool(BarButtonItem button)
            : base(button)
        {
            // Set the class data
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stVolumeOverviewTool;
            _ToolHint = StrResources.stVolumeOverviewToolHint;
            _AllowMultipleSelect = true;
        } // SPVolumeOverviewTool


        //---------------------------------------------------------------------------------
        /// <summary>
        /// Left mouse button has been clicked (and released).
        /// </summary>
        //---------------------------------------------------------------------------------
        public override void OnClick()
        {
            // Reuses the existing workbox, so repeated clicks show the same window and never stack
            // copies.
            _Workbox = (_Workbox == null || _Workbox.IsDisposed) ? new frmVolumeOverview() : _Workbox;
            // The owner is set again on every click, so a reused workbox stays tied to the current
            // main form.
            _Workbox.Owner = AppUtils.MainForm;
            _Workbox.Show();
        } // OnClick


        //---------------------------------------------------------------------------------
        /// <summary>
        /// Closing.  If the workbox is open, close it.
        /// </summary>
        //---------------------------------------------------------------------------------
        public override void Closing()
        {
            // Nothing to close when the tool was never clicked or the workbox was already
            // released.
            if (_Workbox != null)
            {
                _Workbox.Close();
                // Dropping the reference after Close makes the next OnClick create a fresh form
                // rather than show a closed one.
                _Workbox = null;
            }

            // Runs after the workbox is closed so the base class tears down only once its window
            // is gone.
            base.Closing();
        } // Closing


        //---------------------------------------------------------------------------------
        /// <summary>
        /// Clear the old project data.
        /// </summary>
        //---------------------------------------------------------------------------------
        public override void ClearProject()
        {
            // Clear all cached data
            _Workbox = null;
        } // ClearProject
    } // SPVolumeOverviewTool
} // Galmevo.SPCommon
