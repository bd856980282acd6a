/*
 * Lists, as strings, the names of the properties that are in conflict.
 */
using System.Collections.Generic;

namespace Cosmos.Security.Contracts
{
	public class PropertyConflictResponse
	{
		public List<string> Properties { get; set; }
	}
}
