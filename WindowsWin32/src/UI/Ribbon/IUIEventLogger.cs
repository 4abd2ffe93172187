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
[Guid("EC3E1034-DBF4-41A1-95D5-03E0F1026E05")]
internal unsafe partial struct IUIEventLogger :
    IVTable<IUIEventLogger, IUIEventLogger.Vtbl>,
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

    /// <inheritdoc cref="Interface.OnUIEvent(UI_EVENTPARAMS*)"/>
    [OverloadResolutionPriority(1)]
    internal void OnUIEvent(in UI_EVENTPARAMS pEventParams)
    {
        fixed (UI_EVENTPARAMS* pEventParams2 = &pEventParams)
        {
            OnUIEvent(pEventParams2);
        }
    }

    /// <inheritdoc cref="Interface.OnUIEvent(UI_EVENTPARAMS*)"/>
    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static void OnUIEvent(IUIEventLogger* pThis, UI_EVENTPARAMS* pEventParams)
    {
        try
        {
            global::Windows.Win32.Foundation.HRESULT hr = global::ComHelpers.UnwrapCCW<IUIEventLogger, IUIEventLogger.Interface>(pThis, out var unwrapped);
            hr.ThrowOnFailure();
            unwrapped.OnUIEvent(
                pEventParams);
        }
        catch (Exception ex)
        {
            global::System.Environment.FailFast(
                $"COM object threw an exception from a non-HRESULT returning method.",
                ex);
            throw;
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

    internal static readonly global::System.Guid IID_Guid = new(0xEC3E1034, 0xDBF4, 0x41A1, 0x95, 0xD5, 0x03, 0xE0, 0xF1, 0x02, 0x6E, 0x05);

    [Guid("EC3E1034-DBF4-41A1-95D5-03E0F1026E05")]
    [SupportedOSPlatform("windows8.0")]
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [global::System.Runtime.InteropServices.ComImport]
    internal interface Interface
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void OnUIEvent(UI_EVENTPARAMS* pEventParams);
    }

    internal struct Vtbl
    {
        internal delegate* unmanaged[Stdcall]<IUIEventLogger*, Guid*, void**, HRESULT> QueryInterface_1;
        internal delegate* unmanaged[Stdcall]<IUIEventLogger*, uint> AddRef_2;
        internal delegate* unmanaged[Stdcall]<IUIEventLogger*, uint> Release_3;
        internal delegate* unmanaged[Stdcall]<IUIEventLogger*, UI_EVENTPARAMS*, void> OnUIEvent_4;
    }
}
