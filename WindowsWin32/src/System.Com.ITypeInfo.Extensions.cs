using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Windows.Win32.Foundation;
using Windows.Win32.System.Com;
using Windows.Win32.System.Variant;

namespace Windows.Win32;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
internal static class System_Com_ITypeInfo_Extensions
{
    internal static unsafe HRESULT GetTypeAttr(this ITypeInfo.Interface @this, out TYPEATTR* ppTypeAttr)
    {
        fixed (TYPEATTR** ppTypeAttrLocal = &ppTypeAttr)
        {
            return @this.GetTypeAttr(ppTypeAttrLocal);
        }
    }

    internal static unsafe HRESULT GetFuncDesc(this ITypeInfo.Interface @this, uint index, out FUNCDESC* ppFuncDesc)
    {
        fixed (FUNCDESC** ppFuncDescLocal = &ppFuncDesc)
        {
            return @this.GetFuncDesc(index, ppFuncDescLocal);
        }
    }

    internal static unsafe HRESULT GetVarDesc(this ITypeInfo.Interface @this, uint index, out VARDESC* ppVarDesc)
    {
        fixed (VARDESC** ppVarDescLocal = &ppVarDesc)
        {
            return @this.GetVarDesc(index, ppVarDescLocal);
        }
    }

    [OverloadResolutionPriority(1)]
    internal static unsafe HRESULT GetNames(this ITypeInfo.Interface @this, int memid, Span<BSTR> rgBstrNames, out uint pcNames)
    {
        fixed (BSTR* rgBstrNamesLocal = &rgBstrNames.GetPinnableReference())
        fixed (uint* pcNamesLocal = &pcNames)
        {
            return @this.GetNames(memid, rgBstrNamesLocal, (uint)rgBstrNames.Length, pcNamesLocal);
        }
    }

    internal static unsafe HRESULT GetRefTypeOfImplType(this ITypeInfo.Interface @this, uint index, out uint pRefType)
    {
        fixed (uint* pRefTypeLocal = &pRefType)
        {
            return @this.GetRefTypeOfImplType(index, pRefTypeLocal);
        }
    }

    internal static unsafe HRESULT GetImplTypeFlags(this ITypeInfo.Interface @this, uint index, out IMPLTYPEFLAGS pImplTypeFlags)
    {
        fixed (IMPLTYPEFLAGS* pImplTypeFlagsLocal = &pImplTypeFlags)
        {
            return @this.GetImplTypeFlags(index, pImplTypeFlagsLocal);
        }
    }

    [OverloadResolutionPriority(1)]
    internal static unsafe HRESULT GetIDsOfNames(this ITypeInfo.Interface @this, ReadOnlySpan<PWSTR> rgszNames, Span<int> pMemId)
    {
        fixed (int* pMemIdLocal = &pMemId.GetPinnableReference())
        fixed (PWSTR* rgszNamesLocal = &rgszNames.GetPinnableReference())
        {
            if (!rgszNames.IsEmpty && !pMemId.IsEmpty && rgszNames.Length != pMemId.Length)
            {
                throw new ArgumentException();
            }

            var cNames = (uint)(pMemId.IsEmpty ? rgszNames.Length : pMemId.Length);
            return @this.GetIDsOfNames(rgszNamesLocal, cNames, pMemIdLocal);
        }
    }

    internal static unsafe HRESULT Invoke(this ITypeInfo.Interface @this, void* pvInstance, int memid, DISPATCH_FLAGS wFlags, ref DISPPARAMS pDispParams, out VARIANT pVarResult, out EXCEPINFO pExcepInfo, out uint puArgErr)
    {
        fixed (uint* puArgErrLocal = &puArgErr)
        fixed (EXCEPINFO* pExcepInfoLocal = &pExcepInfo)
        fixed (VARIANT* pVarResultLocal = &pVarResult)
        fixed (DISPPARAMS* pDispParamsLocal = &pDispParams)
        {
            return @this.Invoke(pvInstance, memid, wFlags, pDispParamsLocal, pVarResultLocal, pExcepInfoLocal, puArgErrLocal);
        }
    }

    internal static unsafe HRESULT GetDocumentation(this ITypeInfo.Interface @this, int memid, [Optional] BSTR* pBstrName, [Optional] BSTR* pBstrDocString, out uint pdwHelpContext, [Optional] BSTR* pBstrHelpFile)
    {
        fixed (uint* pdwHelpContextLocal = &pdwHelpContext)
        {
            return @this.GetDocumentation(memid, pBstrName, pBstrDocString, pdwHelpContextLocal, pBstrHelpFile);
        }
    }

    internal static unsafe HRESULT GetDocumentation(this ITypeInfo.Interface @this, int memid, out uint pdwHelpContext)
    {
        fixed (uint* pdwHelpContextLocal = &pdwHelpContext)
        {
            return @this.GetDocumentation(memid, null, null, pdwHelpContextLocal, null);
        }
    }

    internal static unsafe HRESULT GetDllEntry(this ITypeInfo.Interface @this, int memid, INVOKEKIND invKind, [Optional] BSTR* pBstrDllName, [Optional] BSTR* pBstrName, out ushort pwOrdinal)
    {
        fixed (ushort* pwOrdinalLocal = &pwOrdinal)
        {
            return @this.GetDllEntry(memid, invKind, pBstrDllName, pBstrName, pwOrdinalLocal);
        }
    }

    internal static unsafe HRESULT GetDllEntry(this ITypeInfo.Interface @this, int memid, INVOKEKIND invKind, out ushort pwOrdinal)
    {
        fixed (ushort* pwOrdinalLocal = &pwOrdinal)
        {
            return @this.GetDllEntry(memid, invKind, null, null, pwOrdinalLocal);
        }
    }

    internal static unsafe HRESULT AddressOfMember(this ITypeInfo.Interface @this, int memid, INVOKEKIND invKind, out void* ppv)
    {
        fixed (void** ppvLocal = &ppv)
        {
            return @this.AddressOfMember(memid, invKind, ppvLocal);
        }
    }

    internal static unsafe HRESULT CreateInstance(this ITypeInfo.Interface @this, IUnknown* pUnkOuter, in Guid riid, out void* ppvObj)
    {
        fixed (void** ppvObjLocal = &ppvObj)
        fixed (Guid* riidLocal = &riid)
        {
            return @this.CreateInstance(pUnkOuter, riidLocal, ppvObjLocal);
        }
    }

    internal static unsafe HRESULT GetContainingTypeLib(this ITypeInfo.Interface @this, ITypeLib** ppTLib, out uint pIndex)
    {
        fixed (uint* pIndexLocal = &pIndex)
        {
            return @this.GetContainingTypeLib(ppTLib, pIndexLocal);
        }
    }

    internal static unsafe void ReleaseTypeAttr(this ITypeInfo.Interface @this, in TYPEATTR pTypeAttr)
    {
        fixed (TYPEATTR* pTypeAttrLocal = &pTypeAttr)
        {
            @this.ReleaseTypeAttr(pTypeAttrLocal);
        }
    }

    internal static unsafe void ReleaseFuncDesc(this ITypeInfo.Interface @this, in FUNCDESC pFuncDesc)
    {
        fixed (FUNCDESC* pFuncDescLocal = &pFuncDesc)
        {
            @this.ReleaseFuncDesc(pFuncDescLocal);
        }
    }

    internal static unsafe void ReleaseVarDesc(this ITypeInfo.Interface @this, in VARDESC pVarDesc)
    {
        fixed (VARDESC* pVarDescLocal = &pVarDesc)
        {
            @this.ReleaseVarDesc(pVarDescLocal);
        }
    }
}
