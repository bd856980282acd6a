/*
 * Supplies the numeric routines of a Monte Carlo model: point distances and arrival times over a
 * linked network of nodes, random scattering of delays and weights, FFT-based convolution, Hilbert
 * transform and spectrum estimation, a heap sort that carries companion arrays, and helpers that
 * format text and add zip entries. Instance methods draw from one shared Randomiser and pass a
 * caller-held IDUM seed by reference, so results depend on call order. DISTS fills the distance
 * table PATTDEL reads, and CONVLV, FHILB and SPCTRM build on realft and four1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace MonteCarloLib
{
    public class Common
    {
        #region Properties

        Randomiser _Randomiser;

        #endregion

        #region Constructors

        public Common(Randomiser randomiser)
        {
            this._Randomiser = randomiser;
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Writes one tab-separated line per sample: time j*dt/1000, the three components and their
        /// magnitude; j 5 and dt 2 give time 0.010000.
        /// </summary>
        public static string WriteArray(double[] longitudinal, double[] transverse, double[] vertical, int numElements, double dt)
        {
            StringBuilder sb = new StringBuilder();
            for (int j = 0; j < numElements; j++)
            {
                double t = j * dt / 1000.0;
                double tot = Math.Sqrt(longitudinal[j] * longitudinal[j]
                   + transverse[j] * transverse[j]
                   + vertical[j] * vertical[j]);
                sb.AppendLine(String.Format("{0:f6}\t{1:f7}\t{2:f7}\t{3:f7}\t{4:f7}", t,
                   longitudinal[j], transverse[j], vertical[j], tot));
            }

            return sb.ToString();
        }

        public static void AddStreamToZip(string filename, string name, string s)
        {
            // Opens the archive when the file exists, otherwise starts one, and saves to the same
            // path, so repeated calls collect entries in one file; ASCII encoding turns non-ASCII
            // characters into '?', and a threshold of -1 turns off parallel deflate.
            using (Ionic.Zip.ZipFile zipFile = File.Exists(filename) ? new Ionic.Zip.ZipFile(filename) : new Ionic.Zip.ZipFile())
            {
                zipFile.AddEntry(name, s, Encoding.ASCII);
                zipFile.ParallelDeflateThreshold = -1;
                zipFile.Save(filename);
                zipFile.Dispose();
            }
        }

        public static void AddStreamToZip(string filename, string name, Stream stream)
        {
            using (Ionic.Zip.ZipFile zipFile = File.Exists(filename) ? new Ionic.Zip.ZipFile(filename) : new Ionic.Zip.ZipFile())
            {
                zipFile.AddEntry(name, stream);
                zipFile.ParallelDeflateThreshold = -1;
                zipFile.Save(filename);
                zipFile.Dispose();
            }
        }

        /// <summary>
        /// Zeroes DIS, then sets DIS[n, kidi] to the straight-line distance from (_XM, _YM, _ZM) to
        /// each of node n's NDIH[n] points, so unused slots stay zero. Offsets 3, 4 and 12 give a
        /// distance of 13.
        /// </summary>
        public static void DISTS(double[,] DIS, BaseBParams bParams, LinkedList linkedList)
        {
            for (int i = 0; i < DIS.GetLength(0); i++)
            {
                for (int j = 0; j < DIS.GetLength(1); j++)
                {
                    DIS[i, j] = 0;
                }
            }

            for (int n = 0; n < bParams._NHOLE; n++)
            {
                double ndi = linkedList._NDIH[n];
                if (ndi != 0)
                {
                    for (int kidi = 0; kidi < ndi; kidi++)
                    {
                        double dx = bParams._XM - linkedList._XD[n, kidi];
                        double dy = bParams._YM - linkedList._YD[n, kidi];
                        double dz = bParams._ZM - linkedList._ZD[n, kidi];
                        DIS[n, kidi] = Math.Sqrt(dx * dx + dy * dy + dz * dz);
                    }
                }
            }
        }

        /// <summary>
        /// Times every element of every node reachable from _LEADIN. Node times in timsc add link
        /// delays along the path from _LEADIN, which sits at zero; an element's time is its node
        /// time plus travel time 1000*DIS/_VP plus its own delay, so DIS 50 and _VP 5000 add 10.
        /// timsc is sized MHOLE, so node numbers must stay below it.
        /// </summary>
        public void PATTDEL(double[,] TIM, LinkedList linkedList, double[,] DIS, BaseBParams bParams, ref int IDUM)
        {
            int MHOLE = 10000;
            double[] timsc = new double[MHOLE];
            double eps = 1e-4;

            if (MHOLE < bParams._NDECK)
            {
                throw new Exception("MMHOLE IS LESS THAN No OF DECKS");
            }

            // TIMSC(1:MHOLE)
            for (int i = 0; i < timsc.Length; i++)
            {
                timsc[i] = 0;
            }

            // TIM(:,:)
            for (int i = 0; i < TIM.GetLength(0); i++)
            {
                for (int j = 0; j < TIM.GetLength(1); j++)
                {
                    TIM[i,j] = 0;
                }
            }

            // NV(1:MHOLE)
            Stack<int> stack = new Stack<int>();
            // _LEADIN is pushed so its links are expanded first; its own elements are timed just
            // below, before the loop.
            stack.Push(linkedList._LEADIN);
              
            // 1ST TAKE LEADIN

            int subNode = linkedList._LEADIN;
            
            // DIHEDRAL ANGLES LED DIRECTLY FROM SUBNODE
            // SUPPOSE THEY ARE ALL LED FROM LEADIN

            int ndi = linkedList._NDIH[subNode];
                  
            for (int kidi = 0; kidi < ndi; kidi++)
            {
                double velp = 1000 * DIS[subNode, kidi] / bParams._VP;

                // GET ADDITIONAL DELAY REPRESENTING REST OF DIHEDRAL
                double dtot = linkedList._DELMIH[subNode, kidi];

                // SCATTER THIS DELAY IF JSCAT=1
                double temp = dtot;
                // Delays at or below eps are used unscattered, which keeps cv from dividing by a
                // near-zero mean; cv is standard deviation over mean, so mean 10 and spread 2 give
                // 0.2.
                if (temp > eps)
                {
                    double cv = linkedList._SDIH[subNode, kidi] / dtot;
                    if (bParams._JSCAT == 1)
                    {
                        TIMSCAT(out temp, dtot, cv, ref IDUM);
                    }
                }

                // Time sequence for this element
                TIM[subNode, kidi] = velp + temp;

            }
            
            // 2ND LOOKS AT SUBNODES
            do
            {
                // Each popped node passes its time to its link targets, which are then pushed.
                // Links are expected to form a tree from _LEADIN: a node reached twice is retimed
                // from the later parent, and a cycle keeps the stack from emptying.
                subNode = stack.Pop();

                // LOOKAT LIST CONNECTIONS TO SUBNODE NV(N)

                for (int i = 0; i < linkedList._NLINKS[subNode]; i++)
                {
                    int node = linkedList._LINK[subNode, i];
                    double tt = linkedList._DELMS[subNode, i];

                    // SCATTER DELAY
                    double temp = tt;
                    if (temp > eps)
                    {
                        double cv = linkedList._SDS[subNode, i] / tt;
                        temp = tt;
                        if (bParams._JSCAT == 1)
                        {
                            TIMSCAT(out temp, tt, cv, ref IDUM);
                        }
                    }

                    // TIME TO REACH NODE NVI
                    timsc[node] = timsc[subNode] + temp;

                    // Dihedral angles
                    ndi = linkedList._NDIH[node];
                    for (int kidi = 0; kidi < ndi; kidi++)
                    {
                        double velp = 1000 * DIS[node, kidi] / bParams._VP;

                        // GET ADDITIONAL DELAY REPRESENTING REST OF DIHEDRAL
                        tt = linkedList._DELMIH[node, kidi];

                        // SCATTER THIS DELAY IF JSCAT=1
                        temp = tt;
                        if (temp > eps)
                        {
                            double cv = linkedList._SDIH[node, kidi] / tt;
                            temp = tt;
                            if (bParams._JSCAT == 1)
                            {
                                TIMSCAT(out temp, tt, cv, ref IDUM);
                            }
                        }

                        // Time sequence for this element
                        TIM[node, kidi] = timsc[node] + velp + temp;

                    }

                    // Add to stack
                    stack.Push(linkedList._LINK[subNode, i]);
                }
            }
            while (stack.Count > 0);
        }

        /// <summary>
        /// TIM1 is expected in ascending order, since its first and last values bound the span.
        /// NSEQ counts DT steps from zero to TMAX inclusive: TMAX 25 and DT 2 give floor(12.5) + 1
        /// = 13.
        /// </summary>
        public static void SEQPTS(double[] TIM1, double[] WT1, out double TMIN, double DT, out int NSEQ, int NDECK, int JTIMWT, int NBL, List<TimeWeightsResult> output)
        {
            TMIN = TIM1[0];
            double TMAX = TIM1[NDECK - 1];

            // WRITE SOURCE TIMES AND WEIGHTS(TIM,WT)
            if (JTIMWT != 0 && NBL == 0)
            {
                // The list is replaced only when JTIMWT is non-zero and NBL is zero; otherwise it
                // is left as it was.
                output.Clear();
                for (int j = 0; j < NDECK; j++)
                {
                    output.Add(new TimeWeightsResult(){
                        _Time = TIM1[j],
                        _Weight = WT1[j]
                    });
                }
            }

            // Number of sequence points
            double xxx = TMAX / DT;
            NSEQ = Convert.ToInt32(Math.Floor(xxx));
            NSEQ += 1;
        }

        /// <summary>
        /// Returns FMU*(1 + CV*y) for a normal deviate y: FMU 10, CV 0.2 and y 1.5 give 13. With a
        /// positive FMU, the result falls below zero when CV*y &lt; -1.
        /// </summary>
        public void TIMSCAT(out double TIM, double FMU, double CV, ref int IDUM)
        {
            double y = Randomiser.RANDNORM(this._Randomiser.RAN2(ref IDUM));
            TIM = FMU * (1 + CV * y);
        }

        /// <summary>
        /// Multiplies each of the first _NDECK weights by 1 + _COV*x for a fresh normal x. The
        /// factor is floored at 0.2 so no weight vanishes or flips sign: _COV 0.3 and x -3 give
        /// 0.1, which is raised to 0.2.
        /// </summary>
        public void WTSCAT(double[] WT1, BaseBParams bParams, ref int IDUM)
        {
            for (int j = 0; j < bParams._NDECK; j++)
            {
                // CHANGE WEIGHTS BY COV ABOUT 1
                double x = Randomiser.RANDNORM(this._Randomiser.RAN2(ref IDUM));
                double wf = 1 + bParams._COV * x;
                if (wf < 0.2)
                {
                    wf = 0.2;
                }
                WT1[j] *= wf;
            }
        }

        /// <summary>
        /// RAN2 lies in (0, 1), so each value starts in (-1, 1). All NPTS values are then
        /// multiplied by sqrt(NPTS/3)/SF, where SF is their sum of squares, so NPTS 3 gives a
        /// factor of 1/SF.
        /// </summary>
        public void RNSOURCE(double[] RNS, int NPTS, ref int IDUM)
        {
            double SF = 0;
            for (int i = 0; i < NPTS; i++)
            {
                RNS[i] = 0;
                double xr = this._Randomiser.RAN2(ref IDUM);
                double xa = 2 * xr - 1;
                SF = SF + xa * xa;
                RNS[i] = xa;
            }
            double yy = Math.Sqrt(NPTS / 3.0);
            for (int i = 0; i < NPTS; i++)
            {
                RNS[i] *= yy / SF;
            }
        }

        /// <summary>
        /// Convolves (isign 1) or deconvolves (isign -1) the first n values of data with a response
        /// of m values, writing into a new ans and leaving data untouched. Both spectra come from
        /// realft, are multiplied or divided, and go back through the inverse realft, whose n/2
        /// gain the division by no2 removes. Other isign values throw.
        /// </summary>
        public static void CONVLV(double[] data, int n, double[] respns, int m, int isign, out double[] ans)
        {
            double[] respt = new double[n];
            respt[0] = respns[0];

            // Put response in array of length n.
            // Zero pad then wrap around
            for (int i = 1; i < (m + 1) / 2; i++)
            {
                respt[i] = respns[i];
                respt[n - i] = respns[m - i];
            }

            for (int i = (m + 1) / 2; i < n - (m - 1) / 2; i++)
            {
                respt[i] = 0.0;
            }

            // FFT both arrays
            ans = new double[n];
            for (int i = 0; i < n; i++)
            {
                ans[i] = data[i];
            }

            realft(ans, n, 1);
            realft(respt, n, 1);
            double no2 = n / 2;
            if (isign == 1)
            {
                // Packed spectra hold DC in slot 0, the real Nyquist term in slot 1 and (re, im)
                // pairs from slot 2 on. Pairs therefore multiply as complex numbers, and the two
                // end terms are handled separately.
                for (int i = 2; i < n; i += 2)
                {
                    double temp = ans[i];
                    ans[i] = (ans[i] * respt[i] - ans[i + 1] * respt[i + 1]) / no2;
                    ans[i + 1] = (ans[i + 1] * respt[i] + temp * respt[i + 1]) / no2;
                }

                ans[0] = ans[0] * respt[0] / no2;
                ans[1] = ans[1] * respt[1] / no2;
            }
            else if (isign == -1)
            {
                for (int i = 2; i < n; i += 2)
                {
                    // Complex division (a+ib)/(c+id) is computed as (a+ib)(c-id)/den. A zero
                    // response at any frequency cannot be divided out, so it throws.
                    double den = respt[i] * respt[i] + respt[i + 1] * respt[i + 1];
                    if (den == 0.0)
                    {
                        throw new Exception("deconvolving at response zero in convlv");
                    }

                    double temp = ans[i];
                    ans[i] = (ans[i] * respt[i] + ans[i + 1] * respt[i + 1]) / den / no2;
                    ans[i + 1] = (ans[i + 1] * respt[i] - temp * respt[i + 1]) / den / no2;
                }

                if (respt[0] == 0.0 || respt[1] == 0.0)
                {
                    throw new Exception("deconvolving at response zero in convlv");
                }

                ans[0] = ans[0] / respt[0] / no2;
                ans[1] = ans[1] / respt[1] / no2;
            }
            else
            {
                throw new Exception("no meaning for isign in convlv");
            }

            realft(ans, n, -1);
        }

        /// <summary>
        /// Transforms two real series with one complex FFT, using data1 as the real parts and data2
        /// as the imaginary parts. The two spectra are then separated by conjugate symmetry into
        /// interleaved arrays of length 2n.
        /// </summary>
        public static void twofft(double[] data1, double[] data2, out double[] fft1, out double[] fft2, int n)
        {
            fft1 = new double[2 * n];
            fft2 = new double[2 * n];

            int n2 = n + n;
            int n2p3 = 1 + n2;

            for (int j = 0; j < n; j++)
            {
                int j2 = j * 2;
                fft1[j2] = data1[j];
                fft1[j2 + 1] = data2[j];
            }
            four1(fft1, n, 1);
            // The imaginary part of the combined DC term is data2's DC term, so it moves to fft2
            // and both DC imaginary slots are cleared.
            fft2[0] = fft1[1];
            fft1[1] = 0.0;

            fft2[1] = 0.0;
            for (int j = 2; j <= n; j += 2)
            {
                double rep = 0.5 * (fft1[j] + fft1[n2 - j]);
                double rem = 0.5 * (fft1[j] - fft1[n2 - j]);
                double aip = 0.5 * (fft1[j + 1] + fft1[n2p3 - j]);
                double aim = 0.5 * (fft1[j + 1] - fft1[n2p3 - j]);

                fft1[j] = rep;
                fft1[j + 1] = aim;
                fft1[n2 - j] = rep;
                fft1[n2p3 - j] = -aim;
                fft2[j] = aip;
                fft2[j + 1] = -rem;
                fft2[n2 - j] = aip;
                fft2[n2p3 - j] = rem;
            }
        }

        /// <summary>
        /// Forward (isign 1) views the n reals as n/2 complex points, runs four1, then untangles
        /// the result into the packed half spectrum, with DC in data[0] and Nyquist in data[1]. Any
        /// other isign reverses the steps, calling four1 last, and yields n/2 times the original,
        /// which callers scale away.
        /// </summary>
        public static void realft(double[] data, int n, int isign)
        {
            double theta = 2.0 * Math.PI / n;
            double c1 = 0.5;
            double c2 = 0;

            if (isign == 1)
            {
                c2 = -0.5;
                four1(data, n / 2, 1);
            }
            else
            {
                c2 = 0.5;
                theta = -theta;
            }

            // wpr is cos(theta) - 1 written as -2 sin^2(theta/2) to keep precision. The recurrence
            // at the loop end rotates (wr, wi) by theta each step instead of calling the trig
            // functions again.
            double wpr = -2.0 * Math.Pow(Math.Sin(0.5 * theta), 2.0);
            double wpi = Math.Sin(theta);
            double wr = 1.0 + wpr;
            double wi = wpi;
            int n2p3 = n + 3;
            for (int i = 2; i <= n / 4; i++)
            {
                int i1, i2, i3, i4;
                i1 = 2 * i - 1;
                i2 = 1 + i1;
                i3 = n2p3 - i2;
                i4 = 1 + i3;

                double h1r = c1 * (data[i1 - 1] + data[i3 - 1]);
                double h1i = c1 * (data[i2 - 1] - data[i4 - 1]);
                double h2r = -c2 * (data[i2 - 1] + data[i4 - 1]);
                double h2i = c2 * (data[i1 - 1] - data[i3 - 1]);
                data[i1 - 1] = h1r + wr * h2r - wi * h2i;
                data[i2 - 1] = h1i + wr * h2i + wi * h2r;
                data[i3 - 1] = h1r - wr * h2r + wi * h2i;
                data[i4 - 1] = -h1i + wr * h2i + wi * h2r;

                double wtemp = wr;
                wr = wtemp * wpr - wi * wpi + wr;
                wi = wi * wpr + wtemp * wpi + wi;
            }

            if (isign == 1)
            {
                double h1r = data[0];
                data[0] = h1r + data[1];
                data[1] = h1r - data[1];
            }
            else
            {
                double h1r = data[0];
                data[0] = c1 * (h1r + data[1]);
                data[1] = c1 * (h1r - data[1]);
                four1(data, n / 2, -1);
            }
        }

        /// <summary>
        /// Hilbert transform: each packed frequency pair (re, im) above DC is rotated to (-im, re),
        /// the DC and Nyquist slots are cleared, and the result is inverted. HWAVE must hold NFFT
        /// values and WAVE no more than that.
        /// </summary>
        public static void FHILB(double[] WAVE, double[] HWAVE, int NFFT)
        {
            // Entries of HWAVE past WAVE.Length keep their prior values and enter the transform as
            // padding.
            for (int i = 0; i < WAVE.Length; i++)
            {
                HWAVE[i] = WAVE[i];
            }

            realft(HWAVE, NFFT, 1);

            for (int i = 1; i < NFFT / 2; i++)
            {
                double im = HWAVE[2 * i];
                double ip = HWAVE[2 * i + 1];
                HWAVE[2 * i] = -ip;
                HWAVE[2 * i + 1] = im;
            }

            HWAVE[1] = 0;
            // Slot 0 holds the DC term, whose transform is zero.
            HWAVE[0] = 0;

            realft(HWAVE, NFFT, -1);

            // The inverse realft returns NFFT/2 times the signal, which 2/NFFT cancels.
            double fac = 2.0 / NFFT;
            for (int i = 0; i < NFFT; i++)
            {
                HWAVE[i] *= fac;
            }
        }

        /// <summary>
        /// In-place complex FFT of nn points held as interleaved (re, im) pairs. isign sets the
        /// exponent's sign and neither direction is scaled, so forward then backward returns nn
        /// times the input. Stages double the span, so nn is expected to be a power of two.
        /// </summary>
        public static void four1(double[] data, int nn, int isign)
        {
            double tempr, tempi;

            int n = 2 * nn;
            int j = 1;
            // Bit-reversal reorder using one-based positions: for nn 4, points 1 and 2 (binary 01
            // and 10) swap while points 0 and 3 stay.
            for (int i = 1; i <= n; i += 2)
            {
                if (j > i)
                {
                    tempr = data[j - 1];
                    tempi = data[j];
                    data[j - 1] = data[i - 1];
                    data[i - 1] = tempr;
                    data[j] = data[i];
                    data[i] = tempi;
                }

                int m = n / 2;
                while (m >= 2 && j > m)
                {
                    j -= m;
                    m /= 2;
                }

                j += m;
            }

            {
                int mmax = 2;
                while (n > mmax)
                {
                    int istep = 2 * mmax;
                    double theta = isign * 2 * Math.PI / mmax;
                    double wpr = -2.0 * Math.Pow(Math.Sin(0.5 * theta), 2.0);
                    double wpi = Math.Sin(theta);
                    double wr = 1.0;
                    double wi = 0.0;
                    for (int m = 1; m <= mmax; m += 2)
                    {
                        for (int i = m; i <= n; i += istep)
                        {
                            j = i + mmax;
                            tempr = wr * data[j - 1] - wi * data[j];
                            tempi = wr * data[j] + wi * data[j - 1];
                            data[j - 1] = data[i - 1] - tempr;
                            data[j] = data[i] - tempi;
                            data[i - 1] = data[i - 1] + tempr;
                            data[i] = data[i] + tempi;
                        }

                        double wtemp = wr;
                        wr = wr * wpr - wi * wpi + wr;
                        wi = wi * wpr + wtemp * wpi + wi;
                    }

                    mmax = istep;
                }
            }
        }

        /// <summary>
        /// Triangular window peaking at facm: with m 4, j 0 gives 0, j 4 gives 1 and j 6 gives 0.5.
        /// </summary>
        private static double SPCTRM_window(int j, double facm, double facp)
        {
            return 1 - Math.Abs((j - facm) * facp);
        }

        /// <summary>
        /// Averages windowed power spectra into p[0..m-1] over k passes, reading dat in chunks of
        /// m. Each pass packs two 2m-point segments that overlap by one chunk into the real and
        /// imaginary slots of window, and transforms both with one four1 call. dat needs at least
        /// (2k+1)m values and at least 4m, since window is sized from it. den sums the window's
        /// squares over every pass, times 4m.
        /// </summary>
        public static void SPCTRM(double[] p, int m, int k, double[] dat)
        {
            double[] window = new double[dat.Length];
            double[] w1 = new double[4 * dat.Length];

            int l, mm, m44, m4, mm44;

            mm = m + m;
            m44 = mm + mm;
            m4 = m44 + 1;
            mm44 = m44;

            double den = 0;
            double facm = m;
            double facp = 1.0 / m;
            double sumw = 0.0;
            for (int j = 0; j < mm; j++)
            {
                sumw += Math.Pow(SPCTRM_window(j, facm, facp), 2);
            }

            for (int j = 0; j < m; j++)
            {
                p[j] = 0;
            }
            for (int j = 0; j < m; j++)
            {
                w1[j] = dat[j];
            }

            for (int kb = 0; kb < k; kb++)
            {
                // For pass kb the real segment is chunks 2kb and 2kb+1 and the imaginary segment
                // is chunks 2kb+1 and 2kb+2, with w1 carrying over the last chunk read. m 4 and k
                // 1 give dat[0..7] and dat[4..11].
                for (int ks = 0; ks < 2; ks++)
                {
                    for (int j = 0; j < m; j++)
                    {
                        window[ks + j + j] = w1[j];
                    }

                    int moff = 2 * kb + ks + 1;
                    for (int j = 0; j < m; j++)
                    {
                        w1[j] = dat[j + moff * m];
                    }

                    int koff = ks + mm;
                    for (int j = 0; j < m; j++)
                    {
                        window[koff + j + j] = w1[j];
                    }
                }

                for (int j = 0; j < mm; j++)
                {
                    l = j + j;
                    double win = SPCTRM_window(j, facm, facp);
                    window[l] *= win;
                    window[l + 1] *= win;
                }

                four1(window, mm, 1);
                // Power at frequency j adds the squared parts at position j and at its mirrored
                // position, which together hold the power of both real segments.
                p[0] = p[0] + Math.Pow(window[0], 2) + Math.Pow(window[1], 2);
                for (int j = 1; j < m; j++)
                {
                    l = j + j;
                    p[j] = p[j] + Math.Pow(window[l], 2) + Math.Pow(window[l + 1], 2)
                      + Math.Pow(window[m4 - l], 2) + Math.Pow(window[mm44 - l], 2);
                }

                den += sumw;
            }

            den = den * mm44;
            for (int j = 0; j < m; j++)
            {
                p[j] /= den;
            }
        }

        /// <summary>
        /// Heap sort of arr into ascending order that repeats every move in each array of arrays,
        /// keeping rows aligned; each of those must be a double[] at least as long as arr. The
        /// first phase builds a max-heap, and the second swaps its top to the end and shrinks the
        /// heap, sifting the saved value and its companions (rra, rrb) down.
        /// </summary>
        public static void SortN(double[] arr, params object[] arrays)
        {
            int n = arr.Length;
            int l = n / 2;
            double rra;
            double[] rrb = new double[arrays.Length];

            while (true)
            {
                if (l > 0)
                {
                    l--;
                    rra = arr[l];
                    for (int i = 0; i < rrb.Length; i++)
                    {
                        rrb[i] = ((double[])arrays[i])[l];
                    }
                }
                else
                {
                    n--;
                    if (n == 0)
                    {
                        return;
                    }
                    rra = arr[n];
                    for (int i = 0; i < rrb.Length; i++)
                    {
                        rrb[i] = ((double[])arrays[i])[n];
                    }
                    arr[n] = arr[0];
                    for (int i = 0; i < arrays.Length; i++)
                    {
                        ((double[])arrays[i])[n] = ((double[])arrays[i])[0];
                    }
                }

                int i2 = l;
                int j = i2 * 2 + 1;
                while (j < n)
                {
                    if (j + 1 < n && arr[j + 1] > arr[j])
                    {
                        j++;
                    }

                    if (arr[j] > rra)
                    {
                        arr[i2] = arr[j];
                        for (int i = 0; i < arrays.Length; i++)
                        {
                            ((double[])arrays[i])[i2] = ((double[])arrays[i])[j];
                        }

                        i2 = j;
                        j = i2 * 2 + 1;
                    }
                    else
                    {
                        break;
                    }
                }

                arr[i2] = rra;
                for (int i = 0; i < arrays.Length; i++)
                {
                    ((double[])arrays[i])[i2] = rrb[i];
                }
            }
        }

        /// <summary>
        /// Writes one ToString line per item, each ending in a newline, as ASCII bytes; non-ASCII
        /// characters become '?' and a null item throws.
        /// </summary>
        public static byte[] ListToArray<T>(List<T> list)
        {
            StringBuilder sb = new StringBuilder();
            foreach (T i in list)
            {
                sb.AppendLine(i.ToString());
            }
            return Encoding.ASCII.GetBytes(sb.ToString());
        }

        public static string[] ListToStringArray<T>(List<T> list)
        {
            List<string> arr = new List<string>();
            foreach (T i in list)
            {
                arr.Add(i.ToString());
            }
            return arr.ToArray();
        }

        private static string[] StringToArray(string s)
        {
            List<string> list = new List<string>();
            using (StringReader sr = new StringReader(s))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    list.Add(line);
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// Null or empty input gives an empty array. Otherwise lines split on \r, \n or \r\n, and a
        /// trailing newline adds no empty entry, so three items from ListToArray come back as three
        /// strings.
        /// </summary>
        public static string[] ArrayToList(byte[] array)
        {
            if (array == null || array.Length == 0)
            {
                return new string[] { };
            }

            string s = Encoding.ASCII.GetString(array);
            return StringToArray(s);
        }

        #endregion
    }
}
