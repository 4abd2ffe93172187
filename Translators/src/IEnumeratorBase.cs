/// <summary>
/// Untyped enumeration contract: advance with MoveNext, read the current value as object, and
/// Reset.
/// </summary>
internal interface IEnumeratorBase
{
	bool MoveNext();

	object GetCurrentValue();

	void Reset();
}
