using System.CodeDom.Compiler;
using Windows.Win32.Foundation;
using Windows.Win32.System.Com;

namespace Windows.Win32;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
internal static class System_Com_IEnumConnectionPoints_Extensions
{
    internal static unsafe HRESULT Next(this IEnumConnectionPoints.Interface @this, uint cConnections, IConnectionPoint** ppCP, out uint pcFetched)
    {
        fixed (uint* pcFetchedLocal = &pcFetched)
        {
            return @this.Next(cConnections, ppCP, pcFetchedLocal);
        }
    }
}
