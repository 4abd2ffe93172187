/*
 * Disposable cursor over bytes that reads or updates a byte by index, reports its position,
 * flushes and clones itself.
 */
using System;

internal interface IByteCursor : IDisposable
{
  int GetPosition();

  void TryReadByte(int index, out byte value);

  void UpdateByte(int index, ref byte value);

  void Flush();

  IByteCursor Clone();
}
