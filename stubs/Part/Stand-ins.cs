// Stand-in for outside types that the Part fragments name (their sources are not in these
// files): type names only, and the two members EntrySorting's comparer calls.

/// <summary>Field type of CallbackHost's slots.</summary>
internal struct Slot
{
}

/// <summary>Item that EntrySorting's comparer orders, by sr() then st().</summary>
internal abstract class SortableItem
{
    internal abstract int sr();

    internal abstract int st();
}

/// <summary>Parameter type of EntrySorting's Descriptor callback.</summary>
internal class bn
{
}
