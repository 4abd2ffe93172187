/*
 * Declares a one-boolean flag struct and a delegate that takes the sorting object and a bn value.
 */
using System.Diagnostics;

internal sealed partial class EntrySorting
{
  private struct StateFlag
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSet;
  }

  private delegate void Descriptor(EntrySorting sorting, bn source);
}
