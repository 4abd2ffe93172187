using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Windows.Win32.Foundation;
using Windows.Win32.System.Com;

namespace Windows.Win32.UI.Ribbon;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
[SupportedOSPlatform("windows8.0")]
[Guid("3BE6EA7F-9A9B-4198-9368-9B0F923BD534")]
internal unsafe partial struct IUIEventingManager :
    IVTable<IUIEventingManager, IUIEventingManager.Vtbl>,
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

    /// <inheritdoc cref="Interface.SetEventLogger(IUIEventLogger*)"/>
    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static HRESULT SetEventLogger(IUIEventingManager* pThis, IUIEventLogger* eventLogger)
    {
        try
        {
            var hr = global::ComHelpers.UnwrapCCW<IUIEventingManager, IUIEventingManager.Interface>(pThis, out var unwrapped);
            if (hr.Failed)
                return hr;
            return unwrapped.SetEventLogger(
                eventLogger);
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

    internal static readonly global::System.Guid IID_Guid = new(0x3BE6EA7F, 0x9A9B, 0x4198, 0x93, 0x68, 0x9B, 0x0F, 0x92, 0x3B, 0xD5, 0x34);

    [Guid("3BE6EA7F-9A9B-4198-9368-9B0F923BD534")]
    [SupportedOSPlatform("windows8.0")]
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [global::System.Runtime.InteropServices.ComImport]
    internal interface Interface
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        HRESULT SetEventLogger(IUIEventLogger* eventLogger);
    }

    internal struct Vtbl
    {
        internal delegate* unmanaged[Stdcall]<IUIEventingManager*, Guid*, void**, HRESULT> QueryInterface_1;
        internal delegate* unmanaged[Stdcall]<IUIEventingManager*, uint> AddRef_2;
        internal delegate* unmanaged[Stdcall]<IUIEventingManager*, uint> Release_3;
        internal delegate* unmanaged[Stdcall]<IUIEventingManager*, IUIEventLogger*, HRESULT> SetEventLogger_4;
    }
}
