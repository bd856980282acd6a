using Newtonsoft.Json.Converters;

namespace Cosmos.Avm.Client
{
    /// <summary>
    /// Formatter for 'date' values of the service: JSON dates written and read as yyyy-MM-dd.
    /// </summary>
    public class OpenAPIDateConverter : IsoDateTimeConverter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OpenAPIDateConverter" /> class.
        /// </summary>
        public OpenAPIDateConverter()
        {
            DateTimeFormat = "yyyy-MM-dd";
        }
    }
}
