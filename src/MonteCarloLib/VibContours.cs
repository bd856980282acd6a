/*
 * Computes peak vibration velocity from a blast pattern on a square grid of monitor points. For
 * each point, CalculateWaveform runs a fixed pipeline: deck distances (Common.DISTS), firing times
 * walked along the hole links (PATTDEL), flattening to one row per deck (TIMWTDIS), attenuation of
 * charge weight to a peak-velocity estimate, a sort by firing time (SORT8), optional shielding by
 * earlier decks (SCREEN) and summation of one pulse per deck into a sampled record (WAVEPS). The
 * monitor position travels through the shared parameter object: Main writes _XM, _YM and _ZM
 * before each evaluation, and SCREEN reads them. Results go to a log, an optional vppv.txt and a
 * list of "x, y, value" lines.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace MonteCarloLib
{
	public class VibContours
	{
		/// <summary>
		/// Length of the velocity record; WAVEPS throws when the samples a deck needs exceed it.
		/// </summary>
		private int MDAT = 524288;
		/// <summary>
		/// Upper bound on the deck count checked in Main, and the row count of the firing-time
		/// table in CalculateWaveform.
		/// </summary>
		private const int MHOLE = 2000;
		/// <summary>
		/// Deck slots per hole: passed to the LinkedList readers and used as the column count of
		/// the time and distance tables.
		/// </summary>
		private const int MDECK = 10;
		private const int MLINK = 5;

		/// <summary>
		/// Exponent of the pulse shape in WAVEPS; with 6 the pulse is the second derivative of
		/// s^6·e^-s.
		/// </summary>
		private const int _N = 6;
		/// <summary>
		/// Scales each deck's peak-velocity estimate into its pulse amplitude in WAVEPS.
		/// </summary>
		private double _GAMN = 0.0455;
		/// <summary>
		/// Points per grid side, so Main evaluates 41 × 41 = 1681 monitor positions and the spacing
		/// is side/40.
		/// </summary>
		private static int MGRID = 41;
		/// <summary>
		/// _Output collects log lines for output.txt; _Results holds the "x, y, value" lines
		/// returned by the stream-based Execute.
		/// </summary>
		private List<string> _Output = new List<string>();
		private List<string> _Results = new List<string>();

		/// <summary>
		/// File-based entry: reads parameters and link structure from workingDir, runs the grid and
		/// writes output.txt. Any exception is logged to the console and _Output and the method
		/// returns false; output.txt is written only when every step succeeded.
		/// </summary>
		public static bool Execute(string workingDir)
		{
			VibContours vibCon = new VibContours();

			try {
				VibConBParams bParams;
				LinkedList linkedList;

				bParams = VibConBParams.FromFile(workingDir);
				linkedList = LinkedList.FromFile(workingDir, MDECK, MLINK);
				vibCon.Main(workingDir, bParams, linkedList);
				vibCon.SaveOutput(workingDir);
				return true;
			}
			catch (Exception e) {
				vibCon.WriteOutput("An exception has occurred: " + e.Message);
				return false;
			}
		}

		/// <summary>
		/// In-memory entry: with a null working directory Main skips vppv.txt, and the grid lines
		/// come back through output. Exceptions are not caught here, so the true result only means
		/// the run finished.
		/// </summary>
		public static bool Execute(VibConBParams bParams, MemoryStream linkedList, out string[] output)
		{
			VibContours vibCon = new VibContours();

			LinkedList linkedStructure = LinkedList.FromStream(linkedList, MDECK, MLINK);
			vibCon.Main(null, bParams, linkedStructure);
			output = vibCon._Results.ToArray();

			return true;
		}

		public static double CalculateOne(VibConBParams bParams, MemoryStream linkedList)
		{
			LinkedList linkedStructure = LinkedList.FromStream(linkedList, MDECK, MLINK);

			return CalculateOne(bParams, linkedStructure);
		}

		/// <summary>
		/// Evaluates the single monitor point already held in bParams' _XM/_YM/_ZM and also returns
		/// the full record. The spacing _SIDE/40 matches Main's DMINT for its square grid; e.g. a
		/// side of 40 gives 1 as the floor on near distances.
		/// </summary>
		public static double CalculateOne(VibConBParams bParams, MemoryStream linkedList, out double[] waveform)
		{
			LinkedList linkedStructure = LinkedList.FromStream(linkedList, MDECK, MLINK);
			double DMINT = bParams._SIDE / (MGRID - 1);
			VibContours v = new VibContours();
			waveform = v.CalculateWaveform(bParams, linkedStructure, DMINT);
	
			// Peak absolute sample, the same reduction as CalculateMaxVelocity; an all-zero record
			// yields 0.
			double maxValue = 0;
			foreach (double d in waveform) 
			{
				maxValue = Math.Max(maxValue, Math.Abs(d));
			}

			return maxValue;
		}

		public static double CalculateOne(VibConBParams bParams, LinkedList linkedList)
		{
			double DMINT = bParams._SIDE / (MGRID - 1);
			VibContours v = new VibContours();
			return v.CalculateMaxVelocity(bParams, linkedList, DMINT);
		}

		public void WriteOutput(string s)
		{
			_Output.Add(s);
			Console.WriteLine(s);
		}

		public void SaveOutput(string workingDir)
		{
			File.WriteAllLines(Path.Combine(workingDir, "output.txt"), _Output.ToArray());
		}

		/// <summary>
		/// Throws before any computation when the deck count exceeds MHOLE or the two inputs
		/// disagree on hole count. bParams is mutated: after the sweep it holds the last grid
		/// point's coordinates.
		/// </summary>
		private void Main(string workingDir, VibConBParams bParams, LinkedList linkedList)
		{
			double[,] VPPV = new double[MGRID, MGRID];

			WriteOutput("VIBCON v2.0 27th Jan 2014, based on 1.1, 23rd Aug 2007");
			if (bParams._NDECK > MHOLE)
			{
				throw new Exception("HAVE TOO MANY DECKS FOR THIS PROGRAM VERSION");
			}

			if (linkedList._NHOLE != bParams._NHOLE)
			{
				throw new Exception("Inconsistent number of holes between BParams and LinkList");
			}

			WriteOutput("N-VALUE = " + _N.ToString());

			//C * *** COMPUTE VIBRATIONAL VELOCITY ON A GRID OVERLYING THE NEAR FIELD WALL ***
			double POIS = 0.25;
			double VPII = Math.Sqrt((1.0 - 2.0 * POIS) / (2.0 * (1.0 - POIS)));

			double VPI = bParams._VP;
			//C * *** CONSTRUCT GRID ***
			double SIDEX = bParams._SIDE;
			double SIDEY = bParams._SIDE;
			double DMX = SIDEX / (double)(MGRID - 1);
			double DMY = SIDEY / (double)(MGRID - 1);
			double DMAXT = 0.5 * Math.Sqrt((SIDEX * SIDEX) + (SIDEY * SIDEY));
			double DMINT = (DMX + DMY) / 2.0;
			// Same decay-rate formula as WAVEPS, evaluated at the grid spacing and at the
			// half-diagonal DMAXT; distance is in the denominator, so the nearer one gives the
			// larger value. E.g. side 40: DMINT = 1, DMAXT ≈ 28.28. Both are only reported.
			double BETA_MAX = (bParams._Q / 50.0) * 1009.9 / Math.Pow(DMINT, 0.70544) / 0.82685 * Math.Pow(4.0, 1.2069);
			double BETA_MIN = (bParams._Q / 50.0) * 1009.9 / Math.Pow(DMAXT, 0.70544) / 0.82685 * Math.Pow(4.0, 1.2069);
			WriteOutput("BETAMAX = " + BETA_MAX.ToString("F3"));
			WriteOutput("BETAMIN = " + BETA_MIN.ToString("F3"));

			// The grid starts at the top-left corner: x grows with NX from -side/2, y falls with
			// NY from +side/2, both shifted by the centre offsets.
			double X1 = -SIDEX / 2.0;
			double Y1 = SIDEY / 2.0;
			for (int NY = 0; NY < MGRID; NY++)
			{
				bParams._YM = Y1 - (double)(NY) * DMY + bParams._YCEN;
				for (int NX = 0; NX < MGRID; NX++)
				{
					bParams._XM = X1 + (double)(NX) * DMX + bParams._XCEN;
					// The monitor height is fixed for the whole grid at the first deck of hole 0.
					bParams._ZM = linkedList._ZD[0, 0];
					VPPV[NX, NY] = CalculateMaxVelocity(bParams, linkedList, DMINT);
				}
				WriteOutput("YCOORD = " + bParams._YM.ToString("f3"));
			}

			if (workingDir != null)
			{
				// vppv.txt is a table: a header of x values, then one row per y with its y value
				// first; coordinates are written relative to the centre, without _XCEN/_YCEN.
				using (TextWriter tw = File.CreateText(Path.Combine(workingDir, "vppv.txt")))
				{
					for (int NX = 0; NX < MGRID; NX++)
					{
						tw.Write((X1 + (double) (NX)*DMX).ToString("e4") + "\t");
					}

					tw.WriteLine();
					for (int NY = 0; NY < MGRID; NY++)
					{
						tw.Write((Y1 - (double)(NY) * DMY).ToString("e4") + "\t");
						for (int NX = 0; NX < MGRID; NX++)
						{
							tw.Write(VPPV[NX, NY].ToString("e4") + "\t");
						}

						tw.WriteLine();
					}
				}
			}

			// Lines are emitted column by column (x outer, y inner), also centre-relative, unlike
			// the row order of vppv.txt.
			_Results.Clear();
			for (int x = 0; x < MGRID; x++)
			{
				double gridX = X1 + x*DMX;
				for (int y = 0; y < MGRID; y++)
				{
					double gridY = (Y1 - (double)(y)*DMY);
					_Results.Add(String.Format("{0:f4}, {1:f4}, {2:f4}", gridX, gridY, VPPV[x, y]));
				}
			}
		}

		/// <summary>
		/// Builds the summed velocity record for the monitor point in bParams. The order matters:
		/// DISTS fills the distances PATTDEL turns into travel times, TIMWTDIS flattens both, the
		/// attenuation rewrites WT1, and SORT8 must precede SCREEN because SCREEN lets only
		/// lower-indexed decks shield higher ones.
		/// </summary>
		private double[] CalculateWaveform(VibConBParams bParams, LinkedList linkedList, double DMINT)
		{
			double POIS = 0.25;

			// With Poisson's ratio 0.25 the factor is sqrt(0.5/1.5) ≈ 0.577 of _VP; WAVEPS uses it
			// to find the latest arrival time.
			double VPII = (Math.Sqrt((1.0 - 2.0 * POIS) / (2.0 * (1.0 - POIS))) * bParams._VP);

			double[] VEL = new double[MDAT];

			// TIM is indexed by hole and deck with MHOLE rows; DIS has one row per hole.
			double[,] TIM = new double[MHOLE, MDECK];
			double[,] DIS = new double[bParams._NHOLE, MDECK];
			double[] TIM1, WT1, DIS1, XC, YC, ZC, DLC;

			Common.DISTS(DIS, bParams, linkedList);

			PATTDEL(TIM, linkedList, DIS, bParams);

			TIMWTDIS(out TIM1, out WT1, out DIS1, TIM, linkedList, DIS, out XC, out YC, out ZC, out DLC, bParams);

			double[] WTI = new double[MHOLE];
			double[] QDEL = new double[MHOLE];

			double DMAX = DIS1[0];
			double DMIN = DIS1[0];

			// Distances at or below _SP are raised to _SP for the attenuation below, but DMAX and
			// DMIN are taken from the raw value DI: DMAX ends as the smallest distance and DMIN as
			// the largest.
			for (int I = 0; I < bParams._NDECK; I++)
			{
				double DI = DIS1[I];
				if (DI <= bParams._SP)
				{
					DIS1[I] = bParams._SP;
				}

				DMAX = Math.Min(DMAX, DI);
				DMIN = Math.Max(DMIN, DI);
			}

			// The nearest distance is floored at the grid spacing before it sets BETA.
			if (DMAX < DMINT)
			{
				DMAX = DMINT;
			}

			double BETA = (bParams._Q / 50.0) * 1009.9 / Math.Pow(DMAX, 0.70544) / 0.82685 * Math.Pow(4.0, 1.2069);
			// The time step is a quarter of 1/BETA; e.g. BETA = 100 gives 0.0025 per sample, and
			// any deck whose DECAY equals BETA then gets NDUR = 30/0.25 = 120 samples in WAVEPS.
			double DURMAX = 0.25 / BETA;
			for (int I = 0; I < bParams._NDECK; I++)
			{
				// WTI keeps the raw charge weights (SCREEN reads them as TWT) while WT1 becomes
				// AW·(distance/√weight)^-BW. E.g. distance 20, weight 16, AW 1000, BW 1.6: scaled
				// distance 5, result 1000/5^1.6 ≈ 76.1.
				double ANEW = WT1[I];
				WTI[I] = ANEW;
				if (ANEW == 0.0)
				{
					throw new Exception("HAVE A ZERO CHARGE WEIGHT");
				}

				double D = DIS1[I] / Math.Sqrt(ANEW);
				WT1[I] = bParams._AW * (Math.Pow(D, -bParams._BW));
			}

			// Reorders all eight per-deck arrays together by firing time.
			SORT8(TIM1, WT1, WTI, DIS1, XC, YC, ZC, DLC);

			if (bParams._JSCREEN != 0)
			{
				SCREEN(bParams, XC, YC, ZC, DLC, QDEL, WTI, WT1, DIS1, TIM1);
			}

			int LDAT;

			// DURMAX becomes WAVEPS's time step DT.
			WAVEPS(out VEL, TIM1, WT1, DIS1, DMIN, DMINT, bParams._NDECK, MHOLE, MDAT, bParams, VPII, DURMAX, out LDAT);

			return VEL;
		}

		/// <summary>
		/// Peak absolute sample; samples past the last filled index are zero and do not change it.
		/// </summary>
		private double CalculateMaxVelocity(VibConBParams bParams, LinkedList linkedList, double DMINT)
		{
			double[] VEL = CalculateWaveform(bParams, linkedList, DMINT);

			double maxValue = 0;

			foreach (double d in VEL)
			{
				maxValue = Math.Max(maxValue, Math.Abs(d));
			}

			return maxValue;
		}

		//C *******************************************************
		private void WAVEPS(out double[] VEL, double[] TIM1, double[] WT1, double[] DIS1, double DMAX, double DMINT, int NDECK, int MHOLE, int MDAT, VibConBParams bParams, double VS, double DT, out int LDAT)
		{
			// Sums one pulse per deck into VEL, with sample IR at time (IR+1)·DT. TEN is the
			// latest arrival over all decks: firing time in ms / 1000 plus distance over VS.
			LDAT = 0;
			VEL = new double[MDAT];

			for (int I = 0; I < MDAT; I++)
			{
				VEL[I] = 0.0;
			}

			//C * *** SHOCK WAVE FUNCTION ***
			double ZN = _N;
			// ZN1 = 30, so the shape below is (s^6 − 12s^5 + 30s^4)·e^-s, which is zero at s = 0
			// and fades as e^-s shrinks.
			double ZN1 = ZN * (ZN - 1.0);
			//C * *** FIND LAST RECORD (LDAT) IN RECORD AT TIME T = I.DT ***
			double TEN = 0.0;
			for (int IMM = 0; IMM < NDECK; IMM++)
			{
				double TS = DIS1[IMM] / VS;
				double TF = TIM1[IMM] / 1000.0 + TS;

				if (TEN < TF)
				{
					TEN = TF;
				}
			}
			//C * ****** LOOP SUMMING WAVES FILLING HOLE TO THE TOP *****************
			for (int IM = 0; IM < NDECK; IM++)
			{
				//C * *** CHARGE DEPENDENT PART OF SHOCK WAVE ***
				double AN = _GAMN * WT1[IM];
				// Distances are floored at the grid spacing so a monitor on top of a deck still
				// gets a finite decay rate.
				double DST = DIS1[IM];
				if (DST < DMINT)
				{
					DST = DMINT;
				}

				double DECAY = (bParams._Q / 50.0) * 1009.9 / Math.Pow(DST, 0.70544) / 0.82685 * Math.Pow(4.0, 1.2069);
				// The two distance terms cancel, so TPV is the deck's firing time in seconds; TIM1
				// already includes the travel time added by PATTDEL.
				double TM = (TIM1[IM] / 1000.0) - (DST / bParams._VP);
				double TPV = TM + (DST / bParams._VP);
				// Pulse length in samples for 30 decay units; e.g. DT·DECAY = 0.25 gives 120.
				int NDUR = Convert.ToInt32(Math.Truncate(30.0 / (DT * DECAY)));

				if (NDUR > MDAT)
				{
					throw new Exception("NDUR GREATER THAN MDAT");
				}

				// LDAT depends only on TEN, DT and this deck's NDUR, so each deck's pulse is
				// evaluated over samples 0 to LDAT−1; a value beyond the record throws.
				double TF = (TEN / DT) + NDUR;

				LDAT = Convert.ToInt32(Math.Truncate(TF));
				if (LDAT > MDAT)
				{
					throw new Exception("NEED MDAT AT LEAST = " + LDAT.ToString());
				}

				//C * ***********LOOP OVER TIME STEP*****************
				double TT = 0.0;
				for (int IR = 0; IR < LDAT; IR++)
				{
					TT = TT + DT;
					// Samples before the arrival get nothing from this deck; after it, s =
					// DECAY·(t − TPV).
					if (TT > TPV)
					{
						double TU = TT - TPV;
						double span = DECAY * TU;
						double E = (Math.Pow(span, 6.0) - (2.0 * ZN * Math.Pow(span, 5.0)) + (ZN1 * Math.Pow(span, 4.0))) * Math.Exp(-span);
						//C * *** CHARGE DEPENDENT PART OF FUNCTION ***
						E = E * AN;
						VEL[IR] = VEL[IR] + E;
					}
				}
				//C * *** END OF LOOP OVER VIBRATION AT TIME T = IR.DT ***
			}
			//C * ****** END OF LOOP OVER CHARGES ********
		}

		/// <summary>
		/// Assigns firing times in ms to decks reachable from the lead hole: a hole starts at its
		/// predecessor's start plus the link delay _DELMS, and each deck adds its in-hole delay and
		/// 1000·distance/_VP. E.g. _VP 4000 and distance 20 give 5 ms; a hole linked from the lead
		/// at 25 ms with no in-hole delay fires at 30 ms. Holes reached by no link keep 0, and a
		/// hole reached twice keeps its later visit's times.
		/// </summary>
		public static void PATTDEL(double[,] TIM, LinkedList linkedList, double[,] DIS, BaseBParams bParams)
		{
		
			//C * *** OUTPUT TIMES (MS) FOR VIBRATION RECORDING TIMES
			int MMHOLE = 10000;
			double[] QTIM = new double[MMHOLE];

			if (MMHOLE < bParams._NDECK)
			{
				throw new Exception("MMHOLE IS LESS THAN No OF DECKS");
			}

			//C * *** FIRE EACH LEAD HOLE WITH NO HISTER.
			for (int I = 0; I < QTIM.Length; I++)
			{
				QTIM[I] = 0.0;
			}

			for (int ii = 0; ii < TIM.GetLength(0); ii++)
			{
				for (int jj = 0; jj < TIM.GetLength(1); jj++)
				{
					TIM[ii, jj] = 0;
				}
			}

			// The stack walks the links depth first; QTIM of the lead hole stays 0 as the
			// pattern's time origin.
			Stack<int> points = new Stack<int>();
			points.Push(linkedList._LEADIN);
			int LEAD = linkedList._LEADIN;
			int NDECK = linkedList._NDIH[LEAD];
			for (int I = 0; I < NDECK; I++)
			{
				double R = (1000.0 * DIS[LEAD, I] / bParams._VP);
				double DELAY = linkedList._DELMIH[LEAD, I];
				TIM[LEAD, I] = R + DELAY;
			}

			//C * *** FIRE HOLES WTIH A HISTORY. ***
			int ICOD = linkedList._LEADIN;
			while (points.Count > 0)
			{
				ICOD = points.Pop();
				for (int ILINK = 0; ILINK < linkedList._NLINKS[ICOD]; ILINK++)
				{
					int NR = linkedList._LINK[ICOD, ILINK];
					double DELAY = linkedList._DELMS[ICOD, ILINK];
					QTIM[NR] = QTIM[ICOD] + DELAY;
					NDECK = linkedList._NDIH[NR];
					for (int I = 0; I < NDECK; I++)
					{
						double R = (1000.0 * DIS[NR, I] / bParams._VP);
						DELAY = linkedList._DELMIH[NR, I];
						TIM[NR, I] = QTIM[NR] + R + DELAY;
					}

					points.Push(linkedList._LINK[ICOD, ILINK]);
				}
			}
		}


		/// <summary>
		/// Heap sort of arr ascending, with the seven other arrays moved in step so each index
		/// still describes one deck. The first phase sifts down from n/2−1 to 0 to build a
		/// max-heap; the second swaps the root to the end and shrinks n until one element remains.
		/// The other arrays must be at least arr.Length long.
		/// </summary>
		public static void SORT8(double[] arr, double[] RB, double[] RC, double[] RD, double[] RE, double[] RF, double[] RG, double[] RH)
		{
			int n = arr.Length;

			//Sort array arr[0...n-1] into ascending order.
			int l = n / 2;
			while (true)
			{
				double rra, rrb, rrc, rrd, rre, rrf, rrg, rrh;

				if (l > 0)
				{
					l--;
					rra = arr[l];
					rrb = RB[l];
					rrc = RC[l];
					rrd = RD[l];
					rre = RE[l];
					rrf = RF[l];
					rrg = RG[l];
					rrh = RH[l];
				}
				else
				{
					if (--n == 0)
					{
						return;
					}

					rra = arr[n];
					rrb = RB[n];
					rrc = RC[n];
					rrd = RD[n];
					rre = RE[n];
					rrf = RF[n];
					rrg = RG[n];
					rrh = RH[n];

					arr[n] = arr[0];
					RB[n] = RB[0];
					RC[n] = RC[0];
					RD[n] = RD[0];
					RE[n] = RE[0];
					RF[n] = RF[0];
					RG[n] = RG[0];
					RH[n] = RH[0];
				}

				int i = l;
				int j = l * 2 + 1;
				while (j < n)
				{
					if (j + 1 < n && arr[j + 1] > arr[j])
					{
						j++;
					}

					// Sift-down stops once no child exceeds the held value; equal keys do not keep
					// their input order.
					if (arr[j] > rra)
					{
						arr[i] = arr[j];
						RB[i] = RB[j];
						RC[i] = RC[j];
						RD[i] = RD[j];
						RE[i] = RE[j];
						RF[i] = RF[j];
						RG[i] = RG[j];
						RH[i] = RH[j];
						i = j;
						j = i * 2 + 1;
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
				RG[i] = rrg;
				RH[i] = rrh;
			}
		}

		private void SCREEN(VibBParams bParams, double[] XC, double[] YC, double[] ZC, double[] DLC, double[] WS, double[] TWT, double[] WT1, double[] DIS1, double[] TIM1)
		{
			double TT, P1, XM, PPP, AREAT, DV, VL, SA, A, D, X, YY, AR, BR, CR, DCL;
			double XU, DA, DI, DB, DP, DAL, DEL, RM, AC;
			int JS;
			int MDAM = 10000;
			double[] RAY = new double[MDAM];

			if (MDAM < bParams._NDECK)
			{
				throw new Exception("INCREASE MDAM");
			}

			double PPI = 3.141592653589793;

			double CP = PPI / 180.0;

			//C * *** READ IN; XC=X-COORD.,YC=Y CORD., ZC=Z CORD., DLC=COLUMN LENGTH ***
			double TANPHI = Math.Tan(bParams._PHI * CP);

			double VLD = 1.0;

			for (int I = 0; I < MDAM; I++)
			{
				RAY[I] = 0.0;
			}

			// TT becomes the height cap for the shadow window: the larger of the monitor height
			// and 4 above the top of any counted column.
			TT = bParams._ZM;

			//C * ***  INPUT WITH FREE FACES FIRST REDUCE MT1 AND MT3 ON DB
			P1 = 0.0;
			JS = 0;
			for (int I = 0; I < bParams._NDECK; I++)
			{
				D = DLC[I];
				if (D > 0.002)
				{
					P1 = P1 + (TWT[I] / D);
					TT = Math.Max(TT, ZC[I] + (D / 2.0) + 4.0);
					JS = JS + 1;
				}
			}
			// PPP is the mean charge per unit column length over decks longer than 0.002; AC below
			// compares each deck against it.
			PPP = P1 / JS;
			// AREAT, half the spacing, caps the time gap used as a radius and is the half-width of
			// the shading band.
			AREAT = bParams._SP / 2.0;
			//C * *** INITIALISE DAMPING ARRAY AND WS ***
			for (int I = 0; I < WS.Length; I++)
			{
				WS[I] = 0.0;
			}
			//C * *** SOLID ANGLE OF HOLE I SUBTENDED TO OTHER HOLES, J, IS SA ***
			//C * ***       UNSHADOWED AREA OF HOLE I AS SEEN FROM HOLE J IS SB ***
			//C * ***        SHADOWED AREAS OF HOLE I AS SEEN FROM HOLE J IS SB ***
			for (int I = 1; I < bParams._NDECK; I++)
			{
				SA = 0.0;
				double X1 = XC[I];
				double Y1 = YC[I];
				double Z11 = ZC[I];
				double X1M = bParams._XM - X1;
				double Y1M = bParams._YM - Y1;
				double Z1M = bParams._ZM - Z11;
				double DZ = Math.Sqrt((X1M * X1M) + (Y1M * Y1M) + (Z1M * Z1M));
				if (DZ == 0.0)
				{
					throw new Exception("ABSVECA ZERO: MONITOR AT HOLE");
				}

				for (int J = 0; J < I; J++)
				{
					D = DLC[J];
					if (D >= 0.002)
					{
						AC = TWT[J] / D / PPP;
						double X2 = XC[J];
						double Y2 = YC[J];
						double Z2 = ZC[J];
						double TI1 = Z2 + (DLC[J] / 2.0);
						double TI2 = Z2 - (DLC[J] / 2.0);
						double X2M = X2 - X1;
						double Y2M = Y2 - Y1;
						double Z2M = Z2 - Z11;
						// The firing-time gap (TIM1 is in ms), capped at AREAT, is the radius in
						// SOLID = π·DELT²·length/r³.
						double DELT = Math.Abs(TIM1[I] - TIM1[J]) * VLD;
						if (DELT > AREAT)
						{
							DELT = AREAT;
						}

						double D7 = Math.Pow(Math.Sqrt((X2M * X2M) + (Y2M * Y2M) + (Z2M * Z2M)), 3.0);
						double SOLID = PPI * DELT * DELT * DLC[J] / D7;
						SA = SA + SOLID;
						double DX = Math.Sqrt(X2M * X2M + Y2M * Y2M + Z2M * Z2M);
						if (DX != 0.0)
						{
							if (bParams._PHI != 0.0)
							{
								double CA6 = ((X1M * X2M) + (Y1M * Y2M) + (Z1M * Z2M)) / (DZ * DX);
								if (CA6 > 0.0)
								{
									if (bParams._XM != X1 || bParams._YM != Y1)
									{
										if (X2 != X1 || Y2 != Y1)
										{
											if (bParams._XM == X1)
											{
												X = X1;
												YY = Y2;
											}
											else
											{
												if (bParams._YM == Y1)
												{
													X = X2;
													YY = Y1;
												}
												else
												{
													DX = bParams._XM - X1;
													DB = bParams._YM - Y1;
													A = (DX * DX) + (DB * DB);
													XM = X2 - X1;
													YY = ((Y1 * DX * DX) + (XM * DX * DB) + (Y2 * DB * DB)) / A;
													X = X2 + ((Y2 - YY) * DB / DX);
												}
											}

											DX = X - X1;
											DB = YY - Y1;
											// DCL is the cone's half-width at that foot; XM..XU is
											// I's column extended by DCL both ways with the top
											// capped at TT, and DEL is J's sideways offset from
											// the line.
											DCL = TANPHI * Math.Sqrt((DX * DX) + (DB * DB));
											XU = Z11 + (DLC[I] / 2.0) + DCL;
											if (XU > TT)
											{
												XU = TT;
											}
											XM = Z11 - (DLC[I] / 2.0) - DCL;
											DX = X - X2;
											DB = YY - Y2;
											DEL = Math.Sqrt(DX * DX + DB * DB);
											// AR is the length of J's column [TI2, TI1] inside the
											// window [XM, XU], using whichever of four overlap
											// cases applies.
											if (!(TI1 < XM) && !(TI2 > XU))
											{
												AR = 0.0;
												if (TI1 >= XU && TI2 <= XU && TI2 >= XM)
												{
													AR = XU - TI2;
												}
												if (TI1 >= XU && TI2 <= XM)
												{
													AR = XU - XM;
												}
												if (TI1 <= XU && TI1 >= XM && TI2 <= XM)
												{
													AR = TI1 - XM;
												}
												if (TI1 <= XU && TI2 >= XM)
												{
													AR = TI1 - TI2;
												}
												DA = DEL + AREAT;
												DI = DEL - AREAT;
												DV = (DCL + DCL);
												RM = (-DCL);
												// BR is the sideways overlap of the band DEL ± AREAT
												// with the cone: the full spacing when DEL + AREAT ≤
												// DCL, DCL − DI when the band straddles the edge,
												// 2·DCL when it covers the cone. The shaded amount,
												// weighted by AC and divided by the window area DAL,
												// adds to WS[I].
												if (!(DI >= DCL))
												{
													BR = 0.0;
													if (DA <= DCL)
													{
														BR = bParams._SP;
													}

													if (DA >= DCL && DI <= DCL && DI >= RM)
													{
														BR = DCL - DI;
													}

													if (DA >= DCL && DI <= RM)
													{
														BR = DV;
													}

													CR = BR * AR * AC;
													DAL = DV * (XU - XM);
													if (DAL == 0.0)
													{
														WriteOutput("AREAT ZERO");
													}
													else
													{
														WS[I] = WS[I] + (CR / DAL);
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}

				// E.g. _DAMPAR·SA = 1 gives 1/(1+1) = 0.5.
				RAY[I] = (1.0 / (1.0 + (bParams._DAMPAR * SA)));
			}

			//C *******************************************
			for (int I = 1; I < bParams._NDECK; I++)
			{
				// Only decks with raw charge above 0.1 are adjusted. With WS = 0, 1/(40·XM) is
				// infinite so DA = 0 and DP = 0, leaving X = RAY[I]; the floor of 0.1 keeps any
				// adjusted weight at a tenth or more of its value.
				if (!(TWT[I] <= 0.1))
				{
					DI = DIS1[I];
					XM = WS[I] / DI;
					YY = 1.0;
					DA = 0.0;
					DP = 0.0;
					if (WS[I] >= 0)
					{
						YY = 1.0 / (1.0 + bParams._CS * XM);
						DA = 0.1 / (1.0 + (1.0 / (40.0 * XM)));
						VL = -45000.0 * XM * XM;
						DP = 60.0 * XM * Math.Exp(VL);
					}

					X = YY + DA + DP;
					X = X * RAY[I];
					if (X <= 0.1)
					{
						X = 0.1;
					}

					WT1[I] = WT1[I] * X;
				}
			}
			//C *******************************************
		}


		/// <summary>
		/// Flattens per-hole, per-deck tables into one row per deck, holes in order and decks in
		/// order within each hole; the total must equal _NDECK or it throws.
		/// </summary>
		private void TIMWTDIS(out double[] TIM1, out double[] WT1, out double[] DIS1, double[,] TIM, LinkedList linkedList, double[,] DIS, out double[] XC, out double[] YC, out double[] ZC, out double[] DLC, VibBParams bParams)
		{
			TIM1 = new double[bParams._NDECK];
			WT1 = new double[bParams._NDECK];
			DIS1 = new double[bParams._NDECK];
			XC = new double[bParams._NDECK];
			YC = new double[bParams._NDECK];
			ZC = new double[bParams._NDECK];
			DLC = new double[bParams._NDECK];

			int LDK = 0;

			for (int I = 0; I < bParams._NHOLE; I++)
			{
				int JJ = linkedList._NDIH[I];
				if (JJ != 0)
				{
					for (int J = 0; J < JJ; J++)
					{
						TIM1[LDK] = TIM[I, J];
						DIS1[LDK] = DIS[I, J];
						WT1[LDK] = linkedList._WT[I, J];
						XC[LDK] = linkedList._XD[I, J];
						YC[LDK] = linkedList._YD[I, J];
						ZC[LDK] = linkedList._ZD[I, J];
						DLC[LDK] = linkedList._DLD[I, J];
						LDK++;
					}
				}
			}

			if (LDK != bParams._NDECK)
			{
				throw new Exception("LDK IS NOT EQUAL TO No OF DECKS");
			}

		}
	}
}
