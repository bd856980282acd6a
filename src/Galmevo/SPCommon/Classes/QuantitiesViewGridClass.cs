/*
 * Describes one row of a quantities grid, holding display text for each column and matching
 * numeric values for design, updated and actual figures. By default, rows sort by product name
 * through CompareTo. QuantitiesInitGridClassComparer instead groups rows by a category score
 * derived from the row's resource. Within a group it orders rows by resource-specific measures
 * such as unit length, nominal sizes or pack weight.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Galmevo.RMLibrary;
using static Galmevo.RMLibrary.RMConsumption;

namespace Galmevo.SPCommon.Classes
{
	public class QuantitiesViewGridClass : IComparable
	{
		#region Public Members

		public string ProductName { get; set; }

		public string Delay { get; set; }

		public string ProductLength { get; set; }

		public string DesignCount { get; set; }

		public string DesignLength { get; set; }

		public string UpdatedCount { get; set; }

		public string UpdatedLength { get; set; }

		public string ActualCount { get; set; }

		public string ActualLength { get; set; }

		public string DesignChargeWeight { get; set; }

		public string UpdatedChargeWeight { get; set; }

		public string ActualChargeWeight { get; set; }

		public string Density { get; set; }

		public string Dimensions { get; set; }

		public string DesignVolume { get; set; }

		public string UpdatedVolume { get; set; }

		public string ActualVolume { get; set; }

		public int SwatchIndex { get; set; }

		/// <summary>
		/// USE FOR SORTING
		/// </summary>
		public BaseResource Resource { get; set; }

		/// <summary>
		/// USE FOR UPDATING VALUES DIRECLY
		/// </summary>
		public ConsumptionKey Key { get; set; }

		//Internal Numbers
		public double DesignCountQuant { get; set; }

		public double DesignLengthQuant { get; set; }

		public double UpdatedCountQuant { get; set; }

		public double UpdatedLengthQuant { get; set; }

		public double ActualCountQuant { get; set; }

		public double ActualLengthQuant { get; set; }

		public double DesignChargeWeightQuant { get; set; }

		public double UpdatedChargeWeightQuant { get; set; }

		public double ActualChargeWeightQuant { get; set; }

		public double DesignVolumeQuant { get; set; }

		public double UpdatedVolumeQuant { get; set; }

		public double ActualVolumeQuant { get; set; }

		#endregion

		#region Public Methods

		/// <summary>
		/// Comparer for default implementation of IComparable, by product name.
		/// </summary>
		public int CompareTo(Object obj)
		{
			// obj must be a QuantitiesViewGridClass and this row's ProductName must be non-null;
			// otherwise the cast or the call throws.
			return this.ProductName.CompareTo(((QuantitiesViewGridClass)obj).ProductName);
		}

		#endregion
	}

	/// <summary>
	/// Null rows sort before all others, and two nulls compare equal.
	/// </summary>
	public class QuantitiesInitGridClassComparer : IComparer<QuantitiesViewGridClass>
	{
		public int Compare(QuantitiesViewGridClass x, QuantitiesViewGridClass y)
		{
			if (x == null) return y == null ? 0 : (-1);
			else if (y == null) return 1;

			var xScore = Score(x.Resource);
			var yScore = Score(y.Resource);

			// Lower scores come first, so electronic delays (10) precede explosives (20), shock
			// tube (30), connectors (40 to 45), kits (80) and unrecognised resources (99).
			if (xScore != yScore)
				return xScore.CompareTo(yScore);

			// The casts below hold only because Score gives 20 solely to ExplResource and the
			// other tie-broken scores solely to ISResource. Any change to Score must keep that
			// pairing.
			switch (xScore)
			{
				case 10: // Electronic
					return ((ISResource)x.Resource).UnitLength.CompareTo(((ISResource)y.Resource).UnitLength);

				case 11:
				case 13:
				case 30:
					{
						var c = ((ISResource)x.Resource).Nom1.CompareTo(((ISResource)y.Resource).Nom1);
						if (c != 0)
							return c;

						return ((ISResource)x.Resource).UnitLength.CompareTo(((ISResource)y.Resource).UnitLength);
					}
				// Orders by Nom1, then by Nom2 when Nom1 ties, and then by UnitLength.
				case 12:
					{
						var c = ((ISResource)x.Resource).Nom1.CompareTo(((ISResource)y.Resource).Nom1);
						if (c == 0)
							c = ((ISResource)x.Resource).Nom2.CompareTo(((ISResource)y.Resource).Nom2);

						if (c != 0)
							return c;

						return ((ISResource)x.Resource).UnitLength.CompareTo(((ISResource)y.Resource).UnitLength);
					}
				case 20: // Explosive
					return (((ExplResource)x.Resource).PackWght.CompareTo(((ExplResource)y.Resource).PackWght));

				case 31:
					return ((ISResource)x.Resource).Nom1.CompareTo(((ISResource)y.Resource).Nom1);

				case 40:
				case 41:
				case 42:
				case 43:
				case 44:
				case 45:
				case 80:
					// Connector and kit rows within one group compare equal, which leaves their
					// relative order to the sort in use.
					return 0;
			}

			return 0;
		}

		private static int Score(BaseResource res)
		{
			// ExplResource is tested first, so a resource of that type always scores 20.
			var explRes = res as ExplResource;
			if (explRes != null)
			{
				return 20;
			}

			var surfaceRes = res as ISResource;
			if (surfaceRes != null)
			{
				switch (surfaceRes.TieType)
				{
					//            SS_DLAY_ELECT	= 13,		// Electronic Delays
					case 13: return 10;

					//            SS_DLAY_MS		= 3,		// MS Delays
					case 3: return 11;

					//            SS_DLAY_LP		= 2,		// LP Delays
					case 2: return 12;

					//            SS_DLAY_DLAY	= 4,		// Surface Delay
					case 4: return 13;

					//            SS_DLAY_TUBE		= 1,		// Shock Tube
					case 1: return 30;

					//            SS_DLAY_TXL		= 9,		// Linear Tube
					case 9: return 31;

					//            SS_POST_SIMPLE	= 5,		// Smple Connector
					case 5: return 40;

					//            SS_POST_ADAP		= 8,		// Adaptor
					case 8: return 41;

					//            SS_POST_CLIFF	= 10,		// Clip
					case 10: return 42;

					//            SS_POST_KNOT		= 11,		// Knot
					case 11: return 43;

					//            SS_POST_TIE		= 12,		// Other
					case 12: return 44;

					//            SS_POST_ACC		= 14,		// Additional Deoice
					case 14: return 45;

					//            SS_DEVI_KIT      = 15,		// Kit
					case 15: return 80;
				}
			}

			// Anything that is neither an ExplResource nor an ISResource with a listed TieType,
			// including null, scores 99 and sorts last.
			return 99;
		}
	}

}
