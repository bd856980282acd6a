/*
 * Shows two centred labels, the program name above its version, and raises HitBullseye when the
 * name label is clicked. Setting either flag refreshes the label texts at once through
 * UpdateTexts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using QuateLio;
using Galmevo.SHOTPlusUG.Properties;

namespace Galmevo.SHOTPlusUG.Forms
{
    /// <summary>
    /// Header of the about box: the program's name (with its edition) and version. A click on it
    /// hits the bullseye.
    /// </summary>
    public class ucLogoHeader : UserControl
    {
        private readonly Label lblProduct;
        private readonly Label lblVersion;
        private bool _ShowEdition;
        private bool _ShowVersion;

        public event EventHandler HitBullseye;

        public ucLogoHeader()
        {
            // Font.FontFamily here is the user control's own font, so the name uses that family at
            // 16 points in bold.
            lblProduct = new Label
            {
                Name = "lblProduct",
                Dock = DockStyle.Top,
                Height = 36,
                Font = new Font(Font.FontFamily, 16f, FontStyle.Bold),
                TextAlign = ContentAlignment.MiddleCenter
            };
            lblVersion = new Label
            {
                Name = "lblVersion",
                Dock = DockStyle.Top,
                Height = 22,
                TextAlign = ContentAlignment.MiddleCenter
            };
            // Docking starts from the last control added, so lblProduct, added second, takes the
            // top and lblVersion sits below it.
            Controls.Add(lblVersion);
            Controls.Add(lblProduct);

            lblProduct.Click += (s, e) => OnHitBullseye();
            // Both flags start false, so at first the plain product name shows and the version is
            // hidden.
            UpdateTexts();
        }

        /// <summary>Show the edition in the program's name.</summary>
        public bool ShowEdition
        {
            get { return _ShowEdition; }
            set { _ShowEdition = value; UpdateTexts(); }
        }

        /// <summary>Show the program's version.</summary>
        public bool ShowVersion
        {
            get { return _ShowVersion; }
            set { _ShowVersion = value; UpdateTexts(); }
        }

        private void UpdateTexts()
        {
            lblProduct.Text = _ShowEdition ? SPFeatures.AppDisplayName : Application.ProductName;
            // The version text is always formatted from the stVersion resource; only its
            // visibility follows ShowVersion.
            lblVersion.Text = string.Format(strResources.stVersion, Application.ProductVersion);
            lblVersion.Visible = _ShowVersion;
        }

        protected virtual void OnHitBullseye()
        {
            // With no subscribers nothing happens.
            HitBullseye?.Invoke(this, EventArgs.Empty);
        }
    }
}
