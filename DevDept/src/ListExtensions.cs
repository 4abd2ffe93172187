/*
 * Resizes a StyleEntry list in place to exactly count items, trimming from the end or appending
 * initializer repeatedly.
 */
using System.Collections.Generic;

internal static class ListExtensions
{
	internal static void ResizeWith(this List<StyleTable.StyleEntry> l, int count, StyleTable.StyleEntry initializer)
	{
		if (l.Count > count)
		{
			l.RemoveRange(count, l.Count - count);
			return;
		}

		if (l.Count < count)
		{
			for (int i = l.Count; i < count; i++)
				l.Add(initializer);
		}
	}
}
