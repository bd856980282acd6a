/*
 * Runs a Monte Carlo simulation of airblast. Each pass draws firing times for the decks, turns
 * each deck's charge weight and distance into a peak pressure, and optionally applies scatter and
 * screening. It then places the peaks on a time grid and convolves that grid with a seed waveform.
 * The passes together yield per-run peaks with a running mean, time weights, a wave record with
 * envelope statistics, and a mean spectrum. Main holds the whole pipeline, and the Execute
 * overloads only load inputs and expose results; the Randomiser is handed to Common, so draws made
 * here and through _Common share one generator.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MonteCarloLib
{
    public class AirblastCalculator
    {
        /// <summary>
        /// MDECK is the second dimension of the distance and firing-time arrays, and it is passed
        /// with MLINK to every LinkedList loader.
        /// </summary>
        public static int MDECK = 10;
        public static int MLINK = 5;

        /// <summary>
        /// Caps the total deck count checked in Main, and sizes the first dimension of the
        /// firing-time array filled each pass.
        /// </summary>
        private const int MHOLE = 2000;
        private bool _FileOutput;
        /// <summary>
        /// Collects every line passed to WriteOutput; the Execute overloads return it, and
        /// SaveOutput writes it to output.txt.
        /// </summary>
        private List<string> _Output = new List<string>();
        private List<string> _TempList = new List<string>();
        private Common _Common;
        private string _WorkingDir = "";

        /// <summary>
        /// Filled by Main. The run and time-weight lists are only appended to, so a second run on
        /// the same instance adds to them; the wave and spectrum lists are cleared before they are
        /// refilled.
        /// </summary>
        public List<AirMonteResult> _MonteResults = new List<AirMonteResult>();
        public List<TimeWeightsResult> _TimeWeights = new List<TimeWeightsResult>();
        public List<MeanPsdResult> _MeanPsd = new List<MeanPsdResult>();
        public List<AirWaveResults> _WaveResults = new List<AirWaveResults>();

        private Randomiser _Randomiser = new Randomiser();

        public AirblastCalculator(string workingDir, bool fileOutput)
        {
            _WorkingDir = workingDir;
            _FileOutput = fileOutput;
            _Common = new Common(_Randomiser);
        }

        /// <summary>
        /// Reads parameters, the seed waveform and the linked list from files in the working
        /// directory, runs the simulation and writes every output line to output.txt there.
        /// </summary>
        public bool Execute()
        {
            Main(AirBParams.FromFile(_WorkingDir), AirSeedFunction.FromFile(_WorkingDir), LinkedList.FromFile(_WorkingDir, MDECK, MLINK));
            SaveOutput();
            return true;
        }

        public bool Execute(AirBParams bParams, AirSeedFunction seed, System.IO.MemoryStream linkedList, out string[] output)
        {
            // Parses the linked list from the stream with the same MDECK and MLINK limits as the
            // file loader.
            return Execute(bParams, seed, LinkedList.FromStream(linkedList, MDECK, MLINK), out output);
        }

        public bool Execute(AirBParams bParams, AirSeedFunction seed, LinkedList linkedList, out string[] output)
        {
            Main(bParams, seed, linkedList);
            output = _Output.ToArray();
            return true;
        }

        /// <summary>
        /// Uses a fresh calculator with no working directory and file output off. Any exception
        /// becomes a false return, with the message and stack trace as the two output lines and all
        /// result lists null.
        /// </summary>
        public static bool Execute(AirBParams bParams, AirSeedFunction seed, LinkedList linkedList, out string[] output, out List<AirMonteResult> monteResults, out List<TimeWeightsResult> timeWeights, out List<MeanPsdResult> meanPsd, out List<AirWaveResults> waveResults)
        {
            try
            {
                var calculator = new AirblastCalculator("", false);
                calculator.Execute(bParams, seed, linkedList, out output);
                monteResults = calculator._MonteResults;
                timeWeights = calculator._TimeWeights;
                meanPsd = calculator._MeanPsd;
                waveResults = calculator._WaveResults;
                return true;
            }
            catch (System.Exception ex)
            {
                output = new string[] { ex.Message, ex.StackTrace };
                monteResults = null;
                timeWeights = null;
                meanPsd = null;
                waveResults = null;
                return false;
            }
        }

        public void WriteOutput(string s)
        {
            _Output.Add(s);
            Console.WriteLine(s);
        }

        public void SaveOutput()
        {
            System.IO.File.WriteAllLines(System.IO.Path.Combine(_WorkingDir, "output.txt"), _Output.ToArray());
        }

        /// <summary>
        /// Repeats the seeding sequence Main uses before its simulations: one RAN2 call with zero,
        /// then the seed set to 1.
        /// </summary>
        public void InitialiseTestRandom(out int IDUM)
        {
            IDUM = 0;
            _Randomiser.RAN2(ref IDUM);
            IDUM = 1;
        }

        /// <summary>
        /// Order matters: distances come first, then the amplitude factor (it rescales the seed and
        /// lowers the COV before any pass uses them). Each pass then runs timing, peaks, scatter,
        /// sort, screening, time grid, convolution, spectrum and envelope. The averaged wave and
        /// spectrum are built last from sums gathered in the loop.
        /// </summary>
        private void Main(AirBParams bParams, AirSeedFunction seed, LinkedList linkedList)
        {
            // SPCSM receives one pass's spectrum, and SPCSH sums these over all passes for the
            // mean PSD.
            var SPCSM = new double[0x10000];
            var SPCSH = new double[0x10000];
            var RESPA = new double[0x40000];
            var RESPS = new double[0x40000];
            var WF = new double[0x40000];
            var RNS = new double[0x40000];
            var NLOSWF = 1;
            var MAXFT = 0x40000;
            // LOW starts at the top index and LL at zero, so the first pass's window replaces
            // both; after that they only widen to cover every pass's window.
            var LOW = 0x40000;
            var LL = 0;
            double S;
            double FFT2S = 0;
            var NFFTS = 0;
            var NDUR1 = 0;
            double RR;
            var DIS = new double[bParams._NHOLE, MDECK];

            WriteOutput("VERSION AIRMONTE v3.0, 20th July 2013");
            // RR is the share of each deck's energy moved into a random tail when fluctuations are
            // on; TARRAY and AMPFC split amplitudes as sqrt(1-RR) and sqrt(RR).
            RR = (bParams._JR == 0) ? 0 : 0.8;

            //HAVE A PESSIMIST IF TO CATCH TOO MANY DECKS TO BE EXPLODED
            if (bParams._NDECK > MHOLE)
            {
                throw new System.Exception("HAVE TOO MANY DECKS FOR THIS PROGRAM VERSION");
            }

            if (linkedList._NZ == 0)
            { WriteOutput("PYROTECHNIC DELAY BLAST"); }

            if (linkedList._NZ > 0)
            { WriteOutput(string.Format("THERE ARE {0:d} ZERO-TIME SURFACE DELAYS", linkedList._NZ)); }

            if (linkedList._NZ1 == 0)
            {
                WriteOutput("ELECTRONIC OR ELECTRIC DELAY BLAST");
            }

            /* ----- SECTION DIS */
            //
            // COMPUTE DISTANCES FROM EVERY DECK TO EVERY OTHER
            //
            Common.DISTS(DIS, bParams, linkedList);

            /* ----- SECTION HERE */
            WriteOutput("STARTING MONTE CARLO");

            var IDUM = 0;
            _Randomiser.RAN2(ref IDUM); IDUM = 1;

            var NSEED = seed._SA.Length;
            WriteOutput(string.Format("NUMBER OF SEED WAVEFORM POINTS: {0:d}", NSEED));
            WriteOutput(string.Format("NUMBER OF DATA POINTS: {0:d}", NSEED));
            WriteOutput(string.Format("    DT (ms) = {0:f6}", seed._DT));
            WriteOutput(string.Format("SEED AIRBLAST (Pa) = {0:f3}", seed._PEAK));

            if (bParams._JR == 0) { NDUR1 = 0; }
            // With fluctuations on, each deck's random tail is one sixteenth of the seed length by
            // integer division, e.g. 62 samples for a 1000-point seed.
            if (bParams._JR == 1) { NDUR1 = NSEED / 16; }

            // NDURSO is the length of a full convolution of two seed-length sequences. NFF is the
            // smallest power of two from 64 upward covering the tail plus that length: a
            // 1000-point seed with JR 1 gives NDURSO 1999, NALL2 2060 and NFF 4096.
            var NDURSO = 2 * NSEED - 1;
            var NALL2 = NDUR1 + NDURSO - 1;
            var NFF = 0x20;
            while (true)
            {
                NFF *= 0x02;
                if (NFF >= NALL2)
                {
                    break;
                }
            };

            if (NFF >= 0x40000)
            {
                throw new System.Exception("REDUCE No OF DATA POINTS IN SEED FUNCTIONS");
            }

            // Runs before the loop because AMPFC scales seed._SA in place and lowers bParams._COV,
            // and both feed every later pass; RESPA is filled from the unscaled seed here.
            if (bParams._JR == 1)
            {
                WriteOutput("DOING 100 PRELIMINARY SIMULATIONS TO CALCULATE AMPLITUDE FACTOR");
                WF = new double[NFF];
                RESPA = new double[NFF];
                RESINIT(seed._SA, RESPA);
                AMPFC(seed._SA, RESPA, RESPS, ref IDUM, NDURSO, NDUR1, NFF, RR, ref bParams._COV, RNS, bParams._JR);
            }

            /*  ----- SECTION HERE */
            /* instead of using gotos like the FORTRAN, we assign reused variables outside the loop
             * so that they do no need to be assigned on subsequent iterations (s=... or n=...) */
            var DP = new double[0x40000];
            var SD = new double[0x40000];
            var GE = new double[0x40000];
            var RUNM = 0D;
            var TBOOMY = new double[MHOLE, MDECK];
            for (int NSIM = 0; NSIM < bParams._NSIM; NSIM++)
            {
                _Common.PATTDEL(TBOOMY, linkedList, DIS, bParams, ref IDUM);
                double[] TBOOM1;
                double[] WT1;
                double[] DIS1;
                double[] XC;
                double[] YC;
                double[] ZC;
                TIMWTDIS(out TBOOM1, out WT1, out DIS1, TBOOMY, linkedList, DIS, out XC, out YC, out ZC, bParams);

                // Peak per deck follows a scaled-distance law, SC = D / W^(1/3) and peak = AW *
                // SC^(-BW). Example: D 100 and W 8 give SC 50; with AW 100 and BW 1 the peak is 2.
                var WEXP = 1 / 3.0;
                for (int I = 0; I < bParams._NDECK; I++)
                {
                    var PCW = WT1[I];
                    if (PCW == 0)
                    {
                        throw new System.Exception("HAVE A ZERO CHARGE WEIGHT");
                    }
                    var SC = DIS1[I] / Math.Pow(PCW, WEXP);
                    WT1[I] = bParams._AW * Math.Pow(SC, -bParams._BW);
                }

                //account for charge weight scatter
                if (bParams._COV > 0)
                {
                    _Common.WTSCAT(WT1, bParams, ref IDUM);
                }

                // Sorting by firing time keeps each deck's peak, distance and coordinates aligned.
                // TARRAY needs ascending times, and SCREEN treats lower indices as decks that
                // fired earlier.
                SORT6(TBOOM1, WT1, DIS1, XC, YC, ZC);

                var FNB = new double[bParams._NDECK];
                if (bParams._JSCREEN == 1)
                {
                    SCREEN(bParams, XC, YC, ZC, FNB, WT1, DIS1);
                }

                double TS;
                int NSEQ;
                // SEQPTS returns the sequence start TS and length NSEQ and appends this pass's
                // time weights. With file output on, the whole accumulated list is rewritten to
                // timwts.txt on every pass.
                Common.SEQPTS(TBOOM1, WT1, out TS, seed._DT, out NSEQ, bParams._NDECK, NLOSWF, NSIM, _TimeWeights);
                if (_FileOutput)
                {
                    var lines = new List<string>();
                    foreach (var w in _TimeWeights)
                    {
                        lines.Add(w.ToString());
                    }
                    System.IO.File.WriteAllLines(System.IO.Path.Combine(_WorkingDir, "timwts.txt"), lines);
                }

                if (bParams._JR == 1)
                {
                    // Lengthens the sequence so the random tail of the last deck stays inside the
                    // grid.
                    NSEQ += NDUR1;
                }

                NALL2 = NSEQ + NDURSO - 1;

                // The FFT length is chosen on the first pass as a power of two covering sequence
                // plus convolution length. A later, longer pass doubles it once, and going past
                // 0x40000 stops the run.
                if (NSIM == 0)
                {
                    /*          ADD to NSEQ to allow for convolution duration         */
                    /*          FIND A 'NICE' NUMBER SO THAT FFT's WILL BE FAST       */
                    /* ----- SECTION MOR */
                    MAXFT = 0x20;
                    while (true)
                    {
                        MAXFT *= 0x02;
                        if (MAXFT >= NALL2)
                        {
                            break;
                        }
                    };
                }
                if (NALL2 > MAXFT)
                {
                    WriteOutput(string.Format("NALL HAS EXCEED NFFT AT SIMULATION NUMBER {0:d}", NALL2));
                    WriteOutput("SO AM DOUBLING NFFT");
                    MAXFT *= 0x02;
                }
                if (MAXFT > 0x40000)
                {
                    throw new System.Exception("MAXFT TOO LOW: INCREASE BOTH MAXFT AND NMAX (TO SAME VALUE)");
                }

                // A fresh zeroed grid is needed each pass because TARRAY adds into it rather than
                // overwriting.
                WF = new double[MAXFT];
                TARRAY(WF, WT1, TBOOM1, seed._DT, bParams._NDECK, ref IDUM, bParams._JR, ref RR, NSEQ, NDUR1, RNS);

                // Loads the seed, zero padded and with any AMPFC scaling, into RESPA before each
                // convolution.
                RESINIT(seed._SA, RESPA);

                var NLOSA = 1; // NLOSA = 1 for airblast data
                Common.CONVLV(WF, MAXFT, RESPA, NDURSO, NLOSA, out RESPS);

                /*--SORT OUT SPECTRUM STUFF       */
                NALL2 = NSEQ + NDURSO - 1;
                // The spectrum uses a quarter of the FFT length.
                NFFTS = MAXFT / 4;
                if (NFFTS > 0x10000)
                {
                    throw new System.Exception("INCREASE NFFTSM");
                }
                var NSIGN = 1;
                double FFC = NFFTS - 1;

                // Bin spacing in Hz: DT is in ms, so 1000/(2*DT) is the Nyquist frequency, spread
                // over NFFTS-1 steps. DT 0.5 with NFFTS 1024 gives about 0.98 Hz.
                FFT2S = 1000.0 / (2.0 * seed._DT) / FFC;
                // Spectra are summed so the mean PSD after the loop can take sqrt(sum / NSIM).
                Common.SPCTRM(SPCSM, NFFTS, NSIGN, RESPS);
                for (int I = 0; I < NFFTS; I++)
                {
                    SPCSH[I] += SPCSM[I];
                }

                /*--RECORD INFO ABOUT WAVEFORMS
                  FIND INDEX WHERE TRUCTATION OF RESPS WILL START            */

                var LSTART = Convert.ToInt32(Math.Truncate(TS / seed._DT - 1.0e0));
                if (LSTART < 1)
                {
                    LSTART = 1;
                }

                var LEND = NALL2 - 1;
                if (LEND > 0x40000)
                {
                    throw new System.Exception("JF LARGER THAN MAXFT");
                }

                LOW = Math.Min(LOW, LSTART);
                LL = Math.Max(LL, LEND);

                /*         RECORD WAVES THIS PASS ONLY IF FIRST  PASS NLOSWF=.TRUE. */
                /* ----- SECTION LOS */
                if (NSIM == 0 && NLOSWF == 1)
                {
                    // On the first pass only, I1 runs from 0 to LEND, so DP keeps the first LEND+1
                    // samples of that waveform.
                    for (int I = LSTART; I <= LEND + LSTART; I++)
                    {
                        var I1 = I - LSTART;
                        DP[I1] = RESPS[I1];
                    }
                }

                /* ----- SECTION LQ1 */
                if (NLOSWF == 1)
                {
                    // The envelope at each sample is sqrt(x² + H(x)²), using the waveform and its
                    // Hilbert transform. GE keeps its maximum over passes, and SD adds
                    // envelope/NSIM so it ends as the mean.
                    var TEMHT = new double[0x40000];
                    Common.FHILB(RESPS, TEMHT, MAXFT);
                    S = bParams._NSIM;

                    // Exclude signal so that need not store SD at 262143 times
                    for (int I = LSTART; I <= LEND; I++)
                    {
                        var I1 = I - 1;
                        var AMP5 = RESPS[I1];
                        var AMP6 = TEMHT[I1];
                        var AMP8 = Math.Sqrt(AMP5 * AMP5 + AMP6 * AMP6);
                        GE[I1] = Math.Max(GE[I1], AMP8);
                        SD[I1] = SD[I1] + AMP8 / S;
                    }
                }

                // Takes the largest absolute value over the whole convolved buffer.
                var PEAK = PEAKVAL(RESPS);
                if (NSIM == 0)
                {
                    WriteOutput(string.Format("NFFT USED IN SUPERPOSITION CALCULATIONS = {0:d}", MAXFT));
                    WriteOutput(string.Format("No OF FFT POINTS USED IN PSD CALCULATIONS = {0:d}", NFFTS));
                    if (NFFTS > MAXFT)
                    {
                        throw new System.Exception("NFFTS should never be greater than NFFT - halve NFFTS");
                    }
                    WriteOutput("");
                    WriteOutput("SIMULATION NUMBER      PEAK AIRBLAST (Pa)        (dBL)");
                }

                /* ----- SECTION QQ2 */

                if (NSIM == 0 || ((NSIM + 1) % 10) == 0)
                {
                    WriteOutput(string.Format("\t{0:d}\t\t{1:f3}\t\t{2:f3}", NSIM + 1, PEAK, ConvertToDb(PEAK)));
                }

                /* ----- SECTION QQ3 */
                var R = NSIM;
                // Running mean of peaks: peaks 10 then 20 give 10, then (1*10+20)/2 = 15.
                RUNM = ((R * RUNM) + PEAK) / (R + 1);
                _MonteResults.Add(new AirMonteResult { _RunNumber = NSIM + 1, _Peak = PEAK, _RunMean = RUNM, _PeakToDb = ConvertToDb(PEAK) });
            }
            if (_FileOutput)
            {
                var lines = new List<string>();
                foreach (var w in _MonteResults)
                {
                    lines.Add(w.ToString());
                }
                System.IO.File.WriteAllLines(System.IO.Path.Combine(_WorkingDir, "MONTE.TXT"), lines);
            }
            /* ----- SECTION WCASC */
            if (NLOSWF == 1)
            {
                _WaveResults.Clear();
                // Wave output spans the union of all pass windows, with time converted from ms to
                // seconds.
                for (int I = LOW; I <= LL; I++)
                {
                    var I1 = I - 1;
                    _WaveResults.Add(new AirWaveResults { _Time = I1 * seed._DT / 1000, _Amplitude = DP[I1], _GenVel = SD[I1], _PeakEnv = GE[I1] });
                }
                if (_FileOutput)
                {
                    var lines = new List<string>();
                    foreach (var w in _WaveResults)
                    {
                        lines.Add(w.ToString());
                    }
                    System.IO.File.WriteAllLines(System.IO.Path.Combine(_WorkingDir, "WAVE.TXT"), lines);
                }
            }

            _MeanPsd.Clear();
            S = bParams._NSIM;
            // Each value is the root of the mean summed spectrum at frequency I*FFT2S, using the
            // NFFTS and spacing of the last pass.
            for (int I = 0; I < NFFTS; I++)
            {
                var TT = Math.Sqrt(SPCSH[I] / S);
                var FF = I * FFT2S;
                _MeanPsd.Add(new MeanPsdResult { Freq = FF, Amp = TT });
            }
            if (_FileOutput)
            {
                var lines = new List<string>();
                foreach (var w in _MeanPsd)
                {
                    lines.Add(w.ToString());
                }
                System.IO.File.WriteAllLines(System.IO.Path.Combine(_WorkingDir, "MeanPSD.TXT"), lines);
            }
        }

        /// <summary>
        /// Builds the source series by walking samples M from 0 to NSEQ with a cursor L over the
        /// time-sorted decks. Each deck whose time is within half a sample of M adds RC*sqrt(1-RR)
        /// at M. When JR is set, it also adds RC*sqrt(RR) times a fresh random tail at M+1..M+NDUR.
        /// Decks in one sample add together, and the walk stops once all decks are placed.
        /// </summary>
        private void TARRAY(double[] TIMA, double[] WT1, double[] TIM1, double DT, int NDECK, ref int IDUM, int JR, ref double RR, int NSEQ, int NDUR, double[] RNS)
        {
            int L;
            double RS;
            double RP;
            double R1;
            double TIM;
            double RC;

            // Zeroes the caller's RR through ref when fluctuations are off, so all energy stays in
            // the impulse. RR 0.8 splits into about 0.447 and 0.894, whose squares sum to 1.
            if (JR == 0) { RR = 0; }
            RS = Math.Sqrt(RR);
            RP = Math.Sqrt(1 - RR);

            R1 = DT / 2e0;
            L = 0;
            for (int M = 0; M < NSEQ + 1; M++)
            {
                TIM = M * DT;
                var TIM1L = TIM1[L];
                if (TIM - TIM1L <= R1 &&
                    TIM - TIM1L >= -R1)
                {
                    // Takes every following deck that falls in the same sample before moving to
                    // the next M.
                    do
                    {
                        if (JR == 1)
                        {
                            _Common.RNSOURCE(RNS, NDUR, ref IDUM);
                        }

                        RC = WT1[L];
                        TIMA[M] = TIMA[M] + RC * RP;
                        if (JR != 0)
                        {
                            var RC1 = RC * RS;
                            for (int I = 0; I < NDUR; I++)
                            {
                                var IJ = M + I + 1;
                                TIMA[IJ] = TIMA[IJ] + RC1 * RNS[I];
                            }
                        }

                        L++;
                        if (L >= NDECK)
                        {
                            break;
                        }
                        TIM1L = TIM1[L];
                    } while (TIM - TIM1L <= R1 &&
                        TIM - TIM1L >= -R1);
                    if (L >= NDECK)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Lowers a deck's peak when earlier-fired decks lie between it and the point (XM, YM) in
        /// plan. An earlier deck J counts only if it faces that point (positive cosine), sits at
        /// most three spacings off the line, and lies over a quarter spacing along it. Each counted
        /// J adds exp(-(offset/SP)²), divided by the earlier decks within 5% of a spacing of J, so
        /// decks in one hole share a contribution. Peaks are then scaled by 1/(1+0.4*FNB²); FNB 1
        /// gives about 0.714. Deck 0 is never reduced.
        /// </summary>
        private void SCREEN(AirBParams bParams, double[] XC, double[] YC, double[] ZC, double[] FNB, double[] WT1, double[] DIS1)
        {
            int NDIHI;
            double XCI, YCI, ZCI, ABSVECA;

            var SPACING = bParams._SP;
            var SPACING1 = bParams._SP / 4;
            var SPACING2 = 3 * SPACING;

            //CALCULATE A NB FUNCTION
            for (int I = 0; I < FNB.Length; I++) { FNB[I] = 0; }
            var EPSILON = 0.05 * bParams._SP;
            for (int I = 1; I < bParams._NDECK; I++)
            {
                XCI = XC[I];
                YCI = YC[I];
                ZCI = ZC[I];
                var ABSVTX = bParams._XM - XCI;
                var ABSVTY = bParams._YM - YCI;
                ABSVECA = Math.Sqrt(ABSVTX * ABSVTX + ABSVTY * ABSVTY);
                // A deck directly below (XM, YM) in plan has no direction, so it stops the run.
                if (ABSVECA == 0) { throw new System.Exception("ABSVECA ZERO"); }

                //INNER LOOP I-1
                for (int J = 0; J < I; J++)
                {
                    var X = XC[J];
                    var Y = YC[J];
                    var Z = ZC[J];
                    var ABSBTX = X - XCI;
                    var ABSBTY = Y - YCI;
                    var ABSVECB = Math.Sqrt(ABSBTX * ABSBTX + ABSBTY * ABSBTY);
                    if (ABSVECB == 0) { continue; }
                    var ABSCOPRO = ABSVTX * ABSBTX + ABSVTY * ABSBTY;
                    if (ABSCOPRO / (ABSVECA * ABSVECB) > 0)
                    {
                        var SCALPRODUB = (X - XC[I]) * (bParams._XM - XC[I]) + (Y - YC[I]) * (bParams._YM - YC[I]);
                        var ABSVEC = ABSVECA * ABSVECA;
                        var RTR = SCALPRODUB / ABSVEC;
                        var XNEW = XCI + RTR * (bParams._XM - XCI);
                        var YNEW = YCI + RTR * (bParams._YM - YCI);
                        var ABSVECC = XNEW - X;
                        var ABSVECD = YNEW - Y;
                        var ABSVECF = ABSVECC * ABSVECC + ABSVECD * ABSVECD;
                        var ABSVEC2 = Math.Sqrt(ABSVECF);
                        if (ABSVEC2 > SPACING2) { continue; }
                        ABSVECC = X - XCI;
                        ABSVECD = Y - YCI;
                        // Squared distance to J minus squared offset gives the squared distance
                        // along the line; Abs guards against rounding below zero.
                        if (Math.Sqrt(Math.Abs(ABSVECC * ABSVECC + ABSVECD * ABSVECD - ABSVECF)) > SPACING1)
                        {
                            NDIHI = 0;
                            // The count includes J itself, since J is one of the earlier decks.
                            for (int ici = 0; ici < I; ici++)
                            {
                                var XCIC = XC[ici];
                                var YCIC = YC[ici];
                                var ABSC1 = Math.Abs(XCIC - X);
                                var ABSC2 = Math.Abs(YCIC - Y);
                                if (ABSC1 < EPSILON && ABSC2 < EPSILON) { NDIHI++; }
                            }
                            if (NDIHI == 0) { throw new System.Exception("NDECKI ZERO"); }
                            double NDIHI1 = NDIHI;

                            var NDIHI2 = ABSVEC2 / SPACING;
                            var NDIHI3 = Math.Exp(-(NDIHI2 * NDIHI2));
                            FNB[I] = FNB[I] + NDIHI3 / NDIHI1;
                        }
                    }
                }
            }

            //  ADJUST PREDICTED AIRBLAST PEAKS - reducing 'blast mach cone'
            for (int I = 0; I < bParams._NDECK; I++)
            {
                var factor = 1 / (1 + 0.4 * FNB[I] * FNB[I]);
                WT1[I] = WT1[I] * factor;
            }
        }

        /// <summary>
        /// Flattens the per-hole, per-deck arrays into one entry per deck, in hole order then deck
        /// order. Times and distances come from the passed arrays, and weights and coordinates from
        /// the linked list. The decks listed per hole must add up to NDECK or the run stops.
        /// </summary>
        private static void TIMWTDIS(out double[] TIM1, out double[] WT1, out double[] DIS1, double[,] TIM, LinkedList linkedList, double[,] DIS, out double[] XC, out double[] YC, out double[] ZC, AirBParams bParams)
        {
            TIM1 = new double[bParams._NDECK];
            WT1 = new double[bParams._NDECK];
            DIS1 = new double[bParams._NDECK];
            XC = new double[bParams._NDECK];
            YC = new double[bParams._NDECK];
            ZC = new double[bParams._NDECK];

            var peckerHead = 0;
            for (int I = 0; I < bParams._NHOLE; I++)
            {
                var NDIH = linkedList._NDIH[I];
                if (NDIH != 0)
                {
                    for (int J = 0; J < NDIH; J++)
                    {
                        TIM1[peckerHead] = TIM[I, J];
                        DIS1[peckerHead] = DIS[I, J];
                        WT1[peckerHead] = linkedList._WT[I, J];
                        XC[peckerHead] = linkedList._XD[I, J];
                        YC[peckerHead] = linkedList._YD[I, J];
                        ZC[peckerHead] = linkedList._ZD[I, J];
                        peckerHead++;
                    }
                }
            }
            if (peckerHead != bParams._NDECK)
            {
                throw new System.Exception("LDK IS NOT EQUAL TO No OF DECKS");
            }
        }

        /// <summary>
        /// Measures the scatter the random tail alone causes. In each of 100 trials it builds a
        /// unit source (sqrt(1-RR) at sample 0 plus a scaled random tail), convolves it with the
        /// seed and takes the largest absolute value in the first NSOURCE samples. It reports the
        /// mean and population COV, then divides SA by the mean in place so a unit deck averages
        /// peak 1. COV loses COVC, floored at 0: 0.3 and 0.1 give 0.2.
        /// </summary>
        private void AMPFC(double[] SA, double[] RESPA, double[] WAVEA, ref int IDUM, int NSOURCE, int NDUR, int NFFT, double RR, ref double COV, double[] RNS, int JR)
        {
            var WAVE = new double[NFFT];
            var RS = Math.Sqrt(RR);
            var RP = Math.Sqrt(1 - RR);
            var NSEQ = 100;
            var R1 = NSEQ;
            var SUMP = 0D;
            var PEAK = new double[NSEQ];
            for (int I = 0; I < NSEQ; I++)
            {
                PEAK[I] = 0;
                if (JR == 1)
                {
                    _Common.RNSOURCE(RNS, NDUR, ref IDUM);
                }

                WAVE[0] = RP;
                if (JR == 1)
                {
                    for (int J = 0; J < NDUR; J++)
                    {
                        WAVE[J + 1] = RS * RNS[J];
                    }
                }

                var NLOS = 1;
                Common.CONVLV(WAVE, NFFT, RESPA, NSOURCE, NLOS, out WAVEA);

                var WPKAIR = 0D;
                for (int J = 0; J < NSOURCE; J++)
                {
                    WPKAIR = Math.Max(Math.Abs(WAVEA[J]), WPKAIR);
                }
                PEAK[I] = WPKAIR;
                SUMP += WPKAIR;
            }

            var XBAR = SUMP / R1;
            var VARX = 0D;
            for (int I = 0; I < NSEQ; I++)
            {
                var DEL = PEAK[I] - XBAR;
                VARX += DEL * DEL / R1;
            }
            var STD = Math.Sqrt(VARX);
            var COVC = STD / XBAR;
            WriteOutput("MEAN, COV OF PEAK Pa FOR RANDOM FLUCTUATIONS ");
            WriteOutput("\t" + XBAR.ToString("f4") + ", " + COVC.ToString("f4"));
            for (int I = 0; I < SA.Length; I++)
            {
                SA[I] = SA[I] / XBAR;
            }

            // Reduce COV of wave fluctuation function for random fluctuations already added
            if (COV > COVC)
            {
                COV = COV - COVC;
            }
            else
            {
                COV = 0;
            }
        }

        /// <summary>
        /// Copies the seed into the start of RESPA and zeroes the rest; a seed longer than RESPA is
        /// truncated.
        /// </summary>
        private static void RESINIT(double[] SA, double[] RESPA)
        {
            for (int I = 0; I < RESPA.Length; I++)
            {
                RESPA[I] = I < SA.Length ? SA[I] : 0;
            }
        }

        /// <summary>
        /// Heapsort of arr ascending that applies every move to the five companion arrays, so rows
        /// stay together. The first phase builds a max-heap from n/2 downward; the second swaps the
        /// largest to the end and shrinks the heap. Every array must be at least as long as arr,
        /// and one element returns unchanged.
        /// </summary>
        public static void SORT6(double[] arr, double[] RB, double[] RC, double[] RD, double[] RE, double[] RF)
        {
            var n = arr.Length;
            var l = n / 2;
            for (; ; )
            {
                double rra;
                double rrb;
                double rrc;
                double rrd;
                double rre;
                double rrf;
                if (l > 0)
                {
                    l--;
                    rra = arr[l];
                    rrb = RB[l];
                    rrc = RC[l];
                    rrd = RD[l];
                    rre = RE[l];
                    rrf = RF[l];
                }
                else
                {
                    n--;
                    if (n == 0)
                    {
                        return;
                    }
                    rra = arr[n];
                    rrb = RB[n];
                    rrc = RC[n];
                    rrd = RD[n];
                    rre = RE[n];
                    rrf = RF[n];

                    arr[n] = arr[0];
                    RB[n] = RB[0];
                    RC[n] = RC[0];
                    RD[n] = RD[0];
                    RE[n] = RE[0];
                    RF[n] = RF[0];
                }
                int i;
                int ir;
                i = ir = l;
                int j;
                for (j = i * 2 + 1; j < n; j = i * 2 + 1)
                {
                    if (j + 1 < n && arr[j + 1] > arr[j])
                    {
                        j++;
                    }
                    if (arr[j] > rra)
                    {
                        arr[i] = arr[j];
                        RB[i] = RB[j];
                        RC[i] = RC[j];
                        RD[i] = RD[j];
                        RE[i] = RE[j];
                        RF[i] = RF[j];

                        i = j;
                    }
                    else
                    {
                        break;
                    }
                }
                arr[i] = rra;
                RB[i] = rrb;
                RC[i] = rrc;
                RD[i] = rrd;
                RE[i] = rre;
                RF[i] = rrf;
            }
        }

        /// <summary>
        /// Sound pressure level against 20 µPa; peaks are clamped to 1e-20 so zero still gives a
        /// finite value. Example: 20 Pa gives 20*log10(1e6) = 120 dB.
        /// </summary>
        public static double ConvertToDb(double PEAK)
        {
            var Z = 2.00E-05;
            var Q = 1E-20;
            return 20 * Math.Log10(Math.Max(PEAK, Q) / Z);
        }

        /// <summary>
        /// Returns the largest absolute sample; an empty array returns double.MinValue.
        /// </summary>
        private static double PEAKVAL(double[] WAVE)
        {
            double PT = double.MinValue;
            for (int I = 0; I < WAVE.Length; I++)
            {
                PT = Math.Max(PT, Math.Abs(WAVE[I]));
            }
            return PT;
        }
    }
}
