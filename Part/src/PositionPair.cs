/*
 * Value type holding an int start and an int length, both hidden from debugger views.
 */
using System.Diagnostics;

internal struct PositionPair
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public int Start;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public int Length;
}
