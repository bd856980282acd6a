/*
 * Defines a hole action that holds only a name, given at construction. It can never take effect:
 * Validate always fails with a message naming it, and Apply throws.
 */
using System;
using Cosmos.HoleLogic.Abstractions;
using Cosmos.HoleLogic.Abstractions.Engine;
using Cosmos.HoleLogic.Abstractions.Rules;

namespace Cosmos.HoleLogic.DesignAdjustments.Actions
{
    /// <summary>
    /// NO OP: marks invalid hole action descriptor in JSON
    /// </summary>
    public class InvalidHoleAction : IHoleAction
    {
        /// <summary>
        /// Unlike the other actions, whose names are fixed, this name can be set and may be null,
        /// which then shows up as empty in messages.
        /// </summary>
        public string Name { get; set; }

        public HoleActionPrecedence Precedence => HoleActionPrecedence.Unknown;

        public InvalidHoleAction(string name)
        {
            Name = name;
        }

        void IHoleAction.Apply(
            DesignAdjustmentsHole designAdjustmentsHole,
            PlanSettings planSettings,
            LogicProductSet logicProductSet,
            LogicOptions logicOptions)
        {
            Apply();
        }

        public void Apply()
        {
            throw new InvalidOperationException($"This rule should never have been run, as action '{this.Name}' is invalid");
        }

        public bool Validate(LogicProductSet logicProductSet, out string errorMessage)
        {
            errorMessage = $"Action '{this.Name}' is invalid.";
            return false;
        }

        IHoleAction IHoleAction.DeepCopy()
        {
            return DeepCopy();
        }

        /// <summary>
        /// Copies only the name, which is all the state this action holds.
        /// </summary>
        public InvalidHoleAction DeepCopy()
        {
            return new InvalidHoleAction(this.Name);
        }

        /// <summary>
        /// Returns the bare name with no extra detail, and null if no name was given.
        /// </summary>
        public override string ToString() => this.Name;
    }
}
