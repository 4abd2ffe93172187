/// <summary>
/// Defines a typed cursor whose GetCurrent hides the object-returning one and which is released
/// through IReleasable.
/// </summary>
internal interface IEnumeratorOf<T> : IEnumeratorBase, IReleasable
{
    new T GetCurrent();
}
