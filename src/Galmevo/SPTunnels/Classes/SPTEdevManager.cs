/*
 * Keeps the table of electronic delay template records for one blast and assigns those delays to
 * holes. From the hole's delay it programs firing times into each hole's initiation points.
 * Loading a hole, clearing a delay or assigning a new table all end in CalcDelayTimes. That method
 * takes one of two paths from the decking flag: one timing per hole, or one per deck-initiation
 * point. The meaning of a hole's EdevMajor depends on that flag. Outside decking mode it is an
 * index into the template array. In decking mode it is a delay number, and each deck is matched to
 * the record with prefix 'A', 'B', and so on. Templates can be saved to and loaded from a
 * tab-separated text file, and to and from XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Calnoza.Utils.IO;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Windows.Forms;
using Galmevo.SPTunnels.Entities;
using Calnoza.Utils;
using QuateLio;
using Galmevo.SPCommon;
using Galmevo.RMLibrary;
using DevExpress.XtraEditors;
using Galmevo.SPTunnels.Properties;

namespace Galmevo.SPTunnels.Classes
{
    [XSerializable]
    public class SPTEdevManager : IXmlSerializable, ICloneable
    {
        /// <summary>
        /// Blast whose nodes are scanned for holes, and it is needed by every method that touches
        /// holes. Clone shares this reference rather than copying the blast.
        /// </summary>
        private INodeOwner _Blast = null;
        private EdevTemplateRecord[] _EdevTemplateArray = new EdevTemplateRecord[0];

        /// <summary>
        /// Set by the delay calculations: the last major value seen after sorting.
        /// </summary>
        private int _HighestLoadedHole = 0;
        /// <summary>
        /// -1 means no deck is selected. The DeckingMode setter and ReadXml force it back to -1
        /// when decking is off.
        /// </summary>
        private int _CurrentDeck = -1;
        private bool _DeckingMode = false;
        private double _HighestLoadedDelay = 0;
        /// <summary>
        /// Set only by LoadEdevInHole, when the last hole loaded in simple mode had more than one
        /// active deck.
        /// </summary>
        private bool _MultipleDecks = false;

        #region Constructors

        public SPTEdevManager()
        {
        }

        public SPTEdevManager(INodeOwner owner)
        {
            _Blast = owner;
        }

        #endregion

        #region Properties

        public INodeOwner BlastPtr
        {
            get { return _Blast; }
            set { _Blast = value; }
        }

        /// <summary>
        /// Direct array access; an index outside 0..EDevTemplateCount-1 throws.
        /// </summary>
        public EdevTemplateRecord this[int i]
        {
            get { return _EdevTemplateArray[i]; }
        }

        public int EDevTemplateCount
        {
            get { return _EdevTemplateArray.Length; }
        }

        public int HighestLoadedHole
        {
            get { return _HighestLoadedHole; }
        }

        public int CurrentDeck
        {
            get { return _CurrentDeck; }
            set { _CurrentDeck = value; }
        }

        public double HighestLoadedDelay
        {
            get { return _HighestLoadedDelay; }
        }

        public bool MultipleDecks
        {
            get { return _MultipleDecks; }
        }

        public bool DeckingMode
        {
            get { return _DeckingMode; }
            // Turning decking off also drops the deck selection.
            set { _DeckingMode = value; if (!_DeckingMode) _CurrentDeck = -1; }
        }

        public EdevTemplateRecord[] EdevTemplateArray
        {
            get { return _EdevTemplateArray; }
            // Replaces the table without remapping holes; AssignEdevTemplateArray is the path that
            // re-points holes by ID.
            set { _EdevTemplateArray = value; BlastContext.Context.SetModified(); }
        }

        #endregion

        #region Comparison Funcs

        /// <summary>
        /// Orders holes by major, then minor, ascending. For example, (0,2) comes before (1,0) and
        /// after (0,1).
        /// </summary>
        public static Comparison<SPTHole> HoleEdevComparison =
        (SPTHole hole1, SPTHole hole2) =>
        {
            if (hole1.EdevMajor > hole2.EdevMajor)
                return 1;
            if (hole1.EdevMajor < hole2.EdevMajor)
                return -1;
            if (hole1.EdevMinor > hole2.EdevMinor)
                return 1;
            if (hole1.EdevMinor < hole2.EdevMinor)
                return -1;
            return 0;
        };

        /// <summary>
        /// Orders deck items by the template position of their (deck letter, major) pair, then by
        /// minor. The manager is reached through the hole's owner, so every hole sorted must have
        /// an owner that implements IEdevOwner. For example, initIndex 1 with major 3 is placed
        /// where record "B3" sits. Pairs with no record get -1 and sort first.
        /// </summary>
        public static Comparison<EdevDeckListItem> EdevDeckCompare =
        (EdevDeckListItem deck1, EdevDeckListItem deck2) =>
        {
            SPTEdevManager edevManager = (((BaseEntity)deck1.aHole).Owner as IEdevOwner).EdevManager;
            int deck1ID = edevManager.IndexOfDelay((char)((int)'A' + deck1.initIndex), deck1.major);
            int deck2ID = edevManager.IndexOfDelay((char)((int)'A' + deck2.initIndex), deck2.major);

            if (deck1ID > deck2ID)
                return 1;
            if (deck1ID < deck2ID)
                return -1;
            if (deck1.minor > deck2.minor)
                return 1;
            if (deck1.minor < deck2.minor)
                return -1;
            return 0;
        };

        #endregion

        #region Private Methods

        /// <summary>
        /// Grows the array by one, shifts records from index onward one place right, and puts a
        /// blank record at index whose delay number is the index itself.
        /// </summary>
        private void AddRecordAt(int index)
        {
            Array.Resize<EdevTemplateRecord>(ref _EdevTemplateArray, _EdevTemplateArray.Length + 1);
            for (int i = _EdevTemplateArray.Length - 1; i >= index + 1; i--)
                _EdevTemplateArray[i] = _EdevTemplateArray[i - 1];

            _EdevTemplateArray[index] = new EdevTemplateRecord(' ', index, 0, 0, 0);
        }

        /// <summary>
        /// Copies the blast reference, deep-copies each template record, and copies the loaded-hole
        /// counter, decking flag and deck selection. The assign type is not used.
        /// </summary>
        private void AssignData(object anObj, UndoManager.AssignDataType assignType)
        {
            SPTEdevManager assignObj = anObj as SPTEdevManager;
            if (assignObj == null)
                throw new ArgumentException("AssignData anObj is not a SPTEdevManager");

            _Blast = assignObj._Blast;
            _EdevTemplateArray = new EdevTemplateRecord[assignObj._EdevTemplateArray.Length];
            for (int idx = 0; idx < assignObj._EdevTemplateArray.Length; idx++)
                _EdevTemplateArray[idx] = (EdevTemplateRecord)assignObj._EdevTemplateArray[idx].Clone();

            _HighestLoadedHole = assignObj._HighestLoadedHole;
            _DeckingMode = assignObj._DeckingMode;
            _CurrentDeck = assignObj._CurrentDeck;
        }

        /// <summary>
        /// Sets a hole to a delay number and minor directly, inside one undo transaction, then
        /// recalculates all times.
        /// </summary>
        public void BasicLoadEdevInHole(SPTHole hole, int delayNum, int minor)
        {           // for SPCutDesign
            if (hole == null)
                return;

            BlastContext.Context.UndoManager.BeginTransaction(strResources.stEdevLoadingTool);

            // Every hole already on delayNum is marked for undo. The target hole is added only
            // when it is moving from another delay, since otherwise the loop has already marked
            // it.
            foreach (BaseEntity ent in _Blast.Nodes())
                if (ent is SPTHole && (ent as SPTHole).EdevMajor == delayNum)
                    BlastContext.Context.UndoManager.MarkForEditUndo(ent);
            if (hole.EdevMajor != delayNum)
                BlastContext.Context.UndoManager.MarkForEditUndo(hole);

            hole.EdevMajor = delayNum;
            hole.EdevMinor = minor;
            hole.EdevID = DelayNumString(delayNum);

            BlastContext.Context.UndoManager.CommitTransaction();
            CalcDelayTimes();
            BlastContext.Context.SetModified();
        }

        /// <summary>
        /// Each deck gets one initiation point unless it is stemming in a multi-deck hole. A deck
        /// that already has a point keeps its depth and only gets the product, booster and a primer
        /// count of 1.
        /// </summary>
        public void EnsureEdevInEachDeck(SPTHole aHole, RMISSelector aProduct, ExplResource booster)
        { // in DECK mode, each deck must have an initiation point, even if is out of the current product
          // it just positions it in the "center" of the deck (depth)
            const double deckCenter = 0.8; // 80%

            for (int deckIndex = 0; deckIndex < aHole.Loading.NumDecks; deckIndex++)
            {
                HoleLoadingDeck deck = aHole.Loading.Decks[deckIndex];
                if (aHole.Loading.NumDecks <= 1 || deck.Explosive == null || !deck.Explosive.Stemming)
                {
                    int idx = aHole.Loading.GetDeckInitPt(deckIndex);

                    InitiationPoint iPt;
                    if (idx == -1)
                    {
                        iPt = new InitiationPoint(aHole.Loading, aProduct);
                        // Places the point 80% of the way from deck start to deck end. For
                        // example, a deck from 10 to 20 gives 10*0.2 + 20*0.8 = 18.
                        iPt.Depth = deck.DeckStart * (1 - deckCenter) + deck.DeckEnd * deckCenter;
                        iPt.Primer = booster;
                        iPt.PrimerCount = 1;

                        aHole.Loading.AddInitPt(iPt, deckIndex);
                    }
                    else
                    {
                        iPt = aHole.Loading.InitPoints[idx];
                        iPt.Selector = aProduct;
                        iPt.Primer = booster;
                        iPt.PrimerCount = 1;
                    }
                }
            }
        }

        /// <summary>
        /// Single entry for recalculating times; every public edit that changes delays calls it
        /// last.
        /// </summary>
        public void CalcDelayTimes()
        {
            if (_DeckingMode)
                CalcDeckDelayTimes();
            else
                CalcSimpleDelayTimes();
        }

        /// <summary>
        /// Decking-mode timing. It builds one item per initiation point, and the point's index
        /// picks the template letter: point 0 is 'A', point 1 is 'B'. Items are sorted by template
        /// position, and times are then given in that order.
        /// </summary>
        private void CalcDeckDelayTimes()
        {
            if (_EdevTemplateArray.Length == 0)
                return;

            List<EdevDeckListItem> nonEBS_Decks = new List<EdevDeckListItem>();

            // find all the (non-e) ebss with Edev assigned
            foreach (SPTHole hole in _Blast.Nodes().OfType<SPTHole>())
            {
                // Only holes that hold both EBS and an electronic delay, with at least one
                // initiation point, are considered. Their EBS programming is cleared before any
                // time is set.
                if (hole.Loading != null && hole.Loading.NumInitPoints > 0 && ((BaseNode)hole).ContainsEBS() 
                    && hole.ContainsEdev())
                {
                    hole.UnProgramEBS();

                    // Holes with no delay (-1) are still unprogrammed above but get no time.
                    if (hole.EdevMajor == -1)
                        continue;

                    for (int i = 0; i < hole.Loading.NumInitPoints; i++)
                    {
                        EdevDeckListItem item = new EdevDeckListItem();
                        item.aHole = hole;
                        item.initIndex = i;
                        item.major = hole.EdevMajor;
                        item.minor = hole.EdevMinor;

                        nonEBS_Decks.Add(item);
                    }
                }
            }

            if (nonEBS_Decks.Count == 0)
                return;

            nonEBS_Decks.Sort(EdevDeckCompare);

            /* recalculate all the minor values for all the nonEBS_Decks
             * basically, in each DetID the minor starts from 0 and is incremented by 1.
             */
            int prevIndex = -1;
            string prevDetID = "";
            // Minor restarts at 0 whenever the detonator major ID changes and rises by 1 for each
            // following item. The value is written to the item's hole, so a hole with several
            // items keeps the last one's minor.
            foreach (EdevDeckListItem item in nonEBS_Decks)
            {
                if (item.DetMajorID != prevDetID)
                {
                    item.aHole.EdevMinor = 0;
                    prevIndex = item.aHole.EdevMinor;
                    prevDetID = item.DetMajorID;
                }
                else
                {
                    item.aHole.EdevMinor = prevIndex + 1;
                    prevIndex = item.aHole.EdevMinor;
                }

                _HighestLoadedHole = item.major;        
            }

            /* calculate the delay times
             */
            double curTime;
            if (nonEBS_Decks.Count == 0)
            {
                curTime = 0;
            }
            else
            {
                EdevDeckListItem item = nonEBS_Decks[0];

                // The starting time is the delay increment of the first sorted item's record, or 0
                // when that item has no matching record.
                int eIndex = IndexOfDelay((char)((int)'A' + item.initIndex), item.major);
                if (eIndex == -1)
                    curTime = 0;
                else
                    curTime = _EdevTemplateArray[eIndex].DelayIncrement;
            }

            int val = 0;
            for (int idx = 0; idx < nonEBS_Decks.Count; idx++)
            {
                EdevDeckListItem item = nonEBS_Decks[idx];

                int eIndex = IndexOfDelay((char)((int)'A' + item.initIndex), item.major);

                // The increment is added only when the template index changes from the previous
                // item, and never for the first. Items with no record (-1) add nothing.
                bool DetDelInc = (idx > 0) && (val != eIndex);

                val = eIndex;

                if (DetDelInc && eIndex != -1)
                    curTime += _EdevTemplateArray[eIndex].DelayIncrement;

                if (item.aHole.EdevMinor > 0 && eIndex != -1)
                    curTime += _EdevTemplateArray[eIndex].DelayOffset;

                item.aHole.Loading.InitPoints[item.initIndex].ProgramTime = curTime;

            }
            _HighestLoadedDelay = curTime;
        }

        /// <summary>
        /// Simple-mode timing. Holes are sorted by major and minor, and the minors are renumbered
        /// so each hole follows on from the initiation points before it. Then one running time is
        /// laid across every initiation point in order. Here the major indexes the template array
        /// directly.
        /// </summary>
        private void CalcSimpleDelayTimes()
        {
            if (_EdevTemplateArray.Length == 0)
                return;

            List<SPTHole> holes = new List<SPTHole>();

            foreach (SPTHole hole in _Blast.Nodes().OfType<SPTHole>())
            {
                if (hole.Loading != null && hole.Loading.NumInitPoints > 0 && hole.ContainsEdev())
                {
                    // clear the program time from all eebs, else delays used =(numdelays)x(numHoles)
                    hole.UnProgramEBS();

                    if (hole.EdevMajor == -1)
                        continue;

                    // Add in node list order first, then sort after
                    holes.Add(hole);
                }
            }

            if (holes.Count == 0)
                return;

            holes.Sort(HoleEdevComparison);

            // Now Number powder deck times etc
            int prevMinor = -1;
            int prevMajor = -1;
            // Worked case with 100 as both increment and offset. Hole A (major 0, 2 points) gets
            // minor 0. Hole B (major 0, 1 point) gets minor 2. Hole C (major 1) gets minor 0.
            // Minors count initiation points, not holes.
            foreach (SPTHole hole in holes)
            {
                if (hole.EdevMajor == -1)
                {
                    hole.EdevMinor = -1;
                }
                else if (hole.EdevMajor != prevMajor)
                {
                    hole.EdevMinor = 0;
                    prevMinor = hole.Loading.NumInitPoints - 1;     // -1 because we increment by offset also in next loop so we get 0, 10, 20 etc
                    prevMajor = hole.EdevMajor;
                }
                else
                {
                    // Offset for eebs bit of a dynamic process to increment each hole delay time only by: incremental delay + offset
                    hole.EdevMinor = prevMinor + 1;
                    prevMinor += hole.Loading.NumInitPoints;        // Number of eebs!
                }
                hole.EdevID = DelayNumString(hole.EdevMajor);
            }

            _HighestLoadedHole = prevMajor;

            // Now: Get current Delay base time
            double curTime = 0;                                                                     // delay time to delay time increment value, no offset for eebs
            if (holes.Count == 0)
            {
                curTime = 0;
            }
            else           // get first delay increment, to start delays
            {
                // Times start at the first delay's increment, so the earliest hole never fires at
                // 0. In the case above, curTime starts at 100.
                int delayOrder = holes[0].EdevMajor;
                if (delayOrder != -1)
                    curTime = _EdevTemplateArray[delayOrder].DelayIncrement;
            }

            int prevDelay = 0;
            bool first = true;

            // Finally, recalc delay times now they are sorted out
            foreach (SPTHole hole in holes)
            {
                // The increment is added on the first hole of each new major after the first hole.
                // The offset is added when a hole's minor is above 0. Continuing the case: A fires
                // 100 and 200, B fires 300, and C fires 400 after the increment.
                bool DetDelInc = !first && (hole.EdevMajor != prevDelay);           // If pass in first of new delay, is Det Del inc
                prevDelay = hole.EdevMajor;

                if (DetDelInc)
                    curTime += _EdevTemplateArray[prevDelay].DelayIncrement;        // Detdelay increment bigger than eeb offsets as 465 vs 500 typ

                if (hole.EdevMinor > 0)
                    curTime += _EdevTemplateArray[prevDelay].DelayOffset;

                // Now go through each eeb and set/calc delay based on Det base time
                for (int i = 0; i < hole.Loading.NumInitPoints; i++)
                {
                    hole.Loading.InitPoints[i].ProgramTime = curTime;

                    // Like NONEL tube in initiator, and sometimes lead-in tube between inii and holes, adding delays which matter
                    if (i != hole.Loading.NumInitPoints - 1)
                        curTime += _EdevTemplateArray[prevDelay].DelayOffset;          // Delay increase with each eeb in deck = eeb offset number between (Min 500)
                }
                hole.CalcInholeTiming();
                first = false;
            }
            // The time of the last point programmed; in the case above, 400.
            _HighestLoadedDelay = curTime;
        }

        /// <summary>
        /// Replaces the table with NewLength default records.
        /// </summary>
        private void ClearAndSetLength(int NewLength)
        {
            _EdevTemplateArray = new EdevTemplateRecord[NewLength];
            for (int idx = 0; idx < _EdevTemplateArray.Length; idx++)
                _EdevTemplateArray[idx] = new EdevTemplateRecord();

            BlastContext.Context.SetModified();
        }

        /// <summary>
        /// Maps each hole to the new table by its ID string. A hole whose ID is found gets that
        /// record's index as its major. Any other hole has its delay cleared. Two records with the
        /// same DelayNumString make Dictionary.Add throw before any hole is changed.
        /// </summary>
        public void AssignEdevTemplateArray(EdevTemplateRecord[] newArray)
        {
            Dictionary<string, int> nameTable = new Dictionary<string, int>();
            for (int idx = 0; idx < newArray.Length; idx++)
            {
                EdevTemplateRecord eDev = newArray[idx];
                nameTable.Add(eDev.DelayNumString, idx);
            }

            foreach (SPTHole hole in _Blast.Nodes().OfType<SPTHole>())
            {
                if (nameTable.ContainsKey(hole.EdevID))
                    hole.EdevMajor = nameTable[hole.EdevID];
                else
                    hole.ClearEdev();
            }
            _EdevTemplateArray = newArray;
        }

        public void ClearDelayNum(int aDelayNum)
        {
            BlastContext.Context.UndoManager.BeginTransaction(strResources.stEdevUndoClearDelayNums);

            // In decking mode the argument is a template index and holes store the delay number,
            // so the record's number is matched. In simple mode the index itself is matched.
            int i;
            if (_DeckingMode)
                i = _EdevTemplateArray[aDelayNum].DelayNum;
            else
                i = aDelayNum;

            foreach (BaseNode aNode in _Blast.Nodes())
                if (aNode is SPTHole)
                {
                    SPTHole aHole = aNode as SPTHole;
                    if (aHole.EdevMajor == i)
                    {
                        BlastContext.Context.UndoManager.MarkForEditUndo(aHole);
                        aHole.EdevMajor = -1;
                        aHole.EdevMinor = -1;
                        aHole.EdevID = "";
                        ((BaseNode)aHole).ProgramTime = -1;
                        // Removes every initiation point, not just its timing, from each cleared
                        // hole.
                        while (aHole.Loading.NumInitPoints > 0)
                            aHole.Loading.DeleteInitPt(aHole.Loading.InitPoints[0]);
                    }
                }

            BlastContext.Context.UndoManager.CommitTransaction();
            CalcDelayTimes();
            BlastContext.Context.SetModified();
        }

        public void CreateDefaultTemplate()
        {
            // Fifteen records numbered 0 to 14 with start 0. Records 0 to 6 use increment 100 and
            // offset 100. Records 7 to 14 use increment 50 and offset 10.
            _EdevTemplateArray = new EdevTemplateRecord[15];
            for (int idx = 0; idx <= 14; idx++)
                _EdevTemplateArray[idx] = new EdevTemplateRecord(' ', idx, 0, (idx < 7) ? 100 : 50, (idx < 7) ? 100 : 10);

            BlastContext.Context.SetModified();
        }

        /// <summary>
        /// Gives "" for -1 or an index past the table. In decking mode it gives the plain number.
        /// Otherwise it gives the record's number, with the prefix before it unless the prefix is a
        /// space: prefix 'B' with number 5 gives "B5", and prefix ' ' gives "5".
        /// </summary>
        private string DelayNumString(int index)
        {
            if (index == -1 || index >= _EdevTemplateArray.Length)
                return "";

            if (_DeckingMode)
                return index.ToString();

            return (_EdevTemplateArray[index].DelayPrefix == ' ')
                ? _EdevTemplateArray[index].DelayNum.ToString("d")
                : _EdevTemplateArray[index].DelayPrefix.ToString() + _EdevTemplateArray[index].DelayNum.ToString();
        }

        /// <summary>
        /// Shifts later records left by one and shrinks the array, dropping the record at index.
        /// </summary>
        private void DeleteRecordAt(int index)
        {
            for (int i = index; i < _EdevTemplateArray.Length - 1; i++)
                _EdevTemplateArray[i] = _EdevTemplateArray[i + 1];

            Array.Resize<EdevTemplateRecord>(ref _EdevTemplateArray, _EdevTemplateArray.Length - 1);
            BlastContext.Context.SetModified();
        }

        /// <summary>
        /// Finds the highest minor plus initiation point count among holes on aMajor and adds 1. A
        /// hole at minor 0 with 2 points gives 3. No such hole gives 1. Callers set the hole's
        /// major first, so the hole's own current minor and points are counted.
        /// </summary>
        private int GetNextMinorDelay(int aMajor)
        {
            int idx = 0;

            foreach (BaseNode aNode in _Blast.Nodes())
                if (aNode is SPTHole)
                {
                    SPTHole aHole = aNode as SPTHole;
                    if (aHole.EdevMajor == aMajor && (aHole.EdevMinor + aHole.Loading.NumInitPoints) > idx)
                        idx = aHole.EdevMinor + aHole.Loading.NumInitPoints;
                }

            return idx + 1;
        }

        /// <summary>
        /// Linear search with a case-insensitive prefix: 'b' with 5 finds a record stored as 'B',
        /// 5. It gives -1 when nothing matches.
        /// </summary>
        public int IndexOfDelay(char prefix, int delay)
        {
            for (int index = 0; index < _EdevTemplateArray.Length; index++)
            {
                EdevTemplateRecord eDev = _EdevTemplateArray[index];
                if (Char.ToUpper(eDev.DelayPrefix) == Char.ToUpper(prefix) && eDev.DelayNum == delay)
                    return index;
            }
            return -1;
        }

        public void LoadEdevInHole(SPTHole aHole, RMISSelector aProduct, ExplResource booster, int aDelayNum)
        {
            if (aHole == null)
                return;

            BlastContext.Context.UndoManager.BeginTransaction(strResources.stEdevUndoLoadEdevInHole);
            BlastContext.Context.UndoManager.MarkForEditUndo(aHole);
            _MultipleDecks = false;

            int delayOrder = -1;    // main delay order, the minor is 0 and each new eeb gets an incremental value in LoadEdev/DeckInHole

            int eDevCount = 0;
            // A space prefix leaves delayOrder at -1, which sends the hole down the simple branch
            // below.
            if (_EdevTemplateArray[aDelayNum].DelayPrefix != ' ')
            {
                delayOrder = _EdevTemplateArray[aDelayNum].DelayNum;
                eDevCount = NumberCommonEntries(_EdevTemplateArray[aDelayNum].DelayNum);   // Number of same template entries
            }

            int deckCount = aHole.NumberActiveDecks();
            // Deck loading needs decking mode, a lettered record, and at least one record sharing
            // its delay number per active deck. For example, records A3, B3 and C3 allow a hole
            // with 2 active decks, and 2 points are then placed. The hole then stores the delay
            // number 3, not the index.
            if (_DeckingMode && (eDevCount >= deckCount) && (deckCount > 0) && (delayOrder != -1))
            {
                while (aHole.Loading.NumInitPoints > 0)
                    aHole.Loading.DeleteInitPt(aHole.Loading.InitPoints[0]);

                eDevCount = Math.Min(eDevCount, deckCount);
                for (int idx = 0; idx < eDevCount; idx++)
                {
                    int deckIndex = aHole.ActiveDeckIndex(idx);
                    if (deckIndex > -1)
                    {
                        InitiationPoint iPoint = new InitiationPoint();
                        iPoint.Selector = aProduct;
                        // Each point sits 0.1 short of its deck's end depth.
                        iPoint.Depth = aHole.Loading.Decks[deckIndex].DeckEnd - 0.1;
                        iPoint.Primer = booster;
                        iPoint.PrimerCount = 1;

                        aHole.Loading.AddInitPt(iPoint, deckIndex);
                    }
                }
                aHole.EdevMajor = delayOrder;
                aHole.EdevMinor = GetNextMinorDelay(delayOrder);
                aHole.EdevID = DelayNumString(aHole.EdevMajor);
            }
            else
            {
                // in DECK mode, each deck must have an initiation point, even if is out of the current product
                EnsureEdevInEachDeck(aHole, aProduct, booster);

                aHole.EdevMajor = aDelayNum;
                aHole.EdevMinor = GetNextMinorDelay(aDelayNum);
                aHole.EdevID = DelayNumString(aHole.EdevMajor);

                if (deckCount > 1)
                    _MultipleDecks = true;
            }

            // Recalculation runs inside the open transaction here, before the commit.
            CalcDelayTimes();
            BlastContext.Context.UndoManager.CommitTransaction();
            BlastContext.Context.SetModified();
        }

        public void LoadTemplate(string FileName, out string boosterRid)
        {
            // An empty name or missing file leaves an empty table and an empty booster ID without
            // an error.
            if (FileName == "" || !File.Exists(FileName))
            {
                _EdevTemplateArray = new EdevTemplateRecord[0];
                boosterRid = "";
                return;
            }

            try
            {
                string[] lines = File.ReadAllLines(FileName);
                char[] trimChs = new char[] { ' ', '\t' };
                string[] split;
                string line = lines[0];
                split = lines[0].Split(trimChs, StringSplitOptions.RemoveEmptyEntries);
                if (split.Length != 2 || split[0] != "F" || !int.TryParse(split[1], out int version) || version > 3)
                    throw new Exception(strResources.stEdevInvalidFileFormat);

                boosterRid = (version >= 2) ? lines[1] : "";
                _DeckingMode = (version > 2) && (lines[2].ToLower() == "true");

                int idx = (version == 2) ? 2 : (version == 1) ? 1 : 3;
                List<EdevTemplateRecord> list = new List<EdevTemplateRecord>();
                for (; idx < lines.Length; idx++)
                {
                    line = lines[idx];
                    split = line.Split(trimChs, StringSplitOptions.RemoveEmptyEntries);
                    // Fields split on spaces and tabs. Four fields are number, start, increment
                    // and offset with a space prefix; five fields put the prefix first; any other
                    // count is skipped. A record saved with a space prefix loses that prefix in
                    // the split and comes back through the four-field path.
                    if (split.Length == 4)          // old format, without qty for decks
                        list.Add(new EdevTemplateRecord(' ', Convert.ToInt32(split[0]), Convert.ToInt32(split[1]), Convert.ToInt32(split[2]), Convert.ToInt32(split[3])));
                    else if (split.Length == 5)
                        list.Add(new EdevTemplateRecord(Convert.ToChar(split[0]), Convert.ToInt32(split[1]), Convert.ToInt32(split[2]), Convert.ToInt32(split[3]), Convert.ToInt32(split[4])));
                }

                _EdevTemplateArray = list.ToArray();
            }
            catch (Exception)
            {
                // Any failure, including an empty file or a bad number, surfaces as the same
                // invalid-format message.
                throw new Exception(strResources.stEdevInvalidFileFormat);
            }
        }

        /// <summary>
        /// Counts records with this delay number whatever their prefix; A3, B3 and C3 give 3.
        /// </summary>
        private int NumberCommonEntries(int delayNum)
        {
            int eDevCount = 0;
            for (int i = 0; i < _EdevTemplateArray.Length; i++)
                if (_EdevTemplateArray[i].DelayNum == delayNum)
                    eDevCount++;
            return eDevCount;
        }

        public void SaveTemplate(string FileName, string boosterRid)
        {
            if (FileName == "")
                return;

            // An existing file is overwritten only when the user confirms; otherwise nothing is
            // written.
            if (File.Exists(FileName))
                if (XtraMessageBox.Show(strResources.stEdevFileAlreadyExists, strResources.stConfirmation, MessageBoxButtons.YesNo) == DialogResult.No)
                    return;

            try
            {
                // Always writes version 3: header, booster ID (null written as empty), decking
                // flag, then one tab-separated line per record in the order LoadTemplate reads.
                List<string> list = new List<string>() { "F 3", (boosterRid == null) ? "" : boosterRid, _DeckingMode ? "true" : "false" };    // version 3
                for (int i = 0; i < _EdevTemplateArray.Length; i++)
                    list.Add(String.Format("{0}\t{1:d}\t{2:d}\t{3:d}\t{4:d}", 
                        _EdevTemplateArray[i].DelayPrefix, 
                        _EdevTemplateArray[i].DelayNum, 
                        _EdevTemplateArray[i].DelayStart, 
                        _EdevTemplateArray[i].DelayIncrement,
                        _EdevTemplateArray[i].DelayOffset));

                File.WriteAllLines(FileName, list);
            }
            catch (Exception)
            {
                throw new Exception(strResources.stEdevInvalidFileFormat);
            }
        }

        /// <summary>
        /// Rebuilds each hole's ID string from its major, for use after the table or the decking
        /// flag changes.
        /// </summary>
        public void SetHoleIDs()
        {
            foreach (SPTHole aHole in _Blast.Nodes().OfType<SPTHole>())
                aHole.EdevID = DelayNumString(aHole.EdevMajor);
        }

        /// <summary>
        /// Counts how many initiators use each record and stores each record's share of the total
        /// as a percent. For example, counts 3 and 1 give 75 and 25. With a total of 0, every
        /// percent is 0.
        /// </summary>
        public void SetQuantities()
        {
            if (_EdevTemplateArray.Length == 0)
                return;

            int[] quantities = new int[_EdevTemplateArray.Length];

            // Reset all quantities
            for (int index = 0; index < quantities.Length; index++)
                quantities[index] = 0;

            // Sum all delays in holes
            foreach (SPTHole aHole in _Blast.Nodes().OfType<SPTHole>())
                if (aHole.EdevMajor != -1)
                    if (_DeckingMode)
                        for (int j = aHole.NumberActiveDecks(), i = 0; i < j; i++)
                        {
                            int idx = IndexOfDelay((char)((int)'A' + i), aHole.EdevMajor);
                            if (idx > -1)
                                quantities[idx]++;
                        }
                    else
                        quantities[aHole.EdevMajor] += aHole.Loading.NumInitPoints;

            // Calculate percentages
            int total = 0;
            for (int index = 0; index < quantities.Length; index++)
                total += quantities[index];

            for (int index = 0; index < quantities.Length; index++)
            {
                _EdevTemplateArray[index].Quantity = quantities[index];
                _EdevTemplateArray[index].Percent = (total == 0) ? 0 : (_EdevTemplateArray[index].Quantity * 100.0) / total;
            }
        }

        /// <summary>
        /// Overwrites the five defining values of one record in place, without marking the blast
        /// modified.
        /// </summary>
        private void SetValues(int anIndex, char aDelayPrefix, int aDelayNum, int aDelayStart, int aDelayIncrement, int aDelayOffset)
        {
            _EdevTemplateArray[anIndex].DelayPrefix = aDelayPrefix;
            _EdevTemplateArray[anIndex].DelayNum = aDelayNum;
            _EdevTemplateArray[anIndex].DelayStart = aDelayStart;
            _EdevTemplateArray[anIndex].DelayIncrement = aDelayIncrement;
            _EdevTemplateArray[anIndex].DelayOffset = aDelayOffset;
        }

        /// <summary>
        /// Exchanges two record positions, which changes their template indexes and so the decking
        /// sort order.
        /// </summary>
        private void SwapRecords(int p1, int p2)
        {
            EdevTemplateRecord temp = _EdevTemplateArray[p1];
            _EdevTemplateArray[p1] = _EdevTemplateArray[p2];
            _EdevTemplateArray[p2] = temp;
            BlastContext.Context.SetModified();
        }

        #endregion

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return (null);
        }

        /// <summary>
        /// Only the table and decking flag are stored. Counters and highest values stay as they are
        /// until the next CalcDelayTimes.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xr = reader as XmlExtendedReader;
            xr.ReadArray<EdevTemplateRecord>("EdevTemplateArray", ref _EdevTemplateArray);
            _DeckingMode = xr.ReadBool("DeckingMode", _DeckingMode);
            if (!_DeckingMode)
                _CurrentDeck = -1;
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xw = writer as XmlExtendedWriter;
            xw.WriteArray("EdevTemplateArray", _EdevTemplateArray);
            xw.WriteValue("DeckingMode", _DeckingMode);
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// The clone shares the blast and has its own copies of the records.
        /// </summary>
        public object Clone()
        {
            SPTEdevManager result = new SPTEdevManager();
            result.AssignData(this, UndoManager.AssignDataType.Clone);
            return result;
        }

        #endregion
    }
}
