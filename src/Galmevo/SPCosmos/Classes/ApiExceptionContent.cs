using System.Collections.Generic;

namespace Galmevo.SPCosmos.Classes
{
    /// <summary>
    /// The JSON body of a failed API call: a code, a message and the single errors behind it.
    /// </summary>
    public class ApiExceptionContent
    {
        public string code { get; set; }
        public string message { get; set; }
        public List<ApiExceptionError> errors { get; set; } = new List<ApiExceptionError>();
    }
}
