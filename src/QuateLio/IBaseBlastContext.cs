/*
 * Exposes the current site, its project context and a settable handler for checking site
 * resources.
 */
using System;
using Galmevo.RMLibrary;

namespace QuateLio
{
    public interface IBaseBlastContext
    {
        Guid? SiteId { get; }

        string SiteName { get; }

        CheckForSiteResourceHandler CheckForSiteResources { get; set; }

        IProjectContext ProjectContext { get; }
    }
}
