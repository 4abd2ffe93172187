using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using Windows.Win32.Foundation;
using Windows.Win32.System.Com;

namespace Windows.Win32;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
internal static class System_Com_ITypeLib_Extensions
{
    internal static unsafe HRESULT GetTypeInfoType(this ITypeLib.Interface @this, uint index, out TYPEKIND pTKind)
    {
        fixed (TYPEKIND* pTKindLocal = &pTKind)
        {
            return @this.GetTypeInfoType(index, pTKindLocal);
        }
    }

    internal static unsafe HRESULT GetTypeInfoOfGuid(this ITypeLib.Interface @this, in Guid guid, ITypeInfo** ppTinfo)
    {
        fixed (Guid* guidLocal = &guid)
        {
            return @this.GetTypeInfoOfGuid(guidLocal, ppTinfo);
        }
    }

    internal static unsafe HRESULT GetLibAttr(this ITypeLib.Interface @this, out TLIBATTR* ppTLibAttr)
    {
        fixed (TLIBATTR** ppTLibAttrLocal = &ppTLibAttr)
        {
            return @this.GetLibAttr(ppTLibAttrLocal);
        }
    }

    internal static unsafe HRESULT GetDocumentation(this ITypeLib.Interface @this, int index, [Optional] BSTR* pBstrName, [Optional] BSTR* pBstrDocString, out uint pdwHelpContext, [Optional] BSTR* pBstrHelpFile)
    {
        fixed (uint* pdwHelpContextLocal = &pdwHelpContext)
        {
            return @this.GetDocumentation(index, pBstrName, pBstrDocString, pdwHelpContextLocal, pBstrHelpFile);
        }
    }

    internal static unsafe HRESULT GetDocumentation(this ITypeLib.Interface @this, int index, out uint pdwHelpContext)
    {
        fixed (uint* pdwHelpContextLocal = &pdwHelpContext)
        {
            return @this.GetDocumentation(index, null, null, pdwHelpContextLocal, null);
        }
    }

    internal static unsafe HRESULT IsName(this ITypeLib.Interface @this, ref Span<char> szNameBuf, uint lHashVal, out BOOL pfName)
    {
        if (szNameBuf != (Span<char>)null && szNameBuf.LastIndexOf('\0') == -1)
        {
            throw new ArgumentException("Required null terminator missing.", nameof(szNameBuf));
        }

        fixed (char* szNameBuf2 = &szNameBuf.GetPinnableReference())
        fixed (BOOL* pfNameLocal = &pfName)
        {
            PWSTR szNameLocal = szNameBuf2;
            HRESULT __hrNative = @this.IsName(szNameLocal, lHashVal, pfNameLocal);
            szNameBuf = szNameBuf.Slice(0, szNameLocal.Length);
            return __hrNative;
        }
    }

    internal static unsafe HRESULT FindName(this ITypeLib.Interface @this, ref Span<char> szNameBuf, uint lHashVal, ITypeInfo** ppTInfo, Span<int> rgMemId, ref ushort pcFound)
    {
        if (szNameBuf != (Span<char>)null && szNameBuf.LastIndexOf('\0') == -1)
        {
            throw new ArgumentException("Required null terminator missing.", nameof(szNameBuf));
        }

        fixed (ushort* pcFoundLocal = &pcFound)
        fixed (int* rgMemIdLocal = &rgMemId.GetPinnableReference())
        fixed (char* szNameBuf2 = &szNameBuf.GetPinnableReference())
        {
            PWSTR szNameLocal = szNameBuf2;
            HRESULT __hrNative = @this.FindName(szNameLocal, lHashVal, ppTInfo, rgMemIdLocal, pcFoundLocal);
            szNameBuf = szNameBuf.Slice(0, szNameLocal.Length);
            return __hrNative;
        }
    }

    internal static unsafe void ReleaseTLibAttr(this ITypeLib.Interface @this, in TLIBATTR pTLibAttr)
    {
        fixed (TLIBATTR* pTLibAttrLocal = &pTLibAttr)
        {
            @this.ReleaseTLibAttr(pTLibAttrLocal);
        }
    }
}
