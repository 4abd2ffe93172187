namespace Windows.Win32.UI.Ribbon;

/// <content>
/// Contains the <see cref="IUICommandHandler"/> <see langword="struct"/>.
/// </content>
[global::System.Runtime.InteropServices.Guid("75AE0A2D-DC03-4C9F-8883-069660D0BEB6")]
[global::System.Runtime.Versioning.SupportedOSPlatform("windows6.1")]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
internal unsafe partial struct IUICommandHandler : IVTable<IUICommandHandler, IUICommandHandler.Vtbl>, IVTable, IComIID
{
    /// <summary>
    /// lpVtbl must stay the first and only field: native callers treat a pointer to this struct as
    /// a COM interface pointer and read the vtable from offset zero, so adding or reordering fields
    /// would break every call.
    /// </summary>
    private void** lpVtbl;

    /// <summary>
    /// The IID must match the Guid attribute on the struct and on Interface; QueryInterface and the
    /// IComIID lookup both depend on these bytes, and a mismatch makes the native side report the
    /// interface as unsupported.
    /// </summary>
    internal static readonly global::System.Guid IID_Guid = new(0x75AE0A2D, 0xDC03, 0x4C9F, 0x88, 0x83, 0x06, 0x96, 0x60, 0xD0, 0xBE, 0xB6);

