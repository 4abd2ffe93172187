namespace Windows.Win32.UI.Ribbon;

/// <content>
/// Contains the <see cref="IUIApplication"/> <see langword="struct"/>.
/// </content>
[global::System.Runtime.InteropServices.Guid("D428903C-729A-491D-910D-682A08FF2522")]
[global::System.Runtime.Versioning.SupportedOSPlatform("windows6.1")]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
internal unsafe partial struct IUIApplication : IVTable<IUIApplication, IUIApplication.Vtbl>, IVTable, IComIID
{
    /// <summary>
    /// This must stay the only field, placed first, so that a pointer to the struct matches the
    /// native COM layout of a pointer to a vtable pointer.
    /// </summary>
    private void** lpVtbl;

    /// <summary>
    /// Must agree with the Guid attributes on this struct and on Interface, or QueryInterface for
    /// IUIApplication will fail.
    /// </summary>
    internal static readonly global::System.Guid IID_Guid = new(0xD428903C, 0x729A, 0x491D, 0x91, 0x0D, 0x68, 0x2A, 0x08, 0xFF, 0x25, 0x22);

    /// <inheritdoc/>
    [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
    internal Windows.Win32.Foundation.HRESULT QueryInterface(in global::System.Guid riid, out void* ppvObject)
    {
        // The pinning lasts only for the call; the native side must not keep the addresses of riid
        // or ppvObject.
        fixed (void** ppvObjectLocal = &ppvObject)
        fixed (global::System.Guid* riidLocal = &riid)
        {
            return QueryInterface(riidLocal, ppvObjectLocal);
        }
    }

    /// <summary>
    /// The methods must match the native vtable order following QueryInterface, AddRef and Release:
    /// OnViewChanged, then OnCreateUICommand, then OnDestroyUICommand.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.Guid("D428903C-729A-491D-910D-682A08FF2522")]
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows6.1")]
    internal interface Interface
    {
        /// <inheritdoc cref="Windows.Win32.UI.Ribbon.IUIApplication.OnViewChanged(System.UInt32 ,Windows.Win32.UI.Ribbon.UI_VIEWTYPE ,Windows.Win32.System.Com.IUnknown* ,Windows.Win32.UI.Ribbon.UI_VIEWVERB ,System.Int32 )"/>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        Windows.Win32.Foundation.HRESULT OnViewChanged(uint viewId, UI_VIEWTYPE typeID, Windows.Win32.System.Com.IUnknown* view, UI_VIEWVERB verb, int uReasonCode);

        /// <inheritdoc cref="Windows.Win32.UI.Ribbon.IUIApplication.OnCreateUICommand(System.UInt32 ,Windows.Win32.UI.Ribbon.UI_COMMANDTYPE ,Windows.Win32.UI.Ribbon.IUICommandHandler** )"/>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        Windows.Win32.Foundation.HRESULT OnCreateUICommand(uint commandId, UI_COMMANDTYPE typeID, Windows.Win32.UI.Ribbon.IUICommandHandler** commandHandler);

        /// <inheritdoc cref="Windows.Win32.UI.Ribbon.IUIApplication.OnDestroyUICommand(System.UInt32 ,Windows.Win32.UI.Ribbon.UI_COMMANDTYPE ,System.Runtime.InteropServices.Optional{Windows.Win32.UI.Ribbon.IUICommandHandler*} )"/>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        Windows.Win32.Foundation.HRESULT OnDestroyUICommand(uint commandId, UI_COMMANDTYPE typeID, [global::System.Runtime.InteropServices.Optional] Windows.Win32.UI.Ribbon.IUICommandHandler* commandHandler);
    }

    /// <summary>Provides support for the COM object's <see cref="Vtbl"/>.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
    internal struct Vtbl
    {
        /// <summary>
        /// Retrieves pointers to the supported interfaces on an object.
        /// </summary>
        /// <include file='InteropGenerator.docs.xml' path='docs/inheritdoc[@cref="IUnknown.QueryInterface(Guid*, void**)"]/*' />
        internal unsafe delegate* unmanaged[Stdcall]<IUIApplication*, global::System.Guid*, void**, Windows.Win32.Foundation.HRESULT> QueryInterface_1;

        /// <summary>
        /// Increments the reference count for an interface pointer to a COM object.
        /// </summary>
        /// <include file='InteropGenerator.docs.xml' path='docs/inheritdoc[@cref="IUnknown.AddRef"]/*' />
        internal unsafe delegate* unmanaged[Stdcall]<IUIApplication*, uint> AddRef_2;

        /// <summary>
        /// Decrements the reference count for an interface on a COM object.
        /// </summary>
        /// <include file='InteropGenerator.docs.xml' path='docs/inheritdoc[@cref="IUnknown.Release"]/*' />
        internal unsafe delegate* unmanaged[Stdcall]<IUIApplication*, uint> Release_3;

        /// <summary>
        /// A view was created or destroyed.
        /// </summary>
        /// <param name="viewId">The ID of the view.</param>
        /// <param name="typeID">The type of the view.</param>
        /// <param name="view">An indication of whether the element was created or destroyed.</param>
        /// <param name="verb">The verb indicating the reason for the notification.</param>
        /// <param name="uReasonCode">The reason code.</param>
        internal unsafe delegate* unmanaged[Stdcall]<IUIApplication*, uint, UI_VIEWTYPE, Windows.Win32.System.Com.IUnknown*, UI_VIEWVERB, int, Windows.Win32.Foundation.HRESULT> OnViewChanged_4;

        /// <summary>
        /// Called by the Ribbon framework after a command has been created, but before any ribbon element has been reading from the properties of that command.
        /// </summary>
        /// <param name="commandId">The ID of the command.</param>
        /// <param name="typeID">The type of the command.</param>
        /// <param name="commandHandler">When this method returns, contains an <see cref="IUICommandHandler" /> instance. This parameter is passed uninitialized.</param>
        /// <returns>The callee should return an <c>HRESULT</c> that indicates success or failure.</returns>
        /// <remarks>
        /// Note that the callee has no way to cache the command handler as there is no persistence in this interface. The normal pattern for the callee is:<para>
        /// * Create an instance of the command handler (usually coclassed with their <c>IUIApplication</c> implementation). *
        /// Return the <c>IUICommandHandler</c> pointer to the command handler via <c>commandHandler</c>. * Take a reference to the <c>IUICommandHandler</c>, cache it, and <c>Release</c> the pointer that was returned. *
        /// Return <c>S_OK</c> from the <c>OnCreateUICommand</c> call</para>
        /// </remarks>
        internal unsafe delegate* unmanaged[Stdcall]<IUIApplication*, uint, UI_COMMANDTYPE, Windows.Win32.UI.Ribbon.IUICommandHandler**, Windows.Win32.Foundation.HRESULT> OnCreateUICommand_5;

        /// <summary>
        /// Called by the Ribbon framework when a command is being destroyed. This could be the result of:<para>
        /// * The application releasing the ribbon through either Release or DestroyRibbon after having created one or more
        /// elements * The ribbon element(s) having been dynamically destroyed via IUIRibbon::Destroy</para>
        /// </summary>
        /// <param name="commandId">The ID for the command.</param>
        /// <param name="typeID">The type of the command.</param>
        /// <param name="commandHandler">An optional pointer to the command handler implementation (if the application had previously returned it from OnCreateUICommand in response to a ribbon element bind event.</param>
        /// <returns>The callee should return an <c>HRESULT</c> that indicates success or failure.</returns>
        internal unsafe delegate* unmanaged[Stdcall]<IUIApplication*, uint, UI_COMMANDTYPE, Windows.Win32.UI.Ribbon.IUICommandHandler*, Windows.Win32.Foundation.HRESULT> OnDestroyUICommand_6;
    }

    /// <inheritdoc cref="Windows.Win32.UI.Ribbon.IUIApplication.OnViewChanged(System.UInt32 ,Windows.Win32.UI.Ribbon.UI_VIEWTYPE ,Windows.Win32.System.Com.IUnknown* ,Windows.Win32.UI.Ribbon.UI_VIEWVERB ,System.Int32 )"/>
    [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static Windows.Win32.Foundation.HRESULT OnViewChanged(IUIApplication* pThis, uint viewId, UI_VIEWTYPE typeID, Windows.Win32.System.Com.IUnknown* view, UI_VIEWVERB verb, int uReasonCode)
    {
        // This is the entry point the native ribbon calls for view notifications; exceptions are
        // caught so none unwinds into native frames.
        try
        {
            // The managed application object is recovered from the native pointer; if that fails
            // the notification is dropped and the failure code is returned.
            var __hr = ComHelpers.UnwrapCCW<IUIApplication, Interface>(pThis, out var __local_this);
            if (__hr.Failed)
            {
                return __hr;
            }

            // view is a raw IUnknown pointer passed straight through; no reference is added here,
            // so an implementation that keeps it must AddRef it itself.
            return __local_this.OnViewChanged(viewId, typeID, view, verb, uReasonCode);
        }
        catch (global::System.Exception __exception)
        {
            // An exception becomes its HResult, so the ribbon sees a failure for this
            // notification.
            return (Windows.Win32.Foundation.HRESULT)__exception.HResult;
        }
    }

    /// <inheritdoc cref="Windows.Win32.UI.Ribbon.IUIApplication.OnCreateUICommand(System.UInt32 ,Windows.Win32.UI.Ribbon.UI_COMMANDTYPE ,Windows.Win32.UI.Ribbon.IUICommandHandler** )"/>
    [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static Windows.Win32.Foundation.HRESULT OnCreateUICommand(IUIApplication* pThis, uint commandId, UI_COMMANDTYPE typeID, Windows.Win32.UI.Ribbon.IUICommandHandler** commandHandler)
    {
        // OnCreateUICommand runs before any ribbon element reads the command's properties, so a
        // failure here leaves the command without a handler.
        try
        {
            // When unwrapping fails, the early return below leaves commandHandler unwritten.
            var __hr = ComHelpers.UnwrapCCW<IUIApplication, Interface>(pThis, out var __local_this);
            if (__hr.Failed)
            {
                return __hr;
            }

            // The implementation must write a valid IUICommandHandler pointer through
            // commandHandler on success; this wrapper neither checks nor writes it.
            return __local_this.OnCreateUICommand(commandId, typeID, commandHandler);
        }
        catch (global::System.Exception __exception)
        {
            // A throwing implementation may leave *commandHandler unset while the call still
            // reports failure.
            return (Windows.Win32.Foundation.HRESULT)__exception.HResult;
        }
    }

    /// <inheritdoc cref="Windows.Win32.UI.Ribbon.IUIApplication.OnDestroyUICommand(System.UInt32 ,Windows.Win32.UI.Ribbon.UI_COMMANDTYPE ,System.Runtime.InteropServices.Optional{Windows.Win32.UI.Ribbon.IUICommandHandler*} )"/>
    [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static Windows.Win32.Foundation.HRESULT OnDestroyUICommand(IUIApplication* pThis, uint commandId, UI_COMMANDTYPE typeID, [global::System.Runtime.InteropServices.Optional] Windows.Win32.UI.Ribbon.IUICommandHandler* commandHandler)
    {
        // OnDestroyUICommand may be called for commands that never got a handler, so
        // commandHandler can be null.
        try
        {
            var __hr = ComHelpers.UnwrapCCW<IUIApplication, Interface>(pThis, out var __local_this);
            if (__hr.Failed)
            {
                return __hr;
            }

            // commandHandler is passed through with no reference taken; releasing any reference
            // the application kept is up to the implementation.
            return __local_this.OnDestroyUICommand(commandId, typeID, commandHandler);
        }
        catch (global::System.Exception __exception)
        {
            return (Windows.Win32.Foundation.HRESULT)__exception.HResult;
        }
    }

    /// <inheritdoc cref="QueryInterface(Guid*, void**)" />
    internal Windows.Win32.Foundation.HRESULT QueryInterface<T>(out T* ppv)
        where T : unmanaged
    {
        // The IID is taken from T's Guid attribute at run time; a type without a matching Guid
        // makes QueryInterface fail.
        var piid = typeof(T).GUID;
        void* ppvLocal;
        var __result = QueryInterface(&piid, &ppvLocal);
        // The out pointer is assigned only after the call succeeds.
        if (__result.Succeeded)
        {
            ppv = (T*)ppvLocal;
            return __result;
        }

        // On failure ppv is always cleared, never left holding a partial result.
        ppv = null;
        return __result;
    }
}
