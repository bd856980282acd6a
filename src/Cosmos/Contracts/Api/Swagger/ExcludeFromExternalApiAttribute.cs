using System;

namespace Cosmos.Contracts.Api.Swagger
{
    /// <summary>
    /// Explicitly marks an element to be excluded from swagger documents and serialized dtos
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class ExcludeFromExternalApiAttribute : Attribute
    {
    }
}
