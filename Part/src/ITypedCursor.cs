/*
 * Typed cursor that can also Rewind, and whose SpecialName Current hides the object-returning one.
 */
using System.Runtime.CompilerServices;

internal interface ITypedCursor<T> : ICursor, IResettable
{
  [SpecialName]
  new T Current();
}
