using System.CodeDom.Compiler;
using Windows.Win32.Foundation;
using Windows.Win32.System.Com;

namespace Windows.Win32;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
internal static class System_Com_IConnectionPoint_Extensions
{
    internal static unsafe HRESULT GetConnectionInterface(this IConnectionPoint.Interface @this, out Guid pIID)
    {
        fixed (Guid* pIIDLocal = &pIID)
        {
            return @this.GetConnectionInterface(pIIDLocal);
        }
    }

    internal static unsafe HRESULT Advise(this IConnectionPoint.Interface @this, IUnknown* pUnkSink, out uint pdwCookie)
    {
        fixed (uint* pdwCookieLocal = &pdwCookie)
        {
            return @this.Advise(pUnkSink, pdwCookieLocal);
        }
    }
}
