/*
 * Defines a disposable byte cursor with a position, reads and in-place updates at an offset, Reset
 * and Clone.
 */
using System;

internal interface IStreamCursor : IDisposable
{
    int GetPosition();
    void ReadByte(int offset, out byte value);
    void UpdateByte(int offset, ref byte value);
    void Reset();
    IStreamCursor Clone();
}
