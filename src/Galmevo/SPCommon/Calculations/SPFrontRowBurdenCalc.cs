/*
 * Hooks the front row burden calculator into the blast's calculation cycle. The calculator is
 * built for the blast's production holes and rerun when markout, surfaces, coordinates or the hole
 * set are invalidated.
 */
using System.Collections.Generic;
using System.Linq;

namespace Galmevo.SPCommon.Calculations
{
    public class SPFrontRowBurdenCalc : EVLibrary.BaseCalculation
	{
		private SPBlast _Blast;
	    private bool _UseBoretrak;
	    private SPCommon.Classes.FrontRowBurdenCalculator _BurdenCalculator;
        
        public SPFrontRowBurdenCalc()
			: base()
		{
		}

        public SPFrontRowBurdenCalc(SPBlast blast, bool useBoretrak)
			: this()
		{
			// Set before SetBlast so the calculator is built with it; a later change to
			// UseBoretrak reaches the calculator only when the owner is set again.
			_UseBoretrak = useBoretrak;
			SetBlast(blast);
		}

	    public bool UseBoretrak
		{
			get { return _UseBoretrak; }
			set { _UseBoretrak = value; }
		}

		private void SetBlast(SPBlast blast)
		{
			_Blast = blast;
			_BurdenCalculator = new SPCommon.Classes.FrontRowBurdenCalculator(blast, _UseBoretrak, _Blast.Holes().OfType<SPHole>().Where(x => x.HoleType == BlastHoleType.Production));
		}

        protected override void DoCalculation(List<string> problems)
        {
            _BurdenCalculator.DoCalculation();
        }

        public override void Update(EVLibrary.IInvalidationSet mask, List<string> problems)
        {
            if (mask.IsInvalid(EVLibrary.SPInvalidationSet.INVLD_MARKOUT) || 
                mask.IsInvalid(EVLibrary.SPInvalidationSet.INVLD_SURFACES) ||
                mask.IsInvalid(EVLibrary.SPInvalidationSet.INVLD_COORDS) ||
                mask.IsInvalid(EVLibrary.SPInvalidationSet.INVLD_ADDDELETE))
            {
                StartCalculation(problems);
            }
        }
		#region mask overrides
		public override EVLibrary.IEntityOwner Owner
		{
			get { return _Blast; }
			// Setting the owner rebuilds the calculator for the new blast and its current
			// production holes.
			set { SetBlast((SPBlast)value); }
		}
		#endregion
	}

}
