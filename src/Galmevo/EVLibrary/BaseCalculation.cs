using System.Collections.Generic;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// Base of the calculations an entity owner keeps: Update looks at what the owner's change
    /// invalidated and, where the calculation depends on it, calls StartCalculation, which runs
    /// DoCalculation and collects its problems.
    /// </summary>
    public abstract class BaseCalculation : ICalculation
    {
        public abstract IEntityOwner Owner { get; set; }

        public abstract void Update(IInvalidationSet mask, List<string> problems);

        /// <summary>Runs the calculation, adding any problems found to the list.</summary>
        protected void StartCalculation(List<string> problems)
        {
            DoCalculation(problems);
        }

        protected abstract void DoCalculation(List<string> problems);

        /// <summary>Runs the calculation now, whatever has been invalidated.</summary>
        public void ForceCalculation(List<string> problems)
        {
            StartCalculation(problems);
        }
    }
}
