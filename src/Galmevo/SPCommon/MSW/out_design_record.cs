/*
 * Plain record for one deck: its number, a weight and four values named X, Y, Z and T, held as
 * auto-properties.
 */
using System.Xml.Serialization;
using DevExpress.XtraEditors;

namespace Galmevo.SPCommon.MSW
{
    class out_design_record
    {
        public int DeckNumber { get; set; }
        public double DeckWeight { get; set; }
        public double DeckX { get; set; }
        public double DeckY { get; set; }
        public double DeckZ { get; set; }
        public double DeckT { get; set; }
    }
}