    /// <inheritdoc/>
    [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
    internal Windows.Win32.Foundation.HRESULT QueryInterface(in global::System.Guid riid, out void* ppvObject)
    {
        // Both out and in arguments are pinned for the duration of the call so the native
        // QueryInterface writes into stable memory; the pointer to ppvObject is only valid inside
        // this block.
        fixed (void** ppvObjectLocal = &ppvObject)
        fixed (global::System.Guid* riidLocal = &riid)
        {
            return QueryInterface(riidLocal, ppvObjectLocal);
        }
    }

    /// <summary>
    /// Members are declared in vtable order after the three IUnknown slots; reordering them here or
    /// in Vtbl would send native calls to the wrong managed method.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.Guid("75AE0A2D-DC03-4C9F-8883-069660D0BEB6")]
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows6.1")]
    internal interface Interface
    {
        /// <inheritdoc cref="Windows.Win32.UI.Ribbon.IUICommandHandler.Execute(System.UInt32 ,Windows.Win32.UI.Ribbon.UI_EXECUTIONVERB ,System.Runtime.InteropServices.Optional{Windows.Win32.Foundation.PROPERTYKEY*} ,System.Runtime.InteropServices.Optional{Windows.Win32.System.Com.StructuredStorage.PROPVARIANT*} ,System.Runtime.InteropServices.Optional{Windows.Win32.UI.Ribbon.IUISimplePropertySet*} )"/>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        Windows.Win32.Foundation.HRESULT Execute(uint commandId, UI_EXECUTIONVERB verb, [global::System.Runtime.InteropServices.Optional] Windows.Win32.Foundation.PROPERTYKEY* key, [global::System.Runtime.InteropServices.Optional] Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* currentValue, [global::System.Runtime.InteropServices.Optional] IUISimplePropertySet* commandExecutionProperties);

        /// <inheritdoc cref="Windows.Win32.UI.Ribbon.IUICommandHandler.UpdateProperty(System.UInt32 ,Windows.Win32.Foundation.PROPERTYKEY* ,System.Runtime.InteropServices.Optional{Windows.Win32.System.Com.StructuredStorage.PROPVARIANT*} ,Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* )"/>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        Windows.Win32.Foundation.HRESULT UpdateProperty(uint commandId, Windows.Win32.Foundation.PROPERTYKEY* key, [global::System.Runtime.InteropServices.Optional] Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* currentValue, Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* newValue);
    }

    /// <summary>Provides support for the COM object's <see cref="Vtbl"/>.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
    internal struct Vtbl
    {
        /// <summary>
        /// Retrieves pointers to the supported interfaces on an object.
        /// </summary>
        /// <include file='InteropGenerator.docs.xml' path='docs/inheritdoc[@cref="IUnknown.QueryInterface(Guid*, void**)"]/*' />
        internal unsafe delegate* unmanaged[Stdcall]<IUICommandHandler*, global::System.Guid*, void**, Windows.Win32.Foundation.HRESULT> QueryInterface_1;

        /// <summary>
        /// Increments the reference count for an interface pointer to a COM object.
        /// </summary>
        /// <include file='InteropGenerator.docs.xml' path='docs/inheritdoc[@cref="IUnknown.AddRef"]/*' />
        internal unsafe delegate* unmanaged[Stdcall]<IUICommandHandler*, uint> AddRef_2;

        /// <summary>
        /// Decrements the reference count for an interface on a COM object.
        /// </summary>
        /// <include file='InteropGenerator.docs.xml' path='docs/inheritdoc[@cref="IUnknown.Release"]/*' />
        internal unsafe delegate* unmanaged[Stdcall]<IUICommandHandler*, uint> Release_3;

        /// <summary>
        /// Execute command.
        /// </summary>
        /// <param name="commandId">UICommand ID. Host just echos back it is supplied when command handler was created by the framework.</param>
        /// <param name="verb">Specifies the event that generated the invocation of the command handler.</param>
        /// <param name="key">Optional only when verb is UI_EXECUTIONVERB.UI_EXECUTIONVERB_EXECUTE.</param>
        /// <param name="currentValue">This arg is optional except when processing radio or toggle list selection change. For radio or toggle list selection change, this is the item (PROPVARIANT) in the drop-down list.</param>
        /// <param name="commandExecutionProperties">PropertySet. Optional argument: the host can implement an UI which in addition to running the command will take extra property arguments. It is optional because the host can also specify what the command needs in command declaration (through CreateUICommand arguments), which ends up having the framework pass the predeclared execution command arguments in its command construct.</param>
        /// <returns>Standard HRESULT error code.</returns>
        internal unsafe delegate* unmanaged[Stdcall]<IUICommandHandler*, uint, UI_EXECUTIONVERB, Windows.Win32.Foundation.PROPERTYKEY*, Windows.Win32.System.Com.StructuredStorage.PROPVARIANT*, IUISimplePropertySet*, Windows.Win32.Foundation.HRESULT> Execute_4;

        /// <summary>
        /// Callback to update command properties.
        /// </summary>
        /// <param name="commandId">UICommand ID.</param>
        /// <param name="key">Ui property.</param>
        /// <param name="currentValue">Retrieved from current UI state. If Framework can't map PROPERTYKEY value to PROPVARIANT as command updates return NULL.</param>
        /// <param name="newValue">This is filled in by the command handler per the given property key and optionally the command arguments. If unchanged, return HRESULT S_FALSE. If nothing returned back, then the UI is unchanged.</param>
        /// <returns>Standard HRESULT error code.</returns>
        internal unsafe delegate* unmanaged[Stdcall]<IUICommandHandler*, uint, Windows.Win32.Foundation.PROPERTYKEY*, Windows.Win32.System.Com.StructuredStorage.PROPVARIANT*, Windows.Win32.System.Com.StructuredStorage.PROPVARIANT*, Windows.Win32.Foundation.HRESULT> UpdateProperty_5;
    }

    /// <inheritdoc cref="Windows.Win32.UI.Ribbon.IUICommandHandler.Execute(System.UInt32 ,Windows.Win32.UI.Ribbon.UI_EXECUTIONVERB ,System.Runtime.InteropServices.Optional{Windows.Win32.Foundation.PROPERTYKEY*} ,System.Runtime.InteropServices.Optional{Windows.Win32.System.Com.StructuredStorage.PROPVARIANT*} ,System.Runtime.InteropServices.Optional{Windows.Win32.UI.Ribbon.IUISimplePropertySet*} )"/>
    [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static Windows.Win32.Foundation.HRESULT Execute(IUICommandHandler* pThis, uint commandId, UI_EXECUTIONVERB verb, [global::System.Runtime.InteropServices.Optional] Windows.Win32.Foundation.PROPERTYKEY* key, [global::System.Runtime.InteropServices.Optional] Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* currentValue, [global::System.Runtime.InteropServices.Optional] IUISimplePropertySet* commandExecutionProperties)
    {
        // No managed exception may cross back into native code from an UnmanagedCallersOnly entry
        // point, so every failure is turned into an HRESULT here.
        try
        {
            // pThis is the native interface pointer the ribbon called through; it is mapped back
            // to the managed object that implements Interface before forwarding.
            var __hr = ComHelpers.UnwrapCCW<IUICommandHandler, Interface>(pThis, out var __local_this);
            if (__hr.Failed)
            {
                // When the managed object cannot be found, its HRESULT is returned unchanged and
                // Execute is never reached.
                return __hr;
            }

            // Pointer arguments are passed through untouched, so key, currentValue and
            // commandExecutionProperties may be null and the implementation must check them
            // itself.
            return __local_this.Execute(commandId, verb, key, currentValue, commandExecutionProperties);
        }
        catch (global::System.Exception __exception)
        {
            // The exception's HResult becomes the return value, so the ribbon sees a failure code
            // rather than a crash; an exception that reports a success code would read as success.
            return (Windows.Win32.Foundation.HRESULT)__exception.HResult;
        }
    }

    /// <inheritdoc cref="Windows.Win32.UI.Ribbon.IUICommandHandler.UpdateProperty(System.UInt32 ,Windows.Win32.Foundation.PROPERTYKEY* ,System.Runtime.InteropServices.Optional{Windows.Win32.System.Com.StructuredStorage.PROPVARIANT*} ,Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* )"/>
    [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static Windows.Win32.Foundation.HRESULT UpdateProperty(IUICommandHandler* pThis, uint commandId, Windows.Win32.Foundation.PROPERTYKEY* key, [global::System.Runtime.InteropServices.Optional] Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* currentValue, Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* newValue)
    {
        // The same exception barrier as in Execute; newValue is written by the implementation, so
        // an exception after a partial write still returns only the exception's code.
        try
        {
            // The managed object is looked up again on every call; no reference is cached between
            // callbacks.
            var __hr = ComHelpers.UnwrapCCW<IUICommandHandler, Interface>(pThis, out var __local_this);
            if (__hr.Failed)
            {
                return __hr;
            }

            // currentValue can be null, so the implementation must not read it without checking
            // first.
            return __local_this.UpdateProperty(commandId, key, currentValue, newValue);
        }
        catch (global::System.Exception __exception)
        {
            // Exceptions thrown while filling newValue come back here as their HResult.
            return (Windows.Win32.Foundation.HRESULT)__exception.HResult;
        }
    }

    /// <inheritdoc cref="QueryInterface(Guid*, void**)" />
    internal Windows.Win32.Foundation.HRESULT QueryInterface<T>(out T* ppv)
        where T : unmanaged
    {
        // The IID comes from the Guid attribute on T, so T must be one of these interface structs
        // or another type that carries the matching Guid.
        var piid = typeof(T).GUID;
        void* ppvLocal;
        var __result = QueryInterface(&piid, &ppvLocal);
        // ppv is set only on success; callers that use ppv must therefore check the HRESULT first.
        if (__result.Succeeded)
        {
            ppv = (T*)ppvLocal;
            return __result;
        }

        // On failure ppv is cleared so no stale or partly written pointer escapes.
        ppv = null;
        return __result;
    }
}
