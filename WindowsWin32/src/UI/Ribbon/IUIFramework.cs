using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Windows.Win32.Foundation;
using Windows.Win32.System.Com;
using Windows.Win32.System.Com.StructuredStorage;
using Windows.Win32.UI.Shell.PropertiesSystem;

namespace Windows.Win32.UI.Ribbon;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
[SupportedOSPlatform("windows6.1")]
[Guid("F4F0385D-6872-43A8-AD09-4C339CB3F5C5")]
internal unsafe partial struct IUIFramework :
    IVTable<IUIFramework, IUIFramework.Vtbl>,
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

    /// <inheritdoc cref="Interface.Initialize(HWND, IUIApplication*)"/>
    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static HRESULT Initialize(IUIFramework* pThis, HWND frameWnd, IUIApplication* application)
    {
        try
        {
            var hr = global::ComHelpers.UnwrapCCW<IUIFramework, IUIFramework.Interface>(pThis, out var unwrapped);
            if (hr.Failed)
                return hr;
            return unwrapped.Initialize(
                frameWnd,
                application);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    /// <inheritdoc cref="Interface.Destroy"/>
    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static HRESULT Destroy(IUIFramework* pThis)
    {
        try
        {
            var hr = global::ComHelpers.UnwrapCCW<IUIFramework, IUIFramework.Interface>(pThis, out var unwrapped);
            if (hr.Failed)
                return hr;
            return unwrapped.Destroy();
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    /// <inheritdoc cref="Interface.LoadUI(HINSTANCE, PCWSTR)"/>
    [OverloadResolutionPriority(1)]
    internal HRESULT LoadUI(HINSTANCE instance, string resourceName)
    {
        fixed (char* lpszResourceName = resourceName)
        {
            return LoadUI(instance, lpszResourceName);
        }
    }

    /// <inheritdoc cref="Interface.LoadUI(HINSTANCE, PCWSTR)"/>
    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static HRESULT LoadUI(IUIFramework* pThis, HINSTANCE instance, PCWSTR resourceName)
    {
        try
        {
            var hr = global::ComHelpers.UnwrapCCW<IUIFramework, IUIFramework.Interface>(pThis, out var unwrapped);
            if (hr.Failed)
                return hr;
            return unwrapped.LoadUI(
                instance,
                resourceName);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    /// <inheritdoc cref="Interface.GetView(uint, Guid*, void**)"/>
    [OverloadResolutionPriority(1)]
    internal HRESULT GetView(uint viewId, in Guid riid, out void* ppv)
    {
        fixed (void** ppv2 = &ppv)
        fixed (Guid* riid2 = &riid)
        {
            return GetView(viewId, riid2, ppv2);
        }
    }

    /// <inheritdoc cref="Interface.GetView(uint, Guid*, void**)"/>
    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static HRESULT GetView(IUIFramework* pThis, uint viewId, Guid* riid, void** ppv)
    {
        try
        {
            var hr = global::ComHelpers.UnwrapCCW<IUIFramework, IUIFramework.Interface>(pThis, out var unwrapped);
            if (hr.Failed)
                return hr;
            return unwrapped.GetView(
                viewId,
                riid,
                ppv);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    /// <inheritdoc cref="Interface.GetUICommandProperty(uint, PROPERTYKEY*, PROPVARIANT*)"/>
    [OverloadResolutionPriority(1)]
    internal HRESULT GetUICommandProperty(uint commandId, in PROPERTYKEY key, out PROPVARIANT value)
    {
        fixed (PROPVARIANT* value2 = &value)
        fixed (PROPERTYKEY* key2 = &key)
        {
            return GetUICommandProperty(commandId, key2, value2);
        }
    }

    /// <inheritdoc cref="Interface.GetUICommandProperty(uint, PROPERTYKEY*, PROPVARIANT*)"/>
    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static HRESULT GetUICommandProperty(IUIFramework* pThis, uint commandId, PROPERTYKEY* key, PROPVARIANT* value)
    {
        try
        {
            var hr = global::ComHelpers.UnwrapCCW<IUIFramework, IUIFramework.Interface>(pThis, out var unwrapped);
            if (hr.Failed)
                return hr;
            return unwrapped.GetUICommandProperty(
                commandId,
                key,
                value);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    /// <inheritdoc cref="Interface.SetUICommandProperty(uint, PROPERTYKEY*, PROPVARIANT*)"/>
    [OverloadResolutionPriority(1)]
    internal HRESULT SetUICommandProperty(uint commandId, in PROPERTYKEY key, in PROPVARIANT value)
    {
        fixed (PROPVARIANT* value2 = &value)
        fixed (PROPERTYKEY* key2 = &key)
        {
            return SetUICommandProperty(commandId, key2, value2);
        }
    }

    /// <inheritdoc cref="Interface.SetUICommandProperty(uint, PROPERTYKEY*, PROPVARIANT*)"/>
    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static HRESULT SetUICommandProperty(IUIFramework* pThis, uint commandId, PROPERTYKEY* key, PROPVARIANT* value)
    {
        try
        {
            var hr = global::ComHelpers.UnwrapCCW<IUIFramework, IUIFramework.Interface>(pThis, out var unwrapped);
            if (hr.Failed)
                return hr;
            return unwrapped.SetUICommandProperty(
                commandId,
                key,
                value);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    /// <inheritdoc cref="Interface.InvalidateUICommand(uint, UI_INVALIDATIONS, PROPERTYKEY*)"/>
    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static HRESULT InvalidateUICommand(IUIFramework* pThis, uint commandId, UI_INVALIDATIONS flags, [Optional]PROPERTYKEY* key)
    {
        try
        {
            var hr = global::ComHelpers.UnwrapCCW<IUIFramework, IUIFramework.Interface>(pThis, out var unwrapped);
            if (hr.Failed)
                return hr;
            return unwrapped.InvalidateUICommand(
                commandId,
                flags,
                key);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    /// <inheritdoc cref="Interface.FlushPendingInvalidations"/>
    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static HRESULT FlushPendingInvalidations(IUIFramework* pThis)
    {
        try
        {
            var hr = global::ComHelpers.UnwrapCCW<IUIFramework, IUIFramework.Interface>(pThis, out var unwrapped);
            if (hr.Failed)
                return hr;
            return unwrapped.FlushPendingInvalidations();
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    /// <inheritdoc cref="Interface.SetModes(int)"/>
    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static HRESULT SetModes(IUIFramework* pThis, int iModes)
    {
        try
        {
            var hr = global::ComHelpers.UnwrapCCW<IUIFramework, IUIFramework.Interface>(pThis, out var unwrapped);
            if (hr.Failed)
                return hr;
            return unwrapped.SetModes(
                iModes);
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

    internal static readonly global::System.Guid IID_Guid = new(0xF4F0385D, 0x6872, 0x43A8, 0xAD, 0x09, 0x4C, 0x33, 0x9C, 0xB3, 0xF5, 0xC5);

    [Guid("F4F0385D-6872-43A8-AD09-4C339CB3F5C5")]
    [SupportedOSPlatform("windows6.1")]
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [global::System.Runtime.InteropServices.ComImport]
    internal interface Interface
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        HRESULT Initialize(HWND frameWnd, IUIApplication* application);

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        HRESULT Destroy();

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        HRESULT LoadUI(HINSTANCE instance, PCWSTR resourceName);

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        HRESULT GetView(uint viewId, Guid* riid, void** ppv);

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        HRESULT GetUICommandProperty(uint commandId, PROPERTYKEY* key, PROPVARIANT* value);

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        HRESULT SetUICommandProperty(uint commandId, PROPERTYKEY* key, PROPVARIANT* value);

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        HRESULT InvalidateUICommand(uint commandId, UI_INVALIDATIONS flags, [Optional]PROPERTYKEY* key);

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        HRESULT FlushPendingInvalidations();

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        HRESULT SetModes(int iModes);
    }

    internal struct Vtbl
    {
        internal delegate* unmanaged[Stdcall]<IUIFramework*, Guid*, void**, HRESULT> QueryInterface_1;
        internal delegate* unmanaged[Stdcall]<IUIFramework*, uint> AddRef_2;
        internal delegate* unmanaged[Stdcall]<IUIFramework*, uint> Release_3;
        internal delegate* unmanaged[Stdcall]<IUIFramework*, HWND, IUIApplication*, HRESULT> Initialize_4;
        internal delegate* unmanaged[Stdcall]<IUIFramework*, HRESULT> Destroy_5;
        internal delegate* unmanaged[Stdcall]<IUIFramework*, HINSTANCE, PCWSTR, HRESULT> LoadUI_6;
        internal delegate* unmanaged[Stdcall]<IUIFramework*, uint, Guid*, void**, HRESULT> GetView_7;
        internal delegate* unmanaged[Stdcall]<IUIFramework*, uint, PROPERTYKEY*, PROPVARIANT*, HRESULT> GetUICommandProperty_8;
        internal delegate* unmanaged[Stdcall]<IUIFramework*, uint, PROPERTYKEY*, PROPVARIANT*, HRESULT> SetUICommandProperty_9;
        internal delegate* unmanaged[Stdcall]<IUIFramework*, uint, UI_INVALIDATIONS, PROPERTYKEY*, HRESULT> InvalidateUICommand_10;
        internal delegate* unmanaged[Stdcall]<IUIFramework*, HRESULT> FlushPendingInvalidations_11;
        internal delegate* unmanaged[Stdcall]<IUIFramework*, int, HRESULT> SetModes_12;
    }
}
