using System;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Windows.Win32.Foundation;

namespace Windows.Win32.System.Com.StructuredStorage;

[Guid("0000000D-0000-0000-C000-000000000046")]
[SupportedOSPlatform("windows5.0")]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
internal unsafe partial struct IEnumSTATSTG : IVTable<IEnumSTATSTG, IEnumSTATSTG.Vtbl>, IVTable, IComIID
{
    private void** lpVtbl;

    /// <inheritdoc cref="IUnknown.QueryInterface(Guid*, void**)" />
    [OverloadResolutionPriority(1)]
    internal HRESULT QueryInterface(in Guid riid, out void* ppvObject)
    {
        fixed (void** ppvObjectLocal = &ppvObject)
        {
            fixed (Guid* riidLocal = &riid)
                return QueryInterface(riidLocal, ppvObjectLocal);
        }
    }

    /// <inheritdoc cref="Next(uint, STATSTG*, uint*)" />
    internal HRESULT Next(Span<STATSTG> rgelt, out uint pceltFetched)
    {
        fixed (uint* pceltFetchedLocal = &pceltFetched)
        {
            fixed (STATSTG* rgeltLocal = &rgelt.GetPinnableReference())
                return Next((uint)rgelt.Length, rgeltLocal, pceltFetchedLocal);
        }
    }

    /// <inheritdoc cref="Next(uint, STATSTG*, uint*)" />
    internal HRESULT Next(Span<STATSTG> rgelt)
    {
        fixed (STATSTG* rgeltLocal = &rgelt.GetPinnableReference())
            return Next((uint)rgelt.Length, rgeltLocal, null);
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static HRESULT Next(IEnumSTATSTG* pThis, uint celt, STATSTG* rgelt, [Optional] uint* pceltFetched)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IEnumSTATSTG, IEnumSTATSTG.Interface>(pThis, out IEnumSTATSTG.Interface @this);
            if (hr.Failed)
            {
                return hr;
            }
            return @this.Next(celt, rgelt, pceltFetched);
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static HRESULT Skip(IEnumSTATSTG* pThis, uint celt)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IEnumSTATSTG, IEnumSTATSTG.Interface>(pThis, out IEnumSTATSTG.Interface @this);
            if (hr.Failed)
            {
                return hr;
            }
            return @this.Skip(celt);
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static HRESULT Reset(IEnumSTATSTG* pThis)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IEnumSTATSTG, IEnumSTATSTG.Interface>(pThis, out IEnumSTATSTG.Interface @this);
            if (hr.Failed)
            {
                return hr;
            }
            return @this.Reset();
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static HRESULT Clone(IEnumSTATSTG* pThis, IEnumSTATSTG** ppenum)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IEnumSTATSTG, IEnumSTATSTG.Interface>(pThis, out IEnumSTATSTG.Interface @this);
            if (hr.Failed)
            {
                return hr;
            }
            return @this.Clone(ppenum);
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    internal HRESULT QueryInterface<T>(out T* ppv)
        where T : unmanaged
    {
        var riid = typeof(T).GUID;
        void* ppvLocal;
        HRESULT hr = QueryInterface(&riid, &ppvLocal);
        ppv = hr.Succeeded ? (T*)ppvLocal : null;
        return hr;
    }

    /// <summary>
    /// The IID of this interface.
    /// </summary>
    internal static readonly Guid IID_Guid = new(0x0000000D, 0x0000, 0x0000, 0xC0, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x46);

    [ComImport]
    [Guid("0000000D-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [SupportedOSPlatform("windows5.0")]
    internal interface Interface
    {
        [PreserveSig]
        HRESULT Next(uint celt, STATSTG* rgelt, [Optional] uint* pceltFetched);

        [PreserveSig]
        HRESULT Skip(uint celt);

        [PreserveSig]
        HRESULT Reset();

        [PreserveSig]
        HRESULT Clone(IEnumSTATSTG** ppenum);
    }

    /// <summary>Contains the function pointers for the methods in <see cref="IEnumSTATSTG" />.</summary>
    internal struct Vtbl
    {
        internal unsafe delegate* unmanaged[Stdcall]<IEnumSTATSTG*, Guid*, void**, HRESULT> QueryInterface_1;

        internal unsafe delegate* unmanaged[Stdcall]<IEnumSTATSTG*, uint> AddRef_2;

        internal unsafe delegate* unmanaged[Stdcall]<IEnumSTATSTG*, uint> Release_3;

        internal unsafe delegate* unmanaged[Stdcall]<IEnumSTATSTG*, uint, STATSTG*, uint*, HRESULT> Next_4;

        internal unsafe delegate* unmanaged[Stdcall]<IEnumSTATSTG*, uint, HRESULT> Skip_5;

        internal unsafe delegate* unmanaged[Stdcall]<IEnumSTATSTG*, HRESULT> Reset_6;

        internal unsafe delegate* unmanaged[Stdcall]<IEnumSTATSTG*, IEnumSTATSTG**, HRESULT> Clone_7;
    }
}
