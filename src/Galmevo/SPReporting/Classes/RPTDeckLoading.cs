/*
 * Holds one deck of a hole for the reports: its place by baseline, row and hole, its product and
 * amount, its start, end and length, and flags for its kind.
 */
using System;
using System.Collections.Generic;

namespace Galmevo.SPReporting.Classes
{
    /// <summary>One deck of a hole: its product, amount and extent.</summary>
    public class RPTDeckLoading
    {
        public int BaselineIndex { get; set; }
        public int RowIndex { get; set; }
        public string RowID { get; set; }
        public string HoleID { get; set; }
        public int DeckNumber { get; set; }
        public string ProductName { get; set; }
        public string AmountUnit { get; set; }
        public double Amount { get; set; }
        public string SAPCode { get; set; }
        public string UNClass { get; set; }
        public double DeckStart { get; set; }
        public double DeckEnd { get; set; }
        public double RWEE { get; set; }
        /// <summary>
        /// Stored beside DeckStart and DeckEnd, not computed from them.
        /// </summary>
        public double Length { get; set; }
        /// <summary>
        /// Independent flags; nothing here stops several or none from being set.
        /// </summary>
        public bool Bulk { get; set; }
        public bool Packaged { get; set; }
        public bool Stemming { get; set; }
        public bool AirDeck { get; set; }
    }
}
