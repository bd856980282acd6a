/*
 * Writes a blast's holes to a pipe-delimited text file: a fixed header line, a heading line, then
 * one row per hole in CompareHoleID order. Export makes a fresh instance and calls DoExport, which
 * first sets _MaxDecks through GetMaxDecks and GetNumDecks, then builds the headings and the rows.
 * Each row comes from a ProcessLoading_* method, picked by _ReportMode, that walks a hole's final
 * loading from the last deck in its array to the first and fills a shared HoleData list. DoExport
 * lays that list out in four-field groups and pads short holes with empty fields up to the heading
 * width.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.IO;
using System.Windows.Forms;

using Galmevo.CommonDesign;
using QuateLio;


namespace Galmevo.SPCommon.Exports
{
    /// <summary>
    /// Summary description for SPExportELSFile: Exports a Blast in ELS File Format
    /// </summary>
    public class SPExportELSFile
    {
        /// <summary>
        /// Set only by Export before DoExport runs; every other method reads the holes and their
        /// loadings from it.
        /// </summary>
        private SPBlast _Blast;
        /// <summary>
        /// Widest middle-deck count over all holes, computed once at the start of DoExport; every
        /// row is padded to this many four-field groups so rows have the same column count as the
        /// heading line.
        /// </summary>
        private int _MaxDecks;

        /// <summary>
        /// Lines gathered in order: header first, then headings, then one line per hole; Export
        /// writes them to disk in one call.
        /// </summary>
        private List<string> _Output = new List<string>();
        
        /// <summary>
        /// Written verbatim as the first output line.
        /// </summary>
        private string HEADER = "ELS Text Format 1.2";
        /// <summary>
        /// Separates the fields within a line; an empty field shows up as two consecutive
        /// delimiters.
        /// </summary>
        private char delim = '|';

        /// <summary>
        /// Selects both the heading layout and the row layout; GetColumnHeadings, DoExport and
        /// GetNumDecks each switch on it and must agree for a mode to give consistent columns.
        /// </summary>
        private enum ReportMode
        {
            Report,
            Raw,
            Exporter
        }

        /// <summary>
        /// Fixed at Exporter; nothing in this class changes it, so the Report and Raw branches run
        /// only if this initializer is edited.
        /// </summary>
        private ReportMode _ReportMode = ReportMode.Exporter;

        #region Constructor/Disposal
        public SPExportELSFile()
        {
        }
        #endregion
        
        #region Exporter

        /// <summary>
        /// Builds every line in memory through DoExport, then writes them with File.WriteAllLines,
        /// which creates or replaces the file, so nothing is written if building a row throws.
        /// nHoles returns the number of hole rows, not counting the two header lines.
        /// </summary>
        public static void Export(string filename, SPBlast blast, out int nHoles)
        {
            SPExportELSFile exp = new SPExportELSFile();
            exp._Blast = blast;
            exp.DoExport(out nHoles);
            System.IO.File.WriteAllLines(filename, exp._Output.ToArray());
        }

        /// <summary>
        /// Fills _Output and counts the rows in nHoles; _MaxDecks must be set before
        /// GetColumnHeadings runs, because the heading width depends on it.
        /// </summary>
        private void DoExport(out int nHoles)
        {
            _MaxDecks = GetMaxDecks();

            // Reused for every hole; each ProcessLoading_* method clears it first, so it holds
            // only the current hole's decks.
            List<HoleData> holeData = new List<HoleData>();
            
            _Output.Add(HEADER);
            _Output.Add(GetColumnHeadings());
            
            // Copied into a local list so the holes can be sorted with SPBaseBlast.CompareHoleID
            // without reordering the blast's own collection; rows are written in that comparer's
            // order.
            List<BaseHole> sort_holes = new List<BaseHole>();
            foreach (BaseHole hole in _Blast.Holes())
            {
                sort_holes.Add(hole);
            }
            sort_holes.Sort(new Comparison<BaseHole>(SPBaseBlast.CompareHoleID));

            nHoles = 0;
            string str;

            foreach (BaseHole hole in sort_holes)
            {
                
                switch (_ReportMode)
                {
                    case ReportMode.Report:
                        double backfill, stemming;
                        // Backfill and stemming come back as single lengths, and each is written
                        // as one field around the deck groups.
                        this.ProcessLoading_Report(hole.FinalLoading, holeData, out backfill, out stemming);
                        str = hole.HoleID + delim.ToString();
                        str += hole.Length.ToString("f3") + delim.ToString();
                        str += backfill.ToString("f3") + delim.ToString();
                        // Holes with fewer decks than _MaxDecks get four empty fields per missing
                        // deck; with _MaxDecks = 3 and two decks, for example, the third group is
                        // four delimiters.
                        for (int i = 0; i < _MaxDecks; i++)
                        {
                            if (i < holeData.Count)
                            {
                                str += holeData[i]._Length.ToString("f3") + delim.ToString();
                                str += holeData[i]._Amount.ToString("f3") + delim.ToString();
                                str += holeData[i]._Horizon.ToString("f3") + delim.ToString();
                                str += holeData[i]._Product + delim.ToString();
                            }
                            else
                            {
                                str += delim.ToString();
                                str += delim.ToString();
                                str += delim.ToString();
                                str += delim.ToString();
                            }
                        }
                        // The row ends with the stemming value, so this mode leaves no trailing
                        // delimiter to trim.
                        str += stemming.ToString("f3");
                        _Output.Add(str);
                        break;
                    case ReportMode.Raw:
            
                        // Raw mode keeps every deck, stemming included, in walk order.
                        this.ProcessLoading_Raw(hole.FinalLoading, holeData);
                        str = hole.HoleID + delim.ToString();
                        str += hole.Length.ToString("f3") + delim.ToString();
                        // When the last deck walked is stemming and the hole is short of
                        // _MaxDecks, that deck moves to the final group so stemming lines up in
                        // the same columns for every hole. Example: with _MaxDecks = 4 and two
                        // decks, the second of them stemming, the row gets deck 1, two empty
                        // groups, then deck 2 in group 4.
                        if (holeData[holeData.Count - 1]._IsStemming && holeData.Count != _MaxDecks)
                        {
                            for (int i = 0; i < _MaxDecks - 1; i++)
                            {
                                if (i < holeData.Count - 1)
                                {
                                    str += holeData[i]._Length.ToString("f3") + delim.ToString();
                                    str += holeData[i]._Amount.ToString("f3") + delim.ToString();
                                    str += holeData[i]._Horizon.ToString("f3") + delim.ToString();
                                    str += holeData[i]._Product + delim.ToString();
                                }
                                else
                                {
                                    str += delim.ToString();
                                    str += delim.ToString();
                                    str += delim.ToString();
                                    str += delim.ToString();
                                }
                            }
                            str += holeData[holeData.Count - 1]._Length.ToString("f3") + delim.ToString();
                            str += holeData[holeData.Count - 1]._Amount.ToString("f3") + delim.ToString();
                            str += holeData[holeData.Count - 1]._Horizon.ToString("f3") + delim.ToString();
                            str += holeData[holeData.Count - 1]._Product + delim.ToString();
                        }
                        else
                        {
                            // Otherwise the decks fill the groups from the first, with empty
                            // groups after them.
                            for (int i = 0; i < _MaxDecks; i++)
                            {
                                if (i < holeData.Count)
                                {
                                    str += holeData[i]._Length.ToString("f3") + delim.ToString();
                                    str += holeData[i]._Amount.ToString("f3") + delim.ToString();
                                    str += holeData[i]._Horizon.ToString("f3") + delim.ToString();
                                    str += holeData[i]._Product + delim.ToString();
                                }
                                else
                                {
                                    str += delim.ToString();
                                    str += delim.ToString();
                                    str += delim.ToString();
                                    str += delim.ToString();
                                }
                            }
                        }

                        // Every group ends with a delimiter, so the last one is cut off to keep
                        // the field count equal to that of the heading line, which is trimmed the
                        // same way.
                        if (str.EndsWith(delim.ToString()))
                        {
                            str = str.Substring(0, str.Length - 1);
                        }
                        _Output.Add(str);
                        break;
                    case ReportMode.Exporter:
                        HoleData backfillHD, stemmingHD;
                        // Backfill and stemming come back as whole HoleData entries or as null;
                        // each fills a four-field group of its own, before and after the middle
                        // decks.
                        this.ProcessLoading_Exporter(hole.FinalLoading, holeData, out backfillHD, out stemmingHD);
                        str = hole.HoleID + delim.ToString();
                        str += hole.Length.ToString("f3") + delim.ToString();
                        // A hole with no backfill still gets four empty fields, so the middle deck
                        // groups start at the same column in every row.
                        if (backfillHD == null)
                        {
                            str += delim.ToString();
                            str += delim.ToString();
                            str += delim.ToString();
                            str += delim.ToString();
                        }
                        else
                        {
                            str += backfillHD._Length.ToString("f3") + delim.ToString();
                            str += backfillHD._Amount.ToString("f3") + delim.ToString();
                            str += backfillHD._Horizon.ToString("f3") + delim.ToString();
                            str += backfillHD._Product + delim.ToString();
                        }
                        for (int i = 0; i < _MaxDecks; i++)
                        {
                            if (i < holeData.Count)
                            {
                                str += holeData[i]._Length.ToString("f3") + delim.ToString();
                                str += holeData[i]._Amount.ToString("f3") + delim.ToString();
                                str += holeData[i]._Horizon.ToString("f3") + delim.ToString();
                                str += holeData[i]._Product + delim.ToString();
                            }
                            else
                            {
                                str += delim.ToString();
                                str += delim.ToString();
                                str += delim.ToString();
                                str += delim.ToString();
                            }
                        }
                        // An empty stemming group likewise keeps the row as wide as the heading,
                        // which has _MaxDecks + 2 groups.
                        if (stemmingHD == null)
                        {
                            str += delim.ToString();
                            str += delim.ToString();
                            str += delim.ToString();
                            str += delim.ToString();
                        }
                        else
                        {
                            str += stemmingHD._Length.ToString("f3") + delim.ToString();
                            str += stemmingHD._Amount.ToString("f3") + delim.ToString();
                            str += stemmingHD._Horizon.ToString("f3") + delim.ToString();
                            str += stemmingHD._Product + delim.ToString();
                        }

                        // Same trim as in the raw row, matching the heading line, which also drops
                        // its last delimiter.
                        if (str.EndsWith(delim.ToString()))
                        {
                            str = str.Substring(0, str.Length - 1);
                        }
                        _Output.Add(str);
                        break;
                }

                // Counted for every hole in the sorted list, whichever mode built its row.
                nHoles++;
            }
        }

        /// <summary>
        /// Takes the largest GetNumDecks over all holes; with no holes it returns 0, and the
        /// exporter heading then has only the backfill and stemming groups.
        /// </summary>
        private int GetMaxDecks()
        {
            int mxDecks = 0;
            foreach (BaseHole hole in _Blast.Holes())
            {
                mxDecks = Math.Max(mxDecks, GetNumDecks(hole.FinalLoading));
            }
            return mxDecks;
        }

        /// <summary>
        /// Builds the heading line to match the row layout of the current mode; deck numbers in the
        /// formatted headings start at 1 because each format gets i + 1.
        /// </summary>
        private string GetColumnHeadings()
        {
            string str = Galmevo.SPCommon.Properties.StrResources.stElsId + delim.ToString();
            str +=  Galmevo.SPCommon.Properties.StrResources.stElsLength + delim.ToString();

            switch (_ReportMode)
            {
                case ReportMode.Report:
                    str += Galmevo.SPCommon.Properties.StrResources.stElsBackfill + delim.ToString();
                    for (int i = 0; i < _MaxDecks; i++)
                    {
                        str += String.Format(Galmevo.SPCommon.Properties.StrResources.stElsDeckLength, i+1) + delim.ToString();
                        str += String.Format(Galmevo.SPCommon.Properties.StrResources.stElsDeckWeight, i + 1) + delim.ToString();
                        str += String.Format(Galmevo.SPCommon.Properties.StrResources.stElsHorizon, i + 1) + delim.ToString();
                        str += String.Format(Galmevo.SPCommon.Properties.StrResources.stElsDeckContents, i + 1) + delim.ToString();
                    }
                    // The report layout ends with a single stemming column and no trailing
                    // delimiter.
                    str +=  Galmevo.SPCommon.Properties.StrResources.stElsStemming;
                    break;
                case ReportMode.Raw:
                    for (int i = 0; i < _MaxDecks; i++)
                    {
                        str += String.Format(Galmevo.SPCommon.Properties.StrResources.stElsDeckLength, i+1) + delim.ToString();
                        str += String.Format(Galmevo.SPCommon.Properties.StrResources.stElsDeckWeight, i + 1) + delim.ToString();
                        str += String.Format(Galmevo.SPCommon.Properties.StrResources.stElsHorizon, i + 1) + delim.ToString();
                        str += String.Format(Galmevo.SPCommon.Properties.StrResources.stElsDeckContents, i + 1) + delim.ToString();
                    }
                    if (str.EndsWith(delim.ToString()))
                    {
                        str = str.Substring(0, str.Length - 1);
                    }
                    break;
                case ReportMode.Exporter:
                    // The two extra groups cover the backfill group in front and the stemming
                    // group at the end; _MaxDecks = 3, for example, gives 5 groups, which is 20
                    // fields plus the ID and length fields. All groups reuse the deck heading
                    // formats, so in that example backfill is numbered 1 and stemming 5.
                    for (int i = 0; i < _MaxDecks + 2; i++)
                    {
                        str += String.Format(Galmevo.SPCommon.Properties.StrResources.stElsDeckLength, i + 1) + delim.ToString();
                        str += String.Format(Galmevo.SPCommon.Properties.StrResources.stElsDeckWeight, i + 1) + delim.ToString();
                        str += String.Format(Galmevo.SPCommon.Properties.StrResources.stElsHorizon, i + 1) + delim.ToString();
                        str += String.Format(Galmevo.SPCommon.Properties.StrResources.stElsDeckContents, i + 1) + delim.ToString();
                    }
                    if (str.EndsWith(delim.ToString()))
                    {
                        str = str.Substring(0, str.Length - 1);
                    }
                    break;
            }
                
            return str;
        }

        /// <summary>
        /// Turns each deck of the loading into one HoleData entry in reverse array order and
        /// converts weight, length and deck start through UnitsMgr; no deck is dropped, so the
        /// count equals NumDecks, which is what GetNumDecks returns in this mode.
        /// </summary>
        private void ProcessLoading_Raw(HoleLoading finalLoading, List<HoleData> holeData)
        {
            // Clears the entries left from the previous hole, since DoExport passes the same list
            // for every hole.
            holeData.Clear();

            for (int i = 0; i < finalLoading.NumDecks; i++)
            {
                // Indexes from the end of Decks: with three decks, i = 0, 1, 2 reads Decks[2],
                // Decks[1], Decks[0].
                HoleLoadingDeck isc = finalLoading.Decks[finalLoading.NumDecks - i - 1];
                HoleData hd = new HoleData();

                hd._Product = isc.Explosive.Name;
                hd._Amount = UnitsMgr.Convert(isc.Weight, UnitType.ProductWeight);
                hd._AmountUnit = UnitsMgr.UnitStr(UnitType.ProductWeight);
                hd._Length = UnitsMgr.Convert(isc.Length, UnitType.Length);
                hd._Horizon = UnitsMgr.Convert(isc.DeckStart, UnitType.Length);
                hd._IsStemming = isc.IsStemming;

                holeData.Add(hd);
            }
        }

        /// <summary>
        /// Splits the loading into a backfill length, a stemming length and a list of the remaining
        /// decks, walking Decks from last to first. Leading stemming decks are summed into
        /// backfill. A stemming, non-Primer Decks[0] that comes after a non-stemming deck becomes
        /// the stemming value. Any other deck becomes a HoleData entry.
        /// </summary>
        private void ProcessLoading_Report(HoleLoading finalLoading, List<HoleData> holeData, out double backfill, out double stemming)
        {
            // Stays true only while every deck walked so far is stemming; the first non-stemming
            // deck ends the backfill run for the rest of the walk.
            bool wasSeenBackfill = true;

            backfill = 0.0;
            stemming = 0.0;

            holeData.Clear();

            string prodstr, amountUnit, bulkStr;
            double amount, length, horizon, bulkLenVal;
            string abbrev;
            bool isPillow, isBulkEmulsion, isStemming;

            for (int i = 0; i < finalLoading.NumDecks; i++)
            {
                prodstr = ""; amountUnit = ""; bulkStr = "";
                amount = 0.0; length = 0.0; horizon = 0.0; bulkLenVal = 0.0;
                abbrev = ""; isPillow = false; isBulkEmulsion = false;
                isStemming = false;

                HoleLoadingDeck isc = finalLoading.Decks[finalLoading.NumDecks - i - 1];
                if (!isc.IsStemming)
                    wasSeenBackfill = false;

                if (isc.DeckType == HoleDeckType.BackFill && wasSeenBackfill && isc.IsStemming)
                {
                    backfill += isc.Length;
                    continue;
                }
                else if (wasSeenBackfill && isc.IsStemming && (isc.DeckType == HoleDeckType.Pillow || isc.DeckType != HoleDeckType.Primer))
                {
                    // Reached by stemming decks in the leading run that are not of type BackFill;
                    // the type test holds for every type except Primer, so in that run only a
                    // Primer deck falls through to the later branches.
                    backfill += isc.Length;
                    continue;
                }
                else if (i == finalLoading.NumDecks - 1 && isc.IsStemming && isc.DeckType != HoleDeckType.Primer)
                {
                    // Only Decks[0], the last deck walked, can become stemming; a stemming deck
                    // anywhere else after the leading run is listed as an ordinary deck.
                    stemming = isc.Length;
                }
                else
                {
                    // Packaged products are named by their pack name, all others by their
                    // abbreviation.
                    prodstr = (isc.Explosive.Packaged) ? prodstr = isc.Explosive.PackName : isc.Explosive.Abbrev;
                    abbrev = isc.Explosive.Abbrev;
                    // Amount holds a length for stemming products, a rounded item count for
                    // packaged products and a converted weight otherwise; _AmountUnit records
                    // which of these it is.
                    if (isc.Explosive.Stemming)
                    {
                        amountUnit = UnitsMgr.UnitStr(UnitType.Length);
                        amount = UnitsMgr.Convert(isc.Length, UnitType.Length);
                        bulkLenVal = UnitsMgr.Convert(isc.Weight, UnitType.ProductWeight);
                        bulkStr = UnitsMgr.UnitStr(UnitType.ProductWeight);
                    }
                    else if (isc.Explosive.Packaged)
                    {
                        amountUnit = UnitsMgr.UnitStr(UnitType.Item);
                        amount = isc.RoundedNItems;
                        bulkStr = UnitsMgr.UnitStr(UnitType.ProductWeight);
                        bulkLenVal = UnitsMgr.Convert(isc.Weight, UnitType.ProductWeight);
                    }
                    else
                    {
                        amountUnit = UnitsMgr.UnitStr(UnitType.ProductWeight);
                        amount = UnitsMgr.Convert(isc.Weight, UnitType.ProductWeight);
                        bulkStr = UnitsMgr.UnitStr(UnitType.ProductWeight);
                        bulkLenVal = UnitsMgr.Convert(isc.Weight, UnitType.ProductWeight);
                    }
                    // Length and horizon are converted to display units whatever the product type.
                    length = UnitsMgr.Convert(isc.Length, UnitType.Length);
                    horizon = UnitsMgr.Convert(isc.DeckStart, UnitType.Length);
                    isPillow = isc.IsPillow;
                    isBulkEmulsion = isc.Explosive.Packaged;
                    isStemming = isc.Explosive.Stemming;

                    HoleData hd = new HoleData();
                    hd._Product = prodstr;
                    hd._Amount = amount;
                    hd._AmountUnit = amountUnit;
                    hd._Abbrev = abbrev;
                    hd._IsPackage = isBulkEmulsion;
                    hd._IsPillow = isPillow;
                    hd._IsStemming = isStemming;
                    hd._Length = length;
                    hd._Horizon = horizon;

                    holeData.Add(hd);
                }
            }
        }

        /// <summary>
        /// Uses the same walk and branch tests as ProcessLoading_Report, but returns backfill and
        /// stemming as HoleData entries, null when the hole has none, so the exporter can print
        /// product, amount and horizon for them as well.
        /// </summary>
        private void ProcessLoading_Exporter(HoleLoading finalLoading, List<HoleData> holeData, out HoleData backfill, out HoleData stemming)
        {
            bool wasSeenBackfill = true;

            backfill = null;
            stemming = null;

            holeData.Clear();

            string prodstr, amountUnit, bulkStr;
            double amount, length, horizon, bulkLenVal;
            string abbrev;
            bool isPillow, isBulkEmulsion, isStemming;

            for (int i = 0; i < finalLoading.NumDecks; i++)
            {
                prodstr = ""; amountUnit = ""; bulkStr = "";
                amount = 0.0; length = 0.0; horizon = 0.0; bulkLenVal = 0.0;
                abbrev = ""; isPillow = false; isBulkEmulsion = false;
                isStemming = false;

                HoleLoadingDeck isc = finalLoading.Decks[finalLoading.NumDecks - i - 1];
                if (!isc.IsStemming)
                    wasSeenBackfill = false;

                if (isc.DeckType == HoleDeckType.BackFill && wasSeenBackfill && isc.IsStemming && backfill == null)
                {
                    // A Backfill-type deck starts the backfill only when none is gathered yet;
                    // otherwise the next branch adds its length, as the report mode does.
                    backfill = new HoleData();
                    backfill._Product = isc.Explosive.Name;
                    backfill._IsStemming = true;
                    backfill._Length = isc.Length;
                    backfill._Horizon = isc.DeckStart;
                    backfill._Amount = isc.Weight;
                }
                else if (wasSeenBackfill && isc.IsStemming && (isc.DeckType == HoleDeckType.Pillow || isc.DeckType != HoleDeckType.Primer))
                {
                    // The first deck of the run creates the entry from its own values; later decks
                    // add their length and move the horizon to their own start, while the product
                    // and amount stay those of the first deck. Example: run lengths 2 and 3 give a
                    // backfill of length 5 with the second deck's start.
                    if (backfill == null)
                    {
                        backfill = new HoleData();
                        backfill._Product = isc.Explosive.Name;
                        backfill._IsStemming = true;
                        backfill._Length = isc.Length;
                        backfill._Horizon = isc.DeckStart;
                        backfill._Amount = isc.Weight;
                        continue;
                    } 

                    backfill._Length += isc.Length;
                    backfill._Horizon = isc.DeckStart;
                    continue;
                }
                else if (i == finalLoading.NumDecks - 1 && isc.IsStemming && isc.DeckType != HoleDeckType.Primer)
                {
                    // Built from Decks[0] alone when it is stemming, not a Primer and comes after
                    // a non-stemming deck; otherwise stemming stays null.
                    stemming = new HoleData();
                    stemming._Product = isc.Explosive.Name;
                    stemming._IsStemming = true;
                    stemming._Length = isc.Length;
                    stemming._Horizon = isc.DeckStart;
                    stemming._Amount = isc.Weight;
                }
                else
                {
                    prodstr = (isc.Explosive.Packaged) ? prodstr = isc.Explosive.PackName : isc.Explosive.Abbrev;
                    abbrev = isc.Explosive.Abbrev;
                    if (isc.Explosive.Stemming)
                    {
                        amountUnit = UnitsMgr.UnitStr(UnitType.Length);
                        amount = UnitsMgr.Convert(isc.Length, UnitType.Length);
                        bulkLenVal = UnitsMgr.Convert(isc.Weight, UnitType.ProductWeight);
                        bulkStr = UnitsMgr.UnitStr(UnitType.ProductWeight);
                    }
                    else if (isc.Explosive.Packaged)
                    {
                        amountUnit = UnitsMgr.UnitStr(UnitType.Item);
                        amount = isc.RoundedNItems;
                        bulkStr = UnitsMgr.UnitStr(UnitType.ProductWeight);
                        bulkLenVal = UnitsMgr.Convert(isc.Weight, UnitType.ProductWeight);
                    }
                    else
                    {
                        amountUnit = UnitsMgr.UnitStr(UnitType.ProductWeight);
                        amount = UnitsMgr.Convert(isc.Weight, UnitType.ProductWeight);
                        bulkStr = UnitsMgr.UnitStr(UnitType.ProductWeight);
                        bulkLenVal = UnitsMgr.Convert(isc.Weight, UnitType.ProductWeight);
                    }
                    length = UnitsMgr.Convert(isc.Length, UnitType.Length);
                    horizon = UnitsMgr.Convert(isc.DeckStart, UnitType.Length);
                    isPillow = isc.IsPillow;
                    isBulkEmulsion = isc.Explosive.Packaged;
                    isStemming = isc.Explosive.Stemming;

                    HoleData hd = new HoleData();
                    hd._Product = prodstr;
                    hd._Amount = amount;
                    hd._AmountUnit = amountUnit;
                    hd._Abbrev = abbrev;
                    hd._IsPackage = isBulkEmulsion;
                    hd._IsPillow = isPillow;
                    hd._IsStemming = isStemming;
                    hd._Length = length;
                    hd._Horizon = horizon;

                    holeData.Add(hd);
                }
            }
        }

        /// <summary>
        /// Counts the entries that the current mode's ProcessLoading_* method puts in the middle
        /// deck list, so that _MaxDecks matches the rows. Raw mode keeps every deck; the other
        /// modes replay the same three branch tests and count only the decks that reach the last
        /// branch. Any change to those tests in ProcessLoading_Report or ProcessLoading_Exporter
        /// must be made here too, or rows and headings will differ in width.
        /// </summary>
        private int GetNumDecks(HoleLoading finalLoading)
        {
            if (_ReportMode == ReportMode.Raw)
                return finalLoading.NumDecks;
            else
            {
                int deckCount = 0;
                bool wasSeenBackfill = true;

                for (int i = 0; i < finalLoading.NumDecks; i++)
                {
                    HoleLoadingDeck isc = finalLoading.Decks[finalLoading.NumDecks - i - 1];
                    if (!isc.IsStemming)
                        wasSeenBackfill = false;

                    // The empty branches mark decks taken as backfill or stemming, which get
                    // fields of their own and so are not counted.
                    if (isc.DeckType == HoleDeckType.BackFill && wasSeenBackfill && isc.IsStemming)
                    {
                    }
                    else if (wasSeenBackfill && isc.IsStemming && (isc.DeckType == HoleDeckType.Pillow || isc.DeckType != HoleDeckType.Primer))
                    {
                    }
                    else if (i == finalLoading.NumDecks - 1 && isc.IsStemming && isc.DeckType != HoleDeckType.Primer)
                    {
                    }
                    else
                    {
                        deckCount++;
                    }
                }

                return deckCount;
            }
        }


        #endregion
    }

    /// <summary>
    /// Holds one deck's values as placed in an output row; DoExport reads _Length, _Amount,
    /// _Horizon and _Product for each group, and _IsStemming in raw mode.
    /// </summary>
    class HoleData
    {
        public string _Product;
        public double _Amount;
        public string _AmountUnit;
        public string _Abbrev;
        public bool _IsPackage;
        public bool _IsPillow;
        /// <summary>
        /// Checked by DoExport in raw mode to move a trailing stemming deck to the last column
        /// group.
        /// </summary>
        public bool _IsStemming;
        public double _Length;
        public double _Horizon;

        // Constructor
        public HoleData()
        {
        }
    }
}
