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
[Guid("18ABA7F3-4C1C-4BA2-BF6C-F5C3326FA816")]
internal unsafe partial struct IUIImageFromBitmap :
    IVTable<IUIImageFromBitmap, IUIImageFromBitmap.Vtbl>,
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

    /// <inheritdoc cref="Interface.CreateImage(HBITMAP, UI_OWNERSHIP, IUIImage**)"/>
    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static HRESULT CreateImage(IUIImageFromBitmap* pThis, HBITMAP bitmap, UI_OWNERSHIP options, IUIImage** image)
    {
        try
        {
            var hr = global::ComHelpers.UnwrapCCW<IUIImageFromBitmap, IUIImageFromBitmap.Interface>(pThis, out var unwrapped);
            if (hr.Failed)
                return hr;
            return unwrapped.CreateImage(
                bitmap,
                options,
                image);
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

    internal static readonly global::System.Guid IID_Guid = new(0x18ABA7F3, 0x4C1C, 0x4BA2, 0xBF, 0x6C, 0xF5, 0xC3, 0x32, 0x6F, 0xA8, 0x16);

    [Guid("18ABA7F3-4C1C-4BA2-BF6C-F5C3326FA816")]
    [SupportedOSPlatform("windows6.1")]
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [global::System.Runtime.InteropServices.ComImport]
    internal interface Interface
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        HRESULT CreateImage(HBITMAP bitmap, UI_OWNERSHIP options, IUIImage** image);
    }

    internal struct Vtbl
    {
        internal delegate* unmanaged[Stdcall]<IUIImageFromBitmap*, Guid*, void**, HRESULT> QueryInterface_1;
        internal delegate* unmanaged[Stdcall]<IUIImageFromBitmap*, uint> AddRef_2;
        internal delegate* unmanaged[Stdcall]<IUIImageFromBitmap*, uint> Release_3;
        internal delegate* unmanaged[Stdcall]<IUIImageFromBitmap*, HBITMAP, UI_OWNERSHIP, IUIImage**, HRESULT> CreateImage_4;
    }
}
