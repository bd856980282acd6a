using System;

namespace Cosmos.Contracts.Api.Swagger
{
    public enum MiningMethod
    {
        Surface,
        Underground,
    }

    /// <summary>
    /// The most important part of this attribute is the constructor, which takes an enum value.
    /// The second most important part is the IsIncluded method, which determines whether the resource
    /// is included.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.All)]
    public class MiningMethodSpecificAttribute : System.Attribute
    {
        private readonly MiningMethod miningMethod;

        /// <summary>
        /// Takes exactly one method; a resource marked this way is never included for the other
        /// method.
        /// </summary>
        public MiningMethodSpecificAttribute(MiningMethod miningMethod)
        {
            this.miningMethod = miningMethod;
        }

        public MiningMethodSpecificAttribute(string miningMethod)
            : this((MiningMethod)Enum.Parse(typeof(MiningMethod), miningMethod, true))
        {
        }

        public bool IsIncluded(MiningMethod targetMiningMethod)
        {
            // Plain equality: only the configured method includes the resource.
            return targetMiningMethod == this.miningMethod;
        }
    }
}
