/*
 * Adds a contact grid to a settings page whose other rows name ExclusionZoneSettings properties in
 * the base constructor. The grid is created in ExtraRows, LoadExtra fills it from the settings'
 * contact list, and SaveExtra writes it back. ExtraRows must therefore have been enumerated before
 * either of the other two runs. In program mode the contacts are also stored in the user
 * preferences as delimited strings.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Calnoza.Utils.IO;
using Galmevo.SPCommon.Classes;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Settings page of the blast exclusion area: the flyrock factors, safety factors, distance
    /// limits and the contact list printed with it.
    /// </summary>
    public class ucExclusionAreaPrefs : ucSettingsPropertyPage
    {
        /// <summary>Separates title, name and phone number of a contact stored in the preferences.</summary>
        public const string CONTACT_DELIMITER = "|";

        /// <summary>
        /// Assigned only inside ExtraRows; until then it is null.
        /// </summary>
        private DataGridView gridContacts;

        /// <summary>
        /// The selector casts the container to SPUserSettings and takes its ExclusionZoneSettings,
        /// so a container of another type would throw InvalidCastException.
        /// </summary>
        public ucExclusionAreaPrefs()
            : base("Exclusion Area", SPUserSettings.PREF_NODENAME5, () => new ExclusionZoneSettings(), c => ((SPUserSettings)c).ExclusionZoneSettings,
                   ("K factor burden", nameof(ExclusionZoneSettings.ExclusionKFactorBurden)),
                   ("K factor ejection", nameof(ExclusionZoneSettings.ExclusionKFactorEjection)),
                   ("K factor cratering", nameof(ExclusionZoneSettings.ExclusionKFactorCratering)),
                   ("Cratering dispersion angle (rad)", nameof(ExclusionZoneSettings.ExclusionCrateringDispersionAngle)),
                   ("Direction of throw (rad)", nameof(ExclusionZoneSettings.ExclusionDirectionOfThrow)),
                   ("Safety factor 1", nameof(ExclusionZoneSettings.ExclusionSafetyFactor)),
                   ("Safety factor 2", nameof(ExclusionZoneSettings.ExclusionSafetyFactor2)),
                   ("Safety factor 3", nameof(ExclusionZoneSettings.ExclusionSafetyFactor3)),
                   ("Max horizontal distance (m)", nameof(ExclusionZoneSettings.ExclusionMaxHorizontalDistance)),
                   ("Max vertical distance (m)", nameof(ExclusionZoneSettings.ExclusionMaxVerticalDistance)))
        {
        }

        protected override IEnumerable<(string, Control)> ExtraRows()
        {
            // AllowUserToAddRows keeps a blank entry row at the end of the grid, which SaveExtra
            // skips.
            gridContacts = new DataGridView { Height = 200, AllowUserToAddRows = true, RowHeadersVisible = false };
            gridContacts.Columns.Add("Title", "Title");
            gridContacts.Columns.Add("Name", "Name");
            gridContacts.Columns.Add("Phone", "Phone");
            yield return (null, gridContacts);
        }

        protected override void LoadExtra(object settings)
        {
            // Clearing first keeps repeated loads from appending the same contacts again.
            gridContacts.Rows.Clear();
            foreach (var contact in ((ExclusionZoneSettings)settings).Contacts)
                gridContacts.Rows.Add(contact.Title, contact.Name, contact.PhoneNumber);
        }

        protected override void SaveExtra(object settings, bool programMode)
        {
            var contacts = ((ExclusionZoneSettings)settings).Contacts;
            // The stored list is replaced wholesale by the grid contents, so rows removed in the
            // grid vanish from the settings.
            contacts.Clear();
            foreach (DataGridViewRow row in gridContacts.Rows)
            {
                if (row.IsNewRow) continue;
                // Empty cells have a null Value and are saved as empty strings.
                contacts.Add(new ExclusionContact
                {
                    Title = row.Cells[0].Value as string ?? "",
                    Name = row.Cells[1].Value as string ?? "",
                    PhoneNumber = row.Cells[2].Value as string ?? ""
                });
            }
            // Each contact is joined with the delimiter; for example, Foreman, Pit crew and 123
            // become "Foreman|Pit crew|123". The resulting array is stored under the node name and
            // the contacts key joined with a slash.
            if (programMode)
                PreferenceMgr.UserData.SetValue(SPUserSettings.PREF_NODENAME5 + "/" + ExclusionZoneSettings.PREF_ExclusionContacts,
                    contacts.Select(c => string.Join(CONTACT_DELIMITER, c.Title, c.Name, c.PhoneNumber)).ToArray());
        }
    }
}
