using System.Windows.Forms;
using Calnoza.WinForms;

namespace Galmevo.WinForms
{
    /// <summary>
    /// Asks for one number in display units, shown and read with the decimals of the given UI class
    /// (such as "HOLE_LENGTH").
    /// </summary>
    public static class frmDoubleInput
    {
        /// <summary>
        /// Shows the prompt with the value filled in; true, with the value replaced, when the user
        /// presses OK on a number. Cancel or text that is not a number leaves the value as it was.
        /// </summary>
        public static bool Execute(IWin32Window owner, string prompt, string uiClass, ref double value)
        {
            string text;
            DialogResult res = InputBoxEnh.Show(owner as Form, prompt, Application.ProductName, MessageBoxButtons.OKCancel,
                MessageBoxIcon.Question, out text, value.ToString(UIEditControlsMgr.DecimalFormatStr(uiClass)), true, 0);
            if (res != DialogResult.OK)
                return false;
            double newValue;
            if (!double.TryParse(text, out newValue))
                return false;
            value = newValue;
            return true;
        }
    }
}
