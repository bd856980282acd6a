/*
 * Describes one button for a custom message box: its caption, the integer result it stands for, a
 * help text, and whether it is the default or the cancel button.
 */
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace Calnoza.WinForms
{
    public class MessageBoxEnhButton
    {
        public string Text
        {
            get;
            set;
        }

        public int Result
        {
            get;
            set;
        }

        public string Help
        {
            get;
            set;
        }

        public bool DefaultBtn
        {
            get;
            set;
        }

        public bool CancelBtn
        {
            get;
            set;
        }

        /// <summary>
        /// preferred sets DefaultBtn and cancel sets CancelBtn; both default to false, and help
        /// defaults to an empty string.
        /// </summary>
        public MessageBoxEnhButton(string text, int result, string help = "", bool preferred = false, bool cancel = false)
        {
            Text = text;
            Result = result;
            Help = help;
            DefaultBtn = preferred;
            CancelBtn = cancel;
        }
    }
}
