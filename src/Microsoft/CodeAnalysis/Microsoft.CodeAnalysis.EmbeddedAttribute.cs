using System;

namespace Microsoft.CodeAnalysis
{
    //This attribute is used by the C# compiler to identify embedded types, so the runtime doesn't try to find and load their defining assembly
    internal sealed class EmbeddedAttribute : Attribute
    {
    }
}
