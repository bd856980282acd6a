/*
 * Describes an initiator product variant with its name, IsEbs flag, delay, surface delay, length
 * and a deleted flag.
 */
using System;

namespace Cosmos.HoleLogic.Abstractions
{
	public class InitiatorProduct
	{
		public Guid ProductId { get; set; }
		public Guid VariantId { get; set; }
		public string Name { get; set; }
		public bool IsEbs { get; set; }
		public int Delay { get; set; }
		public int SurfaceDelay { get; set; }
		public decimal Length { get; set; }

		public bool IsDeleted { get; set; }
	}
}
