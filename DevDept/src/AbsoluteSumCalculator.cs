/*
 * Sums the absolute values of n vector entries, starting at a 1-based position and stepping by a
 * stride. A stride of 1 sums a few leading entries singly, then the rest in blocks of six.
 */
using System;

internal sealed class AbsoluteSumCalculator
{
	/// <summary>
	/// pos is a 1-based start. Example: n=3, pos=1, stride 2 sums
	/// |vector[0]|+|vector[2]|+|vector[4]|. An n or stride below 1 gives 0.
	/// </summary>
	public double ComputeAbsoluteSum(int n, double[] vector, int pos, int incrementPos)
	{
		double sum = 0.0;
		int i, stop, sumDiff;
		// Adding shift turns the 1-based loop index i into an array index, so i=1 reads
		// vector[pos-1].
		int shift = pos - 1;

		if (n <= 0 || incrementPos <= 0) return 0.0;
		if (incrementPos != 1)
		{
			stop = n * incrementPos;
			for (i = 1; incrementPos >= 0 ? i <= stop : i >= stop; i += incrementPos)
			{
				sum = sum + Math.Abs(vector[i + shift]);
			}
			return sum;
		}

		sumDiff = BitMath.Remainder(n, 6);
		if (sumDiff != 0)
		{
			for (i = 1; i <= sumDiff; i++)
			{
				sum = sum + Math.Abs(vector[i + shift]);
			}
			if (n < 6) return sum;
		}

		// Example: with n=8 and a remainder of 2, entries 1 and 2 are summed singly and entries 3
		// to 8 in one block.
		for (i = sumDiff + 1; i <= n; i += 6)
		{
			sum = sum + Math.Abs(vector[i + shift]) + Math.Abs(vector[i + 1 + shift]) + Math.Abs(vector[i + 2 + shift]) + Math.Abs(vector[i + 3 + shift]) + Math.Abs(vector[i + 4 + shift]) + Math.Abs(vector[i + 5 + shift]);
		}

		return sum;
	}
}
