// Stand-in for FastReport's OpenSaveDialogEventHandler.
namespace FastReport.Design
{
    public delegate void OpenSaveDialogEventHandler(object sender, OpenSaveDialogEventArgs e);
}
