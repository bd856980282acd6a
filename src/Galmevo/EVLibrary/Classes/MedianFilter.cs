using System;
using System.Linq;

namespace Galmevo.EVLibrary.Classes
{
    /// <summary>Median Filter
    /// </summary>
    public class MedianFilter
    {
        /// <summary>Apply a median filter to the data array
        /// </summary>
        /// <param filterWidth>This needs to be 1, 2 or 3</param>
        public static double[] Filter(double[] raw, int filterWidth)
        {
            // Negative widths are not rejected here and would fail when the window array is made.
            if (filterWidth == 0)
                throw new ArgumentException("Filter length cannot be zero");

            // This needs to be filterWidth*2+1
            int numInWindow = 2 * filterWidth + 1;

            double[] window = new double[numInWindow];
            double[] filteredData = new double[raw.Length];

            int midWindowIndex = (numInWindow - 1) / 2;
            int windowOffset = (numInWindow - 1) / 2;
            for (int i = 0; i < raw.Length; i++)
            {
                // For each window
                for (int j = 0; j < numInWindow; j++)
                {
                    // for each element in each window
                    int index = i + j - windowOffset;

                    // Reflect at boundaries
                    if (index < 0)
                        window[j] = 2 * raw[0] - raw[-index];
                    else if (index < raw.Length)
                        window[j] = raw[index];
                    else
                        window[j] = 2 * raw[raw.Length - 1] - raw[(2 * raw.Length) - 2 - index];
                }

                // The median is the middle one in the sorted array
                Array.Sort(window);
                // Sorting the shared window each pass is fine because every slot is written again
                // on the next pass.
                filteredData[i] = window[midWindowIndex];
            }
            return filteredData;
        }

        /// <summary>Apply a median filter to the data array, without reflection (some points can have significantly higher error)
        /// </summary>
        /// <param filterWidth>This needs to be 1, 2 or 3</param>
        public static double[] FilterNoReflection(double[] raw, int filterWidth)
        {
            if (filterWidth == 0)
                throw new ArgumentException("Filter length cannot be zero");

            // This needs to be filterWidth*2+1
            int numInWindow = 2 * filterWidth + 1;

            // Cannot use this - blows up the exe if numInWindow is larger than raw.Length
            if (numInWindow > raw.Length)
                return raw.ToArray();

            double[] window = new double[numInWindow];
            double[] filteredData = new double[raw.Length];

            int midWindowIndex = (numInWindow - 1) / 2;
            int windowOffset = (numInWindow - 1) / 2;
            for (int i = 0; i < raw.Length; i++)
            {
                // For each window
                for (int j = 0; j < numInWindow; j++)
                {
                    // for each element in each window
                    int index = i + j - windowOffset;

                    // Reflect at boundaries
                    if (index < 0)
                        window[j] = raw[-index];
                    else if (index < raw.Length)
                        window[j] = raw[index];
                    else
                        window[j] = raw[(2 * raw.Length) - 2 - index];
                }

                // The median is the middle one in the sorted array
                Array.Sort(window);
                filteredData[i] = window[midWindowIndex];
            }
            return filteredData;
        }

        /// <summary>Modified from "Math_library" javascript code available online
        /// </summary>
        public static double FindMedian3(double[] arr)
        {
            return FindMedianSimple(arr, 1);
        }

        /// <summary>Same as above, but includes a sort, so that the array passed will be sorted on exit
        /// </summary>
        public static double FindMedian3Sort(double[] arr)
        {
            // The caller's array is reordered; only the first three elements are used.
            Array.Sort(arr);
            return arr[1];
        }

        public static double FindMedian5(double[] arr)
        {
            return FindMedianSimple(arr, 2);
        }

        /// <summary>Same as above, but includes a sort, so that the array passed will be sorted on exit
        /// </summary>
        public static double FindMedian5Sort(double[] arr)
        {
            Array.Sort(arr);
            return arr[2];
        }

        /// <summary>Modified from "Math_library" javascript code available online
        /// </summary>
        public static double FindMedian7(double[] arr)
        {
            return FindMedianSimple(arr, 3);
        }

        /// <summary>Same as above, but includes a sort, so that the array passed will be sorted on exit
        /// </summary>
        public static double FindMedian7Sort(double[] arr)
        {
            Array.Sort(arr);
            return arr[3];
        }

        private static double FindMedianSimple(double[] arr, int mid)
        {
            /* There is a potential problem with this code if one of the larger values when sorted
             * ends up at the beginning. In this case, the array will be sorted, and incorrect
             * values will be returned. Possibly the "FindMedianWithSort" will need to be used instead.
             * This version performs no sort, though.
             */
            int start = 0;
            int index;
            double current;
            for (int j = 0; j < mid + 1; ++j)
            {
                index = -1;
                current = double.MaxValue;
                for (int i = start; i < arr.Length; ++i)
                {
                    if (arr[i] < current)
                    {
                        current = arr[i];
                        index = i;
                    }
                }

                // Index stays -1 only if every remaining value is NaN or not below
                // double.MaxValue, and then the swap throws.
                if (index != start)
                {
                    // Swap the values at 'index' and 'start'
                    double temp = arr[index];
                    arr[index] = arr[start];
                    arr[start] = temp;
                }
                start += 1;
            }
            return arr[mid];
        }
    }
}
