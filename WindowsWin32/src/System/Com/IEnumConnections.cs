namespace Windows.Win32.System.Com;

using global::System;
using global::System.CodeDom.Compiler;
using global::System.Collections.Generic;
using global::System.Diagnostics;
using global::System.Diagnostics.CodeAnalysis;
using global::System.Runtime.CompilerServices;
using global::System.Runtime.InteropServices;
using global::System.Runtime.Versioning;
using Windows.Win32.Foundation;

/// <content>
/// Contains the <see cref="IEnumConnections"/> COM interface.
/// </content>
[Guid("B196B287-BAB4-101A-B69C-00AA00341D07")]
[SupportedOSPlatform("windows5.0")]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
internal unsafe partial struct IEnumConnections : IVTable<IEnumConnections, IEnumConnections.Vtbl>
{
    private void** lpVtbl;

    /// <content>
    /// Contains the managed derivation of <see cref="IEnumConnections"/>.
    /// </content>
    [ComImport]
    [Guid("B196B287-BAB4-101A-B69C-00AA00341D07")]
    [SupportedOSPlatform("windows5.0")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface Interface
    {
        [PreserveSig]
        HRESULT Next(uint cConnections, CONNECTDATA* rgcd, uint* pcFetched);

        [PreserveSig]
        HRESULT Skip(uint cConnections);

        [PreserveSig]
        HRESULT Reset();

        [PreserveSig]
        HRESULT Clone(IEnumConnections** ppEnum);
    }

    /// <content>
    /// Contains the vtables for <see cref="IEnumConnections"/>.
    /// </content>
    internal unsafe struct Vtbl
    {
        internal delegate* unmanaged[Stdcall]<IEnumConnections*, global::System.Guid*, void**, HRESULT> QueryInterface_1;
        internal delegate* unmanaged[Stdcall]<IEnumConnections*, uint> AddRef_2;
        internal delegate* unmanaged[Stdcall]<IEnumConnections*, uint> Release_3;
        internal delegate* unmanaged[Stdcall]<IEnumConnections*, uint, CONNECTDATA*, uint*, HRESULT> Next_4;
        internal delegate* unmanaged[Stdcall]<IEnumConnections*, uint, HRESULT> Skip_5;
        internal delegate* unmanaged[Stdcall]<IEnumConnections*, HRESULT> Reset_6;
        internal delegate* unmanaged[Stdcall]<IEnumConnections*, IEnumConnections**, HRESULT> Clone_7;
    }

    /// <inheritdoc cref="Windows.Win32.System.Com.IUnknown.QueryInterface(in global::System.Guid, out void*)" />
    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT QueryInterface(in global::System.Guid riid, out void* ppvObject)
    {
        fixed (void** local_ppvObject = &ppvObject)
        fixed (global::System.Guid* local_riid = &riid)
        {
            return this.QueryInterface(local_riid, local_ppvObject);
        }
    }

    /// <inheritdoc cref="Next(uint, CONNECTDATA*, uint*)" />
    internal unsafe HRESULT Next(Span<CONNECTDATA> rgcd, out uint pcFetched)
    {
        fixed (uint* local_pcFetched = &pcFetched)
        fixed (CONNECTDATA* local_rgcd = &rgcd.GetPinnableReference())
        {
            return this.Next((uint)rgcd.Length, local_rgcd, local_pcFetched);
        }
    }

    [UnmanagedCallersOnly(CallConvs = [typeof(CallConvStdcall)])]
    private static unsafe HRESULT Next(IEnumConnections* pThis, uint cConnections, CONNECTDATA* rgcd, uint* pcFetched)
    {
        try
        {
            HRESULT __hr = ComHelpers.UnwrapCCW<IEnumConnections, IEnumConnections.Interface>(pThis, out IEnumConnections.Interface __target);
            if (__hr.Failed)
            {
                return __hr;
            }

            return __target.Next(cConnections, rgcd, pcFetched);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [UnmanagedCallersOnly(CallConvs = [typeof(CallConvStdcall)])]
    private static unsafe HRESULT Skip(IEnumConnections* pThis, uint cConnections)
    {
        try
        {
            HRESULT __hr = ComHelpers.UnwrapCCW<IEnumConnections, IEnumConnections.Interface>(pThis, out IEnumConnections.Interface __target);
            if (__hr.Failed)
            {
                return __hr;
            }

            return __target.Skip(cConnections);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [UnmanagedCallersOnly(CallConvs = [typeof(CallConvStdcall)])]
    private static unsafe HRESULT Reset(IEnumConnections* pThis)
    {
        try
        {
            HRESULT __hr = ComHelpers.UnwrapCCW<IEnumConnections, IEnumConnections.Interface>(pThis, out IEnumConnections.Interface __target);
            if (__hr.Failed)
            {
                return __hr;
            }

            return __target.Reset();
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [UnmanagedCallersOnly(CallConvs = [typeof(CallConvStdcall)])]
    private static unsafe HRESULT Clone(IEnumConnections* pThis, IEnumConnections** ppEnum)
    {
        try
        {
            HRESULT __hr = ComHelpers.UnwrapCCW<IEnumConnections, IEnumConnections.Interface>(pThis, out IEnumConnections.Interface __target);
            if (__hr.Failed)
            {
                return __hr;
            }

            return __target.Clone(ppEnum);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    internal unsafe HRESULT QueryInterface<T>(out T* ppv) where T : unmanaged
    {
        Guid riid = typeof(T).GUID;
        void* pv;
        HRESULT result = QueryInterface(&riid, &pv);

        ppv = result.Succeeded ? (T*)pv : null;
        return result;
    }

    internal static readonly Guid IID_Guid = new(0xB196B287, 0xBAB4, 0x101A, 0xB6, 0x9C, 0x00, 0xAA, 0x00, 0x34, 0x1D, 0x07);
}
