/*
 * Parses a blast pattern's hole network from text: the lead-in hole, the links between holes with
 * their delays, and each hole's decks with coordinates, weight and in-hole delay. Fields are split
 * on spaces, tabs or commas and read with the invariant culture. Hole numbers are 1-based in the
 * file and stored 0-based. Per-hole tables are sized NHOLE by MDECK or by MLINK, so a hole with
 * more decks or links than that fails with an index error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;

namespace MonteCarloLib
{
   public class LinkedList
   {
      public int[] _NLINKS;
      public int[,] _LINK;
      public double[,] _DELMS;
      public double[,] _SDS;
      public double[,] _DELMIH;
      public double[,] _SDIH;
      public int[] _NDIH;
      public double[,] _XD;
      public double[,] _YD;
      public double[,] _ZD;
      public double[,] _DLD;
      public double[,] _WT;
      public int _LEADIN;
      public int _NZ;
      public int _NZ1;
      public int _NHOLE;
      public double _DesignSpacing;

      public LinkedList()
      {
      }

      /// <summary>
      /// Total deck count, the sum of _NDIH over all holes; for example, {2, 0, 1} gives 3.
      /// </summary>
      public int nDecks
      {
         get
         {
            int nDecks = 0;

            for(int n = 0; n < _NHOLE; n++)
               for(int l = 0; l < _NDIH[n]; l++)
                  nDecks++;

            return nDecks;
         }
      }

      //Read the linklist file
      public static LinkedList FromFile(string workingDir, int MDECK, int MLINK)
      {
         LinkedList linkedList = null;

         using (FileStream fs = new FileStream(Path.Combine(workingDir,"linklist.txt"), FileMode.Open))
         {
            linkedList = LinkedList.FromStream(fs, MDECK, MLINK);
         }

         return linkedList;
      }

      /// <summary>
      /// A null or empty array returns null instead of failing to parse.
      /// </summary>
      public static LinkedList FromArray(byte[] array, int MDECK, int MLINK)
      {
         if (array == null || array.Length == 0)
            return null;

         LinkedList linkedList = null;

         using (MemoryStream ms = new MemoryStream(array))
         {
            linkedList = LinkedList.FromStream(ms, MDECK, MLINK);
         }

         return linkedList;
      }

      /// <summary>
      /// Expected layout: a header line "leadin nholes [spacing]", then for each hole a line whose
      /// second and third fields are its link and deck counts. That line is followed by one "target
      /// delay sd" line per link, then one seven-field line per deck. A missing line makes ReadLine
      /// return null, so the Split call throws. Disposing the reader also closes the stream.
      /// </summary>
      public static LinkedList FromStream(Stream stream, int MDECK, int MLINK)
      {
         string[] itEMPArray;
         char[] separators = { ' ', '\t', ',' };

         using (TextReader fr = new System.IO.StreamReader(stream))
         {
            CultureInfo ci = CultureInfo.InvariantCulture;

            LinkedList linkedList = new LinkedList();

            itEMPArray = fr.ReadLine().Split(separators, StringSplitOptions.RemoveEmptyEntries);
            // _LEADIN becomes 0-based; _DesignSpacing stays 0 when the header has only two fields.
            linkedList._LEADIN = int.Parse(itEMPArray[0], ci) - 1;
            int NHOLE = int.Parse(itEMPArray[1], ci);
            if(itEMPArray.Length > 2)
               linkedList._DesignSpacing = double.Parse(itEMPArray[2], ci);

            linkedList._NHOLE = NHOLE;

            linkedList._NLINKS = new int[NHOLE];    // integer*4  NLINKS(MHOLE)
            linkedList._NDIH = new int[NHOLE];      // integer*4  NDIH(MHOLE)
            linkedList._XD = new double[NHOLE, MDECK];    // real*8     XD(MHOLE,MDECK) 28
            linkedList._YD = new double[NHOLE, MDECK];    // real*8     YD(MHOLE,MDECK) 28
            linkedList._ZD = new double[NHOLE, MDECK];    // real*8     ZD(MHOLE,MDECK) 28
            linkedList._DLD = new double[NHOLE, MDECK];   // real*8     DLD(MHOLE,MDECK) 28
            linkedList._WT = new double[NHOLE, MDECK];    // real*8     WT(MHOLE,MDECK) 28
            linkedList._DELMIH = new double[NHOLE, MDECK];// real*8     DELMIH(MHOLE,MDECK) 28
            linkedList._SDIH = new double[NHOLE, MDECK];  // real*8     SDIH(MHOLE,MDECK) 28
            linkedList._DELMS = new double[NHOLE, MLINK]; // real*8     DELMS(MHOLE,MLINK) 28
            linkedList._SDS = new double[NHOLE, MLINK];   // real*8     SDS(MHOLE,MLINK) 28
            linkedList._LINK = new int[NHOLE, MLINK];     // integer*4  LINK(MHOLE,MLINK)

            // _NZ counts links whose delay is at most 1E-4, and _NZ1 becomes 1 once any link delay
            // is at least 1E-4, so a delay of exactly 1E-4 counts in both.
            double EPLIM = 1E-4;
            linkedList._NZ = 0;
            linkedList._NZ1 = 0;

            for(int IB = 0; IB < NHOLE; IB++)
            {
               itEMPArray = fr.ReadLine().Split(separators, StringSplitOptions.RemoveEmptyEntries);
               int IB1 = int.Parse(itEMPArray[0], ci);
               linkedList._NLINKS[IB] = int.Parse(itEMPArray[1], ci);
               linkedList._NDIH[IB] = int.Parse(itEMPArray[2], ci);

               int NT = linkedList._NDIH[IB];
               int NLINKS = linkedList._NLINKS[IB];

               if(NLINKS != 0)
               {
                  for(int I = 0; I < NLINKS; I++)
                  {
                     itEMPArray = fr.ReadLine().Split(separators, StringSplitOptions.RemoveEmptyEntries);
                     // Link targets become 0-based so they index the same per-hole arrays as IB.
                     linkedList._LINK[IB, I] = int.Parse(itEMPArray[0], ci)-1;
                     linkedList._DELMS[IB, I] = double.Parse(itEMPArray[1], ci);
                     linkedList._SDS[IB, I] = double.Parse(itEMPArray[2], ci);
                     double TEMP = linkedList._DELMS[IB, I];
                     if(TEMP <= EPLIM)
                        linkedList._NZ++;
                     if(TEMP >= EPLIM)
                        linkedList._NZ1 = 1;
                  }

               }

               if(NT != 0)
               {
                  for(int J = 0; J < NT; J++)
                  {
                     itEMPArray = fr.ReadLine().Split(separators, StringSplitOptions.RemoveEmptyEntries);
                     linkedList._XD[IB, J] = double.Parse(itEMPArray[0], ci);
                     linkedList._YD[IB, J] = double.Parse(itEMPArray[1], ci);
                     linkedList._ZD[IB, J] = double.Parse(itEMPArray[2], ci);
                     linkedList._DLD[IB, J] = double.Parse(itEMPArray[3], ci);
                     linkedList._WT[IB, J] = double.Parse(itEMPArray[4], ci);
                     linkedList._DELMIH[IB, J] = double.Parse(itEMPArray[5], ci);
                     linkedList._SDIH[IB, J] = double.Parse(itEMPArray[6], ci);
                  }
               }
            }

            return linkedList;
         }

      }
   }
}
