/*
 * Six resource categories for quantities, numbered 0 to 5; BulkExplosives is the default value.
 */
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Windows.Forms;
using Galmevo.SPReporting;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Classes
{
    public enum QuantitiesResourceType
    {
        BulkExplosives,
		PackagedExplosives,
		NonExplosives,
		Initiators,
        WebGen,
        Accessories
    }
}
