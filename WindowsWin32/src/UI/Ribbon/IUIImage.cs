using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Windows.Win32.Foundation;
using Windows.Win32.Graphics.Gdi;
using Windows.Win32.System.Com;

namespace Windows.Win32.UI.Ribbon;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
[SupportedOSPlatform("windows6.1")]
[Guid("23C8C838-4DE6-436B-AB01-5554BB7C30DD")]
internal unsafe partial struct IUIImage :
    IVTable<IUIImage, IUIImage.Vtbl>,
    IVTable,
    IComIID
{
    private void** lpVtbl;

    /// <inheritdoc cref="IUnknown.QueryInterface(Guid*, void**)"/>
    [OverloadResolutionPriority(1)]
    internal HRESULT QueryInterface(in Guid riid, out void* ppvObject)
    {
        fixed (void** ppvObject2 = &ppvObject)
        fixed (Guid* riid2 = &riid)
        {
            return QueryInterface(riid2, ppvObject2);
        }
    }

    /// <inheritdoc cref="Interface.GetBitmap(HBITMAP*)"/>
    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static HRESULT GetBitmap(IUIImage* pThis, HBITMAP* bitmap)
    {
        try
        {
            var hr = global::ComHelpers.UnwrapCCW<IUIImage, IUIImage.Interface>(pThis, out var unwrapped);
            if (hr.Failed)
                return hr;
            return unwrapped.GetBitmap(
                bitmap);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    internal HRESULT QueryInterface<T>(out T* ppv)
        where T : unmanaged
    {
        var iid = typeof(T).GUID;
        void* _ppv;
        var result = QueryInterface(&iid, &_ppv);
        if (result.Succeeded)
            ppv = (T*)_ppv;
        else
            ppv = null;
        return result;
    }

    internal static readonly global::System.Guid IID_Guid = new(0x23C8C838, 0x4DE6, 0x436B, 0xAB, 0x01, 0x55, 0x54, 0xBB, 0x7C, 0x30, 0xDD);

    [Guid("23C8C838-4DE6-436B-AB01-5554BB7C30DD")]
    [SupportedOSPlatform("windows6.1")]
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [global::System.Runtime.InteropServices.ComImport]
    internal interface Interface
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        HRESULT GetBitmap(HBITMAP* bitmap);
    }

    internal struct Vtbl
    {
        internal delegate* unmanaged[Stdcall]<IUIImage*, Guid*, void**, HRESULT> QueryInterface_1;
        internal delegate* unmanaged[Stdcall]<IUIImage*, uint> AddRef_2;
        internal delegate* unmanaged[Stdcall]<IUIImage*, uint> Release_3;
        internal delegate* unmanaged[Stdcall]<IUIImage*, HBITMAP*, HRESULT> GetBitmap_4;
    }
}
