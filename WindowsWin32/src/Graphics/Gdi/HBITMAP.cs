/*
 * Wraps a raw bitmap handle pointer in its own type, so it stays apart from other handle types
 * unless cast. Conversions to void* and nint are implicit, and the reverse ones need an explicit
 * cast. Equality compares pointer values, and an implicit conversion to HGDIOBJ lets a bitmap
 * handle go wherever a GDI object handle is taken.
 */
using System;

namespace Windows.Win32.Graphics.Gdi;

[global::System.Diagnostics.DebuggerDisplay("{Value}")]
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
internal readonly unsafe struct HBITMAP : IEquatable<HBITMAP>
{
    internal readonly void* Value;

    internal HBITMAP(void* value) => Value = value;

    internal HBITMAP(nint value) : this((void*)value)
    {
    }

    internal static HBITMAP Null => default;

    /// <summary>
    /// Null is the default value, so IsNull is true for it and for any handle built from a zero
    /// pointer or nint.
    /// </summary>
    internal unsafe bool IsNull => (nuint)Value == 0;

    public static implicit operator void*(HBITMAP value) => value.Value;

    public static explicit operator HBITMAP(void* value) => new HBITMAP(value);

    public static bool operator ==(HBITMAP left, HBITMAP right) => (nint)left.Value == (nint)right.Value;

    public static bool operator !=(HBITMAP left, HBITMAP right) => !(left == right);

    public bool Equals(HBITMAP other) => (nint)Value == (nint)other.Value;

    public override bool Equals(object obj) => obj is HBITMAP other && Equals(other);

    /// <summary>
    /// On 64-bit processes this keeps only the low 32 bits of the pointer, but equal handles still
    /// hash equally.
    /// </summary>
    public override int GetHashCode() => (int)Value;

    public override string ToString() => $"0x{(nuint)Value:x}";

    public static implicit operator nint(HBITMAP value) => new IntPtr(value.Value);

    public static explicit operator HBITMAP(nint value) => new HBITMAP(value.ToPointer());

    public static explicit operator HBITMAP(nuint value) => new HBITMAP(value.ToPointer());

    /// <summary>
    /// The result wraps the same pointer value as this handle.
    /// </summary>
    public static implicit operator HGDIOBJ(HBITMAP value) => new HGDIOBJ(value.Value);
}
