using System;

namespace Galmevo.BML
{
    /// <summary>
    /// This exception class should be used when an action cannot be completed
    /// because the blast decks do not match (and therefore need to be merged).
    /// </summary>
    public class DeckMismatchException : ApplicationException
    {
        /// <summary>
        /// Gets the label of the hole that did not match.
        /// </summary>
        public string HoleLabel { get; private set; }

        /// <summary>
        /// Constructs a new instance of this class with the specified hole label.
        /// </summary>
        public DeckMismatchException(string holeLabel)
        {
            // The base exception is constructed without a message, so the hole label is carried
            // only in this property.
            HoleLabel = holeLabel;
        }
    }
}
