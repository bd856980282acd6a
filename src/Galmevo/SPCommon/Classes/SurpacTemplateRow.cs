/*
 * Pairs one import field type with its column index, and the index defaults to -1, the same value
 * the template getters return for an absent field. Clone builds a fresh row and copies both values
 * into it through AssignData, which throws ArgumentException for a null or non-row argument.
 */
namespace Galmevo.SPCommon.Classes
{
    using System;
    using Galmevo.SPCommon.Imports.Text;
    using static QuateLio.UndoManager;

    public class SurpacTemplateRow : ICloneable
	{ // class SurpacTemplateRow
        public SPTextImporterFieldType Field { get; set; }
        public int Index { get; set; } = -1;
        public SurpacTemplateRow()
		{
		}

        public SurpacTemplateRow(SPTextImporterFieldType field, int index)
        {
            this.Field = field;
            this.Index = index;
        }

        public object Clone()
        {
            SurpacTemplateRow aRow = new SurpacTemplateRow();
            aRow.AssignData(this);
            return aRow;
        }
		
        public void AssignData(object anObj)
        {
            SurpacTemplateRow aRow = anObj as SurpacTemplateRow;
            if (aRow == null)
                throw new ArgumentException("Attempted AssignData from non SurpacTemplateRow object");

            this.Field = aRow.Field;
            this.Index = aRow.Index;
            
            return;
        }
	} // end of class SurpacTemplateRow
} // end of namespace Galmevo.SPCommon.Classes
