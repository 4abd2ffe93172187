using System.CodeDom.Compiler;
using Windows.Win32.Foundation;
using Windows.Win32.System.Com;

namespace Windows.Win32;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
internal static class System_Com_ITypeComp_Extensions
{
    internal static unsafe HRESULT Bind(this ITypeComp.Interface @this, PWSTR szName, uint lHashVal, ushort wFlags, ITypeInfo** ppTInfo, out DESCKIND pDescKind, out BINDPTR pBindPtr)
    {
        fixed (BINDPTR* pBindPtrLocal = &pBindPtr)
        fixed (DESCKIND* pDescKindLocal = &pDescKind)
        {
            return @this.Bind(szName, lHashVal, wFlags, ppTInfo, pDescKindLocal, pBindPtrLocal);
        }
    }
}
