/*
 * A modal dialog builds one tunnel profile from a shape choice and up to five numeric sizes.
 * Picking a shape runs ShowSizes, which shows only as many label and number pairs as that shape
 * has names in SIZES. When the dialog closes with OK, OnFormClosing calls MakeProfile, stores the
 * result in Profile and keeps the dialog open if it is null. Execute then passes Profile to the
 * blast. SHAPES, SIZES and the cases of MakeProfile share one index order, so a shape added or
 * moved must change all three together.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Properties;

namespace Galmevo.SPTunnels
{
    /// <summary>
    /// The tunnel profile tool's window: pick a profile shape, enter its sizes (m) and add the
    /// profile to the blast. Each shape reads the first of the five sizes its constructor takes.
    /// </summary>
    public class frmProfileToolWorkbox : XtraForm
    {
        /// <summary>
        /// The position in this list is the combo box index that both SIZES and MakeProfile read;
        /// index 5 is the default case of MakeProfile.
        /// </summary>
        private static readonly string[] SHAPES = { "Square", "Ellipse", "Half round", "Horseshoe", "Arch roof", "Horseshoe curve" };
        private static readonly string[][] SIZES =
        {
            new[] { "Width", "Height" },
            new[] { "Major", "Minor" },
            new[] { "Radius", "Height" },
            new[] { "Radius", "Height" },
            new[] { "Radius", "Height", "Width" },
            new[] { "Height 1", "Height 2", "Radius 1", "Radius 2", "Width" },
        };

        /// <summary>
        /// DropDownList stops typed text, so once the constructor sets an index, SelectedIndex is
        /// always a valid row of SHAPES and SIZES.
        /// </summary>
        private readonly ComboBox cbxShape = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 120, Top = 12, Width = 150 };
        private readonly Label[] _Labels = new Label[5];
        private readonly NumericUpDown[] _Sizes = new NumericUpDown[5];

        public frmProfileToolWorkbox()
        {
            Text = strResources.stProfileTool;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new System.Drawing.Size(290, 250);
            cbxShape.Items.AddRange(SHAPES);
            cbxShape.SelectedIndexChanged += (s, e) => ShowSizes();
            Controls.Add(cbxShape);
            for (int i = 0; i < 5; i++)
            {
                _Labels[i] = new Label { Left = 12, Top = 47 + i * 30, Width = 100 };
                // Each size runs from 0 to 1000 in steps shown to two decimals and starts at 5; a
                // pair hidden by ShowSizes keeps whatever value it last held.
                _Sizes[i] = new NumericUpDown { Left = 120, Top = 45 + i * 30, Width = 150, DecimalPlaces = 2, Maximum = 1000, Value = 5 };
                Controls.Add(_Labels[i]);
                Controls.Add(_Sizes[i]);
            }
            Button btnOK = new Button { Text = "OK", Left = 114, Top = 210, DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Text = "Cancel", Left = 195, Top = 210, DialogResult = DialogResult.Cancel };
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            // This comes last because it fires SelectedIndexChanged, and ShowSizes needs every
            // label and number box to exist already.
            cbxShape.SelectedIndex = 0;
        }

        private void ShowSizes()
        {
            string[] names = SIZES[cbxShape.SelectedIndex];
            for (int i = 0; i < 5; i++)
            {
                // For example, Arch roof has three names, so pairs 0 to 2 are shown and pairs 3
                // and 4 are hidden without their text being cleared.
                _Labels[i].Visible = _Sizes[i].Visible = i < names.Length;
                if (i < names.Length)
                    _Labels[i].Text = names[i];
            }
        }

        /// <summary>
        /// The decimal from the control is cast to double for the profile factories.
        /// </summary>
        private double SizeAt(int i) => (double)_Sizes[i].Value;

        /// <summary>The profile made when the window closed with OK.</summary>
        public TunnelProfileObject Profile { get; private set; }

        /// <summary>The profile of the chosen shape and sizes, or null where they make none.</summary>
        private TunnelProfileObject MakeProfile()
        {
            switch (cbxShape.SelectedIndex)
            {
                case 0: return TunnelProfileSquare.ValidateAndCreate(SizeAt(0), SizeAt(1));
                case 1: return TunnelProfileEllipse.ValidateAndCreate(SizeAt(0), SizeAt(1));
                case 2: return TunnelProfileHalfRound.ValidateAndCreate(SizeAt(0), SizeAt(1));
                case 3: return TunnelProfileHorseshoe.ValidateAndCreate(SizeAt(0), SizeAt(1));
                case 4: return TunnelProfileArchRoof.ValidateAndCreate(SizeAt(0), SizeAt(1), SizeAt(2));
                default: return TunnelProfileCurveHorseshoe.ValidateAndCreate(SizeAt(0), SizeAt(1), SizeAt(2), SizeAt(3), SizeAt(4));
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // An invalid set of sizes keeps the window open.
            if (DialogResult == DialogResult.OK && (Profile = MakeProfile()) == null)
            {
                XtraMessageBox.Show(strResources.stProfileInvalidConfiguration);
                // Cancelling the close leaves Profile null and the dialog showing; the Cancel
                // button skips MakeProfile entirely.
                e.Cancel = true;
            }
            base.OnFormClosing(e);
        }

        /// <summary>Shows the window; on OK the new profile is added to the blast.</summary>
        public static bool Execute(IWin32Window owner, SPTBlast blast)
        {
            if (blast == null)
                return false;
            using (var dlg = new frmProfileToolWorkbox())
            {
                // OK can only come back after OnFormClosing let the close go ahead, so Profile is
                // not null on the line below.
                if (dlg.ShowDialog(owner) != DialogResult.OK)
                    return false;
                blast.AddProfile(dlg.Profile);
                return true;
            }
        }
    }
}
