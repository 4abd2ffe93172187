namespace Windows.Win32.System.Com;

#pragma warning disable CSWIN3025
using global::System;
using global::System.CodeDom.Compiler;
using global::System.Diagnostics;
using global::System.Runtime.CompilerServices;
using global::System.Runtime.InteropServices;
using Windows.Win32.Foundation;

/// <content>
/// Contains the <see cref="IUnknown"/> COM interface.
/// </content>
[Guid("00000000-0000-0000-C000-000000000046")]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
internal partial struct IUnknown : global::Windows.Win32.System.Com.IComIID
{
    private unsafe void** lpVtbl;

    internal unsafe struct Vtbl
    {
        internal delegate* unmanaged[Stdcall]<IUnknown*, global::System.Guid*, void**, HRESULT> QueryInterface_1;
        internal delegate* unmanaged[Stdcall]<IUnknown*, uint> AddRef_2;
        internal delegate* unmanaged[Stdcall]<IUnknown*, uint> Release_3;
    }

    [OverloadResolutionPriority(1)]
    internal unsafe global::Windows.Win32.Foundation.HRESULT QueryInterface(in global::System.Guid riid, out void* ppvObject)
    {
        fixed (void** local_ppvObject = &ppvObject)
        fixed (global::System.Guid* local_riid = &riid)
        {
            return this.QueryInterface(local_riid, local_ppvObject);

        }
    }

    internal unsafe global::Windows.Win32.Foundation.HRESULT QueryInterface<T>(out T* ppv) where T : unmanaged
    {
        Guid riid = typeof(T).GUID;
        void* pv;
        HRESULT result = QueryInterface(&riid, &pv);

        ppv = result.Succeeded ? (T*)pv : null;
        return result;
    }

    internal static readonly Guid IID_Guid = new(0x00000000, 0x0000, 0x0000, 0xC0, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x46);
}
