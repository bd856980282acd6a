/*
 * Lets any implementer expose its ToolManager through a single getter method.
 */
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Classes
{
    public interface IHasToolManager
    {
        ToolManager GetToolManager();
    }
}
