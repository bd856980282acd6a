namespace Galmevo.Fragmentation.DataExchange
{
    /// <summary>
    /// Represents a Rosin-Rammler fit
    /// </summary>
    public sealed class RosinRammlerFit
    {
        /// <summary>
        /// The mean size
        /// </summary>
        private readonly double xc;

        /// <summary>
        /// The uniformity index
        /// </summary>
        private readonly double n;

        /// <summary>
        /// Initialises a new instance of the <see cref="RosinRammlerFit"/> class.
        /// </summary>
        /// <param name="xc">The mean size.</param>
        /// <param name="n">The uniformity index</param>
        public RosinRammlerFit(double xc, double n)
        {
            // The values are stored without validation and written to the XML elements "Xc" and
            // "n".
            this.xc = xc;
            this.n = n;
        }

        /// <summary>
        /// Gets the mean size.
        /// </summary>
        /// <value>The mean size.</value>
        public double Xc 
        { 
            get { return xc; } 
        }
    
        /// <summary>
        /// Gets the uniformity index.
        /// </summary>
        /// <value>The uniformity index.</value>
        public double N 
        { 
            // On read this comes from the lower-case element "n", so renaming that element breaks
            // compatibility with existing files.
            get { return n; } 
        }
    }
}
