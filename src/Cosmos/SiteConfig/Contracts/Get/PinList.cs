/*
 * Holds pins keyed by string; the dictionary is null until assigned.
 */
using System.Collections.Generic;

namespace Cosmos.SiteConfig.Contracts.Get
{
    public class PinList
    {
        public Dictionary<string, string> Pins { get; set; }
    }
}
