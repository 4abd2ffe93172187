/// <summary>
/// Untyped iterable whose CreateEnumerator hands out an IEnumeratorBase.
/// </summary>
internal interface IIterable
{
	IEnumeratorBase CreateEnumerator();
}
