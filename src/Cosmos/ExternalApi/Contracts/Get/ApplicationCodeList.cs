/*
 * Holds application codes in a list that starts empty rather than null.
 */
using System.Collections.Generic;

namespace Cosmos.ExternalApi.Contracts.Get
{
    public class ApplicationCodeList
    {
        public List<string> ApplicationCodes { get; set; } = new List<string>();
    }
}
