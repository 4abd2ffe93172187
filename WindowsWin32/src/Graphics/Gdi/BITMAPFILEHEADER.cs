namespace Windows.Win32.Graphics.Gdi;

/// <summary>
/// Pack = 2 keeps the uint fields on 2-byte boundaries, which makes the struct 14 bytes. Default
/// packing would insert padding after bfType and misalign it against file data.
/// </summary>
[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 2)]
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
internal struct BITMAPFILEHEADER
{
    internal ushort bfType;
    internal uint bfSize;
    internal ushort bfReserved1;
    internal ushort bfReserved2;
    internal uint bfOffBits;

    /// <summary>
    /// Creates the specified instance and initializes relevant fields.
    /// </summary>
    /// <returns>The new instance.</returns>
    internal static BITMAPFILEHEADER Create() => new BITMAPFILEHEADER { bfType = 0x4D42 };
}
