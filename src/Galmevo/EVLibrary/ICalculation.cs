using System.Collections.Generic;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// A calculation attached to an entity owner; it reruns when the owner's data state
    /// invalidates what it depends on, adding messages to the problems list.
    /// </summary>
    public interface ICalculation
    {
        IEntityOwner Owner { get; set; }

        void Update(IInvalidationSet mask, List<string> problems);
    }
}
