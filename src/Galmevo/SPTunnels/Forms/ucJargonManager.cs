/*
 * Shows the hole type names in three columns, where only the custom column can be edited, and
 * offers a choice of active dictionary. Both are loaded from SPTJargonManager and written back and
 * saved by AcceptChanges. Each row's Tag holds its hole type key.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.SPTunnels.Classes;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>
    /// Settings page of the tunnel nomenclature: which dictionary of hole type names is used
    /// (mining, civil or the user's own) and the user's own names, next to the mining and civil ones.
    /// </summary>
    public class ucJargonManager : XtraUserControl, IModuleAppSettingsPage
    {
        private readonly ComboBox cbxDictionary = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
        private readonly DataGridView gridJargon = new DataGridView
        {
            Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };

        public ucJargonManager()
        {
            // The combo's index is cast straight to and from JargonDictionary, so the enum values
            // must run 0, 1, 2 in declaration order.
            cbxDictionary.Items.AddRange(Enum.GetNames(typeof(JargonDictionary)));
            gridJargon.Columns.Add("Mining", "Mining");
            gridJargon.Columns.Add("Civil", "Civil");
            gridJargon.Columns.Add("Custom", "Custom");
            gridJargon.Columns[0].ReadOnly = gridJargon.Columns[1].ReadOnly = true;
            Size = new System.Drawing.Size(420, 320);
            Controls.Add(gridJargon);
            // The grid is added before the combo so that the Top-docked combo takes its strip and
            // the Fill-docked grid gets the rest.
            Controls.Add(cbxDictionary);
        }

        /// <summary>
        /// The custom selector decides what the third column starts with, either the saved custom
        /// names or the mining ones.
        /// </summary>
        private void Fill(Func<JargonEntry, string> custom)
        {
            // The manager is initialised on first use, so Fill can run before anything else has
            // loaded the jargon.
            if (!SPTJargonManager.Initialized()) SPTJargonManager.Initialize();
            cbxDictionary.SelectedIndex = (int)SPTJargonManager.CurrentDictionary;
            gridJargon.Rows.Clear();
            foreach (KeyValuePair<JargonHoleTypes, JargonEntry> entry in SPTJargonManager.Jargon)
            {
                int row = gridJargon.Rows.Add(entry.Value.Mining, entry.Value.Civil, custom(entry.Value));
                // The Tag key lets AcceptChanges write each custom name back to the entry it came
                // from.
                gridJargon.Rows[row].Tag = entry.Key;
            }
        }

        /// <summary>
        /// Stores the chosen dictionary and every custom name, then saves. restartRequired is left
        /// unchanged.
        /// </summary>
        public bool AcceptChanges(ref bool restartRequired)
        {
            SPTJargonManager.CurrentDictionary = (JargonDictionary)cbxDictionary.SelectedIndex;
            foreach (DataGridViewRow row in gridJargon.Rows)
                SPTJargonManager.Jargon[(JargonHoleTypes)row.Tag].Custom = row.Cells[2].Value as string ?? "";
            SPTJargonManager.SaveJargon();
            return true;
        }

        public void CopyFromProgramSettings()
        {
            // The user's own names start from the mining ones.
            Fill(entry => entry.Mining);
        }

        public string GetSettingsCaption()
        {
            return "Nomenclature";
        }

        public bool ProgramOnly()
        {
            return true;
        }

        public void SetDataContainer(object dataContainer)
        {
            // The container is ignored, and the page shows the saved custom names.
            Fill(entry => entry.Custom);
        }
    }
}
