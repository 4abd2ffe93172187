/*
 * Checks a packed four-byte record header. Version must be 2, and Length + 1 must be at least the
 * header's own size, a multiple of 4 and, when maxLength is nonzero, no larger than maxLength.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal sealed class RecordValidator
{
    public byte Kind;
    public ushort Length;
    public byte Version = 2;

    public void Validate(uint maxLength)
    {
        if (Version != 2)
            throw new Exception();

        // Length is promoted to int, so 65535 gives 65536 with no wrap. For example, Length 7
        // gives 8 and passes, while Length 8 gives 9 and fails the multiple-of-4 check.
        int totalLength = Length + 1;

        if (totalLength < Marshal.SizeOf<RecordValidator>(this))
            throw new Exception();

        if (totalLength % 4 != 0)
            throw new Exception();

        if (maxLength > 0 && totalLength > maxLength)
            throw new Exception();
    }
}
