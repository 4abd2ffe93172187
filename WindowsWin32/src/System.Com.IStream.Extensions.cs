using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using Windows.Win32.Foundation;
using Windows.Win32.System.Com;

namespace Windows.Win32;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
internal static class System_Com_IStream_Extensions
{
    [OverloadResolutionPriority(1)]
    internal static unsafe HRESULT Read(this IStream.Interface @this, Span<byte> pv, out uint pcbRead)
    {
        fixed (uint* pcbReadLocal = &pcbRead)
        fixed (byte* pvLocal = &pv.GetPinnableReference())
        {
            return @this.Read(pvLocal, (uint)pv.Length, pcbReadLocal);
        }
    }

    internal static unsafe HRESULT Read(this IStream.Interface @this, Span<byte> pv)
    {
        fixed (byte* pvLocal = &pv.GetPinnableReference())
        {
            return @this.Read(pvLocal, (uint)pv.Length, null);
        }
    }

    [OverloadResolutionPriority(1)]
    internal static unsafe HRESULT Write(this IStream.Interface @this, ReadOnlySpan<byte> pv, out uint pcbWritten)
    {
        fixed (uint* pcbWrittenLocal = &pcbWritten)
        fixed (byte* pvLocal = &pv.GetPinnableReference())
        {
            return @this.Write(pvLocal, (uint)pv.Length, pcbWrittenLocal);
        }
    }

    internal static unsafe HRESULT Write(this IStream.Interface @this, ReadOnlySpan<byte> pv)
    {
        fixed (byte* pvLocal = &pv.GetPinnableReference())
        {
            return @this.Write(pvLocal, (uint)pv.Length, null);
        }
    }

    internal static unsafe HRESULT Seek(this IStream.Interface @this, long dlibMove, SeekOrigin dwOrigin, out ulong plibNewPosition)
    {
        fixed (ulong* plibNewPositionLocal = &plibNewPosition)
        {
            return @this.Seek(dlibMove, dwOrigin, plibNewPositionLocal);
        }
    }

    [OverloadResolutionPriority(1)]
    internal static unsafe HRESULT Seek(this IStream.Interface @this, long dlibMove, SeekOrigin dwOrigin)
    {
        return @this.Seek(dlibMove, dwOrigin, null);
    }

    internal static unsafe HRESULT CopyTo(this IStream.Interface @this, IStream* pstm, ulong cb, out ulong pcbRead, out ulong pcbWritten)
    {
        fixed (ulong* pcbWrittenLocal = &pcbWritten)
        fixed (ulong* pcbReadLocal = &pcbRead)
        {
            return @this.CopyTo(pstm, cb, pcbReadLocal, pcbWrittenLocal);
        }
    }

    internal static unsafe HRESULT CopyTo(this IStream.Interface @this, IStream* pstm, ulong cb)
    {
        return @this.CopyTo(pstm, cb, null, null);
    }

    internal static unsafe HRESULT Stat(this IStream.Interface @this, out STATSTG pstatstg, uint grfStatFlag)
    {
        fixed (STATSTG* pstatstgLocal = &pstatstg)
        {
            return @this.Stat(pstatstgLocal, grfStatFlag);
        }
    }
}
