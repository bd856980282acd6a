using System.Linq;

namespace Galmevo.SPTunnels.Classes
{
    /// <summary>
    /// The action asked for from the main project window's node menus.
    /// </summary>
    public enum MainFormRequest
    {
        None,
        Add,
        Edit,
        Open,
        Delete,
        Import,
        Duplicate,
        AddToPlan,
    };

    /// <summary>
    /// The kind of project tree node the request applies to.
    /// </summary>
    public enum MainFormRequestTarget
    {
        None,
        Project,
        Header,
        Coordinates,
        Section,
        Blast,
        Monitor,
        Cut,
        Profile,
        Contour,
    };

    /// <summary>
    /// Interface for handling requests from the main project window when the user
    /// selects a particular node.
    /// </summary>
    public interface ISPTProjectMessageHandler
    {
        /// <summary>
        /// Called for each menu action on a node.
        /// </summary>
        void HandleMainFormRequest(MainFormRequest request, 
            MainFormRequestTarget target, object data);
        void HandleDoubleClick(int level, MainFormRequestTarget target, object data);
        /// <summary>
        /// Lets the handler hide menu items that do not apply at a given tree level.
        /// </summary>
        bool MenuVisible(int level, MainFormRequest request, MainFormRequestTarget target);
        bool IsCurrentBlast(int n);
    }
}
