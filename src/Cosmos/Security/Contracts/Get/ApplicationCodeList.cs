/*
 * Wraps application code strings in a list that starts empty on a new instance.
 */
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class ApplicationCodeList
    {
        public List<string> ApplicationCodes { get; set; } = new List<string>();
    }
}
