namespace QuateLio
{
	/// <summary>
	/// Result codes of product key activation, as BDProductKey.Download shows them to the user,
	/// and the size of the activation key block.
	/// </summary>
	public static class RPR_CONSTANTS
	{
		public const int SECBLOCK_SIZE = Condor.ActivationKey.SECBLOCK_SIZE;

		public const int EC_OK = 0;
		public const int EC_NOCOMMS = 10;               // Communication error with server
		public const int EC_UNKNOWNERR = 11;            // Unknown error, see the application log
		public const int EC_ACT_KEY_OUTOFDATE = 12;     // The activation has failed
	}
}
