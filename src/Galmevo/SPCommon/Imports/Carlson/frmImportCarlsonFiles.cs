/*
 * Reads Carlson DRL XML files chosen through Browse and turns their tracks into bore tracks of
 * matching holes. Each file is parsed as soon as it is picked: ReadFile pairs every named element
 * that has point children with the hole of that name, keeps the points in _Tracks and lists the
 * pair. When OK closes the dialog, Execute adds one bore track per listed pair inside a single
 * undo transaction, looking each track up by the entry's data object.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Imports.Carlson
{
    /// <summary>
    /// Imports Carlson DRL (XML) bore track files: every element with a name attribute whose child
    /// elements carry x, y, z coordinates is one hole's surveyed track, matched to the design hole
    /// of that name and added to it as a bore track.
    /// </summary>
    public class frmImportCarlsonFiles : XtraForm
    {
        private readonly ListBox lstConnections = new ListBox { Left = 12, Top = 12, Width = 360, Height = 150 };
        /// <summary>
        /// Filled only by ReadFile, at the same time as the list entries; Execute finds each
        /// entry's points here through its _Data.
        /// </summary>
        private readonly Dictionary<CarlsonHole, List<T3DVector>> _Tracks = new Dictionary<CarlsonHole, List<T3DVector>>();
        /// <summary>
        /// Set by Execute before the dialog shows, because ReadFile needs it to find holes while
        /// files are still being browsed.
        /// </summary>
        private SPBlast _Blast;

        private frmImportCarlsonFiles()
        {
            Text = "Import Carlson DRL Files";
            ClientSize = new System.Drawing.Size(384, 205);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            var browse = new Button { Text = "Browse...", Left = 12, Top = 170 };
            browse.Click += (s, e) =>
            {
                using (var dlg = new OpenFileDialog { Filter = "Carlson DRL (*.drl)|*.drl|All files (*.*)|*.*", Multiselect = true })
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                        foreach (var f in dlg.FileNames)
                            ReadFile(f);
            };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 216, Top = 170, Width = 75 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 297, Top = 170, Width = 75 };
            Controls.AddRange(new Control[] { lstConnections, browse, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public static void Execute(IWin32Window owner, SPBlast blast)
        {
            using (var frm = new frmImportCarlsonFiles { _Blast = blast })
            {
                // Cancel, or OK with nothing matched, leaves the blast untouched and opens no undo
                // transaction.
                if (frm.ShowDialog(owner) != DialogResult.OK || frm.lstConnections.Items.Count == 0)
                    return;
                blast.UndoManager.BeginTransaction(frm.Text);
                // Picking the same file twice lists its holes twice, and each entry adds its own
                // bore track.
                foreach (CarlsonConnections c in frm.lstConnections.Items)
                {
                    blast.UndoManager.MarkForEditUndo(c._Hole);
                    c._Hole.AddBoreTrakData(new SPBoreTrack
                    {
                        DataDate = DateTime.Now.ToShortDateString(),
                        DeviceName = "Carlson",
                        TrakPolyline = frm._Tracks[c._Data]
                    });
                    c._Hole.InvalidateDisplay();
                }
                blast.UndoManager.CommitTransaction();
                blast.RefreshViews(false);
            }
        }

        private void ReadFile(string file)
        {
            try
            {
                var doc = new XmlDocument();
                doc.Load(file);
                var found = new List<CarlsonConnections>();
                // "*" visits every element in document order, nested ones included, so a named
                // element may sit at any depth.
                foreach (XmlElement el in doc.GetElementsByTagName("*"))
                {
                    string name = el.GetAttribute("name");
                    if (name == "")
                        continue;
                    // Only direct child elements are read as points; children lacking a usable x,
                    // y or z are dropped.
                    var points = el.ChildNodes.OfType<XmlElement>().Select(ReadPoint).Where(p => p != null).ToList();
                    // Named elements with no points, or whose name matches no hole, are passed
                    // over silently.
                    if (points.Count == 0 || !(_Blast.FindHoleByID(name) is SPHole hole))
                        continue;
                    var data = new CarlsonHole(name);
                    _Tracks[data] = points;
                    found.Add(new CarlsonConnections(hole, data));
                }
                found.Sort();
                lstConnections.Items.AddRange(found.ToArray());
            }
            catch (Exception ex)
            {
                // A failure leaves none of this file's holes listed; the other picked files are
                // still read.
                XtraMessageBox.Show(this, Path.GetFileName(file) + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Each coordinate comes from an attribute, else a child element with the lower-case name,
        /// else one with the upper-case name, parsed with the invariant culture. For &lt;p x="10"
        /// y="20"&gt;&lt;Z&gt;5&lt;/Z&gt;&lt;/p&gt; the point is (10, 20, 5); if any of the three
        /// is missing or not a number the element gives null.
        /// </summary>
        private static T3DVector ReadPoint(XmlElement el)
        {
            double? Value(string n)
            {
                string s = el.GetAttribute(n);
                if (s == "")
                    s = el[n]?.InnerText ?? el[n.ToUpperInvariant()]?.InnerText ?? "";
                return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : (double?)null;
            }
            var x = Value("x"); var y = Value("y"); var z = Value("z");
            return x.HasValue && y.HasValue && z.HasValue ? new T3DVector(x.Value, y.Value, z.Value) : null;
        }
    }
}
