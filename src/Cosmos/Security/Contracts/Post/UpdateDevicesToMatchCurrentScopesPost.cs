/*
 * Carries the DeviceType whose devices are to be updated to match current scopes.
 */
namespace Cosmos.Security.Contracts.Post
{
	public class UpdateDevicesToMatchCurrentScopesPost
	{
		public DeviceType DeviceType { get; set; }
	}
}
