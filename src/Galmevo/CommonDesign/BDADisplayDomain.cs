/*
 * Holds one domain's design values ready for display. The row count becomes text, and each length,
 * angle and diameter passes through UnitsMgr.Convert with its unit type. Only the constructor
 * converts, so a value later given to a property setter is stored as given.
 */
using System;
using System.Text;
using QuateLio;

namespace Galmevo.CommonDesign
{
    public class BDADisplayDomain
    {
        public int Index { get; set; }
        public string Name { get; set; }
        public string NRows { get; set; }
        public double Burden { get; set; }
        public double Spacing { get; set; }
        public double Subdrill { get; set; }
        public double Length { get; set; }
        public double Angle { get; set; }
        public double Diameter { get; set; }

        public BDADisplayDomain(int index, string name, int nrows, bool variable, double burden, double spacing, double angle, double subdrill, double length, double diameter)
        {
            this.Index = index;
            this.Name = name;
            this.NRows = Convert.ToString(nrows);
            // A variable row count gets a trailing asterisk, so 5 rows with variable set to true
            // displays as "5*".
            if (variable)
            {
                this.NRows += "*";
            }
            this.Burden = UnitsMgr.Convert(burden, UnitType.Length);
            this.Spacing = UnitsMgr.Convert(spacing, UnitType.Length);
            this.Length = UnitsMgr.Convert(length, UnitType.Length);
            this.Subdrill = UnitsMgr.Convert(subdrill, UnitType.Length);
            this.Angle = UnitsMgr.Convert(angle, UnitType.Angle);
            this.Diameter = UnitsMgr.Convert(diameter, UnitType.Diameter);
        }
    }
}
