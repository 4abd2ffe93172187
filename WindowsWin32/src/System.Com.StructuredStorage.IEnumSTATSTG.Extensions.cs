using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using Windows.Win32.Foundation;
using Windows.Win32.System.Com;
using Windows.Win32.System.Com.StructuredStorage;

namespace Windows.Win32;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
internal static class System_Com_StructuredStorage_IEnumSTATSTG_Extensions
{
    [OverloadResolutionPriority(1)]
    internal static unsafe HRESULT Next(this IEnumSTATSTG.Interface @this, Span<STATSTG> rgelt, out uint pceltFetched)
    {
        fixed (uint* pceltFetchedLocal = &pceltFetched)
        fixed (STATSTG* rgeltLocal = &rgelt.GetPinnableReference())
        {
            return @this.Next((uint)rgelt.Length, rgeltLocal, pceltFetchedLocal);
        }
    }

    internal static unsafe HRESULT Next(this IEnumSTATSTG.Interface @this, Span<STATSTG> rgelt)
    {
        fixed (STATSTG* rgeltLocal = &rgelt.GetPinnableReference())
        {
            return @this.Next((uint)rgelt.Length, rgeltLocal, null);
        }
    }
}
