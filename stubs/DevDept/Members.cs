// Stand-in for outside and obfuscated types that DevDept fragments call into (their sources
// are not in these files): only the members the kept files use.

internal static class BitMath
{
    /// <summary>The remainder of a by b, as AbsoluteSumCalculator's six-way unrolled loop needs.</summary>
    internal static int Remainder(int a, int b) => a % b;
}

internal abstract class ByteSource
{
    internal abstract byte dgt();
}

internal abstract class MeasuredItem
{
    internal abstract double ValueOf(MeasuredItem item);
}

internal abstract class DistanceProvider
{
    internal abstract double DistanceOf(uint index);
}

internal abstract class UnsignedHandlerBase
{
    public abstract void ForwardUnsigned(uint value);
}

internal abstract class ForwardTarget
{
    internal abstract void HandleUnsigned(uint value);
}

internal sealed class SampleBuffer
{
    internal SampleBuffer(int size)
    {
    }
}

/// <summary>A list of T over the backing array items.</summary>
internal abstract class UintArrayBase<T>
{
    protected T[] items;

    protected UintArrayBase()
        : this(0)
    {
    }

    protected UintArrayBase(uint capacity)
    {
        items = new T[capacity];
    }

    protected UintArrayBase(uint capacity, uint count)
        : this(capacity)
    {
    }
}
