/*
 * Declares plain value records: index and coordinate pairs and triples, rectangles, a 128-bit key,
 * size and device metadata, and small holders pairing values with owners. They carry no behavior.
 */
#pragma warning disable 1591

using System.Collections.Generic;

/// <summary>
/// Span2 has the same two int fields, but the two types do not convert into each other. Triple and
/// Triplet match in the same way.
/// </summary>
internal struct IndexPair
{
    public int Start;
    public int End;
}

internal struct DualHandle
{
    public bgr First;
    public bpy Second;
}

internal struct Dimensions
{
    public int Width;
    public int Height;
    public double ScaleX;
    public double ScaleY;
    public int Flags;
}

internal struct Extents
{
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
    public int Layer;
}

internal struct SelectionState
{
    /// <summary>
    /// IList is a reference type, so copying a SelectionState copies only the reference and both
    /// copies share one list.
    /// </summary>
    public IList<int> Indices;
    public bsq Owner;
}

internal struct Span2
{
    public int Start;
    public int End;
}

internal struct Key128
{
    public ulong Low;
    public ulong High;
}

internal struct Rect4
{
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
}

internal struct ValueSlot
{
    public short Tag;
    public Block Holder;
}

internal struct MetaRecord
{
    public int Id;
    public uint Version;
    public ulong Timestamp;
    public uint Width;
    public uint Height;
    public uint Depth;
    public uint Format;
    public Header Header;
    /// <summary>
    /// Name is an array, so copies of a MetaRecord share the same characters.
    /// </summary>
    public char[] Name;
    public uint Size;
    public uint Offset;
    public uint Stride;
    public uint Count;
    public uint Checksum;
}

internal struct Triple
{
    public int X;
    public int Y;
    public int Z;
}

internal struct Triplet
{
    public int X;
    public int Y;
    public int Z;
}

internal struct Weighted
{
    internal double Weight;
    internal int Rank;
}

internal struct DeviceRecord
{
    public int Id;
    public short Major;
    public short Minor;
    public short Revision;
    public short Build;
    public short Patch;
    public int Flags;
    public long Created;
    public long Modified;
    public long Accessed;
    public long Expires;
}

#pragma warning restore 1591
