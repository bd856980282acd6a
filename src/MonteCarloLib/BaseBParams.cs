/*
 * Holds the public parameters the calculator reads, such as hole and deck counts, pass count,
 * scaled-distance coefficients and the (XM, YM, ZM) point; derived classes supply file loading and
 * saving.
 */
namespace MonteCarloLib
{
    public abstract class BaseBParams
    {
        public int _NHOLE;
        public int _NDECK;
        public int _JSCREEN;
        public int _JSCAT;
        public int _NSIM;
        public int _JR;
        public double _AW;
        public double _BW;
        public double _VP;
        public double _SP;
        public double _XM;
        public double _YM;
        public double _ZM;
        public double _COV;
        protected double _DT;
        public double _SIDE;
        public double _XCEN;
        public double _YCEN;
        public double _FU;
        public double _DFREQ;
        public int _JFILT;
        protected abstract void InternalFromFile(string workingDir);
        public abstract void ToFile(string workingDir);

        public BaseBParams() { }
        /// <summary>
        /// Calls the derived InternalFromFile before the derived constructor's own body runs.
        /// </summary>
        public BaseBParams(string workingDir)
        {
            InternalFromFile(workingDir);
        }
    }
}
