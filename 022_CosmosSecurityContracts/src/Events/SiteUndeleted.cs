namespace Cosmos.Security.Contracts.Events
{
    public class SiteUndeleted : SiteSaved { }
}
