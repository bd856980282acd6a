/*
 * Three strings, code, reason and message, describe a denied desktop installation request.
 */
namespace Cosmos.Security.Contracts
{
	public class DesktopInstallationRequestDenied
	{
		public string Code { get; set; }

		public string Reason { get; set; }

		public string Message { get; set; }
	}
}
