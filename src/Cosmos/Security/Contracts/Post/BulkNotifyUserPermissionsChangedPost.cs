/*
 * Carries a single role string for a bulk permissions-change notification.
 */
namespace Cosmos.Security.Contracts.Post
{
	public class BulkNotifyUserPermissionsChangedPost
	{
		public string Role { get; set; }
	}
}
