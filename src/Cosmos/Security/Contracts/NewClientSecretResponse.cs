/*
 * Pairs a client secret's Guid id with its secret text.
 */
using System;

namespace Cosmos.Security.Contracts
{
	public class NewClientSecretResponse
	{
		public Guid Id { get; set; }
		public string Secret { get; set; }
	}
}
