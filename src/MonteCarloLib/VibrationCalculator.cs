/*
 * Runs a Monte Carlo estimate of ground vibration at one monitor point from a blast of many charge
 * decks. It reads blast parameters, a three-component seed waveform and a per-hole deck list, then
 * runs NSIM simulations. Each simulation draws firing times, turns charge and distance into
 * amplitudes, builds impulse series, convolves them with the seed waveforms and records the peak
 * vector velocity. Main drives the work: AMPFC first rescales the seed from 100 trial runs, then
 * each run calls PATTDEL, TIMWTDIS, WTSCAT and SCREEN when enabled, SEQPTS, TARRAY, RESINIT and
 * CONFIVE in that order. Results collect in the public lists and in the _Output log, and can also
 * be written to text files and a zip of per-run waveforms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ionic.Zip;

namespace MonteCarloLib
{
    public class VibrationCalculator
    {
        #region Private members

        /// <summary>
        /// These are passed as dimensions to LinkedList.FromFile and FromStream, and MDECK also
        /// sizes the second dimension of the per-hole distance and monitor arrays in Main.
        /// </summary>
        public static int MDECK = 10;
        public static int MLINK = 7;
        /// <summary>
        /// Upper bound on NDECK, which Main checks. It also sizes MONITORS, the per-deck scratch
        /// arrays TLK, SINK and WS, and the damage array in SCREEN.
        /// </summary>
        private const int MHOLE = 10000;
        /// <summary>
        /// Holds every line passed to WriteOutput, in order. The Execute overloads return it and
        /// SaveOutput writes it to disk.
        /// </summary>
        private readonly List<string> _Output = new List<string>();
        private readonly List<string> _TempList = new List<string>();
        /// <summary>
        /// The same instance is handed to Common, so both classes draw from one generator state.
        /// </summary>
        private readonly Randomiser _Randomiser = new Randomiser();
        private bool _FileOutput;
        private bool _AllWaveforms;
        private Common _Common;
        private bool _FirstSimulation;
        private string results_file = "results.zip";

        private string _WorkingDir = "";
        /// <summary>
        /// Main fills these lists. _MonteResults is only appended to and _TimeWeights is passed to
        /// SEQPTS each run, so repeated runs on one instance accumulate in them. _WaveResults and
        /// _MeanPsd are cleared before they are refilled.
        /// </summary>
        public List<VibMonteResult> _MonteResults = new List<VibMonteResult>();
        public List<TimeWeightsResult> _TimeWeights = new List<TimeWeightsResult>();
        public List<MeanPsdResult> _MeanPsd = new List<MeanPsdResult>();
        public List<VibWaveResults> _WaveResults = new List<VibWaveResults>();

        #endregion

        #region Public methods

        // Constructor

        public VibrationCalculator(string workingDir, bool fileOutput, bool allWaveforms)
        {
            _WorkingDir = workingDir;
            _FileOutput = fileOutput;
            _AllWaveforms = allWaveforms;
            _Common = new Common(_Randomiser);
            // When per-run waveforms are requested, any earlier results file is deleted first. A
            // failed delete is swallowed, so this step alone cannot stop construction.
            if (allWaveforms)
            {
                if (File.Exists(Path.Combine(_WorkingDir, results_file)))
                {
                    try
                    {
                        File.Delete(Path.Combine(_WorkingDir, results_file));
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Reads all three inputs from the working directory, runs the simulation and saves the
        /// log. Any exception is added to the log and turns into a false return. SaveOutput is
        /// skipped on that path, so output.txt is not written when a run fails.
        /// </summary>
        public bool Execute()
        {
            try
            {
                Main(VibBParams.FromFile(_WorkingDir), VibSeedFunction.FromFile(_WorkingDir),
                     LinkedList.FromFile(_WorkingDir, MDECK, MLINK));
                SaveOutput();
                return true;
            }
            catch (Exception ex)
            {
                WriteOutput("An exception has occurred: " + ex);
                return false;
            }
        }

        public bool Execute(VibBParams bParams, VibSeedFunction seed, MemoryStream linkedList, out string[] output)
        {
            // The stream is parsed with the same MDECK/MLINK dimensions as the file-based path.
            return Execute(bParams, seed, LinkedList.FromStream(linkedList, MDECK, MLINK), out output);
        }

        public bool Execute(VibBParams bParams, VibSeedFunction seed, LinkedList linkedList, out string[] output)
        {
            // Exceptions from Main reach the caller here, and the method returns true whenever
            // Main returns.
            Main(bParams, seed, linkedList);

            output = _Output.ToArray();
            return true;
        }

        /// <summary>
        /// Builds a throwaway calculator with file output and the waveform zip both turned off, so
        /// results come back only through the out parameters. On any exception the four lists are
        /// null and output holds the message and stack trace.
        /// </summary>
        public static bool Execute(VibBParams bParams, VibSeedFunction seed, LinkedList linkedList, out string[] output,
            out List<VibMonteResult> monteResults, out List<TimeWeightsResult> timeWeights,
            out List<MeanPsdResult> meanPsd, out List<VibWaveResults> waveResults)
        {
            try
            {
                var vibCalc = new VibrationCalculator("", false, false);
                vibCalc.Execute(bParams, seed, linkedList, out output);
                monteResults = vibCalc._MonteResults;
                timeWeights = vibCalc._TimeWeights;
                meanPsd = vibCalc._MeanPsd;
                waveResults = vibCalc._WaveResults;
                return true;
            }
            catch (Exception ex)
            {
                output = new string[] {ex.Message, ex.StackTrace};
                monteResults = null;
                timeWeights = null;
                meanPsd = null;
                waveResults = null;
                return false;
            }
        }

        public void WriteOutput(string s)
        {
            // Each line goes to both the in-memory log and the console.
            _Output.Add(s);
            Console.WriteLine(s);
        }

        public void SaveOutput()
        {
            if (_FileOutput)
            {
                // Only runs when file output is enabled. It overwrites output.txt with the whole
                // log collected so far.
                File.WriteAllLines(Path.Combine(_WorkingDir, "output.txt"), _Output.ToArray());
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Allocates scratch arrays, checks the inputs for consistency, sizes the FFT, rescales the
        /// seed, runs the simulation loop, then builds the wave and mean-PSD summaries. Arrays of
        /// 1&lt;&lt;16 match the NFFTS limit and arrays of 1&lt;&lt;18 match the NFFT limit.
        /// </summary>
        private void Main(VibBParams bParams, VibSeedFunction seed, LinkedList linkedList)
        {
            var XM1 = new double[1 << 16];
            var XM2 = new double[1 << 16];
            var ZM1 = new double[1 << 16];
            var PSDSUM = new double[1 << 16];
            var CM = new double[1 << 18];
            var CMS = new double[1 << 18];
            var CMV = new double[1 << 18];
            var WAVELC = new double[1 << 18];
            var WAVELS = new double[1 << 18];
            var WAVETC = new double[1 << 18];
            var WAVETS = new double[1 << 18];
            var WAVEV = new double[1 << 18];
            double[] WVEC;
            var TIMA = new double[1 << 18];
            var RNS = new double[1 << 18];
            double[] TIMAC, TIMAS, RTIMAC, RTIMAS;
            // JMEAN is fixed at 1, so the preliminary AMPFC stage always runs and both AMPFC and
            // TARRAY take their JTR==1 sign-randomising branch. With PTR at 100, P2 becomes 0, and
            // the random factor is just 2X-1.
            var JMEAN = 1;
            var PTR = 100.0;
            PTR = Math.Min(PTR, 100.0);
            // JU is fixed at 1, so the waveform-keeping and envelope blocks run on every
            // simulation. JF starts high and KF low, so the Min/Max updates across runs narrow
            // them to the widest window actually produced.
            var IU = 1;
            var JU = 1;
            var JF = 1 << 18;
            var KF = 1;
            double HK;
            var BinWidth = 0.0;
            var NFFTS = 0;
            var NTMAX = 0;
            WriteOutput("MC MODEL v3.0, 20th July 2013");
            // When JR is nonzero, TARRAY and AMPFC weight the random tail by sqrt(RR) and the
            // direct impulse by sqrt(1-RR). With RR 0.8 that gives about 0.894 and 0.447. TARRAY
            // forces RR to 0 when JR is 0.
            var RR = bParams._JR == 0 ? 0 : .8;
            // NDECK must fit the MHOLE-sized arrays. A zero DT would make the later divisions by
            // DT infinite. Hole counts must agree because DIS and MONITORS are indexed per hole
            // from both sources.
            if (bParams._NDECK > MHOLE)
            {
                throw new Exception("HAVE TOO MANY DECKS FOR THIS PROGRAM VERSION");
            }
            if (seed._DT == 0)
            {
                throw new Exception("Seed file has zero sample rate");
            }
            if (linkedList._NHOLE != bParams._NHOLE)
            {
                throw new Exception("Inconsistent number of holes between BParams and LinkList");
            }
            // Both blast-type messages can appear together when NZ and NZ1 are both zero.
            if (linkedList._NZ == 0)
            {
                WriteOutput("PYROTECHNIC DELAY BLAST");
            }
            if (linkedList._NZ > 0)
            {
                WriteOutput(string.Format("THERE ARE {0:d} ZERO-TIME SURFACE DELAYS", linkedList._NZ));
            }
            if (linkedList._NZ1 == 0)
            {
                WriteOutput("ELECTRONIC OR ELECTRIC DELAY BLAST");
            }
            var DIS = new double[bParams._NHOLE, MDECK];
            Common.DISTS(DIS, bParams, linkedList);
            WriteOutput("STARTING MONTE CARLO");
            // One draw is made with IDUM at 0, then IDUM is set to 1. Every later draw passes IDUM
            // by ref, so it carries state from call to call.
            var IDUM = 0;
            _Randomiser.RAN2(ref IDUM);
            IDUM = 1;
            // RESINIT reads _ST and _SV up to this length, so both must be at least as long as
            // _SL.
            var MAXSCALE = seed._SL.Length;
            WriteOutput(string.Format("NUMBER OF SEED WAVEFORM POINTS: {0:d}", MAXSCALE));
            WriteOutput(string.Format("NUMBER OF DATA POINTS: {0:d}", MAXSCALE));
            WriteOutput(string.Format("    DT (ms) = {0:f6}", seed._DT));
            WriteOutput(string.Format("SEED VPPV (mm/s) = {0:f6}", seed._VECPPV));
            // NTMAX is the random-tail length in samples. It is 0 without randomness and
            // MAXSCALE/16 when JR is 1, for example 1000 seed points give 62. Any other JR value
            // leaves it at 0.
            if (bParams._JR == 0)
            {
                NTMAX = 0;
            }
            if (bParams._JR == 1)
            {
                NTMAX = MAXSCALE >> 4;
            }
            // NSRC is the source length given to CONVLV, and NALL is the output length needed.
            // NFFT doubles from 32 until it reaches NALL, so it is at least 64. Example: MAXSCALE
            // 1000 and JR 1 give NSRC 1999, NALL 62+1998=2060 and NFFT 4096.
            var NSRC = 2 * MAXSCALE - 1;
            var NALL = NTMAX + NSRC - 1;
            var NFFT = 1 << 5;
            do
            {
                NFFT *= 2;
            }
            while (NFFT < NALL);
            if (NFFT >= 1 << 18)
            {
                throw new Exception("REDUCE No OF DATA POINTS IN SEED FUNCTIONS");
            }
            // This branch always runs because JMEAN is 1. RESINIT copies the seed, zero-padded to
            // NFFT, into CM/CMS/CMV. AMPFC then divides the seed arrays in place by their mean
            // trial peak and lowers bParams._COV by the spread of the trial peaks. From here on,
            // the caller's seed and parameter objects hold the changed values.
            if (bParams._JR == 1 || JMEAN == 1)
            {
                WriteOutput("DOING 100 PRELIMINARY SIMULATIONS TO CALCULATE AMPLITUDE FACTORS");
                TIMA = new double[NFFT];
                TIMAC = new double[NFFT];
                TIMAS = new double[NFFT];
                RTIMAC = new double[NFFT];
                RTIMAS = new double[NFFT];
                CM = new double[NFFT];
                CMS = new double[NFFT];
                CMV = new double[NFFT];
                RESINIT(seed, CM, CMS, CMV);
                AMPFC(seed, CM, CMS, CMV, ref IDUM, WAVELC, WAVETC, WAVEV, NSRC, NTMAX, NFFT, RR, ref bParams._COV,
                      RNS, bParams._JR, JMEAN, PTR);
            }
            // WAVELM/WAVETM/WAVEVM keep the first simulation's components. WAVEVEC keeps the
            // running maximum envelope per sample, and WAVEM keeps the mean envelope.
            var WAVELM = new double[1 << 18];
            var WAVETM = new double[1 << 18];
            var WAVEVM = new double[1 << 18];
            var WAVEVEC = new double[1 << 18];
            var WAVEM = new double[1 << 18];
            double AMEAN = 0;
            var MONITORS = new double[MHOLE, MDECK];
            var zipFileName = Path.Combine(_WorkingDir, "Results.zip");
            if (File.Exists(zipFileName))
            {
                try
                {
                    File.Delete(zipFileName);
                }
                catch (Exception)
                {
                }
            }
            // The zip exists only when per-run waveforms were requested. Each run adds one entry
            // to it, and it is saved once after the loop.
            var zip = _AllWaveforms ? new ZipFile() : null;
            for (var ISIM = 0; ISIM < bParams._NSIM; ISIM++)
            {
                _FirstSimulation = ISIM == 0;
                // PATTDEL fills MONITORS with one firing time per hole and deck. TIMWTDIS then
                // copies those times into TIM1.
                _Common.PATTDEL(MONITORS, linkedList, DIS, bParams, ref IDUM);
                double[] TIM1, WT1, DIS1, XC, YC, ZC, DLC;
                var TLK = new double[MHOLE];
                var SINK = new double[MHOLE];
                // Flattens the per-hole decks into NDECK-long arrays. TLK and SINK are replaced by
                // the out arrays holding the bearing components toward the monitor.
                TIMWTDIS(out TIM1, out WT1, out DIS1, MONITORS, linkedList, DIS, out TLK, out SINK, out XC, out YC, out ZC, out DLC, bParams);
                var charge = new double[bParams._NDECK];
                double TOA;
                int IZERO;
                // Turns each charge into an amplitude from scaled distance: SCALED = D/sqrt(W),
                // and amplitude = AW*SCALED^-BW. Example: D 100 and W 25 give SCALED 20, and with
                // AW 1000 and BW 1.6 the amplitude is about 8.3. The raw charge is kept for
                // SCREEN, and a zero charge throws because it would divide by zero.
                for (var JJ = 0; JJ < bParams._NDECK; JJ++)
                {
                    var CH = WT1[JJ];
                    charge[JJ] = CH;
                    if (CH == 0)
                    {
                        throw new Exception("HAVE A ZERO CHARGE WEIGHT");
                    }
                    var SCALED = DIS1[JJ] / Math.Sqrt(CH);
                    WT1[JJ] = bParams._AW * Math.Pow(SCALED, -bParams._BW);
                }
                // Scatter is added only if some COV is left after AMPFC took away the part already
                // produced by the random fluctuations.
                if (bParams._COV > 0.0)
                {
                    _Common.WTSCAT(WT1, bParams, ref IDUM);
                }
                // TIM1 comes first, with the nine companion arrays after it. SCREEN and TARRAY
                // both walk the decks in time order, so the arrays must stay aligned with one
                // another.
                Common.SortN(TIM1,
                             WT1, charge, DIS1,
                             TLK, SINK,
                             XC, YC, ZC, DLC);
                if (bParams._JSCREEN != 0)
                {
                    var WS = new double[MHOLE];
                    SCREEN(bParams, XC, YC, ZC, DLC, WS, charge, WT1, DIS1, TIM1);
                }
                // SEQPTS returns the arrival time TOA and the sequence length IZERO in samples,
                // and adds entries to _TimeWeights. timwts.txt is rewritten each run with every
                // entry collected so far.
                Common.SEQPTS(TIM1, WT1, out TOA, seed._DT, out IZERO, bParams._NDECK, IU, ISIM, _TimeWeights);
                if (_FileOutput)
                {
                    var results = _TimeWeights.ConvertAll(t => string.Format("{0:f4}\t{1:f4}", t._Time, t._Weight));
                    File.WriteAllLines(Path.Combine(_WorkingDir, "timwts.txt"), results);
                }
                // With random tails, the sequence is lengthened by NTMAX so the tail after the
                // last impulse still fits.
                if (bParams._JR == 1)
                {
                    IZERO += NTMAX;
                }
                NALL = IZERO + NSRC - 1;
                // NFFT is set from the first run's length. Later runs that need more double it
                // once.
                if (ISIM == 0)
                {
                    NFFT = 1 << 5;
                    do
                    {
                        NFFT *= 2;
                    }
                    while (NFFT < NALL);
                }
                if (NALL > NFFT)
                {
                    WriteOutput(string.Format("NALL HAS EXCEED NFFT AT SIMULATION NUMBER {0:d}", NALL));
                    WriteOutput("SO AM DOUBLING NFFT");
                    NFFT *= 2;
                }
                if (NFFT > 1 << 18)
                {
                    throw new Exception("MAXFT TOO LOW: INCREASE BOTH MAXFT AND NMAX (TO SAME VALUE)");
                }
                // Fresh arrays each run are needed because TARRAY only adds into them, so they
                // must start at zero.
                TIMA = new double[NFFT];
                TIMAC = new double[NFFT];
                TIMAS = new double[NFFT];
                RTIMAC = new double[NFFT];
                RTIMAS = new double[NFFT];
                TARRAY(TIMAC, TIMAS, RTIMAC, RTIMAS, TIMA,
                       TLK, SINK, WT1, TIM1,
                       seed._DT, bParams._NDECK, ref IDUM,
                       JMEAN, PTR,
                       bParams._JR, ref RR, IZERO, NTMAX, RNS);
                // Copies the rescaled seed back into CM/CMS/CMV, zero-padded over their length,
                // before CONFIVE convolves with them.
                RESINIT(seed, CM, CMS, CMV);
                CONFIVE(TIMAC, TIMAS, RTIMAC, RTIMAS, TIMA, CM, CMS, CMV,
                        out WAVELC, out WAVELS, out WAVETC, out WAVETS,
                        out WAVEV, out WVEC, NSRC, IZERO, NFFT, JMEAN);
                // The spectrum uses a quarter of NFFT points, which must fit the 1<<16 PSD
                // buffers. DT is in ms, so 1000/(2*DT) is the Nyquist frequency in Hz, spread over
                // NFFTS-1 bins. Example: DT 0.5 and NFFTS 1024 give about 0.978 Hz per bin.
                NFFTS = NFFT / 4;
                if (NFFTS > 1 << 16)
                {
                    throw new Exception("INCREASE NFFTSM");
                }
                var IV = 1;
                var INORM = NFFTS - 1;
                BinWidth = 1000 / (2 * seed._DT) / INORM;
                // The spectra of all three components are summed into PSDSUM over every run, and
                // averaged after the loop.
                Common.SPCTRM(XM1, NFFTS, IV, WAVELC);
                Common.SPCTRM(XM2, NFFTS, IV, WAVETC);
                Common.SPCTRM(ZM1, NFFTS, IV, WAVEV);
                for (var I = 0; I < NFFTS; I++)
                {
                    PSDSUM[I] += XM1[I] + XM2[I] + ZM1[I];
                }
                // NZERO is the first sample index kept: TOA/DT minus one, truncated, and at least
                // 1 because later loops index I-1. Example: TOA 12.3 and DT 0.5 give 23.6, which
                // becomes 23. NENDT is the last index.
                var NZERO = Convert.ToInt32(Math.Truncate(TOA / seed._DT - 1f));
                if (NZERO < 1)
                {
                    NZERO = 1;
                }
                var NENDT = NALL - 1;
                if (NENDT > 1 << 18)
                {
                    throw new Exception("JF LARGER THAN MAXFT");
                }
                // Across runs, JF and KF track the earliest start and latest end, which set the
                // span of the final wave results.
                JF = Math.Min(JF, NZERO);
                KF = Math.Max(KF, NENDT);
                if (JU == 1)
                {
                    // Only the first simulation's components are copied, indices 0 to NENDT, with
                    // no shift.
                    if (ISIM == 0)
                    {
                        for (var J = NZERO; J <= NENDT + NZERO; J++)
                        {
                            var I = J - NZERO;
                            WAVELM[I] = WAVELC[I];
                            WAVETM[I] = WAVETC[I];
                            WAVEVM[I] = WAVEV[I];
                        }
                    }
                    if (zip != null)
                    {
                        // Each run becomes its own ASCII text entry with a four-digit run number.
                        // In DotNetZip, a threshold of -1 turns off parallel deflate.
                        zip.AddEntry($"simulation{ISIM:d4}.txt", Common.WriteArray(WAVELC, WAVETC, WAVEV, NENDT, seed._DT), System.Text.Encoding.ASCII);
                        zip.ParallelDeflateThreshold = -1L;
                    }
                }
                // For each sample, the envelope is sqrt of the sum of squares of each component
                // and its FHILB counterpart. WAVEVEC keeps the largest value seen across runs, and
                // WAVEM adds ENV/NSIM so it ends as the mean over runs.
                if (JU == 1)
                {
                    var WAVELH = new double[NFFT];
                    var WAVETH = new double[NFFT];
                    var WAVEVH = new double[NFFT];
                    Common.FHILB(WAVELC, WAVELH, NFFT);
                    Common.FHILB(WAVETC, WAVETH, NFFT);
                    Common.FHILB(WAVEV, WAVEVH, NFFT);
                    HK = bParams._NSIM;
                    for (var I = NZERO; I <= NENDT; I++)
                    {
                        var II = I - 1;
                        var AA = WAVELC[II];
                        var BB = WAVELH[II];
                        var CC = WAVETC[II];
                        var DD = WAVETH[II];
                        var EE = WAVEV[II];
                        var FF = WAVEVH[II];
                        var A2B2 = AA * AA + BB * BB;
                        var C2D2 = CC * CC + DD * DD;
                        var E2F2 = EE * EE + FF * FF;
                        var ENV = Math.Sqrt(A2B2 + C2D2 + E2F2);
                        WAVEVEC[II] = Math.Max(WAVEVEC[II], ENV);
                        WAVEM[II] += ENV / HK;
                    }
                }
                var PEAKVEL = PEAKVAL(WVEC);
                if (ISIM == 0)
                {
                    WriteOutput(string.Format("NFFT USED IN SUPERPOSITION CALCULATIONS = {0:d}", NFFT));
                    WriteOutput(string.Format("No OF FFT POINTS USED IN PSD CALCULATIONS = {0:d}", NFFTS));
                    if (NFFTS > NFFT)
                    {
                        throw new Exception("NFFTS should never be greater than NFFT - halve NFFTS");
                    }
                    WriteOutput("SIMULATION NUMBER      PEAK VIBRATION");
                }
                // Prints progress for the first run and every tenth run (10, 20, ...).
                if (ISIM == 0 || (ISIM + 1) % 10 == 0)
                {
                    WriteOutput(string.Format("\t{0:d}\t\t{1:f2}", ISIM + 1, PEAKVEL));
                }
                var MEANS = ISIM;
                // Running mean: new mean = (ISIM*old + peak)/(ISIM+1). Example: peaks 4 then 6
                // give (1*4+6)/2 = 5.
                AMEAN = (MEANS * AMEAN) + PEAKVEL;
                AMEAN /= (MEANS + 1);
                _MonteResults.Add(new VibMonteResult
                {
                    _RunNumber = ISIM + 1,
                    _PPV = PEAKVEL,
                    _RunMean = AMEAN
                });
            }
            if (zip != null)
            {
                zip.Save(zipFileName);
                zip.Dispose();
            }
            if (_FileOutput)
            {
                var results = _MonteResults.ConvertAll(r => r.ToString());
                File.WriteAllLines(Path.Combine(_WorkingDir, "MONTE.TXT"), results);
            }
            // Reports samples JF to KF as times in seconds, because DT is in ms.
            if (JU == 1)
            {
                _WaveResults.Clear();
                for (var I = JF; I <= KF; I++)
                {
                    var II = I - 1;
                    _WaveResults.Add(new VibWaveResults
                    {
                        _Time = II * seed._DT / 1000,
                        _Longitude = WAVELM[II],
                        _Transverse = WAVETM[II],
                        _Vertical = WAVEVM[II],
                        _GenVel = WAVEM[II],
                        _PeakEnv = WAVEVEC[II]
                    });
                }
                if (_FileOutput)
                {
                    var results = _WaveResults.ConvertAll(w => w.ToString());
                    File.WriteAllLines(Path.Combine(_WorkingDir, "WAVE.TXT"), results);
                }
            }
            _MeanPsd.Clear();
            HK = bParams._NSIM;
            // Each bin's amplitude is sqrt(mean PSDSUM), using NFFTS and BinWidth from the last
            // run. With NSIM 0, NFFTS stays 0, so the list is empty.
            for (var I = 0; I < NFFTS; I++)
            {
                var PSAMP = Math.Sqrt(PSDSUM[I] / HK);
                _MeanPsd.Add(new MeanPsdResult
                {
                    Freq = I * BinWidth,
                    Amp = PSAMP
                });
            }
            if (_FileOutput)
            {
                var results = _MeanPsd.ConvertAll(r => r.ToString());
                File.WriteAllLines(Path.Combine(_WorkingDir, "MeanPSD.TXT"), results);
            }
        }

        #endregion

        #region From MonteC

        /// <summary>
        /// Copies the three seed components into the response arrays and zero-fills the rest.
        /// Indices are bounded by _SL.Length for all three.
        /// </summary>
        private static void RESINIT(VibSeedFunction seed, double[] RESPSL, double[] RESPST, double[] RESPSV)
        {
            for (var I = 0; I < RESPSL.Length; I++)
            {
                RESPSL[I] = I < seed._SL.Length ? seed._SL[I] : 0;
                RESPST[I] = I < seed._SL.Length ? seed._ST[I] : 0;
                RESPSV[I] = I < seed._SL.Length ? seed._SV[I] : 0;
            }
        }

        /// <summary>
        /// Runs 100 trials of a single unit source: an impulse of sqrt(1-RR) at t=0, plus a random
        /// tail of NDUR samples when JR is 1. Each trial is convolved with the seed, and its peak
        /// vector magnitude is taken over the first NSOURCE samples. CONVLV's out parameters rebind
        /// the local WAVELC/WAVETC/WAVEV, so the caller's arrays are not filled. The seed is then
        /// divided by the mean peak, so one source has a mean peak of 1.
        /// </summary>
        private void AMPFC(VibSeedFunction seed, double[] RESPSL, double[] RESPST, double[] RESPSV, ref int IDUM, double[] WAVELC,
                          double[] WAVETC, double[] WAVEV, int NSOURCE, int NDUR, int NFFT,
                          double RR, ref double COV, double[] RNS, int JR, int JTR, double PTR)
        {
            var TIMAC = new double[NFFT];
            var TIMAS = new double[NFFT];
            var TIMA = new double[NFFT];
            var RR1 = Math.Sqrt(RR);
            var RR2 = Math.Sqrt(1 - RR);
            var NRN = 3 * NDUR;
            var NSIM = 100;
            var SNSIM = NSIM;
            double XMAV = 0;
            var PEAKVEC = new double[NSIM];
            for (var I = 0; I < NSIM; I++)
            {
                if (JR == 1)
                {
                    _Common.RNSOURCE(RNS, NRN, ref IDUM);
                }
                // The same indices, 0 to NDUR, are overwritten in every trial, so the arrays need
                // no clearing between trials.
                TIMAC[0] = RR2;
                TIMAS[0] = RR2;
                TIMA[0] = RR2;
                double XX;
                double XI;
                var SIGNM1 = 1.0;
                if (JTR == 1)
                {
                    XX = _Randomiser.RAN2(ref IDUM);
                    XI = 2 * XX - 1;
                    var P2 = 1.0 - 0.01 * PTR;
                    SIGNM1 = (1.0 - P2) * XI + P2;
                    TIMAS[0] = SIGNM1 * RR2;
                }
                if (JR == 1)
                {
                    for (var IT = 0; IT < NDUR; IT++)
                    {
                        var N1 = IT + NDUR;
                        var N2 = IT + 2 * NDUR;
                        var R1 = RNS[IT];
                        var R2 = RNS[N1];
                        var R3 = RNS[N2];
                        if (IT + 1 < TIMAC.Length)
                        {
                            TIMAC[IT + 1] = RR1 * R1;
                        }
                        if (IT + 1 < TIMAS.Length)
                        {
                            TIMAS[IT + 1] = SIGNM1 * RR1 * R2;
                        }
                        if (IT + 1 < TIMA.Length)
                        {
                            TIMA[IT + 1] = RR1 * R3;
                        }
                    }
                }
                var I1 = 1;
                Common.CONVLV(TIMAC, NFFT, RESPSL, NSOURCE, I1, out WAVELC);
                I1 = 1;
                Common.CONVLV(TIMAS, NFFT, RESPST, NSOURCE, I1, out WAVETC);
                I1 = 1;
                Common.CONVLV(TIMA, NFFT, RESPSV, NSOURCE, I1, out WAVEV);
                var MAXVEC = 0.0;
                for (var J = 0; J < NSOURCE; J++)
                {
                    var XVECT = WAVELC[J];
                    var YVECT = WAVETC[J];
                    var ZVECT = WAVEV[J];
                    MAXVEC = Math.Max(MAXVEC, Math.Sqrt(XVECT * XVECT + YVECT * YVECT + ZVECT * ZVECT));
                }
                PEAKVEC[I] = MAXVEC;
                XMAV += MAXVEC;
            }
            var XMEAN = XMAV / SNSIM;
            double SQSUM = 0;
            for (var I = 0; I < NSIM; I++)
            {
                var DIFF = PEAKVEC[I] - XMEAN;
                SQSUM += DIFF * DIFF / SNSIM;
            }
            // XCOV is the population standard deviation over the mean, with the variance divided
            // by 100.
            var XCOV = Math.Sqrt(SQSUM) / XMEAN;
            WriteOutput("MEAN, COV OF VECTOR FOR RANDOM FLUCTUATIONS ");
            WriteOutput("\t" + XMEAN.ToString("f4") + ", " + XCOV.ToString("f4"));
            // This rescaling changes the caller's VibSeedFunction in place. Running again with the
            // same seed object would divide it a second time.
            for (var I = 0; I < seed._SL.Length; I++)
            {
                seed._SL[I] /= XMEAN;
                seed._ST[I] /= XMEAN;
                seed._SV[I] /= XMEAN;
            }
            // Removes the fluctuation spread from the requested scatter, with a floor at 0.
            // Example: COV 0.3 and XCOV 0.1 leave 0.2.
            if (COV > XCOV)
            {
                COV -= XCOV;
            }
            else
            {
                COV = 0;
            }
        }

        /// <summary>
        /// Heap sort of arr into ascending order that moves the nine companion arrays in step, so
        /// each row stays together. The length comes from arr, so each companion must be at least
        /// as long.
        /// </summary>
        public static void SORT10(double[] arr,
                            double[] RB, double[] RC, double[] RD, double[] RE, double[] RF,
                            double[] RG, double[] RH, double[] RI, double[] RJ)
        {
            var N = arr.Length;
            var j = N / 2;
            while (true)
            {
                double RRA, RRB, RRC, RRD, RRE, RRF, RRG, RRH, RRI, RRJ;
                if (j > 0)
                {
                    // Still in hiring phase.
                    --j;
                    RRA = arr[j];
                    RRB = RB[j];
                    RRC = RC[j];
                    RRD = RD[j];
                    RRE = RE[j];
                    RRF = RF[j];
                    RRG = RG[j];
                    RRH = RH[j];
                    RRI = RI[j];
                    RRJ = RJ[j];
                }
                else
                {
                    // In retirement-and-promotion phase.
                    --N;
                    if (N == 0)
                    {
                        // Done !
                        return;
                    }
                    RRA = arr[N]; // Clear a space at end of array.
                    RRB = RB[N];
                    RRC = RC[N];
                    RRD = RD[N];
                    RRE = RE[N];
                    RRF = RF[N];
                    RRG = RG[N];
                    RRH = RH[N];
                    RRI = RI[N];
                    RRJ = RJ[N];
                    arr[N] = arr[0]; // Retire the top of the heap into it.
                    RB[N] = RB[0];
                    RC[N] = RC[0];
                    RD[N] = RD[0];
                    RE[N] = RE[0];
                    RF[N] = RF[0];
                    RG[N] = RG[0];
                    RH[N] = RH[0];
                    RI[N] = RI[0];
                    RJ[N] = RJ[0];
                }
                // The saved row is sifted down from slot i and ends up where neither child is
                // larger, which keeps the max-heap property.
                var i = j;
                var chld = i * 2 + 1;
                while (chld < N)
                {
                    // Do the sift-down on an implicit binary tree. Pull the larger of the two children up.
                    if (chld + 1 < N && arr[chld + 1] > arr[chld])
                    {
                        ++chld;
                    }
                    if (arr[chld] <= RRA)
                    {
                        break;
                    }
                    arr[i] = arr[chld];
                    RB[i] = RB[chld];
                    RC[i] = RC[chld];
                    RD[i] = RD[chld];
                    RE[i] = RE[chld];
                    RF[i] = RF[chld];
                    RG[i] = RG[chld];
                    RH[i] = RH[chld];
                    RI[i] = RI[chld];
                    RJ[i] = RJ[chld];
                    i = chld;
                    chld = i * 2 + 1;
                }
                arr[i] = RRA;
                RB[i] = RRB;
                RC[i] = RRC;
                RD[i] = RRD;
                RE[i] = RRE;
                RF[i] = RRF;
                RG[i] = RRG;
                RH[i] = RRH;
                RI[i] = RRI;
                RJ[i] = RRJ;
            }
        }

        /// <summary>
        /// Reduces the amplitude of each later-firing deck to account for decks that fired before
        /// it. One factor is damage from earlier nearby decks; the other is screening by earlier
        /// decks lying between this deck and the monitor. The decks are expected in time order, so
        /// only earlier indices are used for deck I.
        /// </summary>
        private void SCREEN(VibBParams bParams, double[] XC, double[] YC, double[] ZC, double[] DLC, double[] WS, double[] TWT,
                           double[] WT1, double[] DIS1, double[] TIM1)
        {
            var MDAM = MHOLE;
            var DAM = new double[MDAM];

            if (MDAM < bParams._NDECK)
            {
                throw new Exception("INCREASE MDAM");
            }
            var RAD = Math.PI / 180f;
            var TR = Math.Tan(bParams._PHI * RAD);
            const double VELRATIO = 1f;
            double AREA;
            double DENSTY;
            double TOT;
            int NC;
            double D, DIST;
            double AREAB, AREAT, DIXTOP;
            double DALL;
            double AREAV;
            double H;
            double FACSM;
            double FACLG;
            double DTT;
            double DELX, RLIMB, TOP, RATIO, WITT;
            double VABS, DALP, FACA;
            for (var J = 0; J < MDAM; J++)
            {
                DAM[J] = 0f;
            }
            var ZMAX = bParams._ZM;
            TOT = 0f;
            NC = 0;
            const double TPRIMEV = 0.002;
            // AREA is the mean charge per unit length over decks longer than TPRIMEV. ZMAX is
            // raised to 4 above the top of any such deck.
            for (var J = 0; J < bParams._NDECK; J++)
            {
                D = DLC[J];
                if (D > TPRIMEV)
                {
                    TOT += TWT[J] / D;
                    ZMAX = Math.Max(ZMAX, ZC[J] + D / 2f + 4f);
                    NC++;
                }
            }
            AREA = TOT / NC;
            // Half of _SP caps the time-separation term VABS and widens the lateral band used
            // below.
            DENSTY = bParams._SP / 2f;
            for (var I = 0; I < WS.Length; I++)
            {
                WS[I] = 0f;
            }
            // Starts at the second deck because the first has no earlier deck. DAM and WS for it
            // stay at their initial values.
            for (var I = 1; I < bParams._NDECK; I++)
            {
                DALL = 0f;
                var XCI = XC[I];
                var YCI = YC[I];
                var ZCI = ZC[I];
                var XBAR = bParams._XM - XCI;
                var YBAR = bParams._YM - YCI;
                var ZBAR = bParams._ZM - ZCI;
                var DBAR = Math.Sqrt(XBAR * XBAR + YBAR * YBAR + ZBAR * ZBAR);
                if (DBAR == 0f)
                {
                    throw new Exception("ABSVECA ZERO: MONITOR AT HOLE");
                }
                for (var J = 0; J < I; J++)
                {
                    D = DLC[J];
                    if (D < TPRIMEV)
                    {
                        continue;
                    }
                    AREAV = TWT[J] / D / AREA;
                    var XTI = XC[J];
                    var YTI = YC[J];
                    var ZTI = ZC[J];
                    var ZTTOP = ZTI + DLC[J] / 2f;
                    var ZTBOT = ZTI - DLC[J] / 2f;
                    var X12M1 = XTI - XCI;
                    var Y12M1 = YTI - YCI;
                    var Z12M1 = ZTI - ZCI;
                    // VABS is the firing-time gap times VELRATIO, capped at DENSTY. It adds
                    // π*VABS²*length/dist³ to DALL before any of the screening skips below.
                    VABS = Math.Abs(TIM1[I] - TIM1[J]) * VELRATIO;
                    if (VABS > DENSTY)
                    {
                        VABS = DENSTY;
                    }
                    DIST = Math.Sqrt(X12M1 * X12M1 + Y12M1 * Y12M1 + Z12M1 * Z12M1);
                    DALP = Math.Pow(DIST, 3f);
                    FACLG = Math.PI * VABS * VABS * DLC[J] / DALP;
                    DALL += FACLG;
                    DIST = Math.Sqrt(X12M1 * X12M1 + Y12M1 * Y12M1 + Z12M1 * Z12M1);
                    // Screening is considered only when deck J lies on the monitor side of deck I,
                    // that is, the cosine between I→monitor and I→J is positive. It also needs a
                    // nonzero distance and a nonzero PHI.
                    if (DIST == 0f || bParams._PHI == 0 || ((XBAR * X12M1 + YBAR * Y12M1 + ZBAR * Z12M1) / (DBAR * DIST)) <= 0f)
                    {
                        continue;
                    }
                    if (bParams._XM == XCI && bParams._YM == YCI)
                    {
                        continue;
                    }
                    if (XTI == XCI && YTI == YCI)
                    {
                        continue;
                    }
                    double XN, YN;
                    if (bParams._XM == XCI)
                    {
                        XN = XCI;
                        YN = YTI;
                    }
                    else if (bParams._YM == YCI)
                    {
                        XN = XTI;
                        YN = YCI;
                    }
                    else
                    {
                        DELX = bParams._XM - XCI;
                        var DELY = bParams._YM - YCI;
                        var DELTA2 = DELX * DELX + DELY * DELY;
                        RLIMB = XTI - XCI;
                        YN = (YCI * DELX * DELX + RLIMB * DELX * DELY + YTI * DELY * DELY) / DELTA2;
                        XN = XTI + (YTI - YN) * DELY / DELX;
                    }
                    DELX = XN - XCI;
                    var DELY1 = YN - YCI;
                    TOP = TR * Math.Sqrt(DELX * DELX + DELY1 * DELY1);
                    var ZMX1 = ZCI + DLC[I] / 2f + TOP;
                    if (ZMX1 > ZMAX)
                    {
                        ZMX1 = ZMAX;
                    }
                    var ZM = ZCI - DLC[I] / 2f - TOP;
                    DELX = XN - XTI;
                    var DELY2 = YN - YTI;
                    RATIO = Math.Sqrt(DELX * DELX + DELY2 * DELY2);
                    // WITT is the vertical overlap of deck J with the window. Example: window
                    // 2..10 and deck 8..12 give WITT = 10-8 = 2.
                    if ((ZTTOP < ZM) || (ZTBOT > ZMX1))
                    {
                        continue;
                    }
                    WITT = 0f;
                    if (ZTTOP >= ZMX1 && ZTBOT <= ZMX1 && ZTBOT >= ZM)
                    {
                        WITT = ZMX1 - ZTBOT;
                    }
                    if (ZTTOP >= ZMX1 && ZTBOT <= ZM)
                    {
                        WITT = ZMX1 - ZM;
                    }
                    if (ZTTOP <= ZMX1 && ZTTOP >= ZM && ZTBOT <= ZM)
                    {
                        WITT = ZTTOP - ZM;
                    }
                    if (ZTTOP <= ZMX1 && ZTBOT >= ZM)
                    {
                        WITT = ZTTOP - ZTBOT;
                    }
                    var D12L = RATIO + DENSTY;
                    var D12S = RATIO - DENSTY;
                    var DIXAXI = 2f * TOP;
                    var DIXTRN = -TOP;
                    // D12S and D12L are J's near and far lateral edges, at offset ±DENSTY. The
                    // cases choose how much of the cone width J covers, and J is skipped when its
                    // near edge is already past TOP.
                    if (D12S >= TOP)
                    {
                        continue;
                    }
                    double WIDTH = 0f;
                    if (D12L <= TOP)
                    {
                        WIDTH = bParams._SP;
                    }
                    if (D12L >= TOP && D12S <= TOP && D12S >= DIXTRN)
                    {
                        WIDTH = TOP - D12S;
                    }
                    if (D12L >= TOP && D12S <= DIXTRN)
                    {
                        WIDTH = DIXAXI;
                    }
                    // The covered area, weighted by J's relative charge density, divided by the
                    // window area 2*TOP*(ZMX1-ZM), adds to WS[I]. A zero window is logged and
                    // skipped.
                    AREAB = WIDTH * WITT * AREAV;
                    DIXTOP = DIXAXI * (ZMX1 - ZM);
                    if (DIXTOP == 0f)
                    {
                        WriteOutput("AREAT ZERO");
                        continue;
                    }
                    AREAT = AREAB / DIXTOP;
                    WS[I] += AREAT;
                }
                // Example: DAMPAR 2 and DALL 0.5 give DAM 0.5.
                DAM[I] = 1f / (1f + bParams._DAMPAR * DALL);
            }
            // Decks with charge at or below 0.1 keep their amplitude. For the others, H =
            // WS/distance builds a factor that is multiplied by DAM and floored at 0.1. With WS 0,
            // 1/(40*0) is infinity, so FACLG and DTT are 0 and only DAM applies.
            for (var I = 1; I < bParams._NDECK; I++)
            {
                if (TWT[I] <= 0.1)
                {
                    continue;
                }
                DIST = DIS1[I];
                H = WS[I] / DIST;
                FACSM = 1f;
                FACLG = 0f;
                DTT = 0f;
                if (WS[I] >= 0f)
                {
                    FACSM = 1f / (1f + bParams._CS * H);
                    FACLG = 0.1 / (1f + 1f / (40f * H));
                    DELX = -45000f * H * H;
                    DTT = 60f * H * Math.Exp(DELX);
                }
                FACA = FACSM + FACLG + DTT;
                FACA *= DAM[I];
                if (FACA <= 0.1)
                {
                    FACA = 0.1;
                }
                WT1[I] *= FACA;
            }
            return;
        }

        /// <summary>
        /// Copies the first NDIH[I] decks of each hole into flat arrays, in hole order.
        /// COSANG/SINANG are the plan x and y offsets to the monitor divided by that deck's DIS
        /// value. A total that differs from NDECK throws, and an excess fails on indexing before
        /// the check.
        /// </summary>
        private static void TIMWTDIS(out double[] TIM1, out double[] WT1, out double[] DIS1, double[,] TIM, LinkedList linkedList, double[,] DIS, out double[] COSANG, out double[] SINANG, out double[] XC, out double[] YC, out double[] ZC, out double[] DLC, VibBParams bParams)
        {
            TIM1 = new double[bParams._NDECK];
            WT1 = new double[bParams._NDECK];
            DIS1 = new double[bParams._NDECK];
            XC = new double[bParams._NDECK];
            YC = new double[bParams._NDECK];
            ZC = new double[bParams._NDECK];
            DLC = new double[bParams._NDECK];
            COSANG = new double[bParams._NDECK];
            SINANG = new double[bParams._NDECK];
            var ldk = 0;
            for (var I = 0; I < bParams._NHOLE; I++)
            {
                var nd = linkedList._NDIH[I];
                if (nd == 0)
                {
                    continue;
                }
                for (var J = 0; J < nd; J++)
                {
                    TIM1[ldk] = TIM[I, J];
                    DIS1[ldk] = DIS[I, J];
                    WT1[ldk] = linkedList._WT[I, J];
                    XC[ldk] = linkedList._XD[I, J];
                    YC[ldk] = linkedList._YD[I, J];
                    ZC[ldk] = linkedList._ZD[I, J];
                    DLC[ldk] = linkedList._DLD[I, J];
                    var XBAR = bParams._XM - XC[ldk];
                    var YBAR = bParams._YM - YC[ldk];
                    COSANG[ldk] = XBAR / DIS1[ldk];
                    SINANG[ldk] = YBAR / DIS1[ldk];
                    ldk++;
                }
            }
            if (ldk != bParams._NDECK)
            {
                throw new Exception("LDK IS NOT EQUAL TO No OF DECKS");
            }
            return;
        }

        private void TARRAY(
                          double[] TIMAC, double[] TIMAS, double[] RTIMAC, double[] RTIMAS, double[] TIMA,
                          double[] COSANG, double[] SINANG, double[] WT1, double[] TIM1,
                          double DT, int NDECK, ref int IDUM,
                          int JTR, double PTR,
                          int JR, ref double RR, int NSEQ, int NDUR, double[] RNS)
        {
            var NRN = 3 * NDUR;
            if (JR == 0)
            {
                RR = 0f;
            }
            var RR1 = Math.Sqrt(RR);
            var RR2 = Math.Sqrt(1f - RR);
            var DEL = DT / 2f;
            var N = 0;
            double TIMEM;
            for (var I = 0; I < NSEQ + 1; I++)
            {
                TIMEM = I * DT;
                var TIMEC = TIM1[N];
                if (Math.Abs(TIMEM - TIMEC) > DEL)
                {
                    continue;
                }
                do
                {
                    if (JR == 1)
                    {
                        _Common.RNSOURCE(RNS, NRN, ref IDUM);
                    }
                    var R1 = WT1[N];
                    var R1P = R1;
                    double SIGN = 0f;
                    // JTR 1 gives the R arrays a random amplitude factor. JTR 2 instead flips
                    // their sign when the draw is not positive. The plain arrays take neither.
                    if (JTR == 1 || JTR == 2)
                    {
                        var X = _Randomiser.RAN2(ref IDUM);
                        SIGN = 2 * X - 1;
                    }
                    if (JTR == 1)
                    {
                        var P2 = 1 - 0.01 * PTR;
                        R1P = R1 * ((1f - P2) * SIGN + P2);
                    }
                    var COSTH = COSANG[N];
                    var SINTH = SINANG[N];
                    TIMAC[I] += COSTH * R1 * RR2;
                    TIMAS[I] += SINTH * R1 * RR2;
                    TIMA[I] += R1 * RR2;
                    var RR2P = RR2;
                    if (JTR == 2 && SIGN <= 0f)
                    {
                        RR2P = -RR2;
                    }
                    RTIMAC[I] += COSTH * R1P * RR2P;
                    RTIMAS[I] += SINTH * R1P * RR2P;
                    if (JR != 0)
                    {
                        var R1PT = R1 * RR1;
                        var R1PP = R1P * RR1;
                        for (var IT = 0; IT < NDUR; IT++)
                        {
                            var RN1 = RNS[IT];
                            var RN2 = RNS[IT + NDUR];
                            var RN3 = RNS[IT + 2 * NDUR];
                            var R1T = R1PT * RN1;
                            var R1PP1 = R1PP * RN1;
                            var R2T = R1PT * RN2;
                            var R2PP = R1PP * RN2;
                            var R3T = R1PT * RN3;
                            var TX = I + IT + 1;
                            if (TX < TIMAC.Length)
                            {
                                TIMAC[TX] += COSTH * R1T;
                            }
                            if (TX < TIMAS.Length)
                            {
                                TIMAS[TX] += SINTH * R2T;
                            }
                            if (TX < RTIMAC.Length)
                            {
                                RTIMAC[TX] += COSTH * R1PP1;
                            }
                            if (TX < TIMAS.Length)
                            {
                                RTIMAS[TX] += SINTH * R2PP;
                            }
                            if (TX < TIMA.Length)
                            {
                                TIMA[TX] += R3T;
                            }
                        }
                    }
                    N++;
                    if (N >= NDECK)
                    {
                        break;
                    }
                    TIMEC = TIM1[N];
                }
                while (Math.Abs(TIMEM - TIMEC) <= DEL);
                // Stops scanning samples once every deck has been placed.
                if (N >= NDECK)
                {
                    break;
                }
            }
            return;
        }

        /// <summary>
        /// Convolves the impulse series with the seed components. When JTR is nonzero, the
        /// transverse parts use the R series. The five results are then combined, so that WAVELC
        /// becomes WAVETS minus WAVELC and WAVETC becomes WAVETC plus WAVELS. WVEC is the vector
        /// magnitude over NSEQ+NSOURCE-1 samples, so each CONVLV output must be at least that long.
        /// </summary>
        private static void CONFIVE(double[] TIMAC, double[] TIMAS, double[] RTIMAC, double[] RTIMAS, double[] TIMA,
                          double[] RESPSL, double[] RESPST, double[] RESPSV,
                          out double[] WAVELC, out double[] WAVELS, out double[] WAVETC, out double[] WAVETS, out double[] WAVEV, out double[] WVEC,
                          int NSOURCE, int NSEQ, int NFFT, int JTR)
        {
            //..... longitudinal

            var I1 = 1;
            Common.CONVLV(TIMAC, NFFT, RESPSL, NSOURCE, I1, out WAVELC);

            //..... longitudinal at 90 deg to main axis

            I1 = 1;
            Common.CONVLV(TIMAS, NFFT, RESPSL, NSOURCE, I1, out WAVELS);

            //..... transverse
            I1 = 1;
            if (JTR == 0)
            {
                Common.CONVLV(TIMAC, NFFT, RESPST, NSOURCE, I1, out WAVETC);
            }
            else
            {
                Common.CONVLV(RTIMAC, NFFT, RESPST, NSOURCE, I1, out WAVETC);
            }

            //..... transverse at 90 deg to main axis

            I1 = 1;
            if (JTR == 0)
            {
                Common.CONVLV(TIMAS, NFFT, RESPST, NSOURCE, I1, out WAVETS);
            }
            else
            {
                Common.CONVLV(RTIMAS, NFFT, RESPST, NSOURCE, I1, out WAVETS);
            }

            //..... vertical
            I1 = 1;
            Common.CONVLV(TIMA, NFFT, RESPSV, NSOURCE, I1, out WAVEV);
            var N = NSEQ + NSOURCE - 1;
            WVEC = new double[N];
            for (var J = 0; J < N; J++)
            {
                var SUM1 = -WAVELC[J] + WAVETS[J];
                var SUM2 = WAVETC[J] + WAVELS[J];
                WAVELC[J] = SUM1;
                WAVETC[J] = SUM2;
                var SUM3 = WAVEV[J];
                WVEC[J] = Math.Sqrt(SUM1 * SUM1 + SUM2 * SUM2 + SUM3 * SUM3);
            }
            return;
        }

        /// <summary>
        /// Returns the largest sample. An empty array gives double.MinValue.
        /// </summary>
        private static double PEAKVAL(double[] WAVE)
        {
            var PEAKV = double.MinValue;
            for (var J = 0; J < WAVE.Length; J++)
            {
                PEAKV = Math.Max(PEAKV, WAVE[J]);
            }
            return PEAKV;
        }

        #endregion
    }
}
