/// <summary>
/// Contract whose internal members acquire and release a slot by integer index.
/// </summary>
internal interface IIndexedSlots
{
	internal void Acquire(int index);

	internal void Release(int index);
}
