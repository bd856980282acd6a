/*
 * Edits a copy of the strata definition, so the original changes only on OK. Execute clones the
 * definition, binds the grid to the copy's strata list and shows the trigger distance in display
 * units. On OK it converts the trigger distance back and reorders the copy. It then copies the
 * copy's data into the original and saves window preferences. On Cancel the clone is dropped, and
 * neither the definition nor the preferences change.
 */
using System;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Properties;
using QuateLio;

namespace Galmevo.CommonDesign.Forms
{
    /// <summary>
    /// Edits the rock strata definitions of the hole logging data (rock name, condition, value,
    /// coal flag, minimum length) and the trigger distance. Work is done on a copy that is
    /// assigned back on OK, so Cancel leaves the definition unchanged.
    /// </summary>
    public class frmMwdStrataDefinitionDlg : XtraForm
    {
        /// <summary>
        /// A clone, so grid edits never reach the caller's object until AssignData.
        /// </summary>
        private MwdRockStrataDefinition _Definition;
        private UserInterfacePrefsMgr _UIPrefs;
        private DataGridView gridStrata;
        private LabelControl labelTrigger;
        private SpinEdit spinTrigger;
        private SimpleButton btnOk;
        private SimpleButton btnCancel;

        public frmMwdStrataDefinitionDlg()
        {
            InitializeComponent();
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        public static bool Execute(IWin32Window parent, MwdRockStrataDefinition definition)
        {
            using (var dlg = new frmMwdStrataDefinitionDlg())
            {
                dlg._Definition = (MwdRockStrataDefinition)definition.Clone();
                // Read from the original, which holds the same value as the clone at this point.
                dlg.spinTrigger.Value = (decimal)UnitsMgr.Convert(definition.TriggerDist, UnitType.Length);
                // The grid edits the clone's list directly through the binding.
                dlg.gridStrata.DataSource = new BindingSource { DataSource = dlg._Definition.StrataDefinitions };
                if (dlg.ShowDialog(parent) == DialogResult.OK)
                {
                    dlg._Definition.TriggerDist = UnitsMgr.ConvertExternal((double)dlg.spinTrigger.Value, UnitType.Length);
                    // The copy is reordered before it is assigned back, so the caller receives the
                    // reordered list.
                    dlg._Definition.Reorder();
                    definition.AssignData(dlg._Definition);
                    dlg._UIPrefs.Save();
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Binds a column to a strata property by name and returns it, so the columns can be built
        /// inline.
        /// </summary>
        private static DataGridViewColumn Column(DataGridViewColumn column, string property, string header)
        {
            column.DataPropertyName = property;
            column.HeaderText = header;
            return column;
        }

        /// <summary>
        /// The columns are bound by property name with nameof. The condition column offers every
        /// RuleCondition value and stores the enum itself.
        /// </summary>
        private void InitializeComponent()
        {
            gridStrata = new DataGridView();
            labelTrigger = new LabelControl();
            spinTrigger = new SpinEdit();
            btnOk = new SimpleButton();
            btnCancel = new SimpleButton();
            SuspendLayout();

            gridStrata.Location = new System.Drawing.Point(12, 12);
            gridStrata.Size = new System.Drawing.Size(460, 220);
            gridStrata.AutoGenerateColumns = false;
            var condition = new DataGridViewComboBoxColumn { DataSource = Enum.GetValues(typeof(RuleCondition)), ValueType = typeof(RuleCondition) };
            gridStrata.Columns.AddRange(new DataGridViewColumn[] {
                Column(new DataGridViewTextBoxColumn(), nameof(RockStrataDefinition.RockName), "Rock"),
                Column(condition, nameof(RockStrataDefinition.Condition), "Condition"),
                Column(new DataGridViewTextBoxColumn(), nameof(RockStrataDefinition.Value), "Value"),
                Column(new DataGridViewCheckBoxColumn(), nameof(RockStrataDefinition.IsCoal), "Coal"),
                Column(new DataGridViewTextBoxColumn(), nameof(RockStrataDefinition.MinLengthX), "Min length") });

            labelTrigger.Location = new System.Drawing.Point(12, 246);
            labelTrigger.Text = "Trigger distance:";
            spinTrigger.Location = new System.Drawing.Point(120, 243);
            spinTrigger.Size = new System.Drawing.Size(100, 20);
            spinTrigger.Properties.MaxValue = 1000;

            btnOk.Location = new System.Drawing.Point(316, 276);
            btnOk.Size = new System.Drawing.Size(75, 23);
            btnOk.Text = "OK";
            btnOk.DialogResult = DialogResult.OK;
            btnCancel.Location = new System.Drawing.Point(397, 276);
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.Text = StrResources.stCancel;
            btnCancel.DialogResult = DialogResult.Cancel;

            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(484, 311);
            Controls.AddRange(new Control[] { gridStrata, labelTrigger, spinTrigger, btnOk, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmMwdStrataDefinitionDlg";
            StartPosition = FormStartPosition.CenterParent;
            Text = StrResources.stStrataDefinitions;
            ResumeLayout(false);
        }
    }
}
