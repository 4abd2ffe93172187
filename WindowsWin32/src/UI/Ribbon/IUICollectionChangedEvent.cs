namespace Windows.Win32.UI.Ribbon;

/// <content>
/// Contains the <see cref="IUICollectionChangedEvent"/> <see langword="struct"/>.
/// </content>
[global::System.Runtime.InteropServices.Guid("6502AE91-A14D-44B5-BBD0-62AACC581D52")]
[global::System.Runtime.Versioning.SupportedOSPlatform("windows6.1")]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
internal unsafe partial struct IUICollectionChangedEvent : IVTable<IUICollectionChangedEvent, IUICollectionChangedEvent.Vtbl>, IVTable, IComIID
{
    /// <summary>
    /// This must stay the first and only field to match the native interface layout.
    /// </summary>
    private void** lpVtbl;

    /// <summary>
    /// Must match both Guid attributes so QueryInterface for this event interface succeeds.
    /// </summary>
    internal static readonly global::System.Guid IID_Guid = new(0x6502AE91, 0xA14D, 0x44B5, 0xBB, 0xD0, 0x62, 0xAA, 0xCC, 0x58, 0x1D, 0x52);

    /// <inheritdoc/>
    [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
    internal Windows.Win32.Foundation.HRESULT QueryInterface(in global::System.Guid riid, out void* ppvObject)
    {
        // Pinned only for the duration of the call.
        fixed (void** ppvObjectLocal = &ppvObject)
        fixed (global::System.Guid* riidLocal = &riid)
        {
            return QueryInterface(riidLocal, ppvObjectLocal);
        }
    }

    /// <summary>
    /// OnChanged has to stay the single slot following the three IUnknown methods.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.Guid("6502AE91-A14D-44B5-BBD0-62AACC581D52")]
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows6.1")]
    internal interface Interface
    {
        /// <inheritdoc cref="Windows.Win32.UI.Ribbon.IUICollectionChangedEvent.OnChanged(Windows.Win32.UI.Ribbon.UI_COLLECTIONCHANGE ,System.UInt32 ,System.Runtime.InteropServices.Optional{Windows.Win32.System.Com.IUnknown*} ,System.UInt32 ,System.Runtime.InteropServices.Optional{Windows.Win32.System.Com.IUnknown*} )"/>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        Windows.Win32.Foundation.HRESULT OnChanged(UI_COLLECTIONCHANGE action, uint oldIndex, [global::System.Runtime.InteropServices.Optional] Windows.Win32.System.Com.IUnknown* oldItem, uint newIndex, [global::System.Runtime.InteropServices.Optional] Windows.Win32.System.Com.IUnknown* newItem);
    }

    /// <summary>Provides support for the COM object's <see cref="Vtbl"/>.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
    internal struct Vtbl
    {
        /// <summary>
        /// Retrieves pointers to the supported interfaces on an object.
        /// </summary>
        /// <include file='InteropGenerator.docs.xml' path='docs/inheritdoc[@cref="IUnknown.QueryInterface(Guid*, void**)"]/*' />
        internal unsafe delegate* unmanaged[Stdcall]<IUICollectionChangedEvent*, global::System.Guid*, void**, Windows.Win32.Foundation.HRESULT> QueryInterface_1;

        /// <summary>
        /// Increments the reference count for an interface pointer to a COM object.
        /// </summary>
        /// <include file='InteropGenerator.docs.xml' path='docs/inheritdoc[@cref="IUnknown.AddRef"]/*' />
        internal unsafe delegate* unmanaged[Stdcall]<IUICollectionChangedEvent*, uint> AddRef_2;

        /// <summary>
        /// Decrements the reference count for an interface on a COM object.
        /// </summary>
        /// <include file='InteropGenerator.docs.xml' path='docs/inheritdoc[@cref="IUnknown.Release"]/*' />
        internal unsafe delegate* unmanaged[Stdcall]<IUICollectionChangedEvent*, uint> Release_3;

        /// <summary>
        /// This method is called after the collection is changed.
        /// </summary>
        /// <param name="action">The type of change. Can be a constant from Ribbon/Ribbon.h:_UI_COLLECTION_CHANGE or a private customer-defined constant. While framework defined values are unique, customers can add any private event action (value greater than UI_COLLECTIONCHANGE_PRIVATE).</param>
        /// <param name="oldIndex">Index of the changed item before the change.</param>
        /// <param name="oldItem">Optional. Pointer to the item before the change.</param>
        /// <param name="newIndex">Index of the changed item after the change.</param>
        /// <param name="newItem">Optional. Pointer to the item after the change.</param>
        /// <returns>Returned value currently ignored by the caller, but expect custom actions by the collection producer to be extensible by returning HRESULT_FROM_WIN32(ERROR_NOT_SUPPORTED, if not handled.</returns>
        internal unsafe delegate* unmanaged[Stdcall]<IUICollectionChangedEvent*, UI_COLLECTIONCHANGE, uint, Windows.Win32.System.Com.IUnknown*, uint, Windows.Win32.System.Com.IUnknown*, Windows.Win32.Foundation.HRESULT> OnChanged_4;
    }

    /// <inheritdoc cref="Windows.Win32.UI.Ribbon.IUICollectionChangedEvent.OnChanged(Windows.Win32.UI.Ribbon.UI_COLLECTIONCHANGE ,System.UInt32 ,System.Runtime.InteropServices.Optional{Windows.Win32.System.Com.IUnknown*} ,System.UInt32 ,System.Runtime.InteropServices.Optional{Windows.Win32.System.Com.IUnknown*} )"/>
    [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static Windows.Win32.Foundation.HRESULT OnChanged(IUICollectionChangedEvent* pThis, UI_COLLECTIONCHANGE action, uint oldIndex, [global::System.Runtime.InteropServices.Optional] Windows.Win32.System.Com.IUnknown* oldItem, uint newIndex, [global::System.Runtime.InteropServices.Optional] Windows.Win32.System.Com.IUnknown* newItem)
    {
        // The native collection raises this callback after a change; exceptions are turned into
        // HRESULTs rather than thrown back into native code.
        try
        {
            // If unwrapping fails, the change notification is not delivered and the failure code
            // goes back to the collection.
            var __hr = ComHelpers.UnwrapCCW<IUICollectionChangedEvent, Interface>(pThis, out var __local_this);
            if (__hr.Failed)
            {
                return __hr;
            }

            // action may be a value the framework does not define, above
            // UI_COLLECTIONCHANGE_PRIVATE, so implementations should handle values they do not
            // know; oldItem and newItem may be null.
            return __local_this.OnChanged(action, oldIndex, oldItem, newIndex, newItem);
        }
        catch (global::System.Exception __exception)
        {
            // The exception's HResult is returned as the result of the notification.
            return (Windows.Win32.Foundation.HRESULT)__exception.HResult;
        }
    }

    /// <inheritdoc cref="QueryInterface(Guid*, void**)" />
    internal Windows.Win32.Foundation.HRESULT QueryInterface<T>(out T* ppv)
        where T : unmanaged
    {
        // T must carry the Guid of the interface wanted.
        var piid = typeof(T).GUID;
        void* ppvLocal;
        var __result = QueryInterface(&piid, &ppvLocal);
        // ppv is written only after a successful call.
        if (__result.Succeeded)
        {
            ppv = (T*)ppvLocal;
            return __result;
        }

        // Failure always leaves ppv null.
        ppv = null;
        return __result;
    }
}
