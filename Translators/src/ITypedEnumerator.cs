/// <summary>
/// Typed enumerator that adds a T-returning GetCurrentValue beside the object-returning one of
/// IEnumeratorBase.
/// </summary>
internal interface ITypedEnumerator<T> : IEnumeratorBase, oc
{
	[System.Runtime.CompilerServices.SpecialName]
	T GetCurrentValue();
}
