using Windows.Win32.Foundation;
using Foundation = Windows.Win32.Foundation;
using Com = Windows.Win32.System.Com;

namespace Windows.Win32.UI.Ribbon;

/// <summary>
/// Gives access to the height of the ribbon and to saving and loading its state information.
/// </summary>
/// <see href="https://learn.microsoft.com/windows/win32/api/Uiribbon/nn-uiribbon-iuiribbon">Learn more about this API from learn.microsoft.com</see>
[global::System.Runtime.Versioning.SupportedOSPlatform("windows6.1")]
[global::System.Runtime.InteropServices.Guid("803982AB-370A-4F7E-A9E7-8784036A6E26")]
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
internal unsafe partial struct IUIRibbon : IVTable<IUIRibbon, IUIRibbon.Vtbl>, IVTable, IComIID
{
    /// <summary>
    /// This pointer is the object's entire layout. The struct is only meaningful when reached
    /// through a native COM pointer whose first field is the vtable address. Adding fields before
    /// it would break every vtable call.
    /// </summary>
    private void** lpVtbl;

    /// <inheritdoc cref="IUnknown.QueryInterface(Guid*, void**)"/>
    [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
    internal HRESULT QueryInterface(in global::System.Guid riid, out void* ppvObject)
    {
        // Pinning the out parameter lets its address go to the pointer overload. The native side
        // writes the interface pointer straight into the caller's variable.
        fixed (void** ppvObject2 = &ppvObject)
        {
            // The GUID is pinned for the same reason: the pointer overload reads the IID through a
            // raw address.
            fixed (global::System.Guid* riid2 = &riid)
            {
                return QueryInterface(riid2, ppvObject2);
            }
        }
    }

    /// <summary>
    /// Slot order must match the native vtable exactly. The three IUnknown slots come first, then
    /// GetHeight, LoadSettingsFromStream and SaveSettingsToStream. Reordering or inserting a slot
    /// would call the wrong native method.
    /// </summary>
    internal struct Vtbl
    {
        /// <inheritdoc cref="IUnknown.QueryInterface(Guid*, void**)"/>
        internal delegate* unmanaged[Stdcall]<IUIRibbon*, global::System.Guid*, void**, HRESULT> QueryInterface_1;

        /// <inheritdoc cref="IUnknown.AddRef"/>
        internal delegate* unmanaged[Stdcall]<IUIRibbon*, uint> AddRef_2;

        /// <inheritdoc cref="IUnknown.Release"/>
        internal delegate* unmanaged[Stdcall]<IUIRibbon*, uint> Release_3;

        /// <summary>
        /// <para>Gets the height of the ribbon.</para>
        /// </summary>
        /// <param name="pThis"> Type: <c>IUIRibbon*</c> </param>
        /// <param name="cy">
        /// <para>Type: <c>UINT*</c></para>
        /// <para>The height of the ribbon.</para>
        /// </param>
        /// <returns>
        /// <para>Type: <c>HRESULT</c></para>
        /// <para>If this method succeeds, it returns <c>S_OK</c>. Otherwise, it returns an <c>HRESULT</c> error code.</para>
        /// </returns>
        /// <see href="https://learn.microsoft.com/windows/win32/api/Uiribbon/nf-uiribbon-iuiribbon-getheight">Learn more about this API from learn.microsoft.com</see>
        internal delegate* unmanaged[Stdcall]<IUIRibbon*, uint*, HRESULT> GetHeight_4;

        /// <summary>
        /// <para>Loads ribbon state information from a stream.</para>
        /// </summary>
        /// <param name="pThis"> Type: <c>IUIRibbon*</c> </param>
        /// <param name="pStream">
        /// <para>Type: <c>IStream*</c></para>
        /// <para>A pointer to a Windows IStream interface that contains the ribbon settings to be loaded.</para>
        /// </param>
        /// <returns>
        /// <para>Type: <c>HRESULT</c></para>
        /// <para>If this method succeeds, it returns <c>S_OK</c>. Otherwise, it returns an <c>HRESULT</c> error code.</para>
        /// </returns>
        /// <see href="https://learn.microsoft.com/windows/win32/api/Uiribbon/nf-uiribbon-iuiribbon-loadsettingsfromstream">Learn more about this API from learn.microsoft.com</see>
        internal delegate* unmanaged[Stdcall]<IUIRibbon*, Com.IStream*, HRESULT> LoadSettingsFromStream_5;

        /// <summary>
        /// <para>Saves ribbon state information to a stream.</para>
        /// </summary>
        /// <param name="pThis"> Type: <c>IUIRibbon*</c> </param>
        /// <param name="pStream">
        /// <para>Type: <c>IStream*</c></para>
        /// <para>A pointer to a Windows IStream interface into which the ribbon settings are saved.</para>
        /// </param>
        /// <returns>
        /// <para>Type: <c>HRESULT</c></para>
        /// <para>If this method succeeds, it returns <c>S_OK</c>. Otherwise, it returns an <c>HRESULT</c> error code.</para>
        /// </returns>
        /// <see href="https://learn.microsoft.com/windows/win32/api/Uiribbon/nf-uiribbon-iuiribbon-savesettingstostream">Learn more about this API from learn.microsoft.com</see>
        internal delegate* unmanaged[Stdcall]<IUIRibbon*, Com.IStream*, HRESULT> SaveSettingsToStream_6;
    }

    /// <inheritdoc cref="IUnknown.QueryInterface(Guid*, void**)"/>
    internal HRESULT QueryInterface<T>(out T* ppv)
        where T : unmanaged
    {
        // The IID comes from the GuidAttribute on T, so T must carry the GUID of the interface
        // being requested.
        var guid = typeof(T).GUID;
        void* ptr;
        // ptr is a local, so nothing is written to the caller's out parameter until the result is
        // known.
        var result = this.QueryInterface(&guid, &ptr);
        if (result.Succeeded)
        {
            // The pointer is handed out only on success, and the caller then owns that reference
            // and must release it.
            ppv = (T*)ptr;
        }
        else
        {
            // On failure the caller gets null rather than whatever the native call may have left
            // in ptr.
            ppv = default;
        }

        return result;
    }

    /// <inheritdoc cref="GetHeight(uint*)"/>
    [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
    internal HRESULT GetHeight(out uint cy)
    {
        // The caller's uint is pinned so the native GetHeight can write the height directly into
        // it.
        fixed (uint* cy2 = &cy)
        {
            return this.GetHeight(cy2);
        }
    }

    /// <summary>
    /// This is the entry point native code calls when the ribbon is implemented in managed code. It
    /// uses the stdcall convention to match the vtable slot type. It must never let an exception
    /// escape into native frames.
    /// </summary>
    [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT GetHeight(IUIRibbon* pThis, uint* cy)
    {
        // Every path returns an HRESULT, because managed exceptions cannot cross the unmanaged
        // boundary.
        try
        {
            // This recovers the managed object behind a COM-callable wrapper. If unwrapping fails,
            // its HRESULT goes back unchanged and the object is never touched.
            HRESULT hr = ComHelpers.UnwrapCCW<IUIRibbon, Interface>(pThis, out Interface @object);
            if (hr.Failed)
            {
                return hr;
            }

            return @object.GetHeight(cy);
        }
        catch (global::System.Exception ex)
        {
            // The exception's HResult is reported to the native caller as the failure code.
            return (HRESULT)ex.HResult;
        }
    }

    /// <summary>
    /// This is the native entry point for loading settings. It uses the same unwrap, forward and
    /// map-exception pattern as GetHeight.
    /// </summary>
    [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT LoadSettingsFromStream(IUIRibbon* pThis, Com.IStream* pStream)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIRibbon, Interface>(pThis, out Interface @object);
            if (hr.Failed)
            {
                return hr;
            }

            return @object.LoadSettingsFromStream(pStream);
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    /// <summary>
    /// This is the native entry point for saving settings, with the same pattern as the other entry
    /// points.
    /// </summary>
    [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT SaveSettingsToStream(IUIRibbon* pThis, Com.IStream* pStream)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIRibbon, Interface>(pThis, out Interface @object);
            if (hr.Failed)
            {
                return hr;
            }

            return @object.SaveSettingsToStream(pStream);
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    /// <summary>
    /// This must hold the same value as the GuidAttribute on this struct and on Interface, or
    /// QueryInterface would ask for a different interface.
    /// </summary>
    internal static readonly global::System.Guid IID_Guid = new global::System.Guid(0x803982ABU, 0x370A, 0x4F7E, 0xA9, 0xE7, 0x87, 0x84, 0x03, 0x6A, 0x6E, 0x26);

    /// <summary>
    /// This is the managed view used when the runtime marshals the interface. PreserveSig on each
    /// method keeps HRESULTs as return values instead of turning them into exceptions.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.Guid("803982AB-370A-4F7E-A9E7-8784036A6E26")]
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows6.1")]
    internal interface Interface
    {
        /// <summary>
        /// <para>Gets the height of the ribbon.</para>
        /// </summary>
        /// <param name="cy">
        /// <para>Type: <c>UINT*</c></para>
        /// <para>Returns the height of the ribbon.</para>
        /// </param>
        /// <returns>
        /// <para>Type: <c>HRESULT</c></para>
        /// <para>If this method succeeds, it returns <c>S_OK</c>. Otherwise, it returns an <c>HRESULT</c> error code.</para>
        /// </returns>
        /// <see href="https://learn.microsoft.com/windows/win32/api/Uiribbon/nf-uiribbon-iuiribbon-getheight">Learn more about this API from learn.microsoft.com</see>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        unsafe HRESULT GetHeight(uint* cy);

        /// <summary>
        /// <para>Loads ribbon state information from a stream.</para>
        /// </summary>
        /// <param name="pStream">
        /// <para>Type: <c>IStream*</c></para>
        /// <para>A pointer to a Windows IStream interface that contains the ribbon settings to be loaded.</para>
        /// </param>
        /// <returns>
        /// <para>Type: <c>HRESULT</c></para>
        /// <para>If this method succeeds, it returns <c>S_OK</c>. Otherwise, it returns an <c>HRESULT</c> error code.</para>
        /// </returns>
        /// <see href="https://learn.microsoft.com/windows/win32/api/Uiribbon/nf-uiribbon-iuiribbon-loadsettingsfromstream">Learn more about this API from learn.microsoft.com</see>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        unsafe HRESULT LoadSettingsFromStream(Com.IStream* pStream);

        /// <summary>
        /// <para>Saves ribbon state information to a stream.</para>
        /// </summary>
        /// <param name="pStream">
        /// <para>Type: <c>IStream*</c></para>
        /// <para>A pointer to a Windows IStream interface into which the ribbon settings are saved.</para>
        /// </param>
        /// <returns>
        /// <para>Type: <c>HRESULT</c></para>
        /// <para>If this method succeeds, it returns <c>S_OK</c>. Otherwise, it returns an <c>HRESULT</c> error code.</para>
        /// </returns>
        /// <see href="https://learn.microsoft.com/windows/win32/api/Uiribbon/nf-uiribbon-iuiribbon-savesettingstostream">Learn more about this API from learn.microsoft.com</see>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        unsafe HRESULT SaveSettingsToStream(Com.IStream* pStream);
    }
}
