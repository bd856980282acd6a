namespace MonteCarloLib
{
  public class MonteCarloUtils
  {
    public static bool IsPowerOfTwo(int x)
    {
      // Zero also passes this test, so callers needing a positive power of two must check x > 0
      // themselves.
      return (x & (x - 1)) == 0;
    }

		/// <summary>
		/// Heap sort over ra[1..n] with n = Length - 1; slot 0 is never read or written. Fewer
		/// than two usable elements are already sorted and left as they are.
		/// </summary>
		public static void OneBased(double[] ra)
		{
			int n = ra.Length - 1;
			if (n < 2)
				return;

			// Sort array ra[1...n] into ascending order.
			int l = n / 2 + 1;
			int ir = n;
			while (true) {
				double rra;
				if (l > 1) {
					rra = ra[--l];
				} else {
					rra = ra[ir];
					ra[ir] = ra[1];
					if (--ir == 1) {
						ra[1] = rra;
						return;
					}
				}
				int i = l;
				int j = l + l;
				while (j <= ir) {
					if (j < ir && ra[j] < ra[j + 1])
						j++;
					if (rra < ra[j]) {
						ra[i] = ra[j];
						i = j;
						j <<= 1;
					} else
						j = ir + 1;
				}
				ra[i] = rra;
			}
		}

		/// <summary>
		/// Zero-based heap sort, ascending and in place; an empty or single-element array returns
		/// after the first pass.
		/// </summary>
		public static void HeapSort(double[] arr)
		{
			int n = arr.Length;

			// Sort array arr[0...n-1] into ascending order.
			int l = n / 2;
			while (true) {
				double rra;
				if (l > 0) {
					rra = arr[--l];
				} else {
					if (--n <= 0) {
						return;
					}
					rra = arr[n];
					arr[n] = arr[0];
				}
				int i = l;
				int j = l * 2 + 1;
				while (j < n) {
					if (j + 1 < n && arr[j + 1] > arr[j]) {
						j++;
					}
					if (arr[j] > rra) {
						arr[i] = arr[j];
						i = j;
						j = i * 2 + 1;
					} else {
						break;
					}
				}
				arr[i] = rra;
			}
		}
	}
}
