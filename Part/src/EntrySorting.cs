/*
 * Nests helper delegate types and a comparer that orders SortableItem values, with one shared
 * comparer instance created by the static constructor.
 */
using System;

internal sealed partial class EntrySorting
{
	
	private static partial class Callbacks
	{
		internal delegate void SixArgumentCallback<in T0, in T1, in T2, in T3, in T4, in T5>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5);

        internal delegate T1 ValueConverter<in T0, out T1>(T0 p0);
	}

	
    [Serializable]
    private sealed class EntryComparer
    {
        /// <summary>
        /// Assigned once by the static constructor before first use, so every caller shares this
        /// single comparer.
        /// </summary>
        public static readonly EntrySorting.EntryComparer Instance;
        
        public static Comparison<SortableItem> SharedComparison;

        static EntryComparer()
        {
            EntrySorting.EntryComparer.Instance = new EntrySorting.EntryComparer();
        }
        
        /// <summary>
        /// Orders ascending by sr(). Equal sr() values fall back to st() in descending order,
        /// because the operands are swapped; so sr 1/st 5 precedes sr 1/st 2, and sr 0 precedes
        /// both.
        /// </summary>
        internal int CompareByKey(SortableItem first, SortableItem second)
        {
            if (first.sr() == second.sr())
            {
                return second.st().CompareTo(first.st());
            }
            return first.sr().CompareTo(second.sr());
        }
    }

    private sealed class Placeholder
    {
        public Placeholder()
        {
        }
    }
    
    private delegate object InvokeHandler(object p0, object[] p1);
}
