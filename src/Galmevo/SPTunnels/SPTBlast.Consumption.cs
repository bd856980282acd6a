using System.Collections.Generic;
using Galmevo.RMLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Classes;
using Galmevo.SPReporting.Classes;

namespace Galmevo.SPTunnels
{
    public partial class SPTBlast
    {
        /// <summary>
        /// The consumption report rows of the blast (all items, or the selected ones); items that
        /// are no consumption (air decks) are left out. A tunnel blast has no recorded outcomes.
        /// </summary>
        private void MakeDataConsumption(List<RPTConsumption> dataItems, bool selectedOnly)
        {
            RMConsumption consumption = new RMConsumption();
            UpdateConsumption(consumption, selectedOnly);

            foreach (ConsumptionItem item in consumption.Consumption.Values)
            {
                var rpt = SPBlast.MakeRPTConsumption(item, new List<ResourceUsage>());
                if (rpt != null)
                    dataItems.Add(rpt);
            }
        }
    }
}
