/// <summary>
/// Sequence whose typed enumerator sits alongside the untyped cursor it inherits from
/// ICursorSource.
/// </summary>
internal interface ISequence<T> : ICursorSource
{
  ITypedCursor<T> GetEnumerator();
}
