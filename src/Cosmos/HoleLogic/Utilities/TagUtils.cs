using System.Collections.Generic;
using System.Linq;
using Cosmos.HoleLogic.Abstractions;
using Microsoft.Extensions.Logging;

namespace Cosmos.HoleLogic.Utilities
{
	/// <summary>
	/// Provides tag utility functions.
	/// </summary>
	public static class TagUtils
	{
		/// <summary>
		/// Logs the tags that are to be added to a processed hole based on its Id, Name and resulting List of Tags.  Will
		/// always log at Debug severity.
		/// </summary>
		/// <typeparam name="T">The type of the calling class that is being logged.</typeparam>
		/// <param name="logger">The logger.</param>
		/// <param name="processedHole">The processed hole that contains the list of tags to add to it.</param>
		/// <param name="existingTags">A list of tags already on the processed hole.</param>
		public static void LogAddedTags<T>(ILogger logger, ProcessedHole processedHole, List<string> existingTags)
		{
			// Except also removes duplicates, so a tag listed twice appears once; sorting keeps
			// the line stable between runs.
			var sortedTags = ((IEnumerable<string>)processedHole.Tags).Except(existingTags).OrderBy(x => x).ToList();

			// Only the short type name of T is written, not its namespace.
			logger.LogDebug($"{typeof(T).Name} - Tags [{string.Join(",", sortedTags)}] applied to hole '{processedHole.Name}' ({processedHole.Id}).");
		}
	}
}
