namespace Windows.Win32.UI.Ribbon;

/// <content>
/// Contains the <see cref="IUICollection"/> <see langword="struct"/>.
/// </content>
[global::System.Runtime.InteropServices.Guid("DF4F45BF-6F9D-4DD7-9D68-D8F9CD18C4DB")]
[global::System.Runtime.Versioning.SupportedOSPlatform("windows6.1")]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
internal unsafe partial struct IUICollection : IVTable<IUICollection, IUICollection.Vtbl>, IVTable, IComIID
{
    /// <summary>
    /// This is the only field and must come first; the native caller reads the vtable through it.
    /// </summary>
    private void** lpVtbl;

    /// <summary>
    /// Must match the Guid attributes for QueryInterface to recognise IUICollection.
    /// </summary>
    internal static readonly global::System.Guid IID_Guid = new(0xDF4F45BF, 0x6F9D, 0x4DD7, 0x9D, 0x68, 0xD8, 0xF9, 0xCD, 0x18, 0xC4, 0xDB);

    /// <inheritdoc/>
    [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
    internal Windows.Win32.Foundation.HRESULT QueryInterface(in global::System.Guid riid, out void* ppvObject)
    {
        // The in and out arguments are pinned only for the length of the call.
        fixed (void** ppvObjectLocal = &ppvObject)
        fixed (global::System.Guid* riidLocal = &riid)
        {
            return QueryInterface(riidLocal, ppvObjectLocal);
        }
    }

    /// <inheritdoc cref="Windows.Win32.UI.Ribbon.IUICollection.GetCount(System.UInt32* )"/>
    [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
    internal Windows.Win32.Foundation.HRESULT GetCount(out uint count)
    {
        // count is pinned so the native GetCount can write straight into the caller's variable.
        fixed (uint* countLocal = &count)
        {
            return GetCount(countLocal);
        }
    }

    /// <summary>
    /// Vtable order after IUnknown is GetCount, GetItem, Add, Insert, RemoveAt, Replace, Clear; the
    /// Vtbl fields must stay in the same order.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.Guid("DF4F45BF-6F9D-4DD7-9D68-D8F9CD18C4DB")]
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows6.1")]
    internal interface Interface
    {
        /// <inheritdoc cref="Windows.Win32.UI.Ribbon.IUICollection.GetCount(System.UInt32* )"/>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        Windows.Win32.Foundation.HRESULT GetCount(uint* count);

        /// <inheritdoc cref="Windows.Win32.UI.Ribbon.IUICollection.GetItem(System.UInt32 ,Windows.Win32.System.Com.IUnknown** )"/>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        Windows.Win32.Foundation.HRESULT GetItem(uint index, Windows.Win32.System.Com.IUnknown** item);

        /// <inheritdoc cref="Windows.Win32.UI.Ribbon.IUICollection.Add(Windows.Win32.System.Com.IUnknown* )"/>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        Windows.Win32.Foundation.HRESULT Add(Windows.Win32.System.Com.IUnknown* item);

        /// <inheritdoc cref="Windows.Win32.UI.Ribbon.IUICollection.Insert(System.UInt32 ,Windows.Win32.System.Com.IUnknown* )"/>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        Windows.Win32.Foundation.HRESULT Insert(uint index, Windows.Win32.System.Com.IUnknown* item);

        /// <inheritdoc cref="Windows.Win32.UI.Ribbon.IUICollection.RemoveAt(System.UInt32 )"/>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        Windows.Win32.Foundation.HRESULT RemoveAt(uint index);

        /// <inheritdoc cref="Windows.Win32.UI.Ribbon.IUICollection.Replace(System.UInt32 ,Windows.Win32.System.Com.IUnknown* )"/>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        Windows.Win32.Foundation.HRESULT Replace(uint indexReplaced, Windows.Win32.System.Com.IUnknown* itemReplaceWith);

        /// <inheritdoc cref="Windows.Win32.UI.Ribbon.IUICollection.Clear()"/>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        Windows.Win32.Foundation.HRESULT Clear();
    }

    /// <summary>Provides support for the COM object's <see cref="Vtbl"/>.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
    internal struct Vtbl
    {
        /// <summary>
        /// Retrieves pointers to the supported interfaces on an object.
        /// </summary>
        /// <include file='InteropGenerator.docs.xml' path='docs/inheritdoc[@cref="IUnknown.QueryInterface(Guid*, void**)"]/*' />
        internal unsafe delegate* unmanaged[Stdcall]<IUICollection*, global::System.Guid*, void**, Windows.Win32.Foundation.HRESULT> QueryInterface_1;

        /// <summary>
        /// Increments the reference count for an interface pointer to a COM object.
        /// </summary>
        /// <include file='InteropGenerator.docs.xml' path='docs/inheritdoc[@cref="IUnknown.AddRef"]/*' />
        internal unsafe delegate* unmanaged[Stdcall]<IUICollection*, uint> AddRef_2;

        /// <summary>
        /// Decrements the reference count for an interface on a COM object.
        /// </summary>
        /// <include file='InteropGenerator.docs.xml' path='docs/inheritdoc[@cref="IUnknown.Release"]/*' />
        internal unsafe delegate* unmanaged[Stdcall]<IUICollection*, uint> Release_3;

        /// <summary>
        /// Returns the number of items in the collection.
        /// </summary>
        /// <param name="count">receives a pointer to the count value.</param>
        /// <returns>When the count value is set successfully a S_OK is returned.</returns>
        internal unsafe delegate* unmanaged[Stdcall]<IUICollection*, uint*, Windows.Win32.Foundation.HRESULT> GetCount_4;

        /// <summary>
        /// Returns the item at the given index.
        /// </summary>
        /// <param name="index">The index of the item in the collection to be returned.</param>
        /// <param name="item">When this method returns, receives a pointer to the item. This parameter is passed uninitialized.</param>
        /// <returns>When the item is ready to be returned via the pItem reference parameter S_OK is returned.</returns>
        internal unsafe delegate* unmanaged[Stdcall]<IUICollection*, uint, Windows.Win32.System.Com.IUnknown**, Windows.Win32.Foundation.HRESULT> GetItem_5;

        /// <summary>
        /// Adds an item to the collection.
        /// </summary>
        /// <param name="item">Pointer to the item that is to be added to the collection.</param>
        /// <returns>When the item is added successfully a S_OK is returned.</returns>
        internal unsafe delegate* unmanaged[Stdcall]<IUICollection*, Windows.Win32.System.Com.IUnknown*, Windows.Win32.Foundation.HRESULT> Add_6;

        /// <summary>
        /// Adds an item at the given index.
        /// </summary>
        /// <param name="index">A 32-bit unsigned integer that specifies the index at which the item is to be added.</param>
        /// <param name="item">Pointer to the item that is to be added to the collection.</param>
        /// <returns>When the item is inserted successfully a S_OK is returned.</returns>
        internal unsafe delegate* unmanaged[Stdcall]<IUICollection*, uint, Windows.Win32.System.Com.IUnknown*, Windows.Win32.Foundation.HRESULT> Insert_7;

        /// <summary>
        /// Removes the item from the collection at the index.
        /// </summary>
        /// <param name="index">A 32-bit unsigned integer that specifies the index at which the item is to be removed.</param>
        /// <returns>When the item is removed successfully a S_OK is returned.</returns>
        internal unsafe delegate* unmanaged[Stdcall]<IUICollection*, uint, Windows.Win32.Foundation.HRESULT> RemoveAt_8;

        /// <summary>
        /// Replaces an item at the given index.
        /// </summary>
        /// <param name="indexReplaced">The index of the item in the collection to be replaced.</param>
        /// <param name="itemReplaceWith">Pointer to new the item that is to be used in place of the item at the index.</param>
        /// <returns>When the item is replaced successfully a S_OK is returned.</returns>
        internal unsafe delegate* unmanaged[Stdcall]<IUICollection*, uint, Windows.Win32.System.Com.IUnknown*, Windows.Win32.Foundation.HRESULT> Replace_9;

        /// <summary>
        /// Clears the collection.
        /// </summary>
        /// <returns>When the collection is cleared successfully a S_OK is returned.</returns>
        internal unsafe delegate* unmanaged[Stdcall]<IUICollection*, Windows.Win32.Foundation.HRESULT> Clear_10;
    }

    /// <inheritdoc cref="Windows.Win32.UI.Ribbon.IUICollection.GetCount(System.UInt32* )"/>
    [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static Windows.Win32.Foundation.HRESULT GetCount(IUICollection* pThis, uint* count)
    {
        // Like every entry point here, exceptions are turned into HRESULTs so none crosses into
        // native code.
        try
        {
            // Failing to find the managed collection returns that HRESULT, and count is left
            // unwritten.
            var __hr = ComHelpers.UnwrapCCW<IUICollection, Interface>(pThis, out var __local_this);
            if (__hr.Failed)
            {
                return __hr;
            }

            // count is passed on unchecked; a null pointer reaches the implementation as null.
            return __local_this.GetCount(count);
        }
        catch (global::System.Exception __exception)
        {
            return (Windows.Win32.Foundation.HRESULT)__exception.HResult;
        }
    }

    /// <inheritdoc cref="Windows.Win32.UI.Ribbon.IUICollection.GetItem(System.UInt32 ,Windows.Win32.System.Com.IUnknown** )"/>
    [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static Windows.Win32.Foundation.HRESULT GetItem(IUICollection* pThis, uint index, Windows.Win32.System.Com.IUnknown** item)
    {
        // index is unsigned, so a negative value from any caller arrives as a large number; bounds
        // checks are left to the implementation.
        try
        {
            var __hr = ComHelpers.UnwrapCCW<IUICollection, Interface>(pThis, out var __local_this);
            if (__hr.Failed)
            {
                return __hr;
            }

            // item is written by the implementation; this wrapper adds no reference and clears
            // nothing on failure.
            return __local_this.GetItem(index, item);
        }
        catch (global::System.Exception __exception)
        {
            return (Windows.Win32.Foundation.HRESULT)__exception.HResult;
        }
    }

    /// <inheritdoc cref="Windows.Win32.UI.Ribbon.IUICollection.Add(Windows.Win32.System.Com.IUnknown* )"/>
    [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static Windows.Win32.Foundation.HRESULT Add(IUICollection* pThis, Windows.Win32.System.Com.IUnknown* item)
    {
        // Add has no index; where the item lands is decided by the implementation.
        try
        {
            var __hr = ComHelpers.UnwrapCCW<IUICollection, Interface>(pThis, out var __local_this);
            if (__hr.Failed)
            {
                return __hr;
            }

            // item is passed as a raw pointer with no reference taken; an implementation that
            // stores it must AddRef it.
            return __local_this.Add(item);
        }
        catch (global::System.Exception __exception)
        {
            return (Windows.Win32.Foundation.HRESULT)__exception.HResult;
        }
    }

    /// <inheritdoc cref="Windows.Win32.UI.Ribbon.IUICollection.Insert(System.UInt32 ,Windows.Win32.System.Com.IUnknown* )"/>
    [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static Windows.Win32.Foundation.HRESULT Insert(IUICollection* pThis, uint index, Windows.Win32.System.Com.IUnknown* item)
    {
        // Insert takes an unsigned index, so no value below zero can arrive.
        try
        {
            var __hr = ComHelpers.UnwrapCCW<IUICollection, Interface>(pThis, out var __local_this);
            if (__hr.Failed)
            {
                return __hr;
            }

            // Range checking index against the count is the implementation's job.
            return __local_this.Insert(index, item);
        }
        catch (global::System.Exception __exception)
        {
            return (Windows.Win32.Foundation.HRESULT)__exception.HResult;
        }
    }

    /// <inheritdoc cref="Windows.Win32.UI.Ribbon.IUICollection.RemoveAt(System.UInt32 )"/>
    [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static Windows.Win32.Foundation.HRESULT RemoveAt(IUICollection* pThis, uint index)
    {
        // A failure from RemoveAt comes back only as the HRESULT; nothing in this wrapper checks
        // index.
        try
        {
            var __hr = ComHelpers.UnwrapCCW<IUICollection, Interface>(pThis, out var __local_this);
            if (__hr.Failed)
            {
                return __hr;
            }

            // Any release of the removed item happens in the implementation, not here.
            return __local_this.RemoveAt(index);
        }
        catch (global::System.Exception __exception)
        {
            return (Windows.Win32.Foundation.HRESULT)__exception.HResult;
        }
    }

    /// <inheritdoc cref="Windows.Win32.UI.Ribbon.IUICollection.Replace(System.UInt32 ,Windows.Win32.System.Com.IUnknown* )"/>
    [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static Windows.Win32.Foundation.HRESULT Replace(IUICollection* pThis, uint indexReplaced, Windows.Win32.System.Com.IUnknown* itemReplaceWith)
    {
        // Replace gets both the index and the new item unchecked; a null itemReplaceWith reaches
        // the implementation as null.
        try
        {
            var __hr = ComHelpers.UnwrapCCW<IUICollection, Interface>(pThis, out var __local_this);
            if (__hr.Failed)
            {
                return __hr;
            }

            // Reference handling for both the old and the new item is left to the implementation.
            return __local_this.Replace(indexReplaced, itemReplaceWith);
        }
        catch (global::System.Exception __exception)
        {
            return (Windows.Win32.Foundation.HRESULT)__exception.HResult;
        }
    }

    /// <inheritdoc cref="Windows.Win32.UI.Ribbon.IUICollection.Clear()"/>
    [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static Windows.Win32.Foundation.HRESULT Clear(IUICollection* pThis)
    {
        // Clear takes only pThis; the same unwrap-and-forward pattern applies.
        try
        {
            var __hr = ComHelpers.UnwrapCCW<IUICollection, Interface>(pThis, out var __local_this);
            if (__hr.Failed)
            {
                return __hr;
            }

            // Clearing an already empty collection goes straight to the implementation too; this
            // wrapper adds no special case.
            return __local_this.Clear();
        }
        catch (global::System.Exception __exception)
        {
            // An exception thrown part way through clearing reaches the caller only as this code.
            return (Windows.Win32.Foundation.HRESULT)__exception.HResult;
        }
    }

    /// <inheritdoc cref="QueryInterface(Guid*, void**)" />
    internal Windows.Win32.Foundation.HRESULT QueryInterface<T>(out T* ppv)
        where T : unmanaged
    {
        // typeof(T).GUID decides which interface is requested.
        var piid = typeof(T).GUID;
        void* ppvLocal;
        var __result = QueryInterface(&piid, &ppvLocal);
        if (__result.Succeeded)
        {
            ppv = (T*)ppvLocal;
            return __result;
        }

        // On failure ppv is always null.
        ppv = null;
        return __result;
    }
}
