/*
 * Lays out four check boxes and ten numeric editors in a two-column table and moves values between
 * them and an SPTUserSettings object. SetDataContainer keeps the given object and shows it.
 * AcceptChanges writes the editors back into that same object, so it saves nothing until a
 * settings container has been given. CopyFromProgramSettings only refreshes the editors from a
 * fresh instance; the kept object does not change until AcceptChanges. A stored value outside an
 * editor's range is clamped for display, so accepting saves the clamped value.
 */
using System;
using System.Windows.Forms;
using Calnoza.WinForms;
using Galmevo.SPTunnels.Classes;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>
    /// Options page of the tunnel module (SPTUserSettings.CreateSettingsPage): edits the working
    /// copy held by the SPTUserSettings instance given as its data container; CopyFromProgramSettings
    /// fills it from the stored user preferences.
    /// </summary>
    public class ucTunnelSettings : UserControl, IModuleAppSettingsPage
    {
        private readonly TableLayoutPanel _Table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
        private readonly CheckBox _ColourCodeCollars = new CheckBox { Text = "Colour code collars", AutoSize = true };
        private readonly CheckBox _ViewHolesVertical = new CheckBox { Text = "View holes vertical", AutoSize = true };
        private readonly CheckBox _DisplayAnglesHorizontalVertical = new CheckBox { Text = "Display angles from horizontal/vertical", AutoSize = true };
        private readonly CheckBox _ScanHeightFromFloorVolume = new CheckBox { Text = "Scan volume from height above floor", AutoSize = true };
        /// <summary>
        /// The minimum of 0.001 means a stored slice width of 0 shows, and is saved on accept, as
        /// 0.001.
        /// </summary>
        private readonly NumericUpDown _ScanSliceWidth = Number(3, 0.001m, 100m);
        private readonly NumericUpDown _ScanHeightFromFloor = Number(3, 0m, 100m);
        private readonly NumericUpDown _ScanSectionSmoothness = Number(2, 0m, 100m);
        private readonly NumericUpDown _ExceptionPowderFactorMin = Number(2, 0m, 1000m);
        private readonly NumericUpDown _ExceptionPowderFactorMax = Number(2, 0m, 1000m);
        private readonly NumericUpDown _ExceptionToeBurdenMin = Number(2, 0m, 1000m);
        private readonly NumericUpDown _ExceptionToeBurdenMax = Number(2, 0m, 1000m);
        /// <summary>
        /// Decimal-place counts and the summary block position are whole numbers from 0 to 6.
        /// </summary>
        private readonly NumericUpDown _ChargeWeightDecimalPlaces = Number(0, 0m, 6m);
        private readonly NumericUpDown _DimensionsDecimalPlaces = Number(0, 0m, 6m);
        private readonly NumericUpDown _SummaryBlockPosition = Number(0, 0m, 6m);

        /// <summary>
        /// The object given by the host. It stays null until SetDataContainer receives an
        /// SPTUserSettings, and it is the only object AcceptChanges writes to.
        /// </summary>
        private SPTUserSettings _Settings;

        public ucTunnelSettings()
        {
            _Table.Controls.Add(_ColourCodeCollars, 0, 0);
            _Table.Controls.Add(_ViewHolesVertical, 1, 0);
            _Table.Controls.Add(_DisplayAnglesHorizontalVertical, 0, 1);
            _Table.Controls.Add(_ScanHeightFromFloorVolume, 1, 1);
            Row("Scan slice width", _ScanSliceWidth);
            Row("Scan height from floor", _ScanHeightFromFloor);
            Row("Scan section smoothness", _ScanSectionSmoothness);
            Row("Powder factor exception minimum", _ExceptionPowderFactorMin);
            Row("Powder factor exception maximum", _ExceptionPowderFactorMax);
            Row("Toe burden exception minimum", _ExceptionToeBurdenMin);
            Row("Toe burden exception maximum", _ExceptionToeBurdenMax);
            Row("Charge weight decimal places", _ChargeWeightDecimalPlaces);
            Row("Dimension decimal places", _DimensionsDecimalPlaces);
            Row("Summary block position", _SummaryBlockPosition);
            Controls.Add(_Table);
        }

        private static NumericUpDown Number(int decimals, decimal min, decimal max)
        {
            // Whole-number editors step by 1 and all others by 0.1, whatever their decimal places.
            // For example, Number(3, 0.001m, 100m) shows three decimals but steps by 0.1.
            return new NumericUpDown { DecimalPlaces = decimals, Minimum = min, Maximum = max, Increment = decimals == 0 ? 1m : 0.1m };
        }

        private void Row(string caption, Control editor)
        {
            // The post-increment returns the old RowCount as this row's index and grows the table
            // by one row. The label goes in column 0 and the editor in column 1.
            int row = _Table.RowCount++;
            _Table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            _Table.Controls.Add(editor, 1, row);
        }

        private static decimal Clamp(NumericUpDown editor, double value)
        {
            // Setting NumericUpDown.Value outside Minimum..Maximum throws
            // ArgumentOutOfRangeException, so stored values are clamped first. For example, a
            // powder factor maximum of 1500 shows as 1000, and a slice width of 0.0004 shows as
            // 0.001.
            return Math.Min(editor.Maximum, Math.Max(editor.Minimum, (decimal)value));
        }

        private void ShowSettings(SPTUserSettings settings)
        {
            _ColourCodeCollars.Checked = settings.ColourCodeCollars;
            _ViewHolesVertical.Checked = settings.ViewHolesVertical;
            _DisplayAnglesHorizontalVertical.Checked = settings.DisplayAnglesHorizontalVertical;
            _ScanHeightFromFloorVolume.Checked = settings.ScanHeightFromFloorVolume;
            _ScanSliceWidth.Value = Clamp(_ScanSliceWidth, settings.ScanSliceWidth);
            _ScanHeightFromFloor.Value = Clamp(_ScanHeightFromFloor, settings.ScanHeightFromFloor);
            _ScanSectionSmoothness.Value = Clamp(_ScanSectionSmoothness, settings.ScanSectionSmoothness);
            _ExceptionPowderFactorMin.Value = Clamp(_ExceptionPowderFactorMin, settings.ExceptionPowderFactorMin);
            _ExceptionPowderFactorMax.Value = Clamp(_ExceptionPowderFactorMax, settings.ExceptionPowderFactorMax);
            _ExceptionToeBurdenMin.Value = Clamp(_ExceptionToeBurdenMin, settings.ExceptionToeBurdenMin);
            _ExceptionToeBurdenMax.Value = Clamp(_ExceptionToeBurdenMax, settings.ExceptionToeBurdenMax);
            // The integer settings widen implicitly to double to pass through the same Clamp.
            _ChargeWeightDecimalPlaces.Value = Clamp(_ChargeWeightDecimalPlaces, settings.ChargeWeightDecimalPlaces);
            _DimensionsDecimalPlaces.Value = Clamp(_DimensionsDecimalPlaces, settings.DimensionsDecimalPlaces);
            _SummaryBlockPosition.Value = Clamp(_SummaryBlockPosition, settings.SummaryBlockPosition);
        }

        public string GetSettingsCaption()
        {
            return "Tunnels";
        }

        public bool AcceptChanges(ref bool restartRequired)
        {
            // With no settings container there is nothing to write to, so the page accepts without
            // saving.
            if (_Settings == null) return true;
            _Settings.ColourCodeCollars = _ColourCodeCollars.Checked;
            _Settings.ViewHolesVertical = _ViewHolesVertical.Checked;
            _Settings.DisplayAnglesHorizontalVertical = _DisplayAnglesHorizontalVertical.Checked;
            _Settings.ScanHeightFromFloorVolume = _ScanHeightFromFloorVolume.Checked;
            // Values convert from decimal back to double. The integer settings below are
            // truncated, but their editors have no decimal places.
            _Settings.ScanSliceWidth = (double)_ScanSliceWidth.Value;
            _Settings.ScanHeightFromFloor = (double)_ScanHeightFromFloor.Value;
            _Settings.ScanSectionSmoothness = (double)_ScanSectionSmoothness.Value;
            _Settings.ExceptionPowderFactorMin = (double)_ExceptionPowderFactorMin.Value;
            _Settings.ExceptionPowderFactorMax = (double)_ExceptionPowderFactorMax.Value;
            _Settings.ExceptionToeBurdenMin = (double)_ExceptionToeBurdenMin.Value;
            _Settings.ExceptionToeBurdenMax = (double)_ExceptionToeBurdenMax.Value;
            _Settings.ChargeWeightDecimalPlaces = (int)_ChargeWeightDecimalPlaces.Value;
            _Settings.DimensionsDecimalPlaces = (int)_DimensionsDecimalPlaces.Value;
            _Settings.SummaryBlockPosition = (int)_SummaryBlockPosition.Value;
            return true;
        }

        public void SetDataContainer(object dataContainer)
        {
            // Any other container type leaves _Settings null. The editors then keep their current
            // values and AcceptChanges saves nothing.
            _Settings = dataContainer as SPTUserSettings;
            if (_Settings != null) ShowSettings(_Settings);
        }

        public bool ProgramOnly()
        {
            return false;
        }

        public void CopyFromProgramSettings()
        {
            // A new instance reads every value from the stored user preferences.
            ShowSettings(new SPTUserSettings());
        }
    }
}
