/*
 * Maps each Guid key, unique within the dictionary, to an array of application codes; starts
 * empty.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class ApplicationCodesBySiteList
    {
        public Dictionary<Guid, string[]> ApplicationCodes { get; set; } = new Dictionary<Guid, string[]>();
    }
}
