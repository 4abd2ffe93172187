/*
 * Orders MeasuredItem values ascending by measure.ValueOf and returns 0 when neither value is
 * greater; ValueOf may run up to four times per comparison.
 */
using System.Collections.Generic;
using System.Diagnostics;

internal sealed class ValueComparer : IComparer<MeasuredItem>
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private MeasuredItem measure;

	public ValueComparer(MeasuredItem measure)
	{
		this.measure = measure;
	}

	public int Compare(MeasuredItem x, MeasuredItem y)
	{
		if (measure.ValueOf(x) > measure.ValueOf(y))
			return 1;

		if (measure.ValueOf(x) < measure.ValueOf(y))
			return -1;

		return 0;
	}
}
