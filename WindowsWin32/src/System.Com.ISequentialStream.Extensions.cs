using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using Windows.Win32.Foundation;
using Windows.Win32.System.Com;

namespace Windows.Win32;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
internal static class System_Com_ISequentialStream_Extensions
{
    [OverloadResolutionPriority(1)]
    internal static unsafe HRESULT Read(this ISequentialStream.Interface @this, Span<byte> pv, out uint pcbRead)
    {
        fixed (uint* pcbReadLocal = &pcbRead)
        fixed (byte* pvLocal = &pv.GetPinnableReference())
        {
            return @this.Read(pvLocal, (uint)pv.Length, pcbReadLocal);
        }
    }

    internal static unsafe HRESULT Read(this ISequentialStream.Interface @this, Span<byte> pv)
    {
        fixed (byte* pvLocal = &pv.GetPinnableReference())
        {
            return @this.Read(pvLocal, (uint)pv.Length, null);
        }
    }

    [OverloadResolutionPriority(1)]
    internal static unsafe HRESULT Write(this ISequentialStream.Interface @this, ReadOnlySpan<byte> pv, out uint pcbWritten)
    {
        fixed (uint* pcbWrittenLocal = &pcbWritten)
        fixed (byte* pvLocal = &pv.GetPinnableReference())
        {
            return @this.Write(pvLocal, (uint)pv.Length, pcbWrittenLocal);
        }
    }

    internal static unsafe HRESULT Write(this ISequentialStream.Interface @this, ReadOnlySpan<byte> pv)
    {
        fixed (byte* pvLocal = &pv.GetPinnableReference())
        {
            return @this.Write(pvLocal, (uint)pv.Length, null);
        }
    }
}
