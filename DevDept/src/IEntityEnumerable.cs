/// <summary>
/// Adds a typed enumerator on top of the untyped iterator that IIterable provides.
/// </summary>
internal interface IEntityEnumerable<T> : IIterable
{
    IEnumeratorOf<T> GetEnumerator();
}
