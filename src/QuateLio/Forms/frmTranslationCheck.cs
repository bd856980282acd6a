/*
 * Builds the whole report in the constructor. It walks the loaded assemblies that pass
 * IsOwnAssembly, opens a ResourceManager for each embedded .resources stream, and lets
 * CountUntranslated compare the neutral entries with the culture chain. Each set holding at least
 * one text becomes a row, and sets that fail to load or hold no strings are skipped. Execute shows
 * the finished report modally.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace QuateLio.Forms
{
    /// <summary>
    /// Lists, for the interface culture now in use, each resource set of the program's own
    /// assemblies (forms and string tables) and how many of its texts have no translation.
    /// </summary>
    public class frmTranslationCheck : Form
    {
        private readonly ListView _Results = new ListView
        {
            Dock = DockStyle.Fill,
            View = View.Details,
            FullRowSelect = true,
            Sorting = SortOrder.Ascending
        };

        public frmTranslationCheck()
        {
            CultureInfo culture = CultureInfo.CurrentUICulture;
            Text = "Translation check - " + LocalizationMgr.CurrentCultureDisplayName + " (" + culture.Name + ")";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(640, 480);
            _Results.Columns.Add("Resources", 380);
            _Results.Columns.Add("Texts", 80);
            _Results.Columns.Add("Not translated", 120);

            // Invariant culture, or a two-letter code equal to LocalizationMgr.DEFAULT_CULTURE,
            // counts as the original language, and every missing count then stays zero.
            bool original = culture.Equals(CultureInfo.InvariantCulture) ||
                culture.TwoLetterISOLanguageName == LocalizationMgr.DEFAULT_CULTURE;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies().Where(IsOwnAssembly))
            {
                // Names come through SafeResourceNames, which turns a NotSupportedException into
                // an empty list. Only compiled resource streams are kept.
                foreach (string name in SafeResourceNames(assembly).Where(n => n.EndsWith(".resources")))
                {
                    // Strips the suffix to get the ResourceManager base name, so "A.B.resources"
                    // becomes "A.B".
                    string baseName = name.Substring(0, name.Length - ".resources".Length);
                    int texts, missing;
                    // Because of short-circuiting, texts is only read after CountUntranslated has
                    // succeeded.
                    if (!CountUntranslated(new ResourceManager(baseName, assembly), culture, original, out texts, out missing) || texts == 0)
                        continue;
                    var item = new ListViewItem(baseName);
                    item.SubItems.Add(texts.ToString());
                    item.SubItems.Add(missing.ToString());
                    _Results.Items.Add(item);
                }
            }

            var close = new Button { Text = "Close", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(_Results);
            Controls.Add(close);
            AcceptButton = close;
            CancelButton = close;
        }

        private static bool IsOwnAssembly(Assembly assembly)
        {
            // Drops in-memory and GAC assemblies, and those whose full names start with one of the
            // listed framework or vendor prefixes.
            return !assembly.IsDynamic && !assembly.GlobalAssemblyCache &&
                !assembly.FullName.StartsWith("DevExpress") && !assembly.FullName.StartsWith("System") &&
                !assembly.FullName.StartsWith("Microsoft") && !assembly.FullName.StartsWith("mscorlib");
        }

        private static string[] SafeResourceNames(Assembly assembly)
        {
            try
            {
                return assembly.GetManifestResourceNames();
            }
            catch (NotSupportedException)
            {
                return new string[0];
            }
        }

        /// <summary>
        /// Counts the string entries of the neutral set, and those of them that neither the
        /// culture nor any of its parents supplies. In the original language nothing is missing.
        /// </summary>
        private static bool CountUntranslated(ResourceManager manager, CultureInfo culture, bool original, out int texts, out int missing)
        {
            texts = 0;
            missing = 0;
            ResourceSet neutral;
            try
            {
                // With tryParents false the manager loads only the neutral set. Any failure makes
                // the whole resource name unusable, and it is skipped.
                neutral = manager.GetResourceSet(CultureInfo.InvariantCulture, true, false);
            }
            catch (Exception)
            {
                return false;
            }
            if (neutral == null)
                return false;

            var translated = new HashSet<string>();
            if (!original)
            {
                // Walks up the Parent chain, for example de-AT and then de, and stops at the
                // invariant culture, whose set is already loaded as neutral.
                for (CultureInfo c = culture; !c.Equals(CultureInfo.InvariantCulture); c = c.Parent)
                {
                    ResourceSet local;
                    try
                    {
                        local = manager.GetResourceSet(c, true, false);
                    }
                    catch (Exception)
                    {
                        local = null;
                    }
                    // Skips a missing set, and also the neutral set itself should the manager
                    // return it, so neutral keys never count as translated.
                    if (local == null || ReferenceEquals(local, neutral))
                        continue;
                    foreach (DictionaryEntry entry in local)
                        translated.Add((string)entry.Key);
                }
            }

            foreach (DictionaryEntry entry in neutral)
            {
                // Only non-empty string values count as texts, so images, other objects and blank
                // strings are ignored.
                if (!(entry.Value is string) || string.IsNullOrEmpty((string)entry.Value))
                    continue;
                texts++;
                // A key counts as missing only when no set in the chain contains it. A key present
                // in a culture set counts as translated whatever its value is.
                if (!original && !translated.Contains((string)entry.Key))
                    missing++;
            }
            return true;
        }

        /// <summary>
        /// Shows the check for the current interface culture.
        /// </summary>
        public static void Execute(IWin32Window owner)
        {
            using (var dlg = new frmTranslationCheck())
                dlg.ShowDialog(owner);
        }
    }
}
