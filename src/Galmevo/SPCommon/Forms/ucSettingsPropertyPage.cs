/*
 * Base for settings pages built from (label, property name) pairs. The constructor reflects on the
 * type of a program-settings object, picks a control per property type and lays the rows out with
 * DialogRows. SetDataContainer must come before AcceptChanges: it chooses program mode when the
 * container is null, sets Edited and fills the controls from it. AcceptChanges writes the controls
 * back into Edited and, in program mode, into user preferences. Subclasses add controls through
 * ExtraRows, LoadExtra and SaveExtra.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using DevExpress.XtraEditors;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// A settings page that shows named properties of a settings object, one control a property
    /// (bool: check box, number: spin box, enum: drop-down, text: text box). With a data container
    /// it edits the container's object (target); without one it edits the program defaults and
    /// stores them under prefNode/PREF_name (the key the settings class reads them back by).
    /// </summary>
    public class ucSettingsPropertyPage : XtraUserControl, IModuleAppSettingsPage
    {
        private readonly string _Caption, _PrefNode;
        private readonly Func<object> _ProgramSettings;
        private readonly Func<object, object> _Target;
        /// <summary>
        /// Each property paired with its control, in the constructor's order; Fill and
        /// AcceptChanges pick the conversion by control type.
        /// </summary>
        private readonly List<(PropertyInfo Property, Control Control)> _Rows = new List<(PropertyInfo, Control)>();
        private bool _ProgramMode;

        /// <summary>The object the page edits: the container's, or the program defaults.</summary>
        protected object Edited { get; private set; }

        protected ucSettingsPropertyPage(string caption, string prefNode, Func<object> programSettings, Func<object, object> target,
                                         params (string Label, string Property)[] rows)
        {
            _Caption = caption;
            _PrefNode = prefNode;
            _ProgramSettings = programSettings;
            _Target = target;
            // programSettings is called here only to get the type. Every named property must exist
            // on that type, or the constructor throws ArgumentException with the name.
            Type type = programSettings().GetType();
            var layout = new List<(string, Control)>();
            foreach (var row in rows)
            {
                PropertyInfo property = type.GetProperty(row.Property) ?? throw new ArgumentException(row.Property);
                Type t = property.PropertyType;
                Control control;
                // A check box shows its own label, so its layout row is given no separate label.
                if (t == typeof(bool)) control = new CheckBox { Text = row.Label };
                else if (t.IsEnum)
                {
                    var combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
                    combo.Items.AddRange(Enum.GetNames(t));
                    control = combo;
                }
                else if (t == typeof(double)) control = DialogRows.Number(0, -1e9, 1e9, 3);
                else if (t == typeof(int)) control = DialogRows.Number(0, int.MinValue, int.MaxValue, 0);
                else control = new TextBox();
                _Rows.Add((property, control));
                layout.Add((t == typeof(bool) ? null : row.Label, control));
            }
            // Extra rows follow the property rows. ExtraRows runs from the base constructor,
            // before a subclass constructor body runs.
            layout.AddRange(ExtraRows());
            DialogRows.BuildPage(this, layout.ToArray());
        }

        /// <summary>More rows a page lays out under the property rows.</summary>
        protected virtual IEnumerable<(string, Control)> ExtraRows() { yield break; }

        /// <summary>Fills the page's own extra controls from settings.</summary>
        protected virtual void LoadExtra(object settings) { }

        /// <summary>Stores the page's own extra controls into settings (and, in program mode, the preferences).</summary>
        protected virtual void SaveExtra(object settings, bool programMode) { }

        private void Fill(object settings)
        {
            foreach (var (property, control) in _Rows)
            {
                object value = property.GetValue(settings);
                switch (control)
                {
                    case CheckBox check: check.Checked = (bool)value; break;
                    // The combo holds enum names, so the value's name selects its item.
                    case ComboBox combo: combo.SelectedItem = value.ToString(); break;
                    case NumericUpDown number:
                        decimal d = Convert.ToDecimal(value);
                        // The value is clamped into the spin box's range, since NumericUpDown
                        // throws when Value is set outside Minimum to Maximum.
                        number.Value = Math.Max(number.Minimum, Math.Min(number.Maximum, d));
                        break;
                    default: control.Text = value?.ToString() ?? ""; break;
                }
            }
            LoadExtra(settings);
        }

        private string PrefKey(PropertyInfo property)
        {
            // Looks for a public static PREF_ field named after the property, ignoring case. Its
            // string value becomes the key; otherwise the property name is used, so node N and
            // property Foo give "N/Foo".
            var field = property.DeclaringType.GetField("PREF_" + property.Name, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            return _PrefNode + "/" + (field?.GetValue(null) as string ?? property.Name);
        }

        public bool AcceptChanges(ref bool restartRequired)
        {
            foreach (var (property, control) in _Rows)
            {
                object value;
                switch (control)
                {
                    case CheckBox check: value = check.Checked; break;
                    case ComboBox combo: value = Enum.Parse(property.PropertyType, (string)combo.SelectedItem); break;
                    // The spin box's decimal is converted to the property's own type, such as int
                    // or double.
                    case NumericUpDown number: value = Convert.ChangeType(number.Value, property.PropertyType); break;
                    default: value = control.Text; break;
                }
                // Read-only properties are left unchanged on Edited but are still stored as
                // preferences in program mode.
                if (property.CanWrite) property.SetValue(Edited, value);
                if (_ProgramMode)
                {
                    // Doubles go through SetDouble, enums are stored as their int value and other
                    // values are stored as they are.
                    if (value is double dv) PreferenceMgr.UserData.SetDouble(PrefKey(property), dv);
                    else PreferenceMgr.UserData.SetValue(PrefKey(property), value is Enum ? (object)Convert.ToInt32(value) : value);
                }
            }
            SaveExtra(Edited, _ProgramMode);
            return true;
        }

        public void SetDataContainer(object dataContainer)
        {
            // A null container means the page edits the program defaults.
            _ProgramMode = dataContainer == null;
            Edited = _ProgramMode ? _ProgramSettings() : _Target(dataContainer);
            Fill(Edited);
        }

        public void CopyFromProgramSettings()
        {
            // Fills the controls with the program defaults without changing Edited; they reach
            // Edited only through AcceptChanges.
            Fill(_ProgramSettings());
        }

        public bool ProgramOnly()
        {
            // The page can also edit a container's settings, not only the program defaults.
            return false;
        }

        public string GetSettingsCaption()
        {
            return _Caption;
        }
    }
}
