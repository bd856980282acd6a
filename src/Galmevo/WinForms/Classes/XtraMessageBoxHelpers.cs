/*
 * Builds DevExpress XtraMessageBoxArgs for themed message boxes. Four wrappers each pick an icon
 * from the project resources and pass it, with the owner, text, caption and buttons, to one
 * general builder. That builder turns the WinForms buttons choice into the explicit DialogResult
 * array that XtraMessageBoxArgs expects.
 */
namespace Galmevo.WinForms.Classes
{
    using DevExpress.LookAndFeel;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using System.Drawing;
    using System.Windows.Forms;

    public static class XtraMessageBoxHelpers
    {
        public static XtraMessageBoxArgs GetXtraMessageBoxArgsInformation(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return GetXtraMessageBoxArgs(owner, text, caption, buttons, Properties.Resources.BlastIQ_Information);
        }

        public static XtraMessageBoxArgs GetXtraMessageBoxArgsConfirmation(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return GetXtraMessageBoxArgs(owner, text, caption, buttons, Properties.Resources.BlastIQ_Confirmation);
        }

        public static XtraMessageBoxArgs GetXtraMessageBoxArgsWarning(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return GetXtraMessageBoxArgs(owner, text, caption, buttons, Properties.Resources.BlastIQ_Warning);
        }

        public static XtraMessageBoxArgs GetXtraMessageBoxArgsError(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return GetXtraMessageBoxArgs(owner, text, caption, buttons, Properties.Resources.BlastIQ_Error);
        }

        /// <summary>
        /// Assembles the args in one object initializer with no argument checks, so a null owner,
        /// text, caption or icon goes into the args as it is.
        /// </summary>
        public static XtraMessageBoxArgs GetXtraMessageBoxArgs(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, Icon icon)
        {
            return new XtraMessageBoxArgs()
            {
                Owner = owner,
                Text = text,
                Caption = caption,
                Buttons = GetMessageBoxButtons(buttons),
                Icon = icon,
            };
        }

        /// <summary>
        /// Maps each handled buttons choice to its results in display order; for example,
        /// YesNoCancel gives the three entries Yes, No and Cancel.
        /// </summary>
        public static DialogResult[] GetMessageBoxButtons(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OK:
                    return new[] { DialogResult.OK };

                case MessageBoxButtons.OKCancel:
                    return new[] { DialogResult.OK, DialogResult.Cancel };

                case MessageBoxButtons.YesNo:
                    return new[] { DialogResult.Yes, DialogResult.No };

                case MessageBoxButtons.YesNoCancel:
                    return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };

                // Any other value, such as AbortRetryIgnore or RetryCancel, falls back to a single
                // OK button, so those choices show only OK.
                default:
                    return new[] { DialogResult.OK };
            }
        }
    }
}
