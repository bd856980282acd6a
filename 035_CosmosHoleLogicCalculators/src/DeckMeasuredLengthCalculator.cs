/*
 * Gives a deck's measured length and whether it was inferred. A deck marked not loaded gives zero.
 * Otherwise a loaded-not-measured length is used and flagged as inferred. Otherwise length is
 * returned only when horizon is exactly zero (a null horizon fails), else null.
 */
namespace Cosmos.HoleLogic.Calculators
{
    public class DeckMeasuredLengthCalculator
    {
        public virtual decimal? Calculate(out bool isInferred,decimal? horizon,decimal? length,decimal? loadedNotMeasuredLength,  bool? notLoaded)
        {
            isInferred = false;
            if (notLoaded.GetValueOrDefault())
            {
                return decimal.Zero;
            }

            if (loadedNotMeasuredLength.HasValue)
            {
                isInferred = true;
                return loadedNotMeasuredLength;
            }

            return length.HasValue && horizon == 0
                ? length
                : default;
        }
    }
}
