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
            foreach (var item in blast.Consumption.Consumption.Values.Where(x => x.Resource != null).OrderBy(x => x.ResourceString))
            {
                double cost = item.Quantity * item.Resource.Cost;
                total += cost;
                AddRow(item.ResourceString, item.Quantity.ToString("0.##"), item.Resource.Cost.ToString("0.00"), cost.ToString("0.00"));
            }
            AddRow("Total", "", "", total.ToString("0.00"));
        }
    }
}
