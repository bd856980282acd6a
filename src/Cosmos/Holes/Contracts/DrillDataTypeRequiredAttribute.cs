/*
 * Marks a property with the DrillDataType it needs in RequiredType; when unset, RequiredType holds
 * that enum's zero value.
 */
using System;

namespace Cosmos.Holes.Contracts
{
    [AttributeUsage(AttributeTargets.Property)]
    public class DrillDataTypeRequiredAttribute : Attribute
    {
        public DrillDataTypeRequiredAttribute() { }

        public DrillDataType RequiredType { get; set; }
    }
}
