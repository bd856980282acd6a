/*
 * Holds a 64-bit mask in which each static set owns one bit for one kind of changed data, and
 * INVLD_ALL has every bit set. Sets are combined with |, which builds a new set. They are tested
 * against each other with IsInvalid and reduced in place with Clear. Only other SPInvalidationSet
 * masks take part; any other IInvalidationSet is treated as sharing nothing.
 */
namespace Galmevo.EVLibrary
{
    /// <summary>
    /// Bit set of the data states known to the design screens; INVLD_ALL touches every one.
    /// </summary>
    public class SPInvalidationSet : IInvalidationSet
    {
        private long _Bits;

        public SPInvalidationSet(long bits)
        {
            _Bits = bits;
        }

        public long Bits => _Bits;

        public static readonly SPInvalidationSet INVLD_NONE = new SPInvalidationSet(0);
        /// <summary>
        /// Bits 0 to 19 are in use, one per set. The shifts must stay distinct for IsInvalid to
        /// tell the kinds apart.
        /// </summary>
        public static readonly SPInvalidationSet INVLD_SELECTION = new SPInvalidationSet(1L << 0);
        public static readonly SPInvalidationSet INVLD_LAYERS = new SPInvalidationSet(1L << 1);
        public static readonly SPInvalidationSet INVLD_LAYERPROPS = new SPInvalidationSet(1L << 2);
        public static readonly SPInvalidationSet INVLD_ADDDELETE = new SPInvalidationSet(1L << 3);
        public static readonly SPInvalidationSet INVLD_COORDS = new SPInvalidationSet(1L << 4);
        public static readonly SPInvalidationSet INVLD_HOLEDATA = new SPInvalidationSet(1L << 5);
        public static readonly SPInvalidationSet INVLD_TIMING = new SPInvalidationSet(1L << 6);
        public static readonly SPInvalidationSet INVLD_HOOKUP = new SPInvalidationSet(1L << 7);
        public static readonly SPInvalidationSet INVLD_COMMONDELAY = new SPInvalidationSet(1L << 8);
        public static readonly SPInvalidationSet INVLD_EBSTIMINGOBJ = new SPInvalidationSet(1L << 9);
        public static readonly SPInvalidationSet INVLD_QUANTITIES = new SPInvalidationSet(1L << 10);
        public static readonly SPInvalidationSet INVLD_INTERCEPTS = new SPInvalidationSet(1L << 11);
        public static readonly SPInvalidationSet INVLD_MARKOUT = new SPInvalidationSet(1L << 12);
        public static readonly SPInvalidationSet INVLD_MATBOUNDS = new SPInvalidationSet(1L << 13);
        public static readonly SPInvalidationSet INVLD_PROFILEDIST_CALC = new SPInvalidationSet(1L << 14);
        public static readonly SPInvalidationSet INVLD_STRATA_SURF = new SPInvalidationSet(1L << 15);
        public static readonly SPInvalidationSet INVLD_SURFACES = new SPInvalidationSet(1L << 16);
        public static readonly SPInvalidationSet INVLD_DRILLSURFACES = new SPInvalidationSet(1L << 17);
        public static readonly SPInvalidationSet INVLD_VOLUME_CALC = new SPInvalidationSet(1L << 18);
        public static readonly SPInvalidationSet INVLD_LOADORDER = new SPInvalidationSet(1L << 19);
        /// <summary>
        /// ~0L sets all 64 bits, so this set shares a bit with every set except INVLD_NONE.
        /// </summary>
        public static readonly SPInvalidationSet INVLD_ALL = new SPInvalidationSet(~0L);

        /// <summary>True when this set and the mask share a state.</summary>
        public bool IsInvalid(IInvalidationSet mask)
        {
            // Example: INVLD_LAYERS | INVLD_LAYERPROPS has bits 2 | 4 = 6. Tested against
            // INVLD_LAYERS, 6 & 2 = 2, so the result is true. INVLD_NONE is never invalid.
            return mask is SPInvalidationSet other && (_Bits & other._Bits) != 0;
        }

        /// <summary>Takes the mask's states out of this set (the set itself changes).</summary>
        public void Clear(IInvalidationSet mask)
        {
            if (mask is SPInvalidationSet other)
                _Bits &= ~other._Bits;
        }

        public static SPInvalidationSet operator |(SPInvalidationSet a, SPInvalidationSet b)
        {
            // Always returns a new set, so the static operands keep their bits.
            return new SPInvalidationSet(a._Bits | b._Bits);
        }
    }
}
