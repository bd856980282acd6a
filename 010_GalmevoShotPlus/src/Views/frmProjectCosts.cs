using System.Linq;
using Galmevo.SPCommon;

namespace Galmevo.ShotPlus
{
    /// <summary>
    /// Floating window listing the costs of the blast: each consumed resource's quantity times its
    /// unit cost, and the total.
    /// </summary>
    public class frmProjectCosts : FloatingDataForm
    {
        public frmProjectCosts() : base("Project Costs", "Resource", "Quantity", "Unit Cost", "Cost")
        {
        }

        protected override void FillRows()
        {
            if (!(DataOwner is SPBlast blast) || blast.Consumption == null)
                return;
            double total = 0.0;
            var items = blast.Consumption.Consumption.Values.OrderBy(x => x.ResourceString).ToList();
            // Products in use that the blast's cost scheme has no record of yet take their catalogue cost.
            blast.ResourceCostMgr.LoadFromResources(items.Where(x => x.Resource != null).Select(x => x.Resource));
            foreach (var item in items)
            {
                // The stored quantity (kg for bulk products) in the units the scheme's cost is per.
                double quantity = QuateLio.UnitsMgr.Convert(item.Quantity, item.ResourceUnitType);
                double unitCost = blast.ResourceCostMgr.GetCost(item);
                double cost = quantity * unitCost;
                total += cost;
                AddRow(item.ResourceString, quantity.ToString("0.##") + " " + item.Units, unitCost.ToString("0.00"), cost.ToString("0.00"));
            }
            AddRow("Total", "", "", total.ToString("0.00"));
        }
    }
}
