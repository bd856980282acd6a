// Stand-in: the client of the maker's licence web service. The licence server cannot be reached
// from this machine, so every call fails at once as a connection failure: no key is activated,
// no key is released.
using System.Net;

namespace QuateLio
{
	public static class BDServiceConnector
	{
		private static readonly LicenceService _WebService = new LicenceService();

		public static LicenceService WebService { get { return _WebService; } }

		public class LicenceService
		{
			public string Url { get { return "(licence server stand-in)"; } }

			public int ActivateKey(string machineName, string email, string firstName, string lastName,
				string organisation, string regionCode, string productKey, string activationRequest, out string secret)
			{
				throw Unreachable();
			}

			public int ReleaseProductKey(string machineName, string email, string productKey, string installID)
			{
				throw Unreachable();
			}

			private static WebException Unreachable()
			{
				return new WebException("The licence server cannot be reached from this machine", WebExceptionStatus.ConnectFailure);
			}
		}
	}
}
