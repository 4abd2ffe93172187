/*
 * Describes a bitmap header followed by an inline colour table, and SizeOf gives the byte size
 * needed for a given number of table entries.
 */
using System;

namespace Windows.Win32.Graphics.Gdi;

[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
internal unsafe struct BITMAPINFO
{
    internal BITMAPINFOHEADER bmiHeader;
    internal VariableLengthInlineArray<RGBQUAD> bmiColors;

    internal static int SizeOf(int count)
    {
        int size = sizeof(BITMAPINFO);

        if (count > 1)
        {
            // The struct already holds one entry, so 3 entries give sizeof(BITMAPINFO) plus two
            // RGBQUAD sizes, and 0 or 1 give the base size.
            size += checked((count - 1) * sizeof(RGBQUAD));
        }
        else if (count < 0)
        {
            throw new ArgumentOutOfRangeException();
        }

        return size;
    }
}
