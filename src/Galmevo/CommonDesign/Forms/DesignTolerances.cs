namespace Galmevo.CommonDesign.Forms
{
    /// <summary>
    /// One grid row of the tolerance editors: the tolerances of one hole type, in display units.
    /// A null tolerance is switched off.
    /// </summary>
    public class DesignTolerances
    {
        public int HoleTypeNumber { get; set; }
        public string HoleTypeName { get; set; }

        public double? Overdrill { get; set; }
        public double? Underdrill { get; set; }
        public double? CollarXY { get; set; }
        public double? Backfill { get; set; }
        public double? Redrill { get; set; }
        public double WetState { get; set; }
        public double? OverweightKg { get; set; }
        public double? UnderweightKg { get; set; }
        public double? OverweightPC { get; set; }
        public double? UnderweightPC { get; set; }
        public double? Understemmed { get; set; }
        public double? Overstemmed { get; set; }

        /// <summary>
        /// The percentage columns of the grid; the percentages are kept as entered.
        /// </summary>
        public double? OverweightPCDisp
        {
            get { return OverweightPC; }
            set { OverweightPC = value; }
        }

        public double? UnderweightPCDisp
        {
            get { return UnderweightPC; }
            set { UnderweightPC = value; }
        }

        /// <summary>
        /// Sets one field by the index the tolerance page gives its columns: 0 overdrill,
        /// 1 underdrill, 2 collar XY, 3 backfill, 4 redrill, 5 wet state, 6 overweight kg,
        /// 7 underweight kg, 8 overweight %, 9 underweight %, 10 understemmed, 11 overstemmed.
        /// The wet state has no off value, so null sets it to 0.
        /// </summary>
        public void SetValue(int index, double? value)
        {
            switch (index)
            {
                case 0: Overdrill = value; break;
                case 1: Underdrill = value; break;
                case 2: CollarXY = value; break;
                case 3: Backfill = value; break;
                case 4: Redrill = value; break;
                case 5: WetState = value ?? 0; break;
                case 6: OverweightKg = value; break;
                case 7: UnderweightKg = value; break;
                case 8: OverweightPC = value; break;
                case 9: UnderweightPC = value; break;
                case 10: Understemmed = value; break;
                case 11: Overstemmed = value; break;
            }
        }
    }
}
