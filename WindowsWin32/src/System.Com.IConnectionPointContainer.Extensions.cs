using System.CodeDom.Compiler;
using Windows.Win32.Foundation;
using Windows.Win32.System.Com;

namespace Windows.Win32;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
internal static class System_Com_IConnectionPointContainer_Extensions
{
    internal static unsafe HRESULT FindConnectionPoint(this IConnectionPointContainer.Interface @this, in Guid riid, IConnectionPoint** ppCP)
    {
        fixed (Guid* riidLocal = &riid)
        {
            return @this.FindConnectionPoint(riidLocal, ppCP);
        }
    }
}
