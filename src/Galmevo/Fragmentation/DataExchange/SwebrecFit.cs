namespace Galmevo.Fragmentation.DataExchange
{
    /// <summary>
    /// A Swebrec fit.
    /// </summary>
    public sealed class SwebrecFit
    {
        /// <summary>
        /// Maximum size.
        /// </summary>
        private readonly double xMax;

        /// <summary>
        /// Median size.
        /// </summary>
        private readonly double x50;

        /// <summary>
        /// Uniformity index.
        /// </summary>
        private readonly double b;

        /// <summary>
        /// Initialises a new instance of the <see cref="SwebrecFit"/> class.
        /// </summary>
        /// <param name="xMax">Maximum size.</param>
        /// <param name="x50">Median size.</param>
        /// <param name="b">Uniformity index.</param>
        public SwebrecFit(double xMax, double x50, double b)
        {
            // No ordering between the maximum and median sizes is enforced, so a median larger
            // than the maximum is stored as given.
            this.xMax = xMax;
            this.x50 = x50;
            this.b = b;
        }

        /// <summary>
        /// Gets the maximum size.
        /// </summary>
        /// <value>The maximum size.</value>
        public double XMax 
        { 
            get { return xMax; } 
        }
   
        /// <summary>
        /// Gets the median size.
        /// </summary>
        /// <value>The median size.</value>
        public double X50 
        { 
            get { return x50; } 
        }
    
        /// <summary>
        /// Gets the uniformity index.
        /// </summary>
        /// <value>The uniformity index.</value>
        public double B 
        { 
            // This is written to and read from the lower-case element "b", while XMax maps to
            // "Xmax"; both names must stay as they are for existing files to load.
            get { return b; } 
        }
    }
}
