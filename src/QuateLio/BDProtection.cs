using System;
using Condor;
using Calnoza.WinForms;

namespace QuateLio
{
	/// <summary>
	/// Product key protection of this installation: its installation ID, and activating a
	/// product key for a product with the licence service.
	/// </summary>
	public class BDProtection
	{
		private readonly string _ProductID;
		private BDInstallationID _InstallID;

		public BDProtection(string productID)
		{
			_ProductID = productID;
		}

		/// <summary>
		/// This installation's ID, read when first needed.
		/// </summary>
		public BDInstallationID InstallID
		{
			get
			{
				if (_InstallID == null)
					_InstallID = BDInstallationID.Read(_ProductID);
				return _InstallID;
			}
		}

		/// <summary>
		/// The user authenticated on the maker's internal network, or "" when there is none. That
		/// network is not reachable from here, so nobody is authenticated.
		/// </summary>
		public static string Authenticate()
		{
			return "";
		}

		/// <summary>
		/// Activates the product key the user entered for the product with the licence service and
		/// stores it. Returns 0 on success, else the code BDProductKey.Download shows a message for.
		/// </summary>
		public int ActivateProduct(string productID, string keyText)
		{
			ProductKey productKey;
			try
			{
				productKey = new ProductKey(keyText.Trim());
			}
			catch (Exception)
			{
				return 4;   // Invalid product key
			}

			if (!string.Equals(productKey.ProductID, productID, StringComparison.OrdinalIgnoreCase))
				return 13;  // Not a key of this product

			BDProductInstallKey installKey = new BDProductInstallKey();
			installKey.ProductID = productID.ToUpper();
			installKey.ProductKey = productKey;

			AppUtils.LogInfo("Activating product " + installKey.ProductID);
			return installKey.Activate(this);
		}
	}
}
