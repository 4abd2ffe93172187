/*
 * Array-backed list of uint ids whose slices can be sorted in place by each id's distance from a
 * DistanceProvider, with ties going to the smaller id.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

internal sealed class DistanceSortedList : UintArrayBase<uint>
{
	public DistanceSortedList()
	{
	}

	public DistanceSortedList(uint capacity) : base(capacity)
	{
	}

	public DistanceSortedList(uint capacity, uint count) : base(capacity, count)
	{
	}

	internal void SortRange(uint start, uint length, DistanceProvider distances)
	{
		// Convert.ToInt32 throws if start or length exceeds int.MaxValue.
		Array.Sort<uint>(items, Convert.ToInt32(start), Convert.ToInt32(length), new DistanceComparer(distances));
	}

	#region DistanceComparer

	internal sealed class DistanceComparer : IComparer<uint>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public DistanceProvider distanceSource;

		public DistanceComparer(DistanceProvider distanceSource)
		{
			this.distanceSource = distanceSource;
		}

		private bool Less(uint a, uint b)
		{
			double da = distanceSource.DistanceOf(a);
			double db = distanceSource.DistanceOf(b);

			return da < db || (da == db && a < b);
		}

		/// <summary>
		/// Never returns 0, even when x equals y, yet distinct ids still get a strict order.
		/// </summary>
		int IComparer<uint>.Compare(uint x, uint y)
		{
			if (Less(x, y)) return -1;
			return 1;
		}
	}

	#endregion
}
