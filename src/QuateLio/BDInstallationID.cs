using System;
using Condor;

namespace QuateLio
{
	/// <summary>
	/// The 16 byte identification of this installation that activation requests carry, read from
	/// (or on first use written to) the machine's installation file by Condor's CopyProtection.
	/// </summary>
	public class BDInstallationID
	{
		private readonly byte[] _ID = new byte[16];

		public byte[] ID { get { return _ID; } }

		public BDInstallationID(byte[] id)
		{
			Buffer.BlockCopy(id, 0, _ID, 0, 16);
		}

		/// <summary>
		/// Reads this machine's installation ID, recording the install date of the product.
		/// </summary>
		public static BDInstallationID Read(string productID)
		{
			CopyProtection protection = new CopyProtection();
			protection._ProductID = productID;

			int reason;
			if (!protection.GetInstallationData(out reason))
				throw new InvalidOperationException("Unable to read the installation data, reason " + reason);

			return new BDInstallationID(protection._InstallationID);
		}

		/// <summary>
		/// The key the product key files are encrypted with on this machine.
		/// </summary>
		public static byte[] AesKey(bool oldFile)
		{
			return new CopyProtection().AesKey(oldFile);
		}

		public override string ToString()
		{
			string str;
			CopyProtection.EncodeBlock(16, 4, _ID, out str);
			return str;
		}
	}
}
