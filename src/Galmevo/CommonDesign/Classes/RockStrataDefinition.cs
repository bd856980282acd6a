/*
 * Defines a rock rule, a depth-ranged loading scheme and XmlSerializer classes.
 * RockStrataDefinition pairs a rock name with a threshold Value and a two-way condition. It is
 * serialized through the extended XML reader and writer and copied field by field by AssignData.
 * SchemeAlternative keeps an ordered list of LoadingSchemeRange objects meant to run contiguously
 * from MinHeight to Height; its edit methods split, delete, trim and extend ranges, snapping
 * depths to a 0.1 grid and matching depths within small tolerances. Verify reports breaks in that
 * layout, and CorrectRangeStarts repairs them after reading. SchemeDeckDataItem flattens one deck
 * and up to twenty lengths into plain properties, and the lower-case root classes describe a
 * document with Pattern and Fingerprint elements.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Galmevo.CommonDesign.IkonDigitalData;
using QuateLio;

namespace Galmevo.CommonDesign.Classes
{
   /// <summary>
   /// A rock rule: a name, a threshold Value with a greater-than or less-than condition, a coal
   /// flag, a display color and a minimum length. Persistence goes through the extended XML reader
   /// and writer, and copying goes through AssignData.
   /// </summary>
   [XSerializable]
    public class RockStrataDefinition : IXmlSerializable, ICloneable
    {
        public string RockName { get; set; }
        public double Value { get; set; }
        public RuleCondition Condition { get; set; }
        /// <summary>
        /// Integer view of Condition. Reading gives 0 for rcLessThan and 1 for any other value;
        /// writing 0 sets rcLessThan and any nonzero value sets rcGreaterThan.
        /// </summary>
        public int ConditionInt
        {
            get { return GetCondition(); }
            set { SetCondition(value); }
        }
        public bool IsCoal { get; set; }
        /// <summary>
        /// RangeStr is copied by AssignData but not read or written by ReadXml/WriteXml, so it
        /// survives Clone but not a save and reload.
        /// </summary>
        public string RangeStr { get; set; }
        /// <summary>
        /// Only rcGreaterThan shows the greater-than text; every other condition is displayed as
        /// less-than-or-equal.
        /// </summary>
        public string ConditionStr { get { return GetConditionStr(); } }
        /// <summary>
        /// Returns RockName, or an empty string when RockName is null.
        /// </summary>
        public string ExplosiveName { get { return GetRockName(); } }
        /// <summary>
        /// Display-unit view of MinLength. The getter converts the stored value with
        /// UnitsMgr.Convert and the setter converts back with ConvertExternal, so MinLength itself
        /// stays in internal units.
        /// </summary>
        public double MinLengthX { get { return UnitsMgr.Convert(this.MinLength, UnitType.Length); } set { this.MinLength = UnitsMgr.ConvertExternal(value, UnitType.Length); } }
        /// <summary>
        /// Persisted as an ARGB integer via ToArgb and rebuilt with Color.FromArgb on read.
        /// </summary>
        public Color Color { get; set; } = Color.Empty;

        public double MinLength { get; set; } = 0.1;

        public RockStrataDefinition()
        {
        }
        public override string ToString()
        {
            // The condition appears as its 0/1 integer form from ConditionInt, not as the enum
            // name.
            return $"RockName {RockName} Value {Value} Condition {ConditionInt} IsCoal {IsCoal} MinLength {MinLength}";
        }

        private string GetConditionStr()
        {
            if (Condition == RuleCondition.rcGreaterThan)
                return Properties.StrResources.stGreaterThan;
            return Properties.StrResources.stLessThanOrEqual;
        }
        private string GetRockName()
        {
            return RockName ?? "";
        }
        private void SetCondition(int value)
        {
            if (value == 0)
                Condition = RuleCondition.rcLessThan;
            else
                Condition = RuleCondition.rcGreaterThan;
        }
        private int GetCondition()
        {
            if (Condition == RuleCondition.rcLessThan)
                return 0;
            else
                return 1;
        }

        #region IXmlSerializable Members
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads the same six elements, in the same order, that WriteXml writes. RangeStr is not
        /// among them. The reader must be an XmlExtendedReader, because the `as` cast is used
        /// without a null check.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader eReader = reader as XmlExtendedReader;
            this.RockName = eReader.ReadString("RockName", this.RockName);
            this.Value = eReader.ReadDouble("Value", this.Value);
            this.Condition = (RuleCondition)eReader.ReadEnum("Condition", typeof(RuleCondition));
            this.IsCoal = eReader.ReadBool("IsCoal", this.IsCoal);
            this.Color = Color.FromArgb(eReader.ReadInt("Color", this.Color.ToArgb()));
            this.MinLength = eReader.ReadDouble("MinLength",this.MinLength);
        }

        /// <summary>
        /// Writes RockName, Value, Condition, IsCoal, Color as an ARGB integer, and MinLength. The
        /// writer must be an XmlExtendedWriter, because the `as` cast is used without a null check.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter eWriter = writer as XmlExtendedWriter;
            eWriter.WriteValue("RockName", this.RockName);
            eWriter.WriteValue("Value", this.Value);
            eWriter.WriteValue("Condition", this.Condition);
            eWriter.WriteValue("IsCoal", this.IsCoal);
            eWriter.WriteValue("Color", this.Color.ToArgb());
            eWriter.WriteValue("MinLength",this.MinLength);
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Builds the copy through AssignData, so all seven data properties, RangeStr included, are
        /// copied.
        /// </summary>
        public Object Clone()
        {
            RockStrataDefinition rockStrataDefinition = new RockStrataDefinition();
            rockStrataDefinition.AssignData(this);
            return rockStrataDefinition;
        }

        #endregion
        public void AssignData(Object anObj)
        {
            this.AssignData(anObj, UndoManager.AssignDataType.Clone);
        }
        /// <summary>
        /// Throws ArgumentException when anObj is null or of another type; otherwise it copies each
        /// property by assignment.
        /// </summary>
        public void AssignData(Object anObj, UndoManager.AssignDataType assignType)
        {
            RockStrataDefinition rockStrataDefinition = anObj as RockStrataDefinition;
            if (rockStrataDefinition == null)
                throw new ArgumentException("Attempted AssignData from non RockStrataDefinition object");
            this.RockName= rockStrataDefinition.RockName;
            this.Value= rockStrataDefinition.Value;
            this.Condition= rockStrataDefinition.Condition;
            this.IsCoal = rockStrataDefinition.IsCoal;
            this.Color=rockStrataDefinition.Color;
            this.MinLength = rockStrataDefinition.MinLength;
            this.RangeStr = rockStrataDefinition.RangeStr;
        }
    }
   /// <summary>
   /// One alternative of a loading scheme. It is an ordered list of depth ranges from MinHeight to
   /// Height, identified by optional MinAbove/MinBelow thresholds. Each range carries a
   /// back-pointer _SchemeAlternate to its owner, which ReadXml and AssignData reset.
   /// </summary>
   [XSerializable]
    public class SchemeAlternative : IXmlSerializable, ICloneable, IUndoDataObject, IComparable
    {
        /// <summary>
        /// Kept in depth order: each range's StartDepth should equal the previous range's EndDepth,
        /// the first should start at MinHeight and the last should end at Height (see Verify).
        /// </summary>
        public List<LoadingSchemeRange> Ranges { get; set; }
        public double MinHeight { get; set; }
        public double Height { get; set; }
        /// <summary>
        /// When both MinAbove and MinBelow are null, the alternative gets the default label in the
        /// name methods and sorts after all others in CompareTo.
        /// </summary>
        public double? MinAbove { get; set; }
        public double? MinBelow { get; set; }
        /// <summary>
        /// Always returns null.
        /// </summary>
        public IList Collection { get { return null; } }
        public LoadingSchemeType SchemeType { get; set; }
        public LoadingScheme Scheme { get; set; }
        /// <summary>
        /// Set to 1 by CorrectRangeStarts when it had to move a range start; both constructors set
        /// it to 0.
        /// </summary>
        public int AdjustedSchemeId { get; set; }
        public SchemeAlternative()
        {
            Ranges = new List<LoadingSchemeRange>();
            AdjustedSchemeId = 0;
        }
        /// <summary>
        /// Rounds height to the 0.1 grid of Round (minHeight is left as given). It then creates a
        /// single Template loading of that length as the only range, spanning minHeight to height.
        /// </summary>
        public SchemeAlternative(LoadingSchemeType schemeType, double minHeight, double height ,LoadingScheme scheme, double? minAbove = default, double? minBelow = default )
        {
            height = Round(height, UnitsMgr.IsMetric);
            Ranges = new List<LoadingSchemeRange>();
            Scheme = scheme;
            MinHeight = minHeight;
            Height = height;
            MinAbove = minAbove;
            MinBelow = minBelow;
            SchemeType = schemeType;
            var loading = new HoleLoading();
            loading.Length = height;
            loading.LoadingType = HoleLoadingType.Template;
            var range = new LoadingSchemeRange(this, minHeight, height, loading);
            Ranges.Add(range);
            AdjustedSchemeId = 0;
        }
        /// <summary>
        /// Splits or extends the range list at depth, which is first rounded to the 0.1 grid. With
        /// range ends at 5 and 10 and depth 7, GetRangeIndex gives 1, so a new range 7–10 is
        /// inserted after the 5–10 range, which is cut back to 5–7. With depth 12, the index is -1
        /// and a range 10–12 is appended.
        /// </summary>
        public void AddNewRange(HoleLoading loading, double depth)
        {
            depth = Round(depth, UnitsMgr.IsMetric);
            // An empty list takes depth as the new Height and gets one range from MinHeight; this
            // case runs before the depth <= 0 check.
            if (this.Ranges.Count == 0)
            {
                this.Height = depth;
                var noRange = new LoadingSchemeRange(this, this.MinHeight, this.Height, loading);
                this.Ranges.Add(noRange);
                return;
            }
            if (depth <= 0.0)
            {
                return;
            }
            var index = GetRangeIndex(depth);
            if (index == -1)
            {
                var range1 = new LoadingSchemeRange(this, this.Ranges[this.Ranges.Count - 1].EndDepth, depth, loading);
                this.Ranges.Add(range1);
            }
            else
            {
                var range1 = new LoadingSchemeRange(this, depth, this.Ranges[index].EndDepth, loading);
                // The split lengths are interpolated at the split depth before TruncateAtDepth
                // shortens the old range. They become the new range's first deck variation so the
                // loading continues across the split.
                double[] secondLoading = this.Ranges[index].InterpolateLengths(range1.StartDepth, false);
                this.Ranges[index].TruncateAtDepth(depth);
                range1.DeckVariations[0].DeckLengths = secondLoading;
                this.Ranges.Insert(index + 1, range1);
            }
        }
        /// <summary>
        /// Snaps up on a 0.1 grid. For non-metric input the value is multiplied by UnitsMgr.ft_to_m
        /// first and divided back afterwards, so the grid is a tenth of the scaled unit. Example:
        /// 2.34 → Truncate(23.4)=23 → 24.00001/10 ≈ 2.4. Zero returns exactly 0.
        /// </summary>
        public static double RoundUp(double a, bool metric)
        {
            if (a == 0.0)
                return 0.0;
            if (!metric)
                a *= UnitsMgr.ft_to_m;
            a = (Math.Truncate(a * 10.0) + 1.00001) / 10.0;
            if (!metric)
                a /= UnitsMgr.ft_to_m;
            return a;
        }
        /// <summary>
        /// Nearest step on the same 0.1 grid, using Math.Round's default to-even rule on exact
        /// midpoints. Example: 2.34 → Round(23.4)=23 → 2.3. Zero returns exactly 0.
        /// </summary>
        public static double Round(double a, bool metric)
         {
            if (a == 0.0)
                return 0.0;
            if (!metric)
                a *= UnitsMgr.ft_to_m;
            a = Math.Round(a * 10.0)/ 10.0;
            if (!metric)
                a /= UnitsMgr.ft_to_m;
            return a;
        }
        /// <summary>
        /// Steps below truncation on the 0.1 grid. Example: 2.34 → Truncate(23.4 - 0.99999 =
        /// 22.40001) = 22 → 2.2; 2.39 also gives 2.2.
        /// </summary>
        public static double RoundDown(double a, bool metric)
        {
            if (a == 0.0)
                return 0.0;
            if (!metric)
                a *= UnitsMgr.ft_to_m;
            a = Math.Truncate(a * 10.0 - 0.99999) / 10.0 ;
            if (!metric)
                a /= UnitsMgr.ft_to_m;
            return a;
        }

        /// <summary>
        /// Removes a range and patches its neighbours according to its position; a range not in the
        /// list is ignored. Removing the only range leaves the list empty.
        /// </summary>
        public void DeleteRange(LoadingSchemeRange range)
        {
            var index = this.Ranges.IndexOf(range);
            if (index < 0)
            {
                return;
            }
            if (index == 0)
            {
                this.Ranges.Remove(range);
                if (this.Ranges.Count > 0)
                {
                    // The new first range is reset to start at MinHeight with depth variation 0
                    // and all deck lengths zero, one per deck of its loading.
                    this.Ranges[0].StartDepth = this.MinHeight;
                    this.Ranges[0].DeckVariations[0].Depth = 0.0;
                    this.Ranges[0].DeckVariations[0].DeckLengths = new double[this.Ranges[0].Loading.NumDecks];
                }
            }
            else if (index < Ranges.Count - 1)
            {
                // The following range's lengths are interpolated at the removed range's start
                // before removal. That range then grows downward to cover the gap.
                var secondLoading = this.Ranges[index + 1].InterpolateLengths(range.StartDepth, true);
                this.Ranges.Remove(range);
                this.Ranges[index].StartDepth = range.StartDepth;
                this.Ranges[index].DeckVariations[0].Depth = range.StartDepth;
                this.Ranges[index].DeckVariations[0].DeckLengths = secondLoading;
            }
            else
            {
                this.Ranges.Remove(range);
                // Removing the last range moves Height to the previous range's end.
                this.Height = this.Ranges[index - 1].EndDepth;
            }
        }
        /// <summary>
        /// Returns the first range whose EndDepth + 0.05 is at least depth, or -1 if depth is
        /// beyond the last end plus 0.05 or the list is empty. With ends [5, 10]: depth 5.04 → 0,
        /// 5.06 → 1, 10.1 → -1. StartDepth is not checked, so depths below MinHeight map to 0.
        /// </summary>
        public int GetRangeIndex(double depth)
        {
            for (var i = 0; i < Ranges.Count; i++)
            {
                if (depth <= Ranges[i].EndDepth + 0.05)
                    return i;
            }
            return -1;
        }
        /// <summary>
        /// End depths in list order, one per range.
        /// </summary>
        public double[] GetRangeDepths()
        {
            var result = new double[Ranges.Count];
            var i = 0;
            Ranges.ForEach(x => result[i++] = x.EndDepth);
            return result;
        }
        /// <summary>
        /// Interior variation depths of every range; each range's first and last deck variations
        /// are skipped.
        /// </summary>
        public double[] GetSubRangeDepths()
        {
            var result = new List<double>();
            foreach (var r in Ranges)
            {
                for (var i = 1; i < r.DeckVariations.Count - 1; i++)
                    result.Add(r.DeckVariations[i].Depth);
            }
            return result.ToArray();
        }

        /// <summary>
        /// With fewer than two ranges nothing is deleted, so this path cannot empty the list.
        /// Subtracting 0.01 makes a depth on a boundary pick the range that ends there: with ends
        /// [5, 10], depth 5 looks up 4.99 and selects range 0.
        /// </summary>
        public void DeleteRangeByDepth(double depth)
        {
            if (this.Ranges.Count < 2)
                return;
            var index = this.GetRangeIndex(depth - 0.01);
            if (index > -1)
            {
                this.DeleteRange(this.Ranges[index]);
            }
        }

        /// <summary>
        /// Deletes interior variation points of the range containing depth that lie within 0.01 of
        /// depth. Each range's first and last points are outside the loop.
        /// </summary>
        public void DeleteSubRangeByDepth(double depth)
        {
            var index = GetRangeIndex(depth - 0.01);
            if (index > -1)
            {
                for (var i = 1; i < Ranges[index].DeckVariations.Count - 1; i++)
                {
                    if (Math.Abs(depth - Ranges[index].DeckVariations[i].Depth) < 0.01)
                    {
                        Ranges[index].DeletePoint(i);
                    }
                }
            }
        }

        /// <summary>
        /// Requires at least one range, since Ranges[Count - 1] is read unconditionally. Ranges
        /// after the one containing depth are dropped. When depth is beyond every range, nothing is
        /// dropped and the last range is extended.
        /// </summary>
        public void SetMaxHeight(double depth)
        {
            this.Height = Round(depth, UnitsMgr.IsMetric);
            int index = this.GetRangeIndex(depth);
            if (index >= 0)
            {
                for (int i = this.Ranges.Count - 1; i >= index + 1; i--)
                {
                    this.Ranges.RemoveAt(i);
                }
            }
            // The end is moved to the unrounded depth, and Height is then re-read from that
            // range's end, replacing the rounded value set above.
            this.Ranges[this.Ranges.Count - 1].MoveEndPoint(depth);
            this.Height = this.Ranges[this.Ranges.Count - 1].EndDepth;
            // A last range squeezed to under 0.01 long is removed.
            if (Math.Abs(this.Ranges[this.Ranges.Count - 1].StartDepth - this.Ranges[this.Ranges.Count - 1].EndDepth) < 0.01)
            {
                this.Ranges.RemoveAt(this.Ranges.Count - 1);
            }
        }

        /// <summary>
        /// A depth above Height is clamped to Round(Height - 0.1). Example: ends [5, 10], Height
        /// 10, depth 6 → MinHeight 6; range 0 is dropped because 6 &gt; 5, and the 5–10 range is
        /// restarted at 6. Depth 12 becomes 9.9.
        /// </summary>
        public void SetMinHeight(double depth)
        {
            if (depth > this.Height)
                depth = Round(this.Height - 0.1, UnitsMgr.IsMetric);
            this.MinHeight = Round(depth,UnitsMgr.IsMetric);
            // Leading ranges that end above... before the new minimum are removed, but at least
            // one range is kept; Ranges[0] below needs that.
            while (this.Ranges.Count > 1 && this.MinHeight > this.Ranges[0].EndDepth)
            {
                this.Ranges.RemoveAt(0);
            }
            this.Ranges[0].SetStartDepth(this.MinHeight);
        }

        /// <summary>
        /// Delegates entirely to the range's MoveEndPoint; no other range or Height is touched
        /// here.
        /// </summary>
        public void MoveRange(LoadingSchemeRange range, double depth)
        {
            range.MoveEndPoint(depth);
        }

        /// <summary>
        /// Interpolates the lengths at depth - backfill from the range covering that depth, copies
        /// them into loading, then adds the backfill. If no range covers that depth, loading is
        /// left unchanged.
        /// </summary>
        public void SetLoading(HoleLoading loading, double depth, double backfill, string backfillRID)
        {
            int index = this.GetRangeIndex(depth - backfill);
            if (index > -1)
            {
                double[] lengths = Ranges[index].InterpolateLengths(depth - backfill, false);
                loading.SetLoading(this.Ranges[index].Loading, lengths);
                loading.AddBackfill(backfill, backfillRID);
            }
        }

        /// <summary>
        /// Fills loading for the interval from start to depth using the scheme at depth - start. An
        /// interval under 0.01 long adds nothing. When depth - start is beyond every range, the
        /// whole interval becomes an air deck: with the last end at 10, start 2 and depth 13 give
        /// AddAirDeck(11).
        /// </summary>
        public void SetLoading(HoleLoading loading, double start, double depth, int strata)
        {
            if (depth - 0.01 <= start)
            {
                return;
            }
            var index = this.GetRangeIndex(depth - start);
            if (index > -1)
            {
                var lengths = this.Ranges[index].InterpolateLengths(depth - start, false);
                loading.AddLoading(this.Ranges[index].Loading, lengths, strata);
            }
            else
            {
                loading.AddAirDeck(depth - start);
            }
        }

        /// <summary>
        /// Returns true only when none of the checks in this method fail; each failure adds a
        /// message. messages must not be null. Each range's own Verify adds its messages, but its
        /// result does not change this return value.
        /// </summary>
        public bool Verify(List<string> messages)
        {
            var anyErrors = true;
            // Height must lie in [0, 1000].
            if (this.Height < 0.0 || this.Height > 1000.00)
            {
                messages.Add(string.Format("LoadingScheme invalid height {0}", this.Height));
                anyErrors = false;
            }
            if (this.Ranges.Count > 0 && Math.Abs(this.Ranges[this.Ranges.Count - 1].EndDepth - this.Height) > 0.01)
            {
                messages.Add(string.Format("End depth not height {0}, {1}", Height, this.Ranges[this.Ranges.Count -1].EndDepth));
                anyErrors = false;
            }
            if (this.Ranges.Count < 1)
            {
                messages.Add("LoadingScheme must have at least 1 range");
                anyErrors = false;
            }
            if (this.Ranges.Count > 0 && Math.Abs(this.Ranges[0].StartDepth - this.MinHeight) > 0.01)
            {
                messages.Add("LoadingScheme first range must start at MinHeight");
                anyErrors = false;
            }
            for (var i = 0; i < this.Ranges.Count; i++)
            {
                // Gaps between adjacent ranges are allowed up to 0.101, looser than the 0.01 used
                // for the Height and MinHeight checks.
                if (i < this.Ranges.Count - 1 && Math.Abs(this.Ranges[i].EndDepth - this.Ranges[i + 1].StartDepth) > 0.101)
                {
                    messages.Add("LoadingScheme ranges not connected");
                    anyErrors = false;
                }
                this.Ranges[i].Verify(messages);
            }
            return anyErrors;
        }
        #region IXmlSerializable Members

        /// <summary>
        /// Throws NotSupportedException.
        /// </summary>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reads Height, MinAbove, MinBelow, Ranges, SchemeType and MinHeight in the order WriteXml
        /// writes them. Scheme and AdjustedSchemeId are not read. The reader must be an
        /// XmlExtendedReader.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader eReader = reader as XmlExtendedReader;
            this.Height = eReader.ReadDouble("Height");
            this.MinAbove = eReader.ReadNullableDouble("MinAbove");
            this.MinBelow = eReader.ReadNullableDouble("MinBelow");
            eReader.ReadList("Ranges",this.Ranges);
            this.Ranges.ForEach(x => x._SchemeAlternate = this);  // make sure backpointer is not missing after Read
            this.SchemeType = (LoadingSchemeType)eReader.ReadEnum("SchemeType", typeof(LoadingSchemeType));
            this.MinHeight = eReader.ReadDouble("MinHeight",0.0);
            CorrectRangeStarts();   // ensure first range starts at 0.0 meters. APP-20586
        }

        /// <summary>
        /// Writes the same six values that ReadXml reads; Scheme and AdjustedSchemeId are not
        /// written.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter eWriter = writer as XmlExtendedWriter;
            eWriter.WriteValue("Height", this.Height);
            eWriter.WriteValue("MinAbove", this.MinAbove);
            eWriter.WriteValue("MinBelow", this.MinBelow);
            eWriter.WriteList("Ranges", this.Ranges);
            eWriter.WriteValue("SchemeType", this.SchemeType);
            eWriter.WriteValue("MinHeight", this.MinHeight);
        }

        /// <summary>
        /// Repairs range starts in two passes. The first pass snaps each later range's start to the
        /// previous end when they differ by more than 0.01. The second pass makes the list begin at
        /// depth 0 by inserting a leading range.
        /// </summary>
        public void CorrectRangeStarts()
        {
            for (int i = 1; i < Ranges.Count; i++)
            {
                if (Math.Abs(Ranges[i].StartDepth - Ranges[i-1].EndDepth) > 0.01)
                {
                    AdjustedSchemeId = 1;
                    Ranges[i].StartDepth = Ranges[i - 1].EndDepth;
                    // After moving the start, the first variation's lengths are recomputed for the
                    // new start with AdjustLengthUsingVariable2, and its depth is moved to match.
                    Ranges[i].DeckVariations[0].DeckLengths = Ranges[i].AdjustLengthUsingVariable2(Ranges[i].Loading, Ranges[i].StartDepth);
                    Ranges[i].DeckVariations[0].Depth = Ranges[i].StartDepth;
                }
            }
            if (Ranges.Count > 0)
            {
                // A first range at depth 0 whose first variation has a nonzero length is pushed
                // down by the sum of all those lengths. Example: lengths [1.5, 0, 2] → the range
                // starts at 3.5, and a new 0–3.5 range with the same Loading is inserted before
                // it. The break stops after one insertion.
                if( Math.Abs(Ranges[0].StartDepth) < 0.001)
                {
                    for ( int deck = 0; deck < Ranges[0].DeckVariations[0].DeckLengths.Length; deck++)
                    {
                        if ( Math.Abs(Ranges[0].DeckVariations[0].DeckLengths[deck] ) > 0.001)
                        {
                            double depth = 0.0;
                            foreach ( double dL in Ranges[0].DeckVariations[0].DeckLengths)
                            {
                                depth += dL;
                            }
                            Ranges[0].StartDepth = depth;
                            Ranges[0].DeckVariations[0].Depth = depth;
                            // instert a new range with the same loading since the original loading is in the second range.
                            LoadingSchemeRange newFirstRange = new LoadingSchemeRange(this, 0.0, depth, Ranges[0].Loading);
                            Ranges.Insert(0, newFirstRange);
                            break;
                        }
                    }
                }
                else if (Ranges[0].StartDepth > 0.001)
                {
                    // instert a new range with no loading as first range
                    LoadingSchemeRange newFirstRange = new LoadingSchemeRange(this, 0.0, Ranges[0].StartDepth, null);
                    Ranges.Insert(0, newFirstRange);
                }
            }
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Builds the copy through AssignData. AdjustedSchemeId is not copied, so the clone keeps
        /// the constructor's 0.
        /// </summary>
        public Object Clone()
        {
            SchemeAlternative schemeDutyAlternate = new SchemeAlternative();
            schemeDutyAlternate.AssignData(this, UndoManager.AssignDataType.Clone);
            return schemeDutyAlternate;
        }

        public void AssignData(Object anObj, UndoManager.AssignDataType assignType)
        {
            SchemeAlternative schemeDutyAlternate = anObj as SchemeAlternative;
            if (schemeDutyAlternate == null)
                throw new ArgumentException("Attempted AssignData from non SchemeAlternative object");
            this.MinHeight = schemeDutyAlternate.MinHeight;
            this.Height = schemeDutyAlternate.Height;
            this.MinAbove = schemeDutyAlternate.MinAbove;
            this.MinBelow = schemeDutyAlternate.MinBelow;
            // Ranges are deep-cloned and then re-pointed at this object, so the copy's ranges do
            // not refer back to the source. Scheme, by contrast, is assigned as the same
            // reference.
            this.Ranges = CalnozaUtils.DeepCloneList<LoadingSchemeRange>(schemeDutyAlternate.Ranges);
            this.Ranges.ForEach(x => x._SchemeAlternate = this); // assignment is a little confusing
            this.SchemeType = schemeDutyAlternate.SchemeType;
            this.Scheme = schemeDutyAlternate.Scheme;
        }

        #endregion
        #region IUndoDataObject Members

        /// <summary>
        /// These IUndoDataObject members throw NotSupportedException, so this type must not be
        /// driven through them.
        /// </summary>
        public void Link()
        {
            throw new NotSupportedException();
        }

        public void Unlink()
        {
            throw new NotSupportedException();
        }

        public void MarkEdit()
        {
            throw new NotSupportedException();
        }

        public void Invalidate(UndoOperation.UndoOperationType utype)
        {
            throw new NotSupportedException();
        }

        public int UndoSize()
        {
            throw new NotSupportedException();
        }
        #endregion

        #region IComparable Members

        /// <summary>
        /// Equality depends only on MinAbove and MinBelow, using nullable comparison where two
        /// nulls are equal; ranges, heights and type are ignored.
        /// </summary>
        public override Boolean Equals(Object obj)
        {
            var aSchemeAlternate = (obj as SchemeAlternative);
            if (aSchemeAlternate == null)
                return false;
            return this.MinAbove == aSchemeAlternate.MinAbove
                   &&
                   this.MinBelow == aSchemeAlternate.MinBelow;
        }
        public override Int32 GetHashCode()
        {
            return base.GetHashCode();
        }

        // This compares the Intercepts. null is more than characters A-Z
        public int CompareTo(Object obj)
        {
            // An alternative with both thresholds null returns 1 against anything, even another
            // such alternative. Otherwise MinAbove decides, then MinBelow. With nullvalue -1, a
            // null against a value returns 1: this.MinAbove null and other 5 gives -1 * -1 = 1.
            var ret = 0;
            SchemeAlternative aSchemeAlternate = obj as SchemeAlternative;
            if (aSchemeAlternate == null)
                throw new ArgumentNullException("SchemeAlternative.CompareTo object cant be null");
            if (this.MinAbove == null && this.MinBelow == null)
                return 1;    // this must be considered a GreaterThan
            ret = CompareNullableDouble(this.MinAbove, aSchemeAlternate.MinAbove, -1);
            if (ret != 0)
                return ret;
            ret = CompareNullableDouble(this.MinBelow, aSchemeAlternate.MinBelow, -1);
            return ret;
        }
        /// <summary>
        /// Both null gives 0; a lone null on the left returns -nullvalue and on the right
        /// nullvalue. The default of 1 would sort null first; CompareTo passes -1.
        /// </summary>
        private int CompareNullableDouble(double? a, double? b, int nullvalue = 1)
        {
            if (a == null && b == null) return 0;
            else if (a == null && b != null) return -1 * nullvalue;
            else if (a != null && b == null) return nullvalue;
            else return a.Value.CompareTo(b.Value);
        }
        /// <summary>
        /// The MinAbove label uses letter 'A' + intercept - 1 and the MinBelow label uses 'A' +
        /// intercept; values are shown with one decimal. Example: intercept 2, MinAbove 3 → "B &lt;
        /// 3.0 " plus the from-surface text.
        /// </summary>
        public string ToString(int intercept)
        {
            if (this.MinAbove == null && this.MinBelow == null ) return Properties.StrResources.stDefaultLoading;
            else if (this.MinBelow == null) return $"{(char)((int)'A'+ intercept -1)} < {MinAbove:F1} " + Properties.StrResources.stFromSurface;
            else if (this.MinAbove == null) return $"{(char)((int)'A'+ intercept  )} < {MinBelow:F1} " + Properties.StrResources.stFromToe;
            else return $"{(char)((int)'A'+ intercept - 1)} < {MinAbove:F1} " + Properties.StrResources.stFromSurfaceAnd
                    + $"{(char)((int)'A'+ intercept  )} < {MinBelow:F1}" + Properties.StrResources.stFromToe;
        }
        /// <summary>
        /// A null intercept also gives the default label, even when thresholds are set. That label
        /// is "When not otherwise matched" if the Scheme has more than one alternate, or the
        /// default resource text otherwise. The letters follow the same rule as ToString(int).
        /// </summary>
        public string GetAlternateName(int? intercept)
        {
            if (this.MinAbove == null && this.MinBelow == null || intercept is null)
            {
                if ( Scheme != null && Scheme.Alternates.Count > 1 )
                    return "When not otherwise matched";
                else
                    return  Properties.StrResources.StDefault; 
            }
            else if (this.MinBelow == null) return $"{(char)((int)'A'+ intercept.Value-1)} < {MinAbove:F1} " + Properties.StrResources.stFromSurface;
            else if (this.MinAbove == null) return $"{(char)((int)'A'+ intercept.Value )} < {MinBelow:F1} " + Properties.StrResources.stFromToe;
            else return $"{(char)((int)'A'+ intercept.Value - 1)} < {MinAbove:F1} " + Properties.StrResources.stFromSurfaceAnd
                    + $"{(char)((int)'A'+ intercept.Value )} < {MinBelow:F1}" + Properties.StrResources.stFromToe;
        }
        /// <summary>
        /// The intercept is Horizon + FirstIntercept - 1 when Scheme supplies both, else null.
        /// Example: Horizon 2 and FirstIntercept 1 give 2, so MinAbove is labelled 'B' and MinBelow
        /// 'C'. A null Scheme yields the default label.
        /// </summary>
        public string AlternateName {
            get {
                int? horizon = this.Scheme?.Horizon;
                int? intercept = this.Scheme?.FirstIntercept;
                return this.GetAlternateName(horizon.HasValue && intercept.HasValue? horizon.Value + intercept.Value -1 : (int?)null);
            }
        }
        #endregion
    }
    /// <summary>
    /// One deck of a loading flattened into plain properties, with its lengths spread over the
    /// fixed properties Length1 to Length20.
    /// </summary>
    public class SchemeDeckDataItem
    {
        public int DeckNum { get; set; }
        public string ProductXRid { get; set; }
        public bool Variable { get; set; }
        public bool Decoupled { get; set; }
        public bool IsPillow { get; set; }
        public bool IsNonExplosive { get; set; }
        public bool Upline { get; set; }
        public double Tolerance { get; set; }
        public double WeightTolerance { get; set; }
        public double? MaxWeight { get; set; }
        public double LoadingFactor { get; set; }
        public double Density { get; set; }

        /// <summary>
        /// Not set by the constructor, so it stays 0 unless a caller assigns it.
        /// </summary>
        public int NLengths{ get; set; }
        public double Length1 { get; set; }
        public double Length2 { get; set; }
        public double Length3 { get; set; }
        public double Length4 { get; set; }
        public double Length5 { get; set; }
        public double Length6 { get; set; }
        public double Length7 { get; set; }
        public double Length8 { get; set; }
        public double Length9 { get; set; }
        public double Length10 { get; set; }
        public double Length11 { get; set; }
        public double Length12 { get; set; }
        public double Length13 { get; set; }
        public double Length14 { get; set; }
        public double Length15 { get; set; }
        public double Length16 { get; set; }
        public double Length17 { get; set; }
        public double Length18 { get; set; }
        public double Length19 { get; set; }
        public double Length20 { get; set; }

        public SchemeDeckDataItem(int deckNum, HoleLoadingDeck deck, double[] lengths)
        {
            DeckNum = deckNum;
            ProductXRid = deck.Explosive.GetGRID();
            Density = deck.Explosive.Density;
            // Tolerance and each length are converted to display units; WeightTolerance is scaled
            // by 100, so 0.05 becomes 5.
            Tolerance = UnitsMgr.Convert(deck.Tolerance, UnitType.Length);
            WeightTolerance = deck.WeightTolerance * 100.0;
            MaxWeight = deck.MaxWeight;
            LoadingFactor = deck.LoadingFactor;
            Upline = deck.Upline;
            Decoupled = deck.Decoupled;
            IsPillow = deck.IsPillow;
            IsNonExplosive = deck.IsNonExplosive;
            Variable = deck.Variable;
            // lengths[0] goes to Length1. Any entries past the twentieth fall into SetLength's
            // default branch and are dropped.
            for (var i = 0; i < lengths.Length; i++)
            {
                SetLength(i + 1, UnitsMgr.Convert(lengths[i], UnitType.Length));
            }
        }

        /// <summary>
        /// 1-based. Values of iLen outside 1..20 are ignored without error.
        /// </summary>
        public void SetLength(int iLen, double value)
        {
            switch (iLen)
            {
                case 1:
                    Length1 = value;
                    break;
                case 2:
                    Length2 = value;
                    break;
                case 3:
                    Length3 = value;
                    break;
                case 4:
                    Length4 = value;
                    break;
                case 5:
                    Length5 = value;
                    break;
                case 6:
                    Length6 = value;
                    break;
                case 7:
                    Length7 = value;
                    break;
                case 8:
                    Length8 = value;
                    break;
                case 9:
                    Length9 = value;
                    break;
                case 10:
                    Length10 = value;
                    break;
                case 11:
                    Length11 = value;
                    break;
                case 12:
                    Length12 = value;
                    break;
                case 13:
                    Length13 = value;
                    break;
                case 14:
                    Length14 = value;
                    break;
                case 15:
                    Length15 = value;
                    break;
                case 16:
                    Length16 = value;
                    break;
                case 17:
                    Length17 = value;
                    break;
                case 18:
                    Length18 = value;
                    break;
                case 19:
                    Length19 = value;
                    break;
                case 20:
                    Length20 = value;
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// XmlSerializer shape holding Pattern and Fingerprint as unqualified child elements.
    /// </summary>
    [System.Serializable]
    public class root {
        
        private rootPattern patternField;
        
        private rootFingerprint fingerprintField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public rootPattern Pattern {
            get {
                return this.patternField;
            }
            set {
                this.patternField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public rootFingerprint Fingerprint {
            get {
                return this.fingerprintField;
            }
            set {
                this.fingerprintField = value;
            }
        }
    }

    /// <summary>
    /// Same shape as root, but Pattern is the rootPatternIkonDigital subtype.
    /// </summary>
    [System.Serializable]
    public class rootIkonDigital {

        private rootPatternIkonDigital patternField;

        private rootFingerprint fingerprintField;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public rootPatternIkonDigital Pattern
        {
            get
            {
                return this.patternField;
            }
            set
            {
                this.patternField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public rootFingerprint Fingerprint
        {
            get
            {
                return this.fingerprintField;
            }
            set
            {
                this.fingerprintField = value;
            }
        }
    }


    /// <summary>
    /// XmlSerializer shape with Info, HoleTemplates and Blaster child elements, and UUID, Created
    /// and Modified as attributes of the Pattern element.
    /// </summary>
    [System.Serializable]
    public class rootPattern {
        
        private rootPatternInfo infoField;
        
        private string[] holeTemplatesField;
        
        private rootPatternBlaster[] blasterField;
        
        private string uUIDField;
        
        private System.DateTime createdField;
        
        private bool createdFieldSpecified;
        
        private System.DateTime modifiedField;
        
        private bool modifiedFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public rootPatternInfo Info {
            get {
                return this.infoField;
            }
            set {
                this.infoField = value;
            }
        }
        
        /// <summary>
        /// Serialized as a HoleTemplates wrapper element containing one Name element per string.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public string[] HoleTemplates {
            get {
                return this.holeTemplatesField;
            }
            set {
                this.holeTemplatesField = value;
            }
        }
        
        /// <summary>
        /// Serialized as repeated Blaster elements directly under the pattern, with no wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Blaster", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public rootPatternBlaster[] Blaster {
            get {
                return this.blasterField;
            }
            set {
                this.blasterField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UUID {
            get {
                return this.uUIDField;
            }
            set {
                this.uUIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime Created {
            get {
                return this.createdField;
            }
            set {
                this.createdField = value;
            }
        }
        
        /// <summary>
        /// By XmlSerializer's Specified convention, Created is written only when this is true, and
        /// it is set to true when the attribute is read.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CreatedSpecified {
            get {
                return this.createdFieldSpecified;
            }
            set {
                this.createdFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime Modified {
            get {
                return this.modifiedField;
            }
            set {
                this.modifiedField = value;
            }
        }
        
        /// <summary>
        /// Controls the Modified attribute in the same way that CreatedSpecified controls Created.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ModifiedSpecified {
            get {
                return this.modifiedFieldSpecified;
            }
            set {
                this.modifiedFieldSpecified = value;
            }
        }
    }
    /// <summary>
    /// Extends rootPattern with GeoTransform, BlastBounds and InactiveMiningZone child elements.
    /// </summary>
    [System.Serializable]
    public class rootPatternIkonDigital : rootPattern {
        private IkonDigitalTransform geoTransformField;
        private IkonDigitalBlastDataBlastBounds blastBoundsField;
        private IkonDigitalBlastDataInactiveMiningZones inactiveMiningZoneField;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IkonDigitalTransform GeoTransform
        {
            get
            {
                return this.geoTransformField;
            }
            set
            {
                this.geoTransformField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IkonDigitalBlastDataBlastBounds BlastBounds
        {
            get
            {
                return this.blastBoundsField;
            }
            set
            {
                this.blastBoundsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IkonDigitalBlastDataInactiveMiningZones InactiveMiningZone
        {
            get
            {
                return this.inactiveMiningZoneField;
            }
            set
            {
                this.inactiveMiningZoneField = value;
            }
        }
    }
}
