/*
 * Describes an array type as an element type, a dimension count and an inline run of bounds, and
 * SizeOf sizes it for a given number of bounds.
 */
using System;
using Windows.Win32.System.Com;

namespace Windows.Win32.System.Ole;

[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
internal unsafe struct ARRAYDESC
{
    internal TYPEDESC tdescElem;
    internal ushort cDims;
    internal VariableLengthInlineArray<SAFEARRAYBOUND> rgbounds;

    internal static int SizeOf(int count)
    {
        int size = sizeof(ARRAYDESC);

        if (count > 1)
        {
            // For 2 dimensions this adds one SAFEARRAYBOUND to the base size. The checked product
            // throws OverflowException if it goes past int, and a negative count throws instead.
            size += checked((count - 1) * sizeof(SAFEARRAYBOUND));
        }
        else if (count < 0)
        {
            throw new ArgumentOutOfRangeException();
        }

        return size;
    }
}
