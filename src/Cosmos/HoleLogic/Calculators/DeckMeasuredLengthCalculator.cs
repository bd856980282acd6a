namespace Cosmos.HoleLogic.Calculators
{
    public class DeckMeasuredLengthCalculator
    {
        // Delvis redundant API since we have (DeckMeasured.SignaledLength ?? WeightedLength) and (DeckMeasured.WeightedLength ?? SignaledLength)
        public virtual decimal? Calculate(out bool isInferred, decimal? horizon, decimal? length, decimal? loadedNotMeasuredLength, bool? notLoaded)
        {
            isInferred = false;

            // A not-loaded flag wins over every other input and gives a zero length.
            if (notLoaded == true)
            {
                return 0;
            }

            // A loaded-but-unmeasured length is used next and is marked as inferred.
            if (loadedNotMeasuredLength != null)
            {
                isInferred = true;
                return loadedNotMeasuredLength;
            }

            if (length == null)
                return null;

            // The length is accepted only when horizon is exactly zero; any other value, including
            // null, gives null.
            if (horizon == 0)
            {
                // Vertical hole this is (almost) always true
                return length;
            }

            return null;
        }
    }
}
