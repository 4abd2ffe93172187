using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using Windows.Win32.Foundation;
using Windows.Win32.System.Com;

namespace Windows.Win32;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
internal static class System_Com_IEnumConnections_Extensions
{
    [OverloadResolutionPriority(1)]
    internal static unsafe HRESULT Next(this IEnumConnections.Interface @this, Span<CONNECTDATA> rgcd, out uint pcFetched)
    {
        fixed (uint* pcFetchedLocal = &pcFetched)
        fixed (CONNECTDATA* rgcdLocal = &rgcd.GetPinnableReference())
        {
            return @this.Next((uint)rgcd.Length, rgcdLocal, pcFetchedLocal);
        }
    }
}
