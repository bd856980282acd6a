/*
 * Describes a deck product: its type, density mode and density, an optional vertical length limit,
 * packaging size and weight, and optional calculated density data. Category flags are derived from
 * the type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Cosmos.HoleLogic.Abstractions
{
	[DebuggerDisplay("Id:{ProductId}, VId:{VariantId}, Name:{Name}, Type:{Type}, DMode:{DensityMode}")]
	public class DeckProduct
	{
        public Guid ProductId { get; set; }
		public Guid? VariantId { get; set; }

		public string Name { get; set; }

		public DeckProductType Type { get; set; }

		public DensityMode DensityMode { get; set; }

		public decimal Density { get; set; }

		/// <summary>
		/// Longest vertical height a deck of this product may have; null when there is no limit.
		/// </summary>
		public decimal? MaxVerticalChargeLength { get; set; }

		public CalculatedDensity CalculatedDensity { get; set; }

		/// <summary>
		/// Starts as an empty list on construction.
		/// </summary>
		public List<CalculatedDensityTableRow> CalculatedDensityTable { get; set; } = new List<CalculatedDensityTableRow>();

		public decimal PackageLength { get; set; }

		public decimal PackageWeight { get; set; }

		public bool IsDeleted { get; set; }

		#region Public Properties

		/// <summary>
		/// Only the Bulk and Packaged types count as explosive.
		/// </summary>
		public bool IsExplosive => this.Type == DeckProductType.Bulk || this.Type == DeckProductType.Packaged;

		/// <summary>
		/// Only Air and Stemming count as inert, so a type outside these four is neither explosive
		/// nor inert.
		/// </summary>
		public bool IsInert => this.Type == DeckProductType.Air || this.Type == DeckProductType.Stemming;

		public bool IsStemming => this.Type == DeckProductType.Stemming;

		public bool IsBulk => this.Type == DeckProductType.Bulk;

		public bool IsPackaged => this.Type == DeckProductType.Packaged;

		#endregion Public Properties
	}
}
