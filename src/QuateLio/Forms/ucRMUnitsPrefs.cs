/*
 * Settings page that copies the current UnitsMgr values into its controls when it is constructed.
 * When the settings are accepted, it writes every value back through the UnitsMgr setters, and it
 * never asks for a restart.
 */
using System.Windows.Forms;
using Calnoza.WinForms;

namespace QuateLio.Forms
{
    /// <summary>
    /// Settings page of the units: metric or imperial, feet and inches, Z direction, drill angle
    /// zero, hole angle convention and currency symbol.
    /// </summary>
    public class ucRMUnitsPrefs : UserControl, IModuleAppSettingsPage
    {
        private readonly CheckBox _Metric = new CheckBox { Text = "Metric units", Dock = DockStyle.Top };
        private readonly CheckBox _FeetInches = new CheckBox { Text = "Imperial lengths in feet and inches", Dock = DockStyle.Top };
        private readonly CheckBox _ZUp = new CheckBox { Text = "Z up", Dock = DockStyle.Top };
        private readonly CheckBox _DrillZeroDown = new CheckBox { Text = "Drill angle zero down", Dock = DockStyle.Top };
        private readonly ComboBox _Convention = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
        private readonly TextBox _Currency = new TextBox { Dock = DockStyle.Top };

        public ucRMUnitsPrefs()
        {
            _Metric.Checked = UnitsMgr.IsMetric;
            _FeetInches.Checked = UnitsMgr.ImperialFeetAndInches;
            _ZUp.Checked = UnitsMgr.IsZup;
            _DrillZeroDown.Checked = UnitsMgr.DrillZeroDown;
            // The five conventions are added as boxed enum values. SelectedItem therefore matches
            // UnitsMgr.HoleAngleConvention by value and can be cast straight back in
            // AcceptChanges.
            _Convention.Items.AddRange(new object[] { HoleAngleConventionType.Default, HoleAngleConventionType.ZeroUp, HoleAngleConventionType.ZeroHorizPosUp, HoleAngleConventionType.ZeroHorizPosDown, HoleAngleConventionType.ZeroDown });
            _Convention.SelectedItem = UnitsMgr.HoleAngleConvention;
            _Currency.Text = UnitsMgr.CurrencySymbol;
            Size = new System.Drawing.Size(300, 200);
            // Top-docked controls stack with the last added on top. Adding from the currency box
            // upward shows Metric first and Currency last, with each label just above its control.
            Controls.Add(_Currency);
            Controls.Add(new Label { Text = "Currency symbol", Dock = DockStyle.Top });
            Controls.Add(_Convention);
            Controls.Add(new Label { Text = "Hole angle convention", Dock = DockStyle.Top });
            Controls.Add(_DrillZeroDown);
            Controls.Add(_ZUp);
            Controls.Add(_FeetInches);
            Controls.Add(_Metric);
        }

        public string GetSettingsCaption()
        {
            return "Units";
        }

        public bool AcceptChanges(ref bool restartRequired)
        {
            UnitsMgr.SetUnits(_Metric.Checked);
            UnitsMgr.SetImperialFeetAndInches(_FeetInches.Checked);
            UnitsMgr.SetZDirection(_ZUp.Checked);
            UnitsMgr.SetDrillZeroDown(_DrillZeroDown.Checked);
            // When nothing is selected, for example because the stored convention is not one of
            // the five listed, the convention is left unchanged.
            if (_Convention.SelectedItem != null)
                UnitsMgr.SetHoleAngleConvention((HoleAngleConventionType)_Convention.SelectedItem);
            // The text is passed as typed, untrimmed, and an empty box passes an empty string.
            UnitsMgr.SetCurrencySymbol(_Currency.Text);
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
