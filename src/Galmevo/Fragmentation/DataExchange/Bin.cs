namespace Galmevo.Fragmentation.DataExchange
{
    /// <summary>
    /// A sieve bin
    /// </summary>
    public sealed class Bin
    {
        /// <summary>
        /// The sieve bin size
        /// </summary>
        private readonly double size;

        /// <summary>
        /// The sieve percentage passing
        /// </summary>
        private readonly double percentPassing;

        /// <summary>
        /// Initialises a new instance of the <see cref="Bin"/> class.
        /// </summary>
        /// <param name="size">The sieve bin size.</param>
        /// <param name="percentPassing">The sieve percentage passing.</param>
        public Bin(double size, double percentPassing)
        {
            // No range check is made; size and percentage passing are stored exactly as given, so
            // values outside 0 to 100 are kept unchanged.
            this.size = size;
            this.percentPassing = percentPassing;
        }

        /// <summary>
        /// Gets the sieve bin size.
        /// </summary>
        /// <value>The sieve bin size.</value>
        public double Size 
        { 
            // Immutable once built; the serializer writes this value to the Size element.
            get { return size; } 
        }

        /// <summary>
        /// Gets the sieve bin percent passing.
        /// </summary>
        /// <value>The sieve bin percent passing.</value>
        public double PercentPassing 
        { 
            get { return percentPassing; } 
        }
    }
}
