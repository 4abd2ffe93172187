/*
 * Wraps a raw device context pointer in its own type, with implicit conversion out to void* and
 * nint and explicit casts back in. Equality and hashing go by the pointer value, and unlike
 * HBITMAP it has no conversion to HGDIOBJ.
 */
using System;

namespace Windows.Win32.Graphics.Gdi;

[global::System.Diagnostics.DebuggerDisplay("{Value}")]
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
internal readonly unsafe struct HDC : IEquatable<HDC>
{
    internal readonly void* Value;

    internal HDC(void* value) => Value = value;

    internal HDC(nint value) : this((void*)value)
    {
    }

    internal static HDC Null => default;

    /// <summary>
    /// This is true for Null, which is the default value, and for any handle made from a zero
    /// pointer.
    /// </summary>
    internal unsafe bool IsNull => (nuint)Value == 0;

    public static implicit operator void*(HDC value) => value.Value;

    public static explicit operator HDC(void* value) => new HDC(value);

    public static bool operator ==(HDC left, HDC right) => (nint)left.Value == (nint)right.Value;

    public static bool operator !=(HDC left, HDC right) => !(left == right);

    public bool Equals(HDC other) => (nint)Value == (nint)other.Value;

    public override bool Equals(object obj) => obj is HDC other && Equals(other);

    public override int GetHashCode() => (int)Value;

    /// <summary>
    /// Formats the address as lowercase hex with a 0x prefix, so a pointer value of 0x1A2B prints
    /// as 0x1a2b.
    /// </summary>
    public override string ToString() => $"0x{(nuint)Value:x}";

    public static implicit operator nint(HDC value) => new IntPtr(value.Value);

    public static explicit operator HDC(nint value) => new HDC(value.ToPointer());

    public static explicit operator HDC(nuint value) => new HDC(value.ToPointer());
}
