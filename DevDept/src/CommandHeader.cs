/*
 * Defines a packed six-byte header holding a version, flags, a count and an extra field. Clear
 * zeroes every field except Version, and IsOverCapacity reports true once Count reaches 8 or more.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal sealed class CommandHeader
{
    public byte Version = 1;
    public byte Flags;
    public ushort Count;
    public ushort Extra;

    public void Clear()
    {
        Flags = 0;
        Count = 0;
        Extra = 0;
    }

    public bool IsOverCapacity()
    {
        return Count > 7;
    }
}
