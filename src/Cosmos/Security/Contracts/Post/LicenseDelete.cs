/*
 * Carries only the change reason text for deleting a license.
 */
namespace Cosmos.Security.Contracts.Post
{
    public class LicenseDelete
    {
        public string ChangeReason { get; set; }
    }
}
