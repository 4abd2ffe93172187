/*
 * Reorders an Element array in place. It compares by X and then Y, or by Y and then X, and takes
 * pivots from a Random built on the caller's seed. Sort fully orders the array. PartialSort
 * instead splits each range at its middle index, switching the axis at each level, so each split
 * element divides smaller from larger entries on that axis without sorting them fully.
 */
using System;

/// <summary>
/// Orders points in place by X, then Y. The fixed seed drives pivot choice, so the same input
/// sorts the same way.
/// </summary>
internal sealed class PointSorter
{
	private Random random;
	private Element[] points;

	private PointSorter(Element[] points, int seed)
	{
		this.points = points;
		random = new Random(seed);
	}

	public static void Sort(Element[] points, int seed)
	{
		PointSorter sorter = new PointSorter(points, seed);
		sorter.QuickSort(0, points.Length - 1);
	}

	/// <summary>
	/// Splits the array in two halves and orders them alternating between X and Y.
	/// </summary>
	public static void PartialSort(Element[] points, int length, int seed)
	{
		PointSorter sorter = new PointSorter(points, seed);
		// For length 7, half is 3, so [0..2] and [3..6] are arranged. A length below 3 leaves the
		// array untouched, and a first half of one item is skipped.
		int half = length >> 1;
		if (length - half >= 2)
		{
			if (half >= 2) sorter.SortAlternating(0, half - 1, 1);
			sorter.SortAlternating(half, length - 1, 1);
		}
	}

	/// <summary>
	/// Insertion sort for short ranges, quick sort otherwise.
	/// </summary>
	private void QuickSort(int low, int high)
	{
		int l = low;
		int h = high;
		int count = high - low + 1;
		Element[] v = points;

		// The cutoff is 32 items. Order is by X, then Y, so (1,5) comes before (1,7), which comes
		// before (2,0).
		if (count < 32)
		{
			for (int i = low + 1; i <= high; i++)
			{
				Element t = v[i];
				int j = i - 1;
				while (j >= low && (v[j].X > t.X || (v[j].X == t.X && v[j].Y > t.Y)))
				{
					v[j + 1] = v[j];
					j--;
				}
				v[j + 1] = t;
			}
			return;
		}

		// Random.Next excludes its upper bound, so the pivot index is never high.
		int pivot = random.Next(low, high);

		double pivotX = v[pivot].X;
		double pivotY = v[pivot].Y;

		low--;
		high++;

		while (low < high)
		{
			while (++low <= high && (v[low].X < pivotX || (v[low].X == pivotX && v[low].Y < pivotY))) ;
			while (--high >= low && (v[high].X > pivotX || (v[high].X == pivotX && v[high].Y > pivotY))) ;

			if (low < high)
			{
				Element tmp = v[low];
				v[low] = v[high];
				v[high] = tmp;
			}
		}

		// Recursion covers [l, low] and [high+1, h], using the indices where the two scans met.
		if (low > l) QuickSort(l, low);
		if (h > high + 1) QuickSort(high + 1, h);
	}

	private void SortAlternating(int low, int high, int fullorder)
	{
		int count = high - low + 1;

		int mid = count >> 1;
		// Ranges of three or fewer items are always split by X.
		if (count <= 3) fullorder = 0;
		if (fullorder == 0)
		{
			// mid is count / 2, so for 10 items the split index is low + 5, and the right part
			// includes that index.
			PartitionByX(low, high, low + mid);
		}
		else
		{
			PartitionByY(low, high, low + mid);
		}

		if (count - mid >= 2)
		{
			// Each side needs two or more items to recurse, and the axis flips at each level.
			if (mid >= 2) SortAlternating(low, low + mid - 1, 1 - fullorder);
			SortAlternating(low + mid, high, 1 - fullorder);
		}
	}

	private void PartitionByX(int lower, int upper, int pivotIndex)
	{
		int count = upper - lower + 1;
		int first = lower;
		int last = upper;
		Element[] v = points;

		if (count == 2)
		{
			// Two items are put in order by one compare and swap.
			if (v[lower].X > v[upper].X || (v[lower].X == v[upper].X && v[lower].Y > v[upper].Y))
			{
				Element tmp = v[upper];
				v[upper] = v[lower];
				v[lower] = tmp;
			}
			return;
		}

		// The range is partitioned as in QuickSort, but only the side still holding pivotIndex is
		// processed again, narrowing toward that index as in quickselect.
		int pivot = random.Next(lower, upper);
		double pivotX = v[pivot].X;
		double pivotY = v[pivot].Y;

		lower--;
		upper++;
		while (lower < upper)
		{
			while (++lower <= upper && (v[lower].X < pivotX || (v[lower].X == pivotX && v[lower].Y < pivotY))) ;
			while (--upper >= lower && (v[upper].X > pivotX || (v[upper].X == pivotX && v[upper].Y > pivotY))) ;

			if (lower < upper)
			{
				Element temp = v[lower];
				v[lower] = v[upper];
				v[upper] = temp;
			}
		}

		if (lower > pivotIndex) PartitionByX(first, lower - 1, pivotIndex);
		if (upper < pivotIndex) PartitionByX(upper + 1, last, pivotIndex);
	}

	/// <summary>
	/// Mirror of PartitionByX, with Y compared first and X breaking ties.
	/// </summary>
	private void PartitionByY(int lower, int upper, int pivotIndex)
	{
		int count = upper - lower + 1;
		int first = lower;
		int last = upper;
		Element[] v = points;

		if (count == 2)
		{
			if (v[lower].Y > v[upper].Y || (v[lower].Y == v[upper].Y && v[lower].X > v[upper].X))
			{
				Element tmp = v[upper];
				v[upper] = v[lower];
				v[lower] = tmp;
			}
			return;
		}

		int pivot = random.Next(lower, upper);
		double pivotY = v[pivot].Y;
		double pivotX = v[pivot].X;

		lower--;
		upper++;
		while (lower < upper)
		{
			while (++lower <= upper && (v[lower].Y < pivotY || (v[lower].Y == pivotY && v[lower].X < pivotX))) ;
			while (--upper >= lower && (v[upper].Y > pivotY || (v[upper].Y == pivotY && v[upper].X > pivotX))) ;

			if (lower < upper)
			{
				Element temp = v[lower];
				v[lower] = v[upper];
				v[upper] = temp;
			}
		}

		if (lower > pivotIndex) PartitionByY(first, lower - 1, pivotIndex);
		if (upper < pivotIndex) PartitionByY(upper + 1, last, pivotIndex);
	}
}
