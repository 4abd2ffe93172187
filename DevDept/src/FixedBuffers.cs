/*
 * Declares generic fixed-length buffers whose T0 elements are stored inline in the struct rather
 * than in a separate heap array, in lengths of 2, 4, 5, 6, 7, 8, 9, 10, 12, 15 and 16.
 */
#pragma warning disable 1591

using System.Runtime.CompilerServices;        // Required for Inlined Arrays
using System.Runtime.InteropServices;         // Required for StructLayout

//---------------------
// Inlined Array Types
//---------------------
[StructLayout(LayoutKind.Auto)]
[InlineArray(15)] internal struct FixedBuffer15<T0> { private T0 _element; }
/// <summary>
/// InlineArray repeats the single _element field eight times. A default instance holds eight
/// default(T0) values and can be indexed like an array or viewed as a Span&lt;T0&gt;.
/// </summary>
[StructLayout(LayoutKind.Auto)]
[InlineArray(8)] internal struct FixedBuffer8<T0> { private T0 _element; }
/// <summary>
/// FixedBuffer4c, 4d, 4b and 4 all have length four yet remain distinct types, so values do not
/// convert between them. The same holds for the five- and seven-element groups.
/// </summary>
[StructLayout(LayoutKind.Auto)]
[InlineArray(4)] internal struct FixedBuffer4c<T0> { private T0 _element; }
[StructLayout(LayoutKind.Auto)]
[InlineArray(4)] internal struct FixedBuffer4d<T0> { private T0 _element; }
[StructLayout(LayoutKind.Auto)]
[InlineArray(6)] internal struct FixedBuffer6<T0> { private T0 _element; }
[StructLayout(LayoutKind.Auto)]
[InlineArray(5)] internal struct FixedBuffer5b<T0> { private T0 _element; }
/// <summary>
/// LayoutKind.Auto lets the runtime choose the field layout, so these structs do not suit interop
/// marshaling.
/// </summary>
[StructLayout(LayoutKind.Auto)]
[InlineArray(2)] internal struct FixedBuffer2<T0> { private T0 _element; }
[StructLayout(LayoutKind.Auto)]
[InlineArray(5)] internal struct FixedBuffer5<T0> { private T0 _element; }
[StructLayout(LayoutKind.Auto)]
[InlineArray(9)] internal struct FixedBuffer9<T0> { private T0 _element; }
[StructLayout(LayoutKind.Auto)]
[InlineArray(12)] internal struct FixedBuffer12<T0> { private T0 _element; }
[StructLayout(LayoutKind.Auto)]
[InlineArray(5)] internal struct FixedBuffer5c<T0> { private T0 _element; }
[StructLayout(LayoutKind.Auto)]
[InlineArray(10)] internal struct FixedBuffer10<T0> { private T0 _element; }
[StructLayout(LayoutKind.Auto)]
[InlineArray(16)] internal struct FixedBuffer16<T0> { private T0 _element; }
[StructLayout(LayoutKind.Auto)]
[InlineArray(4)] internal struct FixedBuffer4<T0> { private T0 _element; }
[StructLayout(LayoutKind.Auto)]
[InlineArray(7)] internal struct FixedBuffer7b<T0> { private T0 _element; }
[StructLayout(LayoutKind.Auto)]
[InlineArray(7)] internal struct FixedBuffer7c<T0> { private T0 _element; }
[StructLayout(LayoutKind.Auto)]
[InlineArray(4)] internal struct FixedBuffer4b<T0> { private T0 _element; }
[StructLayout(LayoutKind.Auto)]
[InlineArray(7)] internal struct FixedBuffer7<T0> { private T0 _element; }
#pragma warning restore 1591
