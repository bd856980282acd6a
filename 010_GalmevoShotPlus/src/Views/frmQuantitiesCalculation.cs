using System.Linq;
using Galmevo.SPCommon;

namespace Galmevo.ShotPlus
{
    /// <summary>
    /// Floating window listing the quantities the blast consumes: each resource with its quantity
    /// and units, and the number of holes using it.
    /// </summary>
    public class frmQuantitiesCalculation : FloatingDataForm
    {
        public frmQuantitiesCalculation() : base("Quantities", "Resource", "Quantity", "Units", "Holes")
        {
        }

        protected override void FillRows()
        {
            if (!(DataOwner is SPBlast blast) || blast.Consumption == null)
                return;
            foreach (var item in blast.Consumption.Consumption.Values.OrderBy(x => x.ResourceString))
                AddRow(item.ResourceString, (item.Quantity * item.ConversionFactor).ToString("0.##"), item.Units, item.NumHoles.ToString());
        }
    }
}
