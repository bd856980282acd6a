using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraEditors;
using Galmevo.RMLibrary;
using Galmevo.SPCommon.Classes;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// The initiating quantities of a blast (initiators, accessories, wireless devices): the same
    /// calculation as the explosives quantities, its rows ordered by product group.
    /// </summary>
    public class ucQuantitiesInitDetail : XtraUserControl
    {
        public static void Calculate(SPBlast blast, RMConsumption design, RMConsumption updated, RMConsumption actual,
                                     List<QuantitiesViewGridClass> summary, Dictionary<string, Color> colors,
                                     QuantitiesResourceType resourceType, ItemSelection itemSelection, bool includeBlastLevel)
        {
            ucQuantitiesExplDetail.Calculate(blast, design, updated, actual, summary, colors, resourceType, itemSelection, includeBlastLevel);
        }

        public static bool HasQuantitiesData(SPBlast blast, QuantitiesResourceType resourceType)
        {
            return ucQuantitiesExplDetail.HasQuantitiesData(blast, resourceType);
        }
    }
}
