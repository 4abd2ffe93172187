/*
 * Holds the bitmap header fields in order, and Create fills biSize with the struct's own byte size
 * so the header states its size.
 */
namespace Windows.Win32.Graphics.Gdi;

[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
internal unsafe struct BITMAPINFOHEADER
{
    /// <summary>
    /// Create sets this to sizeof(BITMAPINFOHEADER), but a value made with default or new leaves it
    /// at zero.
    /// </summary>
    internal uint biSize;
    internal int biWidth;
    internal int biHeight;
    internal ushort biPlanes;
    /// <summary>
    /// Each field keeps its declared order because the struct lays out its fields in sequence.
    /// </summary>
    internal ushort biBitCount;
    internal uint biCompression;
    internal uint biSizeImage;
    internal int biXPelsPerMeter;
    internal int biYPelsPerMeter;
    internal uint biClrUsed;
    internal uint biClrImportant;

    /// <summary>
    /// Creates an instance, initializing <see cref="biSize"/> accordingly.
    /// </summary>
    /// <returns>The new instance.</returns>
    internal static BITMAPINFOHEADER Create() => new BITMAPINFOHEADER { biSize = (uint)sizeof(BITMAPINFOHEADER) };
}
