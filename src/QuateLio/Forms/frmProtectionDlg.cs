using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Calnoza.WinForms;
using Galmevo.SHOTPlusUG.Forms;
using Galmevo.SHOTPlusUG.Properties;

namespace QuateLio.Forms
{
	/// <summary>
	/// Product key protection: finds the product key installed for the product on this computer
	/// and confirms its activation; where there is none, asks the user for a product key and
	/// activates it with the licence service (or manually).
	/// </summary>
	public class frmProtectionDlg : XtraForm
	{
		private readonly LabelControl lblPrompt;
		private readonly LabelControl lblInstallationID;
		private readonly TextEdit txtProductKey;
		private readonly SimpleButton btnActivate;
		private readonly SimpleButton btnManualActivation;
		private readonly SimpleButton btnBlastIQLicence;
		private readonly SimpleButton btnCancel;

		private BDProtection _Protection;
		private BDProductInstallKey _Key;
		private bool _RequestBlastIqLicence;

		public int TrialPeriod { get; set; }
		public string TrialProductID { get; set; } = "";
		public bool NoSplashForm { get; set; }
		public string ProductID { get; set; } = "";
		public string[] SearchIDs { get; set; }

		public frmProtectionDlg()
		{
			Text = strResources.stProtectionCaption;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(480, 150);

			lblPrompt = new LabelControl { Name = "lblPrompt", Location = new Point(12, 12), Size = new Size(456, 30) };
			lblInstallationID = new LabelControl { Name = "lblInstallationID", Location = new Point(12, 48), Size = new Size(456, 16) };
			txtProductKey = new TextEdit { Name = "txtProductKey", Location = new Point(12, 72), Size = new Size(456, 20) };
			btnActivate = new SimpleButton { Name = "btnActivate", Text = strResources.stActivate, Location = new Point(12, 110), Size = new Size(90, 26) };
			btnManualActivation = new SimpleButton { Name = "btnManualActivation", Text = strResources.stManualActivation, Location = new Point(108, 110), Size = new Size(130, 26) };
			btnBlastIQLicence = new SimpleButton { Name = "btnBlastIQLicence", Text = strResources.stBlastIQLicence, Location = new Point(244, 110), Size = new Size(130, 26), Visible = false };
			btnCancel = new SimpleButton { Name = "btnCancel", Text = strResources.stCancel, Location = new Point(380, 110), Size = new Size(88, 26), DialogResult = DialogResult.Cancel };

			btnActivate.Click += btnActivate_Click;
			btnManualActivation.Click += btnManualActivation_Click;
			btnBlastIQLicence.Click += btnBlastIQLicence_Click;

			Controls.AddRange(new Control[] { lblPrompt, lblInstallationID, txtProductKey, btnActivate, btnManualActivation, btnBlastIQLicence, btnCancel });
			AcceptButton = btnActivate;
			CancelButton = btnCancel;
		}

		/// <summary>
		/// True when the product key of the product is activated on this computer, asking the user
		/// for one where it is not (or always when showDialog is set). trial tells whether the key
		/// is a registered trial key.
		/// </summary>
		public bool CheckProtection(out bool trial, bool showDialog)
		{
			trial = false;
			if (!Check(showDialog, false))
				return false;

			trial = _Key.RegisteredTrial;
			return true;
		}

		/// <summary>
		/// As CheckProtection; the dialog also offers the BlastIQ licence instead, and
		/// requestBlastIqLicence tells that the user chose it.
		/// </summary>
		public bool CheckForProductKey(out bool requestBlastIqLicence, bool showDialog)
		{
			bool result = Check(showDialog, true);
			requestBlastIqLicence = _RequestBlastIqLicence;
			return result;
		}

		private bool Check(bool showDialog, bool offerBlastIqLicence)
		{
			_RequestBlastIqLicence = false;
			FindBestProduct();
			_Protection = new BDProtection(ProductID);
			_Key = new BDProductInstallKey(ProductID);

			if (!showDialog && KeyActivated())
				return true;

			AppUtils.LogInfo("Product key for " + ProductID + " not activated: " + _Key.StatusStr);
			if (!NoSplashForm)
				AppUtils.HideSplashFormImmediate();

			lblPrompt.Text = string.Format(strResources.stProtectionPrompt, ProductID);
			btnBlastIQLicence.Visible = offerBlastIqLicence;
			if (!_Key.ProductKey.IsEmpty())
				txtProductKey.Text = _Key.Key;

			ShowDialog(AppUtils.MainForm);

			if (_RequestBlastIqLicence)
				return false;

			// whatever the dialog did, the key on disk decides
			_Key = new BDProductInstallKey(ProductID);
			return KeyActivated();
		}

		/// <summary>
		/// The first of the products searched for that has a product key on this computer.
		/// </summary>
		private void FindBestProduct()
		{
			if (SearchIDs == null)
				return;

			string folder = CalnozaWinUtils.AppDataFolder("Protection", false);
			foreach (string id in SearchIDs)
			{
				if (File.Exists(folder + @"\" + id + ".dat") || File.Exists(folder + @"\" + id + ".xdt"))
				{
					ProductID = id;
					return;
				}
			}
		}

		private bool KeyActivated()
		{
			if (_Key.ProductKey.IsEmpty())
				return false;

			_Key.CheckLicence(_Protection.InstallID);
			return _Key.Status == BDProductInstallKeyStatus.Activated;
		}

		/// <summary>
		/// The product the entered key is for: one of the products searched for, else this product.
		/// </summary>
		private string KeyProductID()
		{
			string text = txtProductKey.Text.Trim().ToUpper();
			if (SearchIDs != null)
			{
				foreach (string id in SearchIDs)
				{
					if (text.StartsWith(id + "-"))
						return id;
				}
			}
			return ProductID;
		}

		private void btnActivate_Click(object sender, EventArgs e)
		{
			BDProductKey productKey = new BDProductKey();
			productKey.ID = KeyProductID();
			productKey.InternalOnly = false;

			Cursor = Cursors.WaitCursor;
			bool activated;
			try
			{
				activated = productKey.Download(_Protection, txtProductKey.Text);
			}
			finally
			{
				Cursor = Cursors.Default;
			}

			if (activated)
			{
				ProductID = productKey.ID;
				DialogResult = DialogResult.OK;
			}
		}

		private void btnManualActivation_Click(object sender, EventArgs e)
		{
			Condor.ProductKey key;
			try
			{
				key = new Condor.ProductKey(txtProductKey.Text.Trim());
			}
			catch (ArgumentException)
			{
				MessageBoxEnh.Show(strResources.stEnterProductKeyFirst);
				return;
			}

			BDProductInstallKey installKey = new BDProductInstallKey();
			installKey.ProductID = KeyProductID();
			installKey.ProductKey = key;
			if (installKey.GenerateRequestCode(_Protection) != 0)
				return;

			frmManualProductKeyActivation.Execute(this, installKey);

			installKey.CheckLicence(_Protection.InstallID);
			if (installKey.Status == BDProductInstallKeyStatus.Activated)
			{
				ProductID = installKey.ProductID;
				DialogResult = DialogResult.OK;
			}
			else
				MessageBoxEnh.Show(strResources.stProductKeyNotActivated);
		}

		private void btnBlastIQLicence_Click(object sender, EventArgs e)
		{
			_RequestBlastIqLicence = true;
			DialogResult = DialogResult.Cancel;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			try
			{
				lblInstallationID.Text = strResources.stInstallationID + " " + _Protection.InstallID;
			}
			catch (Exception ex)
			{
				AppUtils.LogError("Unable to read the installation ID: " + ex.Message);
			}
		}
	}
}
