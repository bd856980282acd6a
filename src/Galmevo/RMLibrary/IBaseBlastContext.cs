using System;

namespace Galmevo.RMLibrary {
    /// <summary>
    /// A handler delegate that takes a grid name and checks to see how many resources
    /// are assigned to that grid.  Resources may be ExplResource or ISResource.
    /// Supports WES-258, where we want to disable one or more of the 
    /// "Add Selectors"/"Add Exploders" buttons, but only if they're currently showing.
    /// </summary>
    /// <param name="grid">The grid whose resources to check</param>
    /// <returns>True if at least one resource of the type consistent with the grid is 
    /// assigned.  RM takes this to mean "disable this button."</returns>
    public delegate bool CheckForSiteResourceHandler(string grid);

    /// <summary>
    /// Context passed into blast dialogs; the handler may be null when no site check is wired up.
    /// </summary>
    public interface IBaseBlastContext {
        /// <summary>
        /// Null when the blast has no linked Cosmos site.
        /// </summary>
        Guid? SiteCosmosId { get; }

        CheckForSiteResourceHandler CheckForSiteResources { get; set; }
    }
}
