using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using Windows.Win32.Foundation;
using Windows.Win32.System.Com;

namespace Windows.Win32;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
internal static class System_Com_IEnumUnknown_Extensions
{
    internal static unsafe HRESULT Next(this IEnumUnknown.Interface @this, uint celt, IUnknown** rgelt, out uint pceltFetched)
    {
        fixed (uint* pceltFetchedLocal = &pceltFetched)
        {
            return @this.Next(celt, rgelt, pceltFetchedLocal);
        }
    }

    [OverloadResolutionPriority(1)]
    internal static unsafe HRESULT Next(this IEnumUnknown.Interface @this, uint celt, IUnknown** rgelt)
    {
        return @this.Next(celt, rgelt, null);
    }
}
