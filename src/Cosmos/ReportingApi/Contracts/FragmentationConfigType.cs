/*
 * Lists fragmentation size configuration kinds, each tagged with a Description attribute whose
 * text is the short key gt, lt or bt.
 */
using System.ComponentModel;

namespace Cosmos.ReportingApi.Contracts;

public enum FragmentationConfigType
{
    [Description("gt")]
    Gt,
    [Description("lt")]
    Lt,
    [Description("bt")]
    Bt
}
