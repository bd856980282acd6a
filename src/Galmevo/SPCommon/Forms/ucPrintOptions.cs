/*
 * Edits the paper kind and the two logo file locations used for printing. It reads them from
 * PrintOptions when constructed and writes them back only in AcceptChanges. The settings host
 * calls the IModuleAppSettingsPage members. This page ignores any data container and reports
 * itself as program-only.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using Calnoza.WinForms;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Settings page of the printer: the paper kind and the two logo images printed in the title
    /// block.
    /// </summary>
    public class ucPrintOptions : UserControl, IModuleAppSettingsPage
    {
        private readonly ComboBox _PaperKind = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
        private readonly TextBox _Image1 = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox _Image2 = new TextBox { Dock = DockStyle.Top };

        public ucPrintOptions()
        {
            // Every PaperKind enum value is offered in the combo.
            foreach (PaperKind kind in Enum.GetValues(typeof(PaperKind)))
                _PaperKind.Items.Add(kind);
            _PaperKind.SelectedItem = PrintOptions.Instance.PaperKind;
            _Image1.Text = PrintOptions.Image1Location;
            _Image2.Text = PrintOptions.Image2Location;
            // Top docking stacks in reverse order of adding. The Paper label therefore ends up on
            // top, followed by the combo, then Logo 1 and Logo 2, each under its label.
            Controls.Add(_Image2);
            Controls.Add(new Label { Text = "Logo 2", Dock = DockStyle.Top });
            Controls.Add(_Image1);
            Controls.Add(new Label { Text = "Logo 1", Dock = DockStyle.Top });
            Controls.Add(_PaperKind);
            Controls.Add(new Label { Text = "Paper", Dock = DockStyle.Top });
        }

        public string GetSettingsCaption()
        {
            return StrResources.stPrintOptions;
        }

        public bool AcceptChanges(ref bool restartRequired)
        {
            // Without a selection the stored paper kind stays unchanged; the image paths are
            // written as typed, even when empty.
            if (_PaperKind.SelectedItem != null)
                PrintOptions.Instance.PaperKind = (PaperKind)_PaperKind.SelectedItem;
            PrintOptions.Image1Location = _Image1.Text;
            PrintOptions.Image2Location = _Image2.Text;
            // Always accepts and never sets restartRequired.
            return true;
        }

        public void SetDataContainer(object dataContainer)
        {
        }

        public bool ProgramOnly()
        {
            return true;
        }

        public void CopyFromProgramSettings()
        {
        }
    }
}
