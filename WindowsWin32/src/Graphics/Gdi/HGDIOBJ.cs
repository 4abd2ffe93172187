/*
 * Wraps a raw pointer to a generic GDI object handle. HBITMAP converts to it implicitly, so bitmap
 * handles can be passed where this type is expected. The conversions in and out, the equality and
 * the hashing work the same way as in the other handle wrappers.
 */
using System;

namespace Windows.Win32.Graphics.Gdi;

[global::System.Diagnostics.DebuggerDisplay("{Value}")]
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
internal readonly unsafe struct HGDIOBJ : IEquatable<HGDIOBJ>
{
    internal readonly void* Value;

    internal HGDIOBJ(void* value) => Value = value;

    internal HGDIOBJ(nint value) : this((void*)value)
    {
    }

    internal static HGDIOBJ Null => default;

    /// <summary>
    /// Null is the default value, so a default-constructed handle reports IsNull as true.
    /// </summary>
    internal unsafe bool IsNull => (nuint)Value == 0;

    public static implicit operator void*(HGDIOBJ value) => value.Value;

    public static explicit operator HGDIOBJ(void* value) => new HGDIOBJ(value);

    /// <summary>
    /// Compares the raw pointer values as nint, and Equals(HGDIOBJ) uses the same test.
    /// Equals(object) returns false for a boxed HBITMAP, since the type test does not apply the
    /// conversion.
    /// </summary>
    public static bool operator ==(HGDIOBJ left, HGDIOBJ right) => (nint)left.Value == (nint)right.Value;

    public static bool operator !=(HGDIOBJ left, HGDIOBJ right) => !(left == right);

    public bool Equals(HGDIOBJ other) => (nint)Value == (nint)other.Value;

    public override bool Equals(object obj) => obj is HGDIOBJ other && Equals(other);

    public override int GetHashCode() => (int)Value;

    public override string ToString() => $"0x{(nuint)Value:x}";

    public static implicit operator nint(HGDIOBJ value) => new IntPtr(value.Value);

    /// <summary>
    /// This reinterprets the integer as a pointer without checking it, so zero gives a handle equal
    /// to Null.
    /// </summary>
    public static explicit operator HGDIOBJ(nint value) => new HGDIOBJ(value.ToPointer());

    public static explicit operator HGDIOBJ(nuint value) => new HGDIOBJ(value.ToPointer());
}
