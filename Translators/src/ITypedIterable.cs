/// <summary>
/// Iterable that also hands out a typed enumerator of T through GetEnumerator.
/// </summary>
internal interface ITypedIterable<T> : IIterable
{
	ITypedEnumerator<T> GetEnumerator();
}
