using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Calnoza.Utils;
using Calnoza.Utils.IO;

using QuateLio;
using static QuateLio.UndoManager;
using static QuateLio.UndoOperation;
using Galmevo.RMLibrary;

using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Galmevo.CommonDesign.Classes
{
	#region Loading Scheme Classes

	/// <summary>
	/// One depth record of a loading scheme: the deck lengths that apply at a single hole depth.
	/// CheckLengthsAddUp keeps the lengths summing to Depth.
	/// </summary>
	[XSerializable]
	public class LoadingSchemeItem : IXmlSerializable, ICloneable, IUndoDataObject
	{
		/// <summary>
		/// depth of hole - matches the loading depth in LoadingSchemeRange
		/// Always stored as Metric
		/// </summary>
		public double Depth { get; set; }

		/// <summary>
		/// deck lengths at that depth
		/// </summary>
		public double[] DeckLengths { get; set; }

		/// <summary>
		/// Required by IUndoDataObject - not used
		/// </summary>
		public IList Collection
		{
			get { return null; }
		}

		#region Constructor/AssignData

		public LoadingSchemeItem()
		{
			DeckLengths = new double[0];
		}

		/// <summary>
		/// A new record has one deck filling the whole depth. Callers with more decks replace
		/// DeckLengths afterwards.
		/// </summary>
		public LoadingSchemeItem(double depth) : this()
		{
			this.Depth = depth;
			DeckLengths =new double[]{Depth};
		}

		#endregion Constructor/AssignData

		#region Read/Write Xml

		public XmlSchema GetSchema()
		{
			throw new NotImplementedException();
		}

		public void ReadXml(XmlReader reader)
		{
			XmlExtendedReader ext = reader as XmlExtendedReader;

			Depth = ext.ReadDouble("Depth");
			var lst = new List<double>();
			ext.ReadList("DeckLengths", lst);
			DeckLengths = lst.ToArray();

			// Loaded data is forced to add up to Depth here, so small totals drift in a saved file
			// is absorbed by the longest deck.
			CheckLengthsAddUp();
		}

		public void WriteXml(XmlWriter writer)
		{
			XmlExtendedWriter ext = writer as XmlExtendedWriter;

			var lst = DeckLengths.ToList();
			ext.WriteValue("Depth", Depth);
			ext.WriteList("DeckLengths", lst);
		}

		#endregion Read/Write Xml

		#region Misc

		/// <summary>
		/// override the length of the longest deck to ensure the total length adds up
		/// </summary>
		public void CheckLengthsAddUp()
		{
			// A single deck always takes the whole depth, whatever length was stored.
			if (DeckLengths.Length == 1)
			{
				DeckLengths[0] = Depth;
				return;
			}

			// At depth zero every deck after the first is zeroed, and deck 0 keeps its stored
			// value. The loop below would otherwise divide nothing but could leave non-zero decks
			// in a zero-depth hole.
			if (Depth == 0)
			{
				for (int i = 1; i < DeckLengths.Length; i++)
				{
					DeckLengths[i] = 0;
				}
				return;
			}

			// The longest deck absorbs the whole discrepancy. For depth 10 and lengths 3,5,1 (sum
			// 9), deck 1 becomes 6. On ties the first longest deck wins, because the comparison is
			// strict.
			double maxLength = DeckLengths[0];
			double sumLength = DeckLengths[0];
			int iMaxLen = 0;
			
			for (int i = 1; i < DeckLengths.Length; i++)
			{
				sumLength += DeckLengths[i];
				if (DeckLengths[i] > maxLength)
				{
					maxLength = DeckLengths[i];
					iMaxLen = i;
				}
			}

			DeckLengths[iMaxLen] += (Depth - sumLength);
		}

		#endregion Misc

		#region Implemenation of ICloneable, IUndoDataObject

		public object Clone()
		{
			var lsi = new LoadingSchemeItem();
			lsi.AssignData(this, AssignDataType.Clone);
			return lsi;
		}

		public void AssignData(Object anObj, AssignDataType assignType)
		{
			var lsi = anObj as LoadingSchemeItem;
			if (lsi == null)
			{
				throw new ArgumentException("Attempted AssignData from non LoadingSchemeItem object");
			}

			Depth = lsi.Depth;
			// The array is copied so the clone and source never share deck lengths.
			DeckLengths = lsi.DeckLengths.ToArray();
		}

		public void Link()
		{
			throw new NotImplementedException();
		}

		public void Unlink()
		{
			throw new NotImplementedException();
		}

		public void MarkEdit()
		{
			throw new NotImplementedException();
		}

		public void Invalidate(UndoOperationType utype)
		{
			throw new NotImplementedException();
		}

		public int UndoSize()
		{
			throw new NotImplementedException();
		}

		#endregion Implementation of ICloneable and IUndoDataObject
	}

	/// <summary>
	/// A depth range of the scheme. It holds a template loading and ascending depth records from
	/// StartDepth to EndDepth. The loading always mirrors the last record, which is the end depth,
	/// and Verify checks this.
	/// </summary>
	[XSerializable]
	public class LoadingSchemeRange : IXmlSerializable, ICloneable, IUndoDataObject
	{
		#region Member Variables

		internal SchemeAlternative _SchemeAlternate;
		private HoleLoading _Loading;

		#endregion Member Variables

		#region Public Properties

		/// <summary>
		/// Ensure always metric
		/// </summary>
		public double StartDepth { get; set; }

		/// <summary>
		/// Ensure always metric
		/// </summary>
		public double EndDepth { get; set; }
		public HoleLoading Loading 
		{
			get { return _Loading; }
			// Assigning a loading resizes every record to the new deck count before it is adopted.
			set { SetLoading(value); }
		}

		public List<LoadingSchemeItem> DeckVariations { get; set; }

		public int NumDecks
		{
			get
			{
				return _Loading.NumDecks;
			}
		}

		/// <summary>
		/// Required by IUndoDataObject - not used
		/// </summary>
		public IList Collection
		{
			get { return null; }
		}
		#endregion Public Properties

		#region Constructor/AssignData

		public LoadingSchemeRange()
		{
			DeckVariations = new List<LoadingSchemeItem>();
			_Loading = new HoleLoading();
			_Loading.LoadingType = HoleLoadingType.Template;	// Tread met care - there is a public _Setter
		}

		/// <summary>
		/// The supplied loading is cloned so the caller's loading is never resized.
		/// </summary>
		public LoadingSchemeRange(SchemeAlternative scheme, double startDepth, double endDepth, HoleLoading loading) : this()
		{
			this._SchemeAlternate = scheme;

			if (loading != null)
			{
				this._Loading = (HoleLoading)loading.Clone();
			}

			// Depths are rounded before the two end records are built, so the records and the
			// range bounds agree exactly.
			StartDepth = SchemeAlternative.Round(startDepth, UnitsMgr.IsMetric);
			EndDepth   = SchemeAlternative.Round(endDepth, UnitsMgr.IsMetric);

			DeckVariations.Add(new LoadingSchemeItem(StartDepth));
			DeckVariations.Add(new LoadingSchemeItem(EndDepth));

			// A scratch copy gives the end and start lengths without changing _Loading. The end is
			// set first, then the start, on the same copy.
			HoleLoading tmploading = (HoleLoading)_Loading.Clone();
			tmploading.SetLengthNoDelete(EndDepth);
			DeckVariations[1].DeckLengths = tmploading.GetDeckLengths();
			tmploading.SetLengthNoDelete(StartDepth);
			DeckVariations[0].DeckLengths = tmploading.GetDeckLengths();
			// The kept loading ends at EndDepth, matching the last record as UpdateLoading and
			// Verify require.
			_Loading.SetLengthNoDelete(EndDepth);	// SetLengthNoDelete called in hole
		}

		#endregion Constructor/AssignData

		#region Public Methods

		/// <summary>
		/// add a middle(extra) deck variation (exploders only), splitting the lengths appropriately
		/// </summary>
		/// <param name="depth"></param>
		/// <returns></returns>
		public int AddVariation(double depth)
		{
			// Only depths strictly inside the range are accepted. The end records are created and
			// moved elsewhere.
			if (depth <= StartDepth || depth >= EndDepth)
			{
				return -1;
			}

			// The new record takes interpolated lengths, already rounded to display units by
			// RoundResult.
			double[] DeckLengths =  InterpolateLengths(depth, false);

			int ivar = GetLoadingSchemeItem(depth);
			// Check we don't already have a record at this depth
			if (ivar == -1)
			{
				// Insertion keeps the records in ascending depth order. A depth within 0.01 of an
				// existing record returns -1.
				for (int i = 1; i < DeckVariations.Count; i++)
				{
					if (depth < DeckVariations[i].Depth)
					{
						DeckVariations.Insert(i, new LoadingSchemeItem { Depth = depth, DeckLengths = DeckLengths });
						return i;
					}
				}
			}

			return -1;
		}

		/// <summary>
		/// Calculation of the loading deck lengths for a given depth
		/// For table display and checking only. Not to be used to directly set the loading 
		/// because the deck lengths must still be scaled for the depth
		/// </summary>
		/// <param name="depth">in metric </param>
		/// <param name="extrapolate">extrapolate beyond the limits of the design depth range or not</param>
		/// <returns>Array of rounded values in display units</returns>
		public double[] InterpolateLengths(double depth, bool extrapolate)
		{
			// Depths are metric. Every path except the equal-depth ones passes through
			// RoundResult, which changes lens in place.
			double[] lens = (double[])DeckVariations[0].DeckLengths.Clone();

			if (depth < StartDepth)
			{
				if (extrapolate)
				{
					// Below the start, extrapolation scales the first record by depth ratio. Start
					// 10 with lengths 4,6 at depth 5 gives 2,3.
					double scale = depth / DeckVariations[0].Depth;
					for (int i = 0; i < lens.Length; i++)
					{
						lens[i] = DeckVariations[0].DeckLengths[i] * scale;
					}
				}
				else
				{
					lens = (double[])DeckVariations[0].DeckLengths.Clone();
				}

				return RoundResult(depth, lens);
			}
			
			if (depth > EndDepth)
			{
				if (extrapolate)
				{
					// Above the end, the line through the last two records is extended. Records
					// 10:(4,6) and 20:(4,16) at depth 25 give scale 1.5 and lengths 4,21.
					double depthDelta = DeckVariations[DeckVariations.Count - 1].Depth - DeckVariations[DeckVariations.Count - 2].Depth;

					if (depthDelta == 0)
					{	// This is so the start and end point are allowed to be at the same depth
						// This is a variation in loading to allow an explosive deck to end at varying distances above the ground. 
						// I don't know of any explosive (or loading) ever being able to support that.
						// I only allow this for cases where the whole hole is proposed to be explosive, so a change of 
						// loading type is handled by two Ranges both starting and ending at the discontinuity depth. 
						// Using non-zero depth deltas gives pretty poor results. The deck lengths go way -ve and we get errors.
						lens[0] = depth;
					}
					else
					{
						double scale = (depth - DeckVariations[DeckVariations.Count - 2].Depth) / depthDelta;

						for (int i = 0; i < lens.Length; i++)
						{
							// Proportionately scale the last 2 deck variation values
							lens[i] = (DeckVariations[DeckVariations.Count - 1].DeckLengths[i] * scale + 
								      (DeckVariations[DeckVariations.Count - 2].DeckLengths[i]*(1.0 - scale)));
						}
					}
					return RoundResult(depth, lens);
				}
				else
				{
					// This returns the last record's own array, not a copy, so a caller that
					// changes it changes the record.
					return DeckVariations[DeckVariations.Count - 1].DeckLengths;
				}
			}

			// Must be inbetween the start and end point, so interpolate
			for (int i = 0; i < DeckVariations.Count - 1 ; i++)
			{
				// find the 2 depth records that store this depth
				if (depth <= DeckVariations[i + 1].Depth)
				{
					// The first record pair whose upper depth reaches depth is used. Records
					// 10:(2,8) and 20:(4,16) at depth 15 give scale 0.5 and lengths 3,12.
					double depthDelta = DeckVariations[i + 1].Depth - DeckVariations[i].Depth;
					if (depthDelta == 0)
					{
						// Coincident records return an unrounded copy of the upper-index-minus-one
						// record.
						return (double[])DeckVariations[i].DeckLengths.Clone();
					}

					double scale = (depth - DeckVariations[i].Depth)/depthDelta;

					for (int j = 0; j < lens.Length; j++)
					{
						lens[j] = DeckVariations[i+1].DeckLengths[j] * scale +
								  DeckVariations[i].DeckLengths[j] * (1.0 - scale);
					}
					break;
				}
			}

			return RoundResult(depth, lens);
		}

		/// <summary>
		/// interpolate the deck variation lengths for given depth
		/// If there are variable length decks (used in exploders - 
		///  	1.  those variable length decks are taken up proportionately with their original lengths
		///      2. if all impacted decks are reduced to exhaustion, the variable length decks are not used
		///         and reduced and the lowest decks are adjusted to fit the required depth
		/// </summary>
		/// <param name="loading">Current Hole loading</param>
		/// <param name="depth">Depth to interpolate (in metric)</param>
		/// <returns>Adjusted Deck lengths</returns>
		public double[] AdjustLengthUsingVariable(HoleLoading loading, double depth)
		{
			// Need to do the adjustment
			double[] lens = (double[])DeckVariations[0].DeckLengths.Clone();

			// Check if we have variable length explosive decks, and adjust the lengths accordingly
			double total = 0;
			// After the loop this holds the highest index flagged Variable, or the last deck when
			// none is flagged. The first record's lengths are the starting point, and lens must
			// have at least as many entries as loading has decks.
			int firstVariableDeck = loading.Decks.Count - 1;

			for (int i = 0; i < loading.Decks.Count; i++)
			{
				total += lens[i];
				if (loading.Decks[i].Variable)
				{
					firstVariableDeck = i;
				}
			}

			double difference = depth - total;

			// Differences up to 0.01 are left alone. This result is not rounded, unlike
			// AdjustLengthUsingVariable2.
			if (Math.Abs(difference) > 0.01)
			{
				if (difference > 0)
				{	// Lengthen the explosive deck
					lens[firstVariableDeck] += difference;
				}
				else
				{	// Shorten the explosive deck(s)
					difference = -difference;
					// Shortening zeroes decks one by one moving up the hole, starting at the
					// chosen deck. Deck 0 is never reduced, so any difference still remaining is
					// left unabsorbed.
					while (difference > 0 && firstVariableDeck > 0)
					{
						if (difference > lens[firstVariableDeck])
						{
							difference -= lens[firstVariableDeck];
							lens[firstVariableDeck] = 0;
							firstVariableDeck--;

						}
						else
						{
							lens[firstVariableDeck] -= difference;
							break;
						}
					}
				}
			}
			return lens;
		}

		/// <summary>
		/// interpolate the deck variation lengths for given depth
		/// If there are variable length decks (used in exploders - 
		///  	1.  those variable length decks are  taken up proportionately with their original lengths
		///      2. if all impacted decks are reduced to exhaustion, the variable length decks
		///         are first reduced to zero before reducing the decks above
		///         (this should only happen when there are too few deck records preceeding a variable region,
		///          but there may still be parts of the charge remaining to be loaded)
		///      3.  If  all of the above fail, the lowest decks are adjusted to fit the required depth
		///          (about what should happen when there are no variable length decks).
		/// </summary>
		/// <param name="loading">Current Hole loading</param>
		/// <param name="depth">Depth to interpolate (in metric)</param>
		/// <returns>Adjusted Deck lengths</returns>
		public double[] AdjustLengthUsingVariable2(HoleLoading loading, double depth)
		{
			// Need to do the adjustment
			double[] lens = (double[]) DeckVariations[0].DeckLengths.Clone();

			double total = 0;
			int firstVariableDeck = loading.Decks.Count - 1;

			for (int i = 0; i < loading.Decks.Count; i++)
			{
				total += lens[i];
				if (loading.Decks[i].Variable)
				{
					firstVariableDeck = i;
				}
			}

			double difference = depth - total;

            // When the chosen deck is deck 0, the lowest-deck rule is used instead.
            if (firstVariableDeck == 0)
            {
            return AdjustLengthUsingLowest(loading, depth);
            }

			if (Math.Abs(difference) > 0.01)
			{
				if (difference > 0)
				{	// Lenghthen the explosive deck
					lens[firstVariableDeck] += difference;
				}
				else
				{	// Shorten the explosive deck(s)
					difference = -difference;
					while (difference > 0 && firstVariableDeck > 0)
					{
						if (difference > lens[firstVariableDeck])
						{
							difference -= lens[firstVariableDeck];
							lens[firstVariableDeck] = 0;
							firstVariableDeck--;

						}
						else
						{
							lens[firstVariableDeck] -= difference;
							break;
						}
					}
				}
			}

			return RoundResult(depth, lens);
		}

		/// <summary>
		/// interpolate the deck variation lengths for given depth
		/// The lowest decks are adjusted to fit the required depth:
		///      lengthening adds to the lowest deck, shortening reduces the lowest decks
		///      to zero one by one going up the hole.
		/// </summary>
		/// <param name="loading">Current Hole loading</param>
		/// <param name="depth">Depth to interpolate (in metric)</param>
		/// <returns>Adjusted Deck lengths</returns>
		public double[] AdjustLengthUsingLowest(HoleLoading loading, double depth)
		{
			// Need to do the adjustment
			double[] lens = (double[])DeckVariations[0].DeckLengths.Clone();

			double total = 0;
			// The adjustment starts at the last deck and works upward. Lengthening goes entirely
			// to the last deck. For lengths 2,3,1 and depth 5, deck 2 drops to 0 and deck 1 drops
			// to 2.
			int firstVariableDeck = loading.Decks.Count - 1;

			for (int i = 0; i < loading.Decks.Count; i++)
			{
				total += lens[i];
			}

			double difference = depth - total;

			if (Math.Abs(difference) > 0.01)
			{
				if (difference > 0)
				{	// Lengthen the lowest deck
					lens[firstVariableDeck] += difference;
				}
				else
				{	// Shorten the lowest deck(s)
					difference = -difference;
					while (difference > 0 && firstVariableDeck > 0)
					{
						if (difference > lens[firstVariableDeck])
						{
							difference -= lens[firstVariableDeck];
							lens[firstVariableDeck] = 0;
							firstVariableDeck--;
						}
						else
						{
							lens[firstVariableDeck] -= difference;
							break;
						}
					}
				}
			}

			return RoundResult(depth, lens);
		}

		/// <summary>
		/// Round to lower resolution, adjust for rounding errors to keep depth constant
		/// </summary>
		/// <param name="depth">Target Depth (metric)</param>
		/// <param name="values">Deck lengths(metric)</param>
		/// <returns>Deck lenghts in display units</returns>
		private double[] RoundResult(double depth, double[] values)
		{
			// Rounding is always to 0.1 m, even when display units are feet. Depth and each value
			// are converted to metric, rounded, and converted back.
			if (!UnitsMgr.IsMetric)
			{	// Work in metric for everything here
				depth *= UnitsMgr.ft_to_m;
			}

			// Adding 0.001 pushes exact halves upward despite Math.Round's default to-even rule.
			// For example, 2.25 becomes 2.3 and 2.24 becomes 2.2.
			depth = Math.Round(depth + 0.001, 1);

			if (!UnitsMgr.IsMetric)
			{	// Back from metric
				depth /= UnitsMgr.ft_to_m;
			}

			double sum = 0;
			for (int i = 0; i < values.Length; i++)
			{
				if (!UnitsMgr.IsMetric)
				{	// Work in metric for everything here
					values[i] *= UnitsMgr.ft_to_m;
				}

				values[i] = Math.Round(values[i] + 0.001, 1);

				if (!UnitsMgr.IsMetric)
				{	// Work in metric for everything here
					values[i] /= UnitsMgr.ft_to_m;
				}
				sum += values[i];
			}

			// At most one 0.1 step is corrected, in the units of values. A short total adds 0.1 to
			// the last deck. A long total takes 0.1 from the lowest deck longer than 0.1.
			double offset = sum - depth;

			if (offset < -0.099)
			{
				values[values.Length - 1] += 0.1;
			}
			else if (offset > 0.099)
			{
				for (int i = values.Length - 1; i >= 0; i--)
				{
					if (values[i] > 0.1)
					{
						values[i] -= 0.1;
						break;
					}
				}
			}

			return values;
		}

		/// <summary>
		/// Return the deck variation index for the given depth or -1
		/// </summary>
		/// <param name="depth"></param>
		/// <returns></returns>
		public int GetLoadingSchemeItem(double depth)
		{
			// Find the entry in DeckVariation list that is closest to depth
			for (int i = 0; i < DeckVariations.Count; i++)
			{
				// This returns the first record within 0.01 of depth, not the nearest one.
				if (Math.Abs(DeckVariations[i].Depth - depth) < 0.01)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// This is only called when the deck loading has become invalid, and we don't want to overwrite it because
		/// of a slight unit change, so don't fix invalid loadings here - unless its pretty drastic
		/// </summary>
		/// <param name="depth">requested depth</param>
		public void TruncateAtDepth(double depth)
		{
			// Lengths are interpolated before any record is removed, because interpolation needs
			// the records on both sides of the new depth.
			depth = SchemeAlternative.Round(depth, UnitsMgr.IsMetric);

			double[] lens = InterpolateLengths(depth, false);

			// Now remove the extra deck variation points
			for (int i = DeckVariations.Count - 1; i >= 0; i--)
			{
				if (DeckVariations[i].Depth > depth)
				{
					DeckVariations.RemoveAt(i);
				}
			}

			// We are calculating from the DeckVariations  so need to delete the next point.
			DeckVariations.Add(new LoadingSchemeItem { Depth = depth, DeckLengths = lens });
			// The new end record becomes the loading, the same way UpdateLoading does it.
			EndDepth = depth;

			for (int i = 0; i < _Loading.NumDecks; i++)
			{
				_Loading.Decks[i].LengthSetter = DeckVariations[DeckVariations.Count - 1].DeckLengths[i];
			}

			_Loading.UpdatePositions();
		}

		/// <summary>
		/// Points may have been rearranged by start or end operations
		/// </summary>
		/// <returns>Array of Depths</returns>
		public double[] GetDepthPoints()
		{
			return DeckVariations.Select(x => x.Depth).ToArray();
		}

		/// <summary>
		/// Move a point and scale the lengths proportionately between its neighbours
		/// </summary>
		/// <param name="varPt">the item to move</param>
		/// <param name="depth">target depth</param>
		/// <returns>Success or failure</returns>
		public bool MoveDepthVariation(LoadingSchemeItem varPt, double depth)
		{
			int ivar = DeckVariations.IndexOf(varPt);
			if (ivar < 0)
			{
				return false;
			}

			return MoveDepthVariation(ivar, depth);
		}

		/// <summary>
		/// Move a point and scale the lengths proportionately between its neighbours
		/// </summary>
		/// <param name="ivar">index of the item to move</param>
		/// <param name="depth">target depth</param>
		public bool MoveDepthVariation(int ivar, double depth)
		{
			// cant move the end points
			if (ivar < 1 || ivar > DeckVariations.Count - 2)
			{
				return false;
			}

			double prevDepth = DeckVariations[ivar - 1].Depth;
			double nextDepth = DeckVariations[ivar + 1].Depth;

			// cant move outside neighbours
			if (depth < prevDepth || depth > nextDepth)
			{
				return false;
			}

			double oldDepth = DeckVariations[ivar].Depth;

			// Lengths scale with the depth ratio. Moving from 10 to 12 turns 4,6 into 4.8,7.2. A
			// record at depth 0 keeps its lengths to avoid dividing by zero.
			if (oldDepth != 0)
			{
				for (int i = 0; i < DeckVariations[ivar].DeckLengths.Length; i++)
				{
					DeckVariations[ivar].DeckLengths[i] = (DeckVariations[ivar].DeckLengths[i] * depth) / oldDepth;
				}
			}

			DeckVariations[ivar].Depth = depth;

			return true;
		}

		/// <summary>
		/// Update the current hole because a deck variation record changed
		/// </summary>
		/// <param name="value">new start depth of range</param>
		public void SetStartDepth(double value)
		{
			// The start lengths are computed, with extrapolation, before the interior points
			// shallower than value are dropped. At least two records always remain. The loading is
			// not updated, because it follows the end record.
			double[] lens = InterpolateLengths(value, true);

			while (DeckVariations.Count > 2 && DeckVariations[1].Depth < value)
			{
				DeckVariations.RemoveAt(1);
			}

			// Store the deck variations of the start point
			DeckVariations[0].Depth = value;
			DeckVariations[0].DeckLengths = lens;
			StartDepth = DeckVariations[0].Depth;
		}

		/// <summary>
		/// changes the endpoint depth - Update the length to keep the end depth constant
		/// and the next range start depth up to date
		/// </summary>
		/// <param name="depth">new hole depth</param>
		public void MoveEndPoint(double depth)
		{
			// The depth is rounded and clamped at zero. _SchemeAlternate must be set, because the
			// range looks itself up in its Ranges.
			depth = SchemeAlternative.Round(depth, UnitsMgr.IsMetric);

			// Off the top?
			if (depth < 0)
			{
				depth = 0;
			}

			// get the index of this range
			int i1 = _SchemeAlternate.Ranges.IndexOf(this);

			double[] lens;
			if (depth < EndDepth)
			{	// We are REDUCING the depth, so deck lengths will REDUCE
				lens = InterpolateLengths(depth, false);
				// Shrinking never passes the interior record above the end. The end snaps to that
				// record and the old end record is removed, so each call removes at most one
				// point.
				if (DeckVariations.Count > 2 && (depth < DeckVariations[DeckVariations.Count-2].Depth))
				{
					depth = SchemeAlternative.Round(DeckVariations[DeckVariations.Count - 2].Depth, UnitsMgr.IsMetric);
					lens = InterpolateLengths(depth, false);
					DeckVariations.RemoveAt(DeckVariations.Count - 1);
				}
				// End depth changes
				EndDepth = depth;

				DeckVariations[DeckVariations.Count - 1].DeckLengths = lens;
				DeckVariations[DeckVariations.Count - 1].Depth = depth;

				// interpolate for next scheme range
				if (i1 < _SchemeAlternate.Ranges.Count - 1)
				{
					// The following range's start follows the new end, using extrapolated lengths
					// from that range's own records.
					LoadingSchemeRange lsr = _SchemeAlternate.Ranges[i1 + 1];
					lens = lsr.InterpolateLengths(depth, true);
					lsr.StartDepth = depth;
					lsr.DeckVariations[0].DeckLengths = lens;
					lsr.DeckVariations[0].Depth = depth;
				}
			}
			else
			{	// We are INCREASING the depth, so deck lengths will INCREASE.
				// Test here if its going to go too deep
				if (i1 < _SchemeAlternate.Ranges.Count - 1)
				{ // Not the last range so there may be more than 2 DeckVariations in next range
					LoadingSchemeRange lsr = _SchemeAlternate.Ranges[i1 + 1];
					// Growing is capped at the following range's second record, so that range
					// keeps ascending depths.
					if (lsr.DeckVariations.Count > 2 && (depth > lsr.DeckVariations[1].Depth))
					{
						// Reset the depth so it wont be more than next variation
						depth = SchemeAlternative.Round(lsr.DeckVariations[1].Depth, UnitsMgr.IsMetric);
					}
				}

				// End depth changes
				lens = InterpolateLengths(depth, true);
				EndDepth = depth;

				DeckVariations[DeckVariations.Count - 1].DeckLengths = lens;
				DeckVariations[DeckVariations.Count - 1].Depth = depth;

				// interpolate for next scheme range
				if (i1 < _SchemeAlternate.Ranges.Count - 1)
				{
					LoadingSchemeRange lsr = _SchemeAlternate.Ranges[i1 + 1];
					// The following range's start takes unextrapolated lengths. Below its own
					// start, these are just its first record.
					lens = lsr.InterpolateLengths(depth, false);
					// Update next range deck lengths to give  constant loading scheme when insufficient deck variation records exist
					lsr.StartDepth = depth;
					lsr.DeckVariations[0].DeckLengths = lens;
					lsr.DeckVariations[0].Depth = depth;
				}
			}

			UpdateLoading();
		}

		/// <summary>
		/// Copies the last record's lengths into the loading deck by deck, so the loading length
		/// equals EndDepth.
		/// </summary>
		public void UpdateLoading()
		{	// Replaces end of each Interpolate method
			if (DeckVariations.Count > 0)
			{
				for (int i = 0; i < _Loading.NumDecks; i++)
				{
					_Loading.Decks[i].LengthSetter = DeckVariations[DeckVariations.Count - 1].DeckLengths[i];
				}

				_Loading.UpdatePositions();
			}
		}

		/// <summary>
		/// check validity of this thing
		/// </summary>
		/// <param name="messages"></param>
		/// <returns></returns>
		public bool Verify(List<string> messages)
		{
			bool success = true;

			// Structural problems are collected together. A null loading, a length mismatch, or a
			// deck mismatch returns at once, and later checks are skipped.
			if (EndDepth < StartDepth)
			{
				messages.Add("LoadingSchemeRange has end < start depth");
				success = false;
			}

			if (_SchemeAlternate == null)
			{
				messages.Add("LoadingSchemeRange has null SchemeAlternative");
				success = false;
			}

			if (Loading == null)
			{
				messages.Add("LoadingSchemeRange has null loading");
				return false;
			}

			// The loading must be within 0.01 of EndDepth. The end records must be within 0.001 of
			// the range bounds.
			if (Math.Abs(Loading.Length - EndDepth) > .01)
			{
				messages.Add(string.Format("LoadingSchemeRange loading length not equal to end depth {0}, {1}", EndDepth, Loading.Length));
				return false;
			}

			for (int i = 0; i < _Loading.NumDecks; i++)
			{
				if (Math.Abs(_Loading.Decks[i].Length - DeckVariations[DeckVariations.Count - 1].DeckLengths[i]) > .01)
				{
					messages.Add(string.Format("LoadingSchemeRange loading deck {0} length {1}, {2} not equal DeckVariation to end depth", i + 1, _Loading.Decks[i].Length, DeckVariations[DeckVariations.Count - 1].DeckLengths[i]));
					return false;
				}
			}

			if (DeckVariations == null)
			{
				messages.Add("LoadingSchemeRange has null DeckVariaitons");
				return false;
			}

			if (DeckVariations.Count < 2)
			{
				messages.Add("LoadingSchemeRange has too few deck variation records");
				success = false;
			}

			if (DeckVariations.Count > 0 && Math.Abs(DeckVariations[0].Depth - StartDepth) > .001)
			{
				messages.Add("LoadingSchemeRange deck variation has invalid first record");
				success = false;
			}

			if (DeckVariations.Count > 0 && Math.Abs(DeckVariations[DeckVariations.Count - 1].Depth - EndDepth) > .001)
			{
				messages.Add("LoadingSchemeRange deck variation has invalid last record");
				success = false;
			}

			for (int i = 0; i < DeckVariations.Count; i++)
			{
				if (DeckVariations[i].Depth < StartDepth || DeckVariations[i].Depth > EndDepth)
				{
					messages.Add("LoadingSchemeRange deck varuiation record has invalid depth");
					success = false;
				}

				if (DeckVariations[i].DeckLengths.Length != Loading.NumDecks)
				{
					messages.Add("LoadingSchemeRange deck variations record deck count mismatch");
					success = false;
				}

				if (i < DeckVariations.Count - 1)
				{
					if (DeckVariations[i].Depth > DeckVariations[i + 1].Depth)
					{
						messages.Add("LoadingSchemeRange deck variation record has invalid depth order");
						success = false;
					}
				}
			}

			return success;
		}

		#endregion Public Methods

		#region Private Methods

		/// <summary>
		/// Set the loading scheme to a new loading
		/// </summary>
		/// <param name="loading"></param>
		/// <remarks>
		/// Deck changes are only required at the end of the hole, 
		/// but lengths are wrong higher up so we update here.
		/// </remarks>
		private void SetLoading(HoleLoading loading)
		{
			// Each record is truncated or zero-padded to the new deck count. This must happen
			// before _Loading is replaced, because the copy length uses the old count.
			if (loading.Decks.Count < _Loading.Decks.Count)
			{
				foreach (LoadingSchemeItem dl in DeckVariations)
				{
					double[] source = dl.DeckLengths.ToArray();

					dl.DeckLengths = new double[loading.Decks.Count];

					Array.Copy(source, dl.DeckLengths, loading.Decks.Count);
				}
			}
			else
			{
				foreach (LoadingSchemeItem dl in DeckVariations)
				{
					double[] source = dl.DeckLengths.ToArray();

					dl.DeckLengths = new double[loading.Decks.Count];

					Array.Copy(source, dl.DeckLengths, _Loading.Decks.Count);
				}
			}

			_Loading = loading;
			UpdateLoading();
		}

		/// <summary>
		/// Add the new deck at the index - update the member variables
		/// </summary>
		/// <param name="ideck"></param>
		public void AddDeck(int ideck)
		{
			// We don't have some of the defaults so just get it
			if (BlastContext.Context == null)
			{
				return;
			}

			// The new deck is air with zero length, inserted before index ideck.
			_Loading.Decks.Insert(ideck, new HoleLoadingDeck(_Loading, (ExplResource)BlastContext.Context.Resources.GetResource(ExplResource.GRID_AIR), 0.0, HoleDeckType.Standard, false));

			foreach (LoadingSchemeItem ds in DeckVariations)
			{
				double[] temp = ds.DeckLengths.ToArray();

				ds.DeckLengths = new double[_Loading.Decks.Count];

				Array.Copy(temp, ds.DeckLengths, ideck);
				
				// Records at depth 0 keep the new deck at zero so the total stays zero.
				ds.DeckLengths[ideck] = 0.0;

				Array.Copy(temp, ideck, ds.DeckLengths, ideck + 1, _Loading.Decks.Count - ideck - 1);
				// at depth 0 all deck lengths should be 0, thats the purpose of this if statement
				if (ds.Depth != 0)
				{
					// If the depth in not zero, then we need to move the new deck to a non zero position
					ds.DeckLengths[ideck] = .1;
					_Loading.Decks[ideck].Length = .1;

					// First look above the new deck for length to remove
					int imove = ideck - 1;

					while (imove >= 0 && ds.DeckLengths[imove] < .2)
					{
						imove--;
					}
					if (imove == -1)
					{   // if nothing above look below
						imove = ideck + 1;
						while (imove < ds.DeckLengths.Length && ds.DeckLengths[imove] < .2)
						{
							imove++;
						}
					}
					if (imove >= 0 && imove < _Loading.NumDecks)
					{
						_Loading.Decks[imove].Length -= .1;
						ds.DeckLengths[imove] -= .1;
					}
				}
			}

			_Loading.UpdatePositions();
			UpdateLoading();
		}

		/// <summary>
		/// Add the new deck at the index - update the member variables
		/// </summary>
		/// <param name="ideck"></param>
		public void AddDeckAfter(int ideck)
		{
			// We don't have some of the defaults so just get it
			if (BlastContext.Context == null)
			{
				return;
			}

			// Same as AddDeck, but the new deck goes after ideck.
			_Loading.Decks.Insert(ideck + 1, new HoleLoadingDeck(_Loading, (ExplResource)BlastContext.Context.Resources.GetResource(ExplResource.GRID_AIR), 0.0, HoleDeckType.Standard, false));

			foreach (LoadingSchemeItem ds in DeckVariations)
			{
				double[] temp = ds.DeckLengths.ToArray();

				ds.DeckLengths = new double[_Loading.Decks.Count];

				// Two sections move around the new zero deck
				Array.Copy(temp, ds.DeckLengths, ideck + 1);

				ds.DeckLengths[ideck + 1] = 0.0;

				Array.Copy(temp, ideck + 1, ds.DeckLengths, ideck + 2, _Loading.Decks.Count - ideck - 2);
				// at depth 0 all deck lengths should be 0, thats the purpose of this if statement
				if (ds.Depth != 0)
				{
					// If the depth in not zero, then we need to move the new deck to a non zero position
					ds.DeckLengths[ideck + 1] = .1;
					_Loading.Decks[ideck + 1].Length = .1;

					// First look above the new deck for length to remove
					int imove = ideck;

					while (imove >= 0 && ds.DeckLengths[imove] < .2)
					{
						imove--;
					}

					if (imove == -1)
					{	// nothing above so look below
						imove = ideck + 2;

						while (imove < ds.DeckLengths.Length && ds.DeckLengths[imove] < .2)
						{
							imove++;
						}
					}

					if (imove >= 0 && imove < _Loading.NumDecks)
					{
						_Loading.Decks[imove].Length -= .1;
						ds.DeckLengths[imove] -= .1;
					}
				}
			}
			_Loading.UpdatePositions();
			UpdateLoading();
		}

		/// <summary>
		/// update member variables
		/// Since deleting decks can regroup other decks into new decks that are different, we update the datatable decks too
		/// </summary>
		/// <param name="ideck"></param>
		public void DeleteDeck(int ideck)
		{
			// The index must be valid and at least two decks must exist, so one deck always
			// remains.
			if (ideck < 0 || ideck > _Loading.NumDecks - 1 || _Loading.NumDecks < 2)
			{
				return;
			}

			// The loading removes the deck first, so Decks.Count below is already the reduced
			// count.
			_Loading.DeleteDeck(_Loading.Decks[ideck]);

			// delete a deck column from each dataset
			foreach (LoadingSchemeItem ds in DeckVariations)
			{
				double[] temp = ds.DeckLengths.ToArray();

				ds.DeckLengths = new double[_Loading.Decks.Count];

				// Too few decks now - no change to lengths at this depth
				if (_Loading.Decks.Count > 0)
				{   // add the decks above the deleted one back first - they are the same

					if (ideck > 0)
					{
						Array.Copy(temp, ds.DeckLengths, ideck);
					}

					// Copy all below one up if any more remain
					if (_Loading.Decks.Count - ideck > 0)
					{
						Array.Copy(temp, ideck + 1, ds.DeckLengths, ideck, _Loading.Decks.Count - ideck);
					}

					// update the lowest or if that was deleted the next deck above with the deleted deck
					// length to preserve at least the same depth
					if (ideck < ds.DeckLengths.Length)
					{
						ds.DeckLengths[ideck] += temp[ideck];
					}
					else
					{
						ds.DeckLengths[ideck - 1] += temp[ideck];
					}
				}
			}
		}

		/// <summary>
		/// applies simple rules to update the deck space used for loading in response to user update to the length of a deck
		/// the length of the previous and next decks are updated according to a continuity rule
		/// also change the underlying hole for the deck
		/// </summary>
		/// <param name="apt"></param>
		/// <param name="adeck"></param>
		/// <param name="alen"></param>
		public void SetDeckLength(int apt, int adeck, double alen)
		{
			// Out-of-range record or deck indexes are ignored. The new length is clamped to the
			// range 0 through the record depth.
			if (apt < 0 || apt > DeckVariations.Count - 1 || adeck < 0 || adeck > DeckVariations[apt].DeckLengths.Length - 1)
			{
				return;
			}

			if (alen < 0) alen = 0;
			if (alen > DeckVariations[apt].Depth) alen = DeckVariations[apt].Depth;


			// Special case - only one remaining deck - set it to the depth.
			if (DeckVariations[apt].DeckLengths.Length == 1)
			{
				DeckVariations[apt].DeckLengths[0] = DeckVariations[apt].Depth;
				return;
			}

			// adjust the length of the next decks below (or above) to keep hole depth the same
			// by subtracting or adding the difference to the next deck above or below
			// if there is no constraint (too deep issue) we just make the deck longer

			// so f.ex if a deck 4 is set to longer then we expand the deck above(3) by making 4 longer
			// but if there is not enough space there, we grab the next lower deck, 
			// and if that does not work we go higher...
			// we track the change on a given deck
			double dif = alen - DeckVariations[apt].DeckLengths[adeck];

			// The last deck trades length with the deck above it. Any other deck trades with the
			// deck below, wrapping to deck 0. Lengths 2,3,5 with deck 0 set to 4 give 4,1,5.
			if (adeck == DeckVariations[apt].DeckLengths.Length - 1)
			{
				int ideckSub = adeck - 1;
				if (dif < 0)
				{
					DeckVariations[apt].DeckLengths[adeck] = alen;

					DeckVariations[apt].DeckLengths[ideckSub] += -dif;
				}
				else
				{
					DeckVariations[apt].DeckLengths[adeck] = alen;

					// Growth is drained from successive decks, zeroing each one, until the rest
					// fits. The walk stops if it reaches the edited deck again. A 0.001 tolerance
					// lets a deck give up its whole length.
					while (dif > 0)
					{
						if (DeckVariations[apt].DeckLengths[ideckSub] >= dif-.001)
						{
							DeckVariations[apt].DeckLengths[ideckSub] -= dif;
							break;
						}

						dif -= DeckVariations[apt].DeckLengths[ideckSub];
						DeckVariations[apt].DeckLengths[ideckSub] = 0.0;
						ideckSub--;

						if (ideckSub < 0)
						{
							ideckSub = DeckVariations[apt].DeckLengths.Length - 1;
						}

						if (ideckSub == adeck)
						{	//we came full circle
							break;
						}
					}
				}
			}
			else
			{
				int ideckSub = adeck + 1;
				if (ideckSub >= DeckVariations[apt].DeckLengths.Length)
				{
					ideckSub = 0;
				}
				if (dif < 0)
				{
					DeckVariations[apt].DeckLengths[adeck] = alen;

					DeckVariations[apt].DeckLengths[ideckSub] += -dif;
				}
				else
				{
					DeckVariations[apt].DeckLengths[adeck] = alen;

					while (dif > 0)
					{
						if (DeckVariations[apt].DeckLengths[ideckSub] >= dif-.001)
						{
							DeckVariations[apt].DeckLengths[ideckSub] -= dif;
							break;
						}

						dif -= DeckVariations[apt].DeckLengths[ideckSub];
						DeckVariations[apt].DeckLengths[ideckSub] = 0.0;
						ideckSub++;

						if (ideckSub >= DeckVariations[apt].DeckLengths.Length)
						{
							ideckSub = 0;
						}

						if (ideckSub == adeck)
						{	//we came full circle
							break;
						}
					}
				}
			}
			// Update hole at the end. Stop recursion
			UpdateLoading();
		}

		/// <summary>
		/// Get the table element data for one loading scheme range
		/// </summary>
		/// <returns>An array of SchemeDeckDataItem</returns>
		public SchemeDeckDataItem[] GetTableData()
		{
			var retval = new List<SchemeDeckDataItem>();

			for (int j = 0; j < NumDecks; j++)
			{
				var vals = new double[DeckVariations.Count];

				for (int i = 0; i < DeckVariations.Count; i++)
				{
					vals[i] = DeckVariations[i].DeckLengths[j];
				}

				// Decks are numbered in reverse, so index 0 gets the number NumDecks.
				var resItem = new SchemeDeckDataItem(NumDecks - j, Loading.Decks[j], vals);
				retval.Add(resItem);
			}
			return retval.ToArray();
		}

		/// <summary>
		/// Delete a variation point and its record in the loading (intermediate points only)
		/// </summary>
		/// <param name="ipt"></param>
		public void DeletePoint(int ipt)
		{
			// cant delete the end points
			if (ipt < 1 || ipt > DeckVariations.Count - 2)
			{
				return;
			}

			// End records cannot be deleted. Depth bounds depend on them.
			DeckVariations.RemoveAt(ipt);
		}

		#endregion Private Methods

		#region Implemenation of ICloneable, IXmlSerializable

		public XmlSchema GetSchema()
		{
			throw new NotImplementedException();
		}

		public void ReadXml(XmlReader reader)
		{
			XmlExtendedReader ext = reader as XmlExtendedReader;

			// The read order must match WriteXml. _SchemeAlternate is not stored and is not
			// restored here.
			_Loading = (HoleLoading)ext.ReadObjectValue("Loading");
			StartDepth = ext.ReadDouble("StartDepth");
			EndDepth = ext.ReadDouble("EndDepth");
			ext.ReadList("DeckVariations", DeckVariations);
		}

		public void WriteXml(XmlWriter writer)
		{
			XmlExtendedWriter ext = writer as XmlExtendedWriter;

			ext.WriteValue("Loading", _Loading);
			ext.WriteValue("StartDepth", StartDepth);
			ext.WriteValue("EndDepth", EndDepth);
			ext.WriteList("DeckVariations", DeckVariations);
		}

		public object Clone()
		{
			var lsr = new LoadingSchemeRange();
			lsr.AssignData(this, AssignDataType.Clone);
			return lsr;
		}

		public void AssignData(Object anObj, AssignDataType assignType)
		{
			var lsr = anObj as LoadingSchemeRange;
			if (lsr == null)
			{
				throw new ArgumentException("Attempted AssignData from non LoadingSchemeRange object");
			}

			// This goes through the Loading setter, so the current records are resized and the
			// loading is refreshed before DeckVariations is replaced. The clone shares
			// _SchemeAlternate with its source.
			Loading = (HoleLoading)lsr.Loading.Clone();
			StartDepth = lsr.StartDepth;
			EndDepth = lsr.EndDepth;
			DeckVariations = CalnozaUtils.DeepCloneList(lsr.DeckVariations);
			_SchemeAlternate = lsr._SchemeAlternate;
		}

		public void Link()
		{
			throw new NotImplementedException();
		}

		public void Unlink()
		{
			throw new NotImplementedException();
		}

		public void MarkEdit()
		{
			throw new NotImplementedException();
		}

		public void Invalidate(UndoOperationType utype)
		{
			throw new NotImplementedException();
		}

		public int UndoSize()
		{
			throw new NotImplementedException();
		}
		#endregion Implementation of ICloneable and IUndoDataObject
	}

	#endregion Scheme Classes
}
