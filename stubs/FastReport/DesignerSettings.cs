// Stand-in for FastReport's DesignerSettings: the designer's custom save dialog hook.
namespace FastReport.Design
{
    public class DesignerSettings
    {
        public event OpenSaveDialogEventHandler CustomSaveDialog;

        /// <summary>Asks the hooked dialog for the file to save to; false when it was cancelled.</summary>
        internal bool OnCustomSaveDialog(object sender, OpenSaveDialogEventArgs e)
        {
            CustomSaveDialog?.Invoke(sender, e);
            return !e.Cancel;
        }
    }
}
