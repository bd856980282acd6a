/*
 * Produces uniform numbers in (0, 1) by combining two multiplicative congruential generators
 * through a 32-entry shuffle table, and maps uniforms to normal deviates. The table and second
 * state live in the instance, while the caller holds the first state in IDUM.
 */
using System;

namespace MonteCarloLib
{
    public class Randomiser
    {
        #region Properties

        private int RAN2_IY;
        private int RAN2_IDUM2 = 123456789;

        private const int RAN2_NTAB = 32;
        private int[] RAN2_IV = new int[RAN2_NTAB];

        #endregion

        #region Constructors

        public Randomiser()
        {
        }

        #endregion

        #region Infrastructure

        public double RAN2(ref int IDUM)
        {
            int IM1, IM2, IMM1, IA1, IA2, IQ1, IQ2, IR1, IR2, NDIV;
            double AM;
            IM1 = 2147483563;
            IM2 = 2147483399;
            AM = 1.0 / IM1;
            IMM1 = IM1 - 1;
            IA1 = 40014;
            IA2 = 40692;
            IQ1 = 53668;
            IQ2 = 52774;
            IR1 = 12211;
            IR2 = 3791;
            NDIV = 1 + IMM1 / RAN2_NTAB;
            double EPS = 1.2e-7;
            double RNMAX = 1 - EPS;

            int k;

            // A non-positive IDUM reseeds: both states start at max(-IDUM, 1), eight steps are
            // discarded and the next 32 fill the table, which nothing else fills.
            if (IDUM <= 0)
            {
                IDUM = Math.Max(-IDUM, 1);
                RAN2_IDUM2 = IDUM;

                for (int j = RAN2_NTAB + 7; j >= 0; j--)
                {
                    // Computed as IA*(IDUM - k*IQ) - k*IR so no step overflows an int, with IM
                    // added back when the result is negative.
                    k = IDUM / IQ1;
                    IDUM = IA1 * (IDUM - k * IQ1) - k * IR1;
                    if (IDUM < 0)
                    {
                        IDUM = IDUM + IM1;
                    }
                    if (j < RAN2_NTAB)
                    {
                        RAN2_IV[j] = IDUM;
                    }
                }

                RAN2_IY = RAN2_IV[0];
            }

            k = IDUM / IQ1;
            IDUM = IA1 * (IDUM - k * IQ1) - k * IR1;
            if (IDUM < 0)
            {
                IDUM += IM1;
            }

            k = RAN2_IDUM2 / IQ2;
            RAN2_IDUM2 = IA2 * (RAN2_IDUM2 - k * IQ2) - k * IR2;
            if (RAN2_IDUM2 < 0)
            {
                RAN2_IDUM2 = RAN2_IDUM2 + IM2;
            }

            // The slot comes from the previous output; its entry minus the second state becomes
            // the output, and the slot takes the first state.
            int j2 = RAN2_IY / NDIV;
            RAN2_IY = RAN2_IV[j2] - RAN2_IDUM2;
            RAN2_IV[j2] = IDUM;
            if (RAN2_IY < 1)
            {
                RAN2_IY += IMM1;
            }

            // RAN2_IY is at least 1 and the cap is below 1, so neither 0 nor 1 is returned, which
            // keeps RANDNORM's logarithms finite.
            return Math.Min(AM * RAN2_IY, RNMAX);
        }

        /// <summary>
        /// A rational function of u serves |U - 0.5| &lt; 0.42; otherwise a polynomial in log(-log
        /// p) of the smaller tail probability p is used, negated below the centre.
        /// </summary>
        public static double RANDNORM(double U)
        {
            double[] aa = new double[] { 2.50662823884, -18.61500062529, 41.39119773534, -25.44106049637 };
            double[] bb = new double[] { -8.4735109309, 23.08336743743, -21.06224101826, 3.13082909833 };
            double[] cc1 = new double[] {
            0.3374754822726147, 0.9761690190917186, 0.1607979714918209,
            0.0276438810333863, 0.0038405729373609, 0.0003951896511919,
            0.0000321767881768, 0.0000002888167364, 0.0000003960315187 };

            double u, x, y, RV;
            u = U - 0.5;

            double u1 = 0.42;

            if (Math.Abs(u) < u1)
            {
                x = u * u;
                RV = u * (((aa[3] * x + aa[2]) * x + aa[1]) * x + aa[0])
                    / ((((bb[3] * x + bb[2]) * x + bb[1]) * x + bb[0]) * x + 1.0);
                return RV;
            }
            else
            {
                x = U;
                if (u > 0) x = 1 - U;
                x = Math.Log(-Math.Log(x));
                y = cc1[0] + x * (cc1[1] + x * (cc1[2] + x * (cc1[3] + x *
                            (cc1[4] + x * (cc1[5] + x * (cc1[6] + x * (cc1[7] + x * cc1[8])))))));
                if (u < 0) y = -y;
                return y;
            }
        }

        #endregion
    }
}
