/*
 * Estimates peak airblast levels over a 41 by 41 grid of monitor points covering a square of side
 * _SIDE centred on _XCEN/_YCEN, or at one point the caller sets. For each point, Common.DISTS and
 * PATTDEL give every deck a firing-plus-travel time. TIMWTDIS flattens these into per-deck arrays,
 * and charge weight and distance become amplitude weightings that SCREEN may reduce. WAVEAIR sums
 * one pulse per deck into a sampled waveform, whose absolute peak is converted to decibels. Main
 * writes the monitor point into bParams._XM/_YM/_ZM before each calculation, so callers of
 * CalculateOne must set those fields first.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace MonteCarloLib
{
   public class AirContours
   {

      /// <summary>
      /// MHOLE sizes the hole dimension of the time table and also caps _NDECK in Main; MDECK and
      /// MLINK are the per-hole deck and link capacities handed to LinkedList.
      /// </summary>
      private const int MHOLE = 2000;
      private const int MDECK = 10;
      private const int MLINK = 5;

      /// <summary>
      /// With 41 points per side there are 40 intervals, so DX = _SIDE/40 and the first and last
      /// points sit on the square's edges; MAX_DAT caps the waveform length in samples.
      /// </summary>
      private const int MAX_GRID = 41;
      private const int MAX_DAT = 40000;
      /// <summary>
      /// WAVEAIR builds each pulse from BTT^(_N-1) and BTT^_N, so _N sets the pulse shape.
      /// </summary>
      private const int _N = 6;
      private const double BMAX = 100.0;
      /// <summary>
      /// WAVEAIR's decay rate is BB = BMIN + 20·e^(-3·dis/DMAX), which lies between BMIN and BMAX
      /// for non-negative distances; at dis = DMAX, BB ≈ 80 + 20·0.0498 ≈ 81.0.
      /// </summary>
      private const double BMIN = 80.0;
      private const double DTFAC = 0.125;
      /// <summary>
      /// NDUR = 240 samples of DT gives a tail of 240 × 0.00125 = 0.3, in the units of TIM1/1000,
      /// after the latest arrival so the last pulses can decay.
      /// </summary>
      private const double FNDUR = 240.0;
	  /// <summary>
	  /// Multiplies every deck weighting into pressure amplitude in WAVEAIR; this is an instance
	  /// field, not a constant.
	  /// </summary>
	  private double _GAMN = 0.025202;
	  private const double DT = 0.00125;
      private int NDUR = Convert.ToInt32(Math.Truncate(FNDUR));

      /// <summary>
      /// Log lines, echoed to the console as they are added and written to output.txt by
      /// SaveOutput.
      /// </summary>
      private List<string> _Output = new List<string>();

      /// <summary>
      /// Grid results as "X, Y, dB" strings, cleared and refilled on each Main call.
      /// </summary>
      private List<string> _Results = new List<string>();

      public AirContours()
      {
      }

	   /// <summary>
	   /// File-based entry: reads parameters and linklist.txt from workingDir, and Main writes
	   /// dbl.txt there. Any exception is caught, its message is added to the log and the console,
	   /// and false is returned; output.txt is written only when the whole run succeeds.
	   /// </summary>
	   public static bool Execute(string workingDir)
	   {
         AirContours p = new AirContours();

			try
			{
				p.Main(workingDir, AirConBParams.FromFile(workingDir), LinkedList.FromFile(workingDir, MDECK, MLINK));

				p.SaveOutput(workingDir);

				return true;
			}
			catch(Exception exc)
			{
				p.WriteOutput("An exception has occurred: " + exc.Message);
				return false;
			}
		}

      /// <summary>
      /// Stream-based entry: with no working directory Main writes no dbl.txt, and output receives
      /// the 1681 (41×41) grid lines. Exceptions propagate to the caller instead of producing
      /// false.
      /// </summary>
      public static bool Execute(AirConBParams bParams, MemoryStream linkedList, out string[] output)
      {
         AirContours ac = new AirContours();
         ac.Main(null, bParams, LinkedList.FromStream(linkedList, MDECK, MLINK));

         output = ac._Results.ToArray();

         return true;
      }

      public static double CalculateOne(AirConBParams bParams, MemoryStream linkedList)
      {
         return CalculateOne(bParams, LinkedList.FromStream(linkedList, MDECK, MLINK));
      }

      /// <summary>
      /// Computes one level at whatever monitor point bParams already holds. DMAX is half the
      /// square's diagonal, the same value Main derives: _SIDE = 100 gives 0.5·√2·100 ≈ 70.71.
      /// </summary>
      public static double CalculateOne(AirConBParams bParams, LinkedList linkedList)
      {
         double DMAX = 0.50 * Math.Sqrt(2) * bParams._SIDE;

         return new AirContours().CalculateDecibels(bParams,
                                                    linkedList,
                                                    DMAX);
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

      private void Main(string workingDir, AirConBParams bParams, LinkedList linkedList)
      {
			double[,] DBL = new double[MAX_GRID, MAX_GRID];

			WriteOutput("AIRCON v3.0 27th Jan 2014, based on v2.0 23rd Aug 2007");

         if(bParams._NDECK > MHOLE)
            throw new Exception("HAVE TOO MANY DECKS FOR THIS PROGRAM VERSION");

         // DIS is sized from bParams._NHOLE, and TIMWTDIS walks that many holes through linkedList
         // arrays sized by linkedList._NHOLE, so the two counts must match.
         if(linkedList._NHOLE != bParams._NHOLE)
            throw new Exception("Inconsistent number of holes between BParams and LinkList");

         WriteOutput("N-VALUE = " + _N.ToString());

         if(NDUR > MAX_DAT)
            throw new Exception("NDUR GREATER THAN MDAT");

         double XSIDE = bParams._SIDE;
         double YSIDE = bParams._SIDE;
         double DMAX = 0.5 * Math.Sqrt(XSIDE * XSIDE + YSIDE * YSIDE);

         // Checks the worst-case length up front: travel time across DMAX in samples, plus the
         // NDUR tail. For DMAX = 70.71 and _VP = 340, 70.71/340/0.00125 ≈ 166.4, which truncates
         // to 166, and adding 240 gives 406. WAVEAIR repeats the check with the actual latest
         // time.
         int MPNT = Convert.ToInt32(Math.Truncate(DMAX / bParams._VP / DT)) + NDUR;
         WriteOutput("MINIMUM NUMBER OF POINTS REQUIRED=" + MPNT.ToString());

         if(MPNT > MAX_DAT)
            throw new Exception("INCREASE MDAT");

         // Example: _SIDE = 200 gives DX = 5 and X0 = -100, so I = 40 lands on X = 100 (plus
         // _XCEN); Y starts at +100 and decreases as J grows.
         double DX = XSIDE / 40.0;
         double DY = YSIDE / 40.0;
         double X0 = -XSIDE / 2.0;
         double Y0 = YSIDE / 2.0;

         //' step over the grid of monitor points and calculate the level at each
         for(int J = 0; J < MAX_GRID; J++)
         {
            // The monitor point is written into the shared bParams, which CalculateDecibels and
            // SCREEN read; after the loops it is left at the last grid point.
            bParams._YM = Y0 - J * DY + bParams._YCEN;

            for(int I = 0; I < MAX_GRID; I++)
            {
               bParams._XM = X0 + I * DX + bParams._XCEN;
               // Every monitor point takes the elevation of hole 0's first deck.
               bParams._ZM = linkedList._ZD[0, 0];
               DBL[I, J] = CalculateDecibels(bParams, linkedList, DMAX);
            }

            WriteOutput("YCOORD = " + bParams._YM.ToString());
         }

         // A null workingDir, as passed by the stream entry, skips the file.
         if(workingDir != null)
         {
            using(TextWriter tw = File.CreateText(Path.Combine(workingDir, "dbl.txt")))
            {
               for(int I = 0; I < MAX_GRID; I++)
                  tw.Write((X0 + I * DX).ToString("e4") + "\t");

               tw.WriteLine();

               for(int J = 0; J < MAX_GRID; J++)
               {
                  tw.Write((Y0 - J * DY).ToString("e4") + "\t");

                  for(int I = 0; I < MAX_GRID; I++)
                     tw.Write(DBL[I, J].ToString("e4") + "\t");

                  tw.WriteLine();
               }
            }
         }

         // Cleared so that calling Main again on the same instance does not append a second grid.
         _Results.Clear();

         for(int I = 0; I < MAX_GRID; I++)
         {
            double X = X0 + I * DX;

            for(int J = 0; J < MAX_GRID; J++)
            {
               double Y = Y0 - J * DY;
               _Results.Add(string.Format("{0:f4}, {1:f4}, {2:f4}", X, Y, DBL[I, J]));
            }
         }
      }

      /// <summary>
      /// Runs the pipeline for one monitor point. Each call allocates fresh tables, so nothing
      /// carries over between points except the fields read from bParams. The result is the
      /// converted value of the largest absolute sample of the summed waveform.
      /// </summary>
      private double CalculateDecibels(AirConBParams bParams, LinkedList linkedList, double DMAX)
      {
         double[] PA;
         double[,] TIM = new double[MHOLE, MDECK];
         double[] TIM1;
         double[] WT1;
         double[] DIS1;
         double[] XC;
         double[] YC;
         double[] ZC;
         double[,] DIS = new double[bParams._NHOLE, MDECK];

         // Common.DISTS fills DIS per hole and deck; PATTDEL turns each entry into a travel time
         // as 1000·DIS/_VP, and TIMWTDIS copies it into DIS1.
         Common.DISTS(DIS, bParams, linkedList);

         PATTDEL(TIM, linkedList, DIS, bParams);

         TIMWTDIS(out TIM1, out WT1, out DIS1, TIM, linkedList, DIS, out XC, out YC, out ZC, bParams);

         //' holes closer than the spacing are treated as being at the spacing
         for(int I = 0; I < bParams._NDECK; I++)
         {
            // Clamping keeps the scaled distance from becoming zero or very small when the monitor
            // point is at or next to a deck.
            if(DIS1[I] <= bParams._SP)
               DIS1[I] = bParams._SP;
         }

         //' convert the charge weights to scaled distance weightings
         double THIRD = 1.0 / 3.0;
         // The scaled distance is SD = distance / weight^(1/3), and the weighting is
         // _AW·SD^(-_BW). Example: distance 100 and weight 8 give SD = 100/2 = 50; with _AW = 1
         // and _BW = 1.2 the weighting is 50^-1.2 ≈ 0.0092. A zero weight would mean dividing by
         // zero, so it throws.
         for(int I = 0; I < bParams._NDECK; I++)
         {
            double W = WT1[I];
            if(W == 0.0)
               throw new Exception("HAVE A ZERO CHARGE WEIGHT");

            double SD = DIS1[I] / Math.Pow(W, THIRD);
            WT1[I] = bParams._AW * Math.Pow(SD, -bParams._BW);
         }

         // TIM1 is passed together with the five arrays indexed alongside it; SCREEN and WAVEAIR
         // then read all six by the same deck index.
         Common.SortN(TIM1, new object[] { WT1, DIS1, XC, YC, ZC });

         // Any non-zero _JSCREEN enables screening; the fresh array is SCREEN's scratch
         // accumulator.
         if(bParams._JSCREEN != 0)
            SCREEN(bParams, XC, YC, ZC, new double[bParams._NDECK], WT1, DIS1);

         WAVEAIR(out PA, TIM1, WT1, DIS1, bParams, DMAX);

         double paMax = 0.0;

         for(int i = 0; i < PA.Length; i++)
            paMax = Math.Max(paMax, Math.Abs(PA[i]));

         return AirblastCalculator.ConvertToDb(paMax);
      }

		/// <summary>
		/// Sums one pulse per deck into PA. Each pulse starts at tfin = TIM1[i]/1000, because tsA
		/// removes the travel time and tfin adds it back. Its shape is (6·x^5 − x^6)·e^(−x) with x
		/// = BB·(t − tfin), scaled by _GAMN and the deck weighting. The shape is positive up to x =
		/// 6 and negative after it, with its positive peak near x = 6 − √6 ≈ 3.55; with BB = 100
		/// the sign change comes 0.06 after arrival.
		/// </summary>
		private void WAVEAIR(out double[] PA, double[] TIM1, double[] WT1, double[] DIS1, AirConBParams bParams, double DMAX)
		{
			double N1 = _N;
			double M = _N - 1.0;

			double TMAX = 0.0;

			for(int i = 0; i < TIM1.Length; i++)
				TMAX = Math.Max(TMAX, TIM1[i]);

            // TIM1 is divided by 1000 to match DT. TMAX starts at 0, so an empty or all-negative
            // TIM1 leaves MPNT = NDUR = 240. Example: a latest time of 500 gives 0.5/0.00125 = 400
            // samples, plus 240 makes 640.
            TMAX /= 1000.0;
			
			int MPNT = Convert.ToInt32(Math.Truncate((TMAX/DT + NDUR)));

			if(MPNT > MAX_DAT)
				throw new Exception("NEED MAX_DAT AT LEAST = " + MPNT.ToString());

			PA = new double[MPNT];

			//' the calucation is point dependent because we don't know the required signal length to include all packages in calc before we do it
			for(int i = 0; i < WT1.Length; i++)
			{
				double wtm = _GAMN * WT1[i];
				double dis = DIS1[i];
				double X = 3 * dis / DMAX;
				double BB = BMIN + 20.0 * Math.Exp(-X);

				double tsA = TIM1[i]/1000.0 - dis/bParams._VP;

				//' now actually calculate the waveform amplitude for each point in time.  Different finishing times of the waveform due to the different arrival times
				double time = 0.0;
				double tfin = tsA + dis / bParams._VP;

				// time is advanced before the test, so sample k stands for (k+1)·DT; samples at or
				// before tfin receive nothing from this deck.
				for(int k = 0; k < MPNT; k++)
				{
					time = time + DT;
					if(time > tfin)
					{
						double BTT = BB * (time - tfin);
						double PN = (N1 * Math.Pow(BTT, (M)) - Math.Pow(BTT,N1))*Math.Exp(-BTT);

						PN *= wtm;
						PA[k] = PA[k] + PN;
					}
				}
			}
		}

			
      /// <summary>
      /// Gives every hole reached from the lead-in a firing time per deck. Surface delays
      /// accumulate along links into TDEL[hole], and each deck's time is TDEL + 1000·DIS/_VP + its
      /// in-hole delay. The traversal is depth-first from a stack: a hole reached by several links
      /// keeps the time from its last visit, and holes never reached keep 0. Example: lead-in →
      /// hole 3 (25) → hole 7 (17) gives TDEL[7] = 42, so a deck with DIS 34, _VP 340 and in-hole
      /// delay 500 gets 42 + 100 + 500 = 642.
      /// </summary>
      public static void PATTDEL(double[,] TIM, LinkedList linkedList, double[,] DIS, BaseBParams bParams)
      {
         int MMHOLE = 10000;
         double[] TDEL = new double[MMHOLE];

         if(MMHOLE < bParams._NDECK)
            throw new Exception("MMHOLE IS LESS THAN No OF DECKS");

         for (int i = 0; i < TDEL.Length; i++)
         {
            TDEL[i] = 0.0;
         }

         // Cleared so that a caller-supplied table carries no times from an earlier call.
         for(int i = 0; i < TIM.GetLength(0); i++)
         {
            for(int j = 0; j < TIM.GetLength(1); j++)
            {
               TIM[i,j] = 0.0;
            }
         }

         //' Start the stack going with one route through the wire
         Stack<int> IBSTACK = new Stack<int>();
         IBSTACK.Push(linkedList._LEADIN);

         int IBSR = linkedList._LEADIN;
         // The lead-in hole's TDEL stays 0, so its decks get only travel time plus in-hole delay.
         int NT = linkedList._NDIH[IBSR];

         //' compute the times for the first hole, where we start off ...
         for(int K = 0; K < NT; K++)
         {
            double IMTENY = 1000.0 * DIS[IBSR, K] / bParams._VP;
            double DEL = linkedList._DELMIH[IBSR,K];
            TIM[IBSR, K] = IMTENY + DEL;
         }

         //' now use the stack to move along the wire
         int IB = linkedList._LEADIN;
         do
         {
            // A popped hole passes its accumulated delay to all of its links and pushes them; the
            // last one pushed is expanded next.
            IB = IBSTACK.Pop();

            //' get the next link from the stack and move to there
            for(int I = 0; I < linkedList._NLINKS[IB]; I++)
            {
               int IBS = linkedList._LINK[IB, I];
               double DEL = linkedList._DELMS[IB, I];

               //' cumulate the times of arrival onto the stack
               TDEL[IBS] = TDEL[IB] + DEL;

               //' fill the individual charge holes in the detonated charge 
               NT = linkedList._NDIH[IBS];

               for(int K = 0; K < NT; K++)
               {
                  double IMTENY = 1000.0 * DIS[IBS, K] / bParams._VP;
                  DEL = linkedList._DELMIH[IBS,K];
                  TIM[IBS, K] = TDEL[IBS] + IMTENY + DEL;
               }

               //' put links reached onto the stack and see if we have any more routes left to travel down      
               IBSTACK.Push(linkedList._LINK[IB, I]);
            }

         } while(IBSTACK.Count > 0);
      }

      /// <summary>
      /// Reduces a deck's weighting when lower-index decks lie near the line from it to the monitor
      /// point, on the monitor side. Deck 0 has no lower-index decks, so it is never reduced. The
      /// final factor is 1/(1 + 0.4·FNB²); for example, FNB = 1 gives ≈ 0.714.
      /// </summary>
      private void SCREEN(AirBParams bParams, double[]XC, double[]YC, double[]ZC,double[]FNB,double[]WT1,double[]DIS1)
      {
         // D1 = _SP sets the Gaussian width, D2 = _SP/4 the minimum separation along the line, DP
         // = 3·_SP the largest sideways offset, and DNEG = 0.05·_SP the tolerance for decks that
         // share a hole position.
         double D1 = bParams._SP;
         double D2 = bParams._SP / 4.0;
         double DP = 3.0 * D1;

         double DNEG = 0.05 * bParams._SP;

         for(int i = 0; i < FNB.Length; i++)
         {
            FNB[i] = 0.0;
         }

         for(int IB = 1; IB < bParams._NDECK; IB++)
         {
            double XCIB = XC[IB];
            double YCIB = YC[IB];
            double ZCIB = ZC[IB];
            // Only the plan (X,Y) components enter the geometry; a deck directly below the monitor
            // point makes ABSVECA zero, and that case throws.
            double VECAX = bParams._XM - XCIB;
            double VECAY = bParams._YM - YCIB;
            double VECAZ = bParams._ZM - ZCIB;
            double ABSVECA = Math.Sqrt(VECAX * VECAX + VECAY * VECAY);

            if(ABSVECA == 0.0)
               throw new Exception("ABSVECA ZERO");

            for(int I = 0; I < IB; I++)
            {
               double XCI = XC[I];
               double YCI = YC[I];
               double ZCI = ZC[I];
               double VECBX = XCI - XCIB;
               double VECBY = YCI - YCIB;
               double VECBZ = ZCI - ZCIB;
               double ABSVECB = Math.Sqrt(VECBX * VECBX + VECBY * VECBY);
               double COSAB = (VECAX * VECBX + VECAY * VECBY) / (ABSVECA * ABSVECB);

               if(COSAB <= 0.0 || ABSVECB == 0.0)
                  continue;
               //hey, if it is colinear then it can screen

               double DIT = (XCI - XC[IB]) * (bParams._XM - XC[IB]) +
                            (YCI - YC[IB]) * (bParams._YM - YC[IB]);

               DIT = DIT / (ABSVECA * ABSVECA);
               double XBA = XCIB + DIT * (bParams._XM - XCIB);
               double YBA = YCIB + DIT * (bParams._YM - YCIB);
               double DIST = Math.Sqrt((XBA - XCI) * (XBA - XCI) + (YBA - YCI) * (YBA - YCI));

               //' bail if the hole is too far away to be considered at all
               if(DIST > DP)
                  continue;

               VECBX = XCI - XCIB;
               VECBY = YCI - YCIB;
               // DELXY2 = |B|² − DIST² is the squared distance along the line, so decks within
               // _SP/4 of IB along the line are skipped.
               double DELXY2 = Math.Abs(VECBX * VECBX + VECBY * VECBY - DIST * DIST);

               //' skip holes that lie too close along the line to have any effect
               if(Math.Sqrt(DELXY2) <= D2)
                  continue;

               //' otherwise we have to account for the effect of the hole
               int NDECKI = 0;
               for(int J = 0 ; J < IB; J++)
               {
                  double XCJ = XC[J];
                  double YCJ = YC[J];
                  if(Math.Abs(XCJ-XCI) < DNEG && Math.Abs(YCJ-YCI) < DNEG)
                     NDECKI++;
               }
                 
                 if(NDECKI == 0)
                    throw new Exception("NDECKI ZERO");

                 double NDECKD = NDECKI;
                 double ADOT = (DIST / D1);
                 ADOT *= ADOT;
                 FNB[IB] = FNB[IB] + Math.Exp(-ADOT) / NDECKD;
            }
         }

         for(int IB = 0; IB < bParams._NDECK; IB++)
         {
            double FAC = 1.0 / (1.0 + 0.4 * FNB[IB] * FNB[IB]);
            WT1[IB] = WT1[IB] * FAC;
         }
      }

      /// <summary>
      /// Flattens the hole-by-deck tables into per-deck arrays, taking holes in ascending order and
      /// each hole's decks in order. Example: _NDIH = {2, 0, 1} gives indices 0 and 1 from hole 0
      /// and index 2 from hole 2, so _NDECK must be 3 or the final check throws.
      /// </summary>
      private void TIMWTDIS(out double[] TIM1, out double[] WT1, out double[] DIS1, double[,] TIM, LinkedList linkedList, double[,] DIS, out double[] XC, out double[] YC, out double[] ZC, AirBParams bParams)
      {
         TIM1 = new double[bParams._NDECK];
         WT1 = new double[bParams._NDECK];
         DIS1 = new double[bParams._NDECK];
         XC = new double[bParams._NDECK];
         YC = new double[bParams._NDECK];
         ZC = new double[bParams._NDECK];

         int I = 0;
         for(int J = 0; J < bParams._NHOLE; J++)
         {
            int NTEST = linkedList._NDIH[J];
            if(NTEST != 0)
            {
               for(int K = 0; K < NTEST; K++)
               {
                  TIM1[I] = TIM[J, K];
                  DIS1[I] = DIS[J, K];
                  WT1[I] = linkedList._WT[J, K];
                  XC[I] = linkedList._XD[J, K];
                  YC[I] = linkedList._YD[J, K];
                  ZC[I] = linkedList._ZD[J, K];
                  I++;
               }
            }
         }

            if(I != bParams._NDECK)
               throw new Exception("LDK IS NOT EQUAL TO No OF DECKS");
      }

   }
}
