namespace Cosmos.Security.Contracts.Events
{
    public class SiteUpdated : SiteSaved { }
}
