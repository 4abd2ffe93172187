using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Windows.Win32.System.Com;

namespace Windows.Win32;

/// <summary>
/// Represents a COM interface that has an associated VTable.
/// </summary>
internal interface IVTable<TComInterface, TVTable> : IVTable
    where TComInterface : unmanaged, IVTable<TComInterface, TVTable>
    where TVTable : unmanaged
{
    /// <summary>
    /// Retrieves the interface's VTable.
    /// </summary>
    static unsafe IUnknown.Vtbl* IVTable.VTable => VTableProvider.GetVTable<TComInterface, TVTable>();

    /// <summary>
    /// Populates the VTable of this interface.
    /// </summary>
    private protected static abstract unsafe void PopulateVTable(TVTable* vtable);
}

/// <summary>
/// Overlays the first element of a native trailing array whose real length is set by the caller;
/// only e0 is declared, so the struct must sit in memory that actually holds that many elements.
/// </summary>
internal struct VariableLengthInlineArray<T>
    where T : unmanaged
{
    internal T e0;

    [UnscopedRef]
    internal ref T this[int index]
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        get => ref Unsafe.Add(ref e0, index);
    }

    /// <summary>
    /// UnscopedRef lets the returned ref and span outlive this call, so they stay valid only while
    /// the underlying memory does.
    /// </summary>
    [UnscopedRef]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal Span<T> AsSpan(int length) => MemoryMarshal.CreateSpan(ref e0, length);
}
