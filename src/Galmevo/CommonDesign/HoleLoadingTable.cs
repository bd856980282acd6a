/*
 * Holds a table of hole-loading records, each a list of deck lengths whose sum is the record's
 * segment length, and derives deck lengths for a requested total length.
 * HoleLoadingTableItem.CompareTo orders records by segment length, then by the number of positive
 * decks. Sort and SetNDecks apply that order, but AddRecord does not. Interpolate binary-searches
 * the records, so it expects their summed lengths to ascend. Below the first or above the last
 * record it trims or pads one chosen deck, and between two records it blends them linearly. Both
 * classes copy themselves, serialize through the extended XML reader and writer, and build
 * DataTables in display length units.
 */
using Calnoza.Utils.IO;
using QuateLio;
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Galmevo.CommonDesign
{
    /// <summary>
    /// Ordered set of loading records that share a deck count, used to look up deck lengths by
    /// total length.
    /// </summary>
    [XSerializable]
    public class HoleLoadingTable : IXmlSerializable, ICloneable
    {
        public int NumRecords => _Records.Count;
        /// <summary>
        /// Deck count given to new records. The constructor taking n sets it directly, while
        /// SetNDecks also resizes existing records.
        /// </summary>
        private int _NDecks;
        public int NumDecks { get { return _NDecks; } set { SetNDecks(value); } }

        private List<HoleLoadingTableItem> _Records;
        public bool IsActive => _Records.Count > 0;

        public HoleLoadingTable()
        {
            _NDecks = 0;
            _Records = new List<HoleLoadingTableItem>();
        }

        public HoleLoadingTable(int n) : this()
        {
            _NDecks = n;
        }

        public HoleLoadingTableItem this[int i] => _Records[i];

        public override string ToString()
        {
            var str = string.Format("HoleLoadingTable {0} decks {1} records ", _NDecks, NumRecords);
            foreach (var item in _Records)
            {
                str += string.Format("{0:f2} ", item.SegmentLength);
            }
            return str;
        }

        // is there a decent split of the record set?
        public bool HasNonTrivialTables()
        {
            if (_NDecks == 0 || _Records.Count == 0)
            {
                return false;
            }
            foreach (var rec in _Records)
            {
                if (rec.NumNonZeroDecks() > 0)
                {
                    return true;
                }
            }
            return false;
        }

        public bool HasOnlySingleSegment() => _Records.Count == 1;

        #region Record operations
        /// <summary>
        /// Appends a zero-filled record with _NDecks decks and leaves the list unsorted.
        /// </summary>
        public HoleLoadingTableItem AddRecord()
        {
            var item = new HoleLoadingTableItem(_NDecks);
            _Records.Add(item);
            return item;
        }

        /// <summary>
        /// SetDeckLengths resizes the item to deckLengths.Length, so this record's deck count can
        /// differ from _NDecks.
        /// </summary>
        public HoleLoadingTableItem AddRecord(double[] deckLengths)
        {
            var item = new HoleLoadingTableItem(_NDecks);
            item.SetDeckLengths(deckLengths);
            _Records.Add(item);
            return item;
        }

        public void DeleteRecord(int n)
        {
            _Records.RemoveAt(n);
        }
        public void DeleteRecord(HoleLoadingTableItem item)
        {
            _Records.Remove(item);
        }

        public void Clear()
        {
            _Records.Clear();
        }

        /// <summary>
        /// Truncates or zero-pads every record to n decks, then re-sorts because segment lengths
        /// may have changed.
        /// </summary>
        public void SetNDecks(int n)
        {
            _NDecks = n;
            foreach (var item in _Records)
            {
                item.SetNumDecks(n);
            }
            Sort();
        }

        public void Sort()
        {
            _Records.Sort();
        }
        #endregion

        #region Interpolation
        public double FirstLength(int nDecks)
        {
            if (IsActive == true)
            {
                return GetLength(0, nDecks);
            }
            else
            {
                return 0.0;
            }
        }
        public double LastLength(int nDecks)
        {
            if (IsActive == true)
            {
                return GetLength(_Records.Count - 1, nDecks);
            }
            else
            {
                return 0.0;
            }
        }
        /// <summary>
        /// Sums only the first nDecks decks of record irec. An nDecks larger than that record's
        /// deck count throws an index exception.
        /// </summary>
        public double GetLength(int irec, int nDecks)
        {
            var aLength = 0.0;
            for (var i = 0; i < nDecks; i++)
            {
                aLength += _Records[irec][i];
            }
            return aLength;
        }

        double SumDecks(double[] decks, int nDecks)
        {
            var sum = 0.0;
            for (var i = 0; i < nDecks; i++) sum += decks[i];
            return sum;
        }

        /// <summary>
        /// Returns _NDecks deck lengths for total length aLength, measured over the first nDecks
        /// decks. ivary is the deck that absorbs the difference outside the table's range, and a
        /// negative ivary returns the end record unchanged.
        /// </summary>
        public void Interpolate(double aLength, int ivary, int nDecks, out double[] decks)
        {
            if (aLength < FirstLength(nDecks))
            {
                int i1 = 0;
                decks = new double[_NDecks];
                for (var i = 0; i < _NDecks; i++)
                {
                    decks[i] = this[i1][i];
                }

                if (ivary < 0) return;
                var total = SumDecks(decks, nDecks);
                // Worked example: decks [2,3], nDecks 2, aLength 1.5, ivary 0. The excess of 3.5
                // exceeds deck 0, so deck 0 becomes 0 and ivary moves to deck 1. The total is now
                // 3, and deck 1 is cut by the excess of 1.5 to 1.5. The 0.001 tolerance ends the
                // loop.
                while (total > aLength + 0.001)
                {
                    if (decks[ivary] > (total - aLength))
                    {
                        decks[ivary] = decks[ivary] - total + aLength;
                    }
                    else
                    {
                        decks[ivary] = 0.0;
                        // Scans from high to low index, so ivary ends on the lowest-index deck
                        // that still has positive length.
                        for (var i = Math.Min(decks.Length, nDecks) - 1; i >= 0; i--)
                        {
                            if (decks[i] > 0.0) ivary = i;
                        }
                    }

                    total = SumDecks(decks, nDecks);
                }
                return;
            }

            // Above the last record, the whole shortfall is added to deck ivary. For example, a
            // last total of 10 and aLength 12 add 2 to that deck.
            if (aLength > LastLength(nDecks))
            {
                int i1 = _Records.Count - 1;
                decks = new double[_NDecks];
                for (var i = 0; i < _NDecks; i++)
                {
                    decks[i] = this[i1][i];
                }

                if (ivary < 0) return;
                var total = SumDecks(decks, nDecks);
                decks[ivary] += (aLength - total);

                return;
            }

            // At this point the first record's length is at most aLength and the last's is at
            // least aLength. Bisection keeps GetLength(i2) <= aLength and ends with i3 = i2 + 1. A
            // single record leaves i2 = i3 = 0.
            int i2 = 0;
            int i3 = _Records.Count - 1;
            while ((i3 - i2) > 1)
            {
                var i = (i3 + i2) / 2;
                if (GetLength(i, nDecks) <= aLength)
                {
                    i2 = i;
                }
                else
                {
                    i3 = i;
                }
            }

            double f;
            double dl = GetLength(i3, nDecks) - GetLength(i2, nDecks);
            // Equal lengths in the two bracketing records, including the single-record case, give
            // f = 0, so record i2 is copied.
            if (dl == 0.0)
            {
                f = 0.0;
            }
            else
            {
                // Example: bracketing lengths 10 and 14 with aLength 11 give f = 0.25. Each deck
                // is then 0.25 of the upper record plus 0.75 of the lower one.
                f = (aLength - GetLength(i2, nDecks)) / dl;
            }
            var f2 = 1.0 - f;

            decks = new double[_NDecks];
            for (var i = 0; i < _NDecks; i++)
            {
                decks[i] = (f * this[i3][i]) + (f2 * this[i2][i]);
            }
        }
        #endregion

        #region ICloneable, XmlSerialization
        public void AssignData(HoleLoadingTable CopyFrom)
        {
            _NDecks = CopyFrom._NDecks;
            Calnoza.Utils.CalnozaUtils.DeepCopyList(_Records, CopyFrom._Records);
        }

        /// <summary>
        /// Builds a grid with one row per deck and one column per record after the label column.
        /// Each column caption shows that record's segment length in display units.
        /// </summary>
        public DataTable MakeDataTable(HoleLoading loading, int deckOfs)
        {
            var table = new DataTable();
            table.Columns.Add(new DataColumn("Seg0", typeof(string)));
            table.Columns[0].Caption = "Decks";

            for (var irec = 0; irec < _Records.Count; irec++)
            {
                table.Columns.Add(new DataColumn(string.Format("Seg{0}", irec + 1), typeof(double)));
                table.Columns[irec + 1].Caption = string.Format("{0:" + Galmevo.WinForms.UIEditControlsMgr.DecimalFormatStr("DECK_LENGTH") + "} ({1})",
                    UnitsMgr.Convert(_Records[irec].SegmentLength, UnitType.Length), UnitsMgr.UnitStr(UnitType.Length));
            }
            for (var deck = 0; deck < _NDecks; deck++)
            {
                var row = table.NewRow();
                int i = deck + deckOfs;
                // The label is the pack name of loading deck deck+deckOfs when that deck exists
                // and has one. Otherwise it is the localized deck word with a 1-based number. For
                // example, deckOfs 2 and deck 0 fall back to "Deck 3".
                string deckStr = (i < loading.NumDecks ? loading.Decks[i].Explosive?.PackName : null) ??
                    string.Format("{0} {1}", Properties.StrResources.stDeck, i + 1);
                row[0] = deckStr;

                for (var irec = 0; irec < _Records.Count; irec++)
                {
                    // Reads deck indices up to _NDecks - 1, so every record needs at least _NDecks
                    // decks.
                    row[irec + 1] = UnitsMgr.Convert(_Records[irec][deck], UnitType.Length);
                }
                table.Rows.Add(row);
            }
            return table;
        }

        public object Clone()
        {
            var hlt = new HoleLoadingTable();
            hlt.AssignData(this);
            return hlt;
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Casts to the extended reader and reads the deck count before filling the existing
            // record list.
            var reader2 = (reader as XmlExtendedReader);

            _NDecks = reader2.ReadInt("NDecks");
            reader2.ReadList("Records", _Records);
        }

        public void WriteXml(XmlWriter writer)
        {
            var writer2 = (writer as XmlExtendedWriter);

            writer2.WriteValue("NDecks", _NDecks);
            writer2.WriteList("Records", _Records);
        }
        #endregion
    }

    /// <summary>
    /// One record: a length per deck. The sum of those lengths is the segment length used for
    /// ordering and lookup.
    /// </summary>
    [XSerializable]
    public class HoleLoadingTableItem : IXmlSerializable, ICloneable, IComparable
    {
        public HoleLoadingTableItem()
        {
            _DeckLengths = new double[0];
        }

        public HoleLoadingTableItem(int n)
        {
            _DeckLengths = new double[n];
            for (var i = 0; i < n; i++)
            {
                _DeckLengths[i] = 0.0;
            }
        }

        public int NumDecks => _DeckLengths.Length;

        double[] _DeckLengths;

        public double this[int i] { get { return _DeckLengths[i]; } set { _DeckLengths[i] = value; } }

        /// <summary>
        /// Keeps the first min(n, old count) lengths and zero-fills the rest. For example, [1,2,3]
        /// becomes [1,2,3,0,0] with n 5 and [1,2] with n 2.
        /// </summary>
        public void SetNumDecks(int n)
        {
            var lastLengths = _DeckLengths;
            _DeckLengths = new double[n];
            for (var i = 0; i < Math.Min(n, lastLengths.Length); i++)
            {
                _DeckLengths[i] = lastLengths[i];
            }
            for (var i = Math.Min(n, lastLengths.Length); i < n; i++)
            {
                _DeckLengths[i] = 0;
            }
        }

        /// <summary>
        /// Sums every deck, unlike HoleLoadingTable.GetLength, which sums only a leading subset.
        /// </summary>
        public double SegmentLength
        {
            get
            {
                var sum = 0.0;
                foreach (var l in _DeckLengths)
                {
                    sum += l;
                }
                return sum;
            }
        }

        public void SetDeckLengths(double[] deckLengths)
        {
            SetNumDecks(deckLengths.Length);
            for (var i = 0; i < deckLengths.Length; i++)
            {
                _DeckLengths[i] = deckLengths[i];
            }
        }

        public override string ToString()
        {
            var str = string.Format("Loading table item {0:f2} [", SegmentLength);
            foreach (var d in _DeckLengths)
            {
                str += d.ToString("f2") + " ";
            }
            str += "]";
            return str;
        }

        #region ICloneable, XmlSerializable

        public void AssignData(object anObj)
        {
            var table = anObj as HoleLoadingTableItem;
            if (table == null)
            {
                throw new ArgumentException("Attempted AssignData from non HoleLoadingTableItem object");
            }

            // Copies the array, so later edits to either item do not affect the other.
            _DeckLengths = (double[])table._DeckLengths.Clone();
        }

        public DataTable MakeDataTable(HoleLoading loading, int deckOfs)
        {
            var table = new DataTable();
            table.Columns.Add(new DataColumn("Deck", typeof(string)));
            table.Columns[0].Caption = "Deck";
            table.Columns.Add(new DataColumn("Length", typeof(double)));
            table.Columns[1].Caption = string.Format("Length ({0})", UnitsMgr.UnitStr(UnitType.Length));

            for (var idk = 0; idk < _DeckLengths.Length; idk++)
            {
                var row = table.NewRow();
                // Needs loading to have a deck at idk+deckOfs with a non-null Explosive for every
                // deck of this item.
                row[0] = loading.Decks[idk + deckOfs].Explosive.PackName;
                row[1] = UnitsMgr.Convert(_DeckLengths[idk], UnitType.Length);
                table.Rows.Add(row);
            }

            return table;
        }

        /// <summary>
        /// Reads column 1 of each row in order and converts it from display units back to internal
        /// lengths. Rows past the deck count are ignored. If there are fewer rows, the remaining
        /// decks keep their values.
        /// </summary>
        public void SetFromTable(DataTable table)
        {
            var irow = 0;
            foreach (DataRow row in table.Rows)
            {
                if (irow < _DeckLengths.Length)
                {
                    _DeckLengths[irow] = UnitsMgr.ConvertExternal((double)row[1], UnitType.Length);
                }
                irow++;
            }
        }

        /// <summary>
        /// A memberwise copy, so the clone shares the _DeckLengths array with this item, unlike
        /// AssignData.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        public XmlSchema GetSchema()
        {
            return null;
        }
        public void ReadXml(XmlReader reader)
        {
            var reader2 = (reader as XmlExtendedReader);
            reader2.ReadArray<double>("Lengths", ref _DeckLengths);
        }

        public void WriteXml(XmlWriter writer)
        {
            var writer2 = (writer as XmlExtendedWriter);
            writer2.WriteArray("Lengths", _DeckLengths);
        }

        /// <summary>
        /// Counts only strictly positive lengths, so zero and negative decks are excluded.
        /// </summary>
        public int NumNonZeroDecks()
        {
            var n = 0;
            for (var i = 0; i < _DeckLengths.Length; i++)
            {
                if (_DeckLengths[i] > 0.0)
                {
                    n++;
                }
            }
            return n;
        }

        /// <summary>
        /// Orders by total length, and on a tie by positive-deck count. For example, [5,0] sorts
        /// before [2,3], since both total 5 but have 1 versus 2 positive decks.
        /// </summary>
        public int CompareTo(object obj)
        {
            int cmp = SegmentLength.CompareTo((obj as HoleLoadingTableItem).SegmentLength);
            if (cmp == 0)
            {
                cmp = NumNonZeroDecks().CompareTo((obj as HoleLoadingTableItem).NumNonZeroDecks());
            }
            return cmp;
        }
        #endregion
    }
}
