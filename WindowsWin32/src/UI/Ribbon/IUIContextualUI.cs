namespace Windows.Win32.UI.Ribbon;

/// <content>
/// Contains the <see cref="IUIContextualUI"/> <see langword="struct"/>.
/// </content>
[global::System.Runtime.InteropServices.Guid("EEA11F37-7C46-437C-8E55-B52122B29293")]
[global::System.Runtime.Versioning.SupportedOSPlatform("windows6.1")]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
internal unsafe partial struct IUIContextualUI : IVTable<IUIContextualUI, IUIContextualUI.Vtbl>, IVTable, IComIID
{
    /// <summary>
    /// This must remain the first and only field so that an IUIContextualUI* can be used directly
    /// as a native interface pointer.
    /// </summary>
    private void** lpVtbl;

    /// <summary>
    /// Must match the Guid attributes; QueryInterface&lt;IUIContextualUI&gt; relies on it.
    /// </summary>
    internal static readonly global::System.Guid IID_Guid = new(0xEEA11F37, 0x7C46, 0x437C, 0x8E, 0x55, 0xB5, 0x21, 0x22, 0xB2, 0x92, 0x93);

    /// <inheritdoc/>
    [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
    internal Windows.Win32.Foundation.HRESULT QueryInterface(in global::System.Guid riid, out void* ppvObject)
    {
        // Pinning keeps the by-ref arguments at fixed addresses while the native call writes the
        // interface pointer.
        fixed (void** ppvObjectLocal = &ppvObject)
        fixed (global::System.Guid* riidLocal = &riid)
        {
            return QueryInterface(riidLocal, ppvObjectLocal);
        }
    }

    /// <summary>
    /// ShowAtLocation has to stay the fourth vtable slot, straight after the IUnknown methods.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.Guid("EEA11F37-7C46-437C-8E55-B52122B29293")]
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows6.1")]
    internal interface Interface
    {
        /// <inheritdoc cref="Windows.Win32.UI.Ribbon.IUIContextualUI.ShowAtLocation(System.Int32 ,System.Int32 )"/>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        Windows.Win32.Foundation.HRESULT ShowAtLocation(int x, int y);
    }

    /// <summary>Provides support for the COM object's <see cref="Vtbl"/>.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
    internal struct Vtbl
    {
        /// <summary>
        /// Retrieves pointers to the supported interfaces on an object.
        /// </summary>
        /// <include file='InteropGenerator.docs.xml' path='docs/inheritdoc[@cref="IUnknown.QueryInterface(Guid*, void**)"]/*' />
        internal unsafe delegate* unmanaged[Stdcall]<IUIContextualUI*, global::System.Guid*, void**, Windows.Win32.Foundation.HRESULT> QueryInterface_1;

        /// <summary>
        /// Increments the reference count for an interface pointer to a COM object.
        /// </summary>
        /// <include file='InteropGenerator.docs.xml' path='docs/inheritdoc[@cref="IUnknown.AddRef"]/*' />
        internal unsafe delegate* unmanaged[Stdcall]<IUIContextualUI*, uint> AddRef_2;

        /// <summary>
        /// Decrements the reference count for an interface on a COM object.
        /// </summary>
        /// <include file='InteropGenerator.docs.xml' path='docs/inheritdoc[@cref="IUnknown.Release"]/*' />
        internal unsafe delegate* unmanaged[Stdcall]<IUIContextualUI*, uint> Release_3;

        /// <summary>
        /// Display a UI at the specified location.
        /// </summary>
        /// <param name="x">The x-coordinate of the UI.</param>
        /// <param name="y">The y-coordinate of the UI.</param>
        /// <returns>This method returns the HRESULT.</returns>
        internal unsafe delegate* unmanaged[Stdcall]<IUIContextualUI*, int, int, Windows.Win32.Foundation.HRESULT> ShowAtLocation_4;
    }

    /// <inheritdoc cref="Windows.Win32.UI.Ribbon.IUIContextualUI.ShowAtLocation(System.Int32 ,System.Int32 )"/>
    [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static Windows.Win32.Foundation.HRESULT ShowAtLocation(IUIContextualUI* pThis, int x, int y)
    {
        // An exception must not leave this native-callable method, so it is mapped to an HRESULT.
        try
        {
            // The managed implementation is found from the native pointer before the coordinates
            // are forwarded.
            var __hr = ComHelpers.UnwrapCCW<IUIContextualUI, Interface>(pThis, out var __local_this);
            if (__hr.Failed)
            {
                return __hr;
            }

            // x and y are forwarded as given; this wrapper does no range check or coordinate
            // conversion.
            return __local_this.ShowAtLocation(x, y);
        }
        catch (global::System.Exception __exception)
        {
            // A failed show reaches the caller only through this HRESULT.
            return (Windows.Win32.Foundation.HRESULT)__exception.HResult;
        }
    }

    /// <inheritdoc cref="QueryInterface(Guid*, void**)" />
    internal Windows.Win32.Foundation.HRESULT QueryInterface<T>(out T* ppv)
        where T : unmanaged
    {
        // T must carry the Guid of the interface being asked for.
        var piid = typeof(T).GUID;
        void* ppvLocal;
        var __result = QueryInterface(&piid, &ppvLocal);
        if (__result.Succeeded)
        {
            ppv = (T*)ppvLocal;
            return __result;
        }

        // On failure ppv is cleared, so a caller that skips the HRESULT check sees null rather
        // than garbage.
        ppv = null;
        return __result;
    }
}
