/*
 * Defines the contract for menu extension items: where they appear and under what caption, whether
 * they apply to some data, and how they run against the main window.
 */
namespace Galmevo.WinForms
{
    using System.Windows.Forms;

    public delegate void MenuExtensionExecuteDelegate(IWin32Window mainForm, object data);
    public delegate void MenuExtensionCheckDelegate(IWin32Window mainForm, object data);

    public interface IMenuExtensionItem
    {
        string MenuLocation { get; }
        string MenuCaption { get; }

        void Execute(IWin32Window mainForm, object data);
        bool CheckFeatures(object data);
    }
}
