/*
 * Gives managed code typed access to Win32 exports for COM activation, PROPVARIANT and SAFEARRAY
 * handling, resource loading, GDI drawing, image lists and HLS colour conversion. Raw externs take
 * native pointers. Overloads marked with resolution priority 1 pin managed refs, spans and strings
 * with fixed and forward to those externs, so each pin lasts for one native call. Externs ending
 * in Core are bound without SetLastError. Their wrappers clear the thread's error, make the call,
 * then copy the error into the P/Invoke slot, in that order. The caller owns the handles and
 * native buffers these calls return, and frees such as CoTaskMemFree, PropVariantClear,
 * SafeArrayDestroy, DeleteObject, DeleteDC and ReleaseDC exist to release them.
 */
namespace Windows.Win32 {
    using Windows.Win32.Foundation;
    using Windows.Win32.System.Com;
    using Windows.Win32.System.Com.StructuredStorage;
    using Windows.Win32.System.LibraryLoader;
    using Windows.Win32.System.Variant;
    using Windows.Win32.UI.Controls;
    using Windows.Win32.UI.WindowsAndMessaging;
    using Windows.Win32.Graphics.Gdi;
    
    
    /// <summary>
    /// Every member here either binds a Win32 export or wraps one. The wrappers turn refs, spans
    /// and strings into pinned pointers, and some record the last error for one call.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
    internal static class PInvoke
    {
        /// <summary>
        /// Where a command ID is expected, zero stands for every command at once rather than naming
        /// one command.
        /// </summary>
        internal const uint UI_ALL_COMMANDS = 0;
        /// <summary>
        /// This is the all-ones 32-bit value (0xFFFFFFFF). Compare it as a uint; converting it to
        /// int turns it into -1.
        /// </summary>
        internal const uint UI_COLLECTION_INVALIDINDEX = 4294967295;
        /// <summary>
        /// Set as BLENDFUNCTION.AlphaFormat so that AlphaBlend uses the source's per-pixel alpha.
        /// The source then needs 32 bits per pixel, with each colour channel already multiplied by
        /// alpha. For example, a half-transparent pure red pixel is stored as red 128 and alpha
        /// 128, not red 255.
        /// </summary>
        internal const uint AC_SRC_ALPHA = 1;
        /// <summary>
        /// Set as BLENDFUNCTION.BlendOp. It is the only blend operation AlphaBlend defines, and it
        /// draws the source over the destination.
        /// </summary>
        internal const uint AC_SRC_OVER = 0;
        /// <summary>
        /// As an int this is -1. Callers that need a COLORREF reinterpret the same bits as
        /// 0xFFFFFFFF.
        /// </summary>
        internal const int CLR_NONE = -1;
        /// <summary>
        /// The integer resource type is carried in the pointer value itself. Windows treats a value
        /// this small as an ID, so this pointer is never read as a string and must not be pinned or
        /// freed.
        /// </summary>
        internal static readonly unsafe PCWSTR RT_BITMAP = (PCWSTR)(char*)(nint)2;
        
        /// <summary>
        /// Raw binding, where both GUIDs and the result slot are native pointers. On success *ppv
        /// holds an interface pointer carrying one reference, which the caller must release.
        /// pUnkOuter stays null unless the object is being aggregated. COM must already be
        /// initialised on the calling thread; otherwise the call returns a failing HRESULT and does
        /// not throw.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("OLE32.dll", EntryPoint = "CoCreateInstance", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        internal static extern unsafe global::Windows.Win32.Foundation.HRESULT CoCreateInstance(global::System.Guid* rclsid, [global::System.Runtime.InteropServices.Optional] global::Windows.Win32.System.Com.IUnknown* pUnkOuter, global::Windows.Win32.System.Com.CLSCTX dwClsContext, global::System.Guid* riid, void** ppv);
        
        /// <summary>
        /// Frees whatever the variant owns, such as strings, vectors and interface references, and
        /// resets it to VT_EMPTY. Because of that reset, clearing the same variant a second time
        /// does nothing.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("OLE32.dll", EntryPoint = "PropVariantClear", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        internal static extern unsafe global::Windows.Win32.Foundation.HRESULT PropVariantClear(global::Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* pvar);
        
        /// <summary>
        /// Releases memory from the COM task allocator, which is how the PropVariantTo...Alloc
        /// calls below return their buffers. A null pointer is accepted and ignored.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("OLE32.dll", EntryPoint = "CoTaskMemFree", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        internal static extern unsafe void CoTaskMemFree([global::System.Runtime.InteropServices.Optional] void* pv);
        
        /// <summary>
        /// Each component runs from 0 to 240, not 0 to 255 and not degrees. For example, hue 0 with
        /// luminance 120 and saturation 240 gives pure red, RGB(255, 0, 0). Hue 80 with the same
        /// luminance and saturation gives pure green, since 80 is one third of 240.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("SHLWAPI.dll", EntryPoint = "ColorHLSToRGB", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        internal static extern global::Windows.Win32.Foundation.COLORREF ColorHLSToRGB(ushort wHue, ushort wLuminance, ushort wSaturation);
        
        /// <summary>
        /// Inverse of ColorHLSToRGB, writing the three components through separate pointers on the
        /// same 0 to 240 scale. A round trip can shift a channel slightly, because 256 RGB levels
        /// map onto 241 HLS steps.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("SHLWAPI.dll", EntryPoint = "ColorRGBToHLS", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        internal static extern unsafe void ColorRGBToHLS(global::Windows.Win32.Foundation.COLORREF clrRGB, ushort* pwHue, ushort* pwLuminance, ushort* pwSaturation);
        
        /// <summary>
        /// Calls lpEnumFunc once for each resource name of type lpType in the module, passing
        /// lParam through unchanged so the callback can reach the caller's state. The callback
        /// returns nonzero to continue and zero to stop. The name it receives may be an integer ID
        /// carried in the pointer, like RT_BITMAP, so check it before reading it as a string. The
        /// target must be a static method marked UnmanagedCallersOnly with the stdcall convention.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "EnumResourceNamesW", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        internal static extern unsafe global::Windows.Win32.Foundation.BOOL EnumResourceNames([global::System.Runtime.InteropServices.Optional] global::Windows.Win32.Foundation.HMODULE hModule, global::Windows.Win32.Foundation.PCWSTR lpType, delegate* unmanaged[Stdcall]<global::Windows.Win32.Foundation.HMODULE, global::Windows.Win32.Foundation.PCWSTR, global::Windows.Win32.Foundation.PWSTR, nint, global::Windows.Win32.Foundation.BOOL> lpEnumFunc, nint lParam);
        
        /// <summary>
        /// Name comes before type here, the reverse of FindResourceEx's order. A null module
        /// searches the executable that started the process. Returns a null HRSRC when nothing
        /// matches. Marshal.GetLastPInvokeError does not reflect this call, because the extern is
        /// bound without SetLastError.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "FindResourceW", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        internal static extern global::Windows.Win32.Foundation.HRSRC FindResource([global::System.Runtime.InteropServices.Optional] global::Windows.Win32.Foundation.HMODULE hModule, global::Windows.Win32.Foundation.PCWSTR lpName, global::Windows.Win32.Foundation.PCWSTR lpType);
        
        /// <summary>
        /// Returns a pointer into the module's mapped image, so no unlock or free follows. The
        /// bytes stay readable only while the module stays loaded, and they should be treated as
        /// read-only.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "LockResource", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        internal static extern unsafe void* LockResource(global::Windows.Win32.Foundation.HGLOBAL hResData);
        
        /// <summary>
        /// A null window gives a device context for the whole screen. Balance each successful GetDC
        /// with ReleaseDC for the same window, from the same thread, once drawing ends. DeleteDC is
        /// not the release for this handle.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("USER32.dll", EntryPoint = "GetDC", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        internal static extern global::Windows.Win32.Graphics.Gdi.HDC GetDC([global::System.Runtime.InteropServices.Optional] global::Windows.Win32.Foundation.HWND hWnd);
        
        /// <summary>
        /// Returns 1 when the context was released and 0 otherwise. Use it only for contexts from
        /// GetDC; contexts from CreateCompatibleDC go to DeleteDC.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("USER32.dll", EntryPoint = "ReleaseDC", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        internal static extern int ReleaseDC([global::System.Runtime.InteropServices.Optional] global::Windows.Win32.Foundation.HWND hWnd, global::Windows.Win32.Graphics.Gdi.HDC hDC);
        
        /// <summary>
        /// Frees a BSTR together with its length prefix. A null BSTR is accepted and ignored. After
        /// this call the string must not be read again.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("OLEAUT32.dll", EntryPoint = "SysFreeString", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        internal static extern void SysFreeString([global::System.Runtime.InteropServices.Optional] global::Windows.Win32.Foundation.BSTR bstrString);
        
        /// <summary>
        /// Raw binding. On success *ppsaOut receives a new array whose elements are deep copies:
        /// BSTRs are duplicated and interface pointers gain a reference.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("OLEAUT32.dll", EntryPoint = "SafeArrayCopy", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        internal static extern unsafe global::Windows.Win32.Foundation.HRESULT SafeArrayCopy(global::Windows.Win32.System.Com.SAFEARRAY* psa, global::Windows.Win32.System.Com.SAFEARRAY** ppsaOut);
        
        /// <summary>
        /// rgsabound points to cDims consecutive bounds. Failure is reported by a null return, not
        /// by an HRESULT. For example, one bound with lLbound 0 and cElements 3 gives an array
        /// whose valid indices are 0, 1 and 2.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("OLEAUT32.dll", EntryPoint = "SafeArrayCreate", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        internal static extern unsafe global::Windows.Win32.System.Com.SAFEARRAY* SafeArrayCreate(global::Windows.Win32.System.Variant.VARENUM vt, uint cDims, global::Windows.Win32.System.Com.SAFEARRAYBOUND* rgsabound);
        
        /// <summary>
        /// Raises the array's lock count and keeps pvData valid for direct access. Each successful
        /// lock needs one SafeArrayUnlock. While the count is above zero, destroying or
        /// redimensioning the array fails.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("OLEAUT32.dll", EntryPoint = "SafeArrayLock", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        internal static extern unsafe global::Windows.Win32.Foundation.HRESULT SafeArrayLock(global::Windows.Win32.System.Com.SAFEARRAY* psa);
        
        /// <summary>
        /// Lowers the lock count raised by SafeArrayLock, and returns a failing HRESULT when the
        /// array is not locked.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("OLEAUT32.dll", EntryPoint = "SafeArrayUnlock", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        internal static extern unsafe global::Windows.Win32.Foundation.HRESULT SafeArrayUnlock(global::Windows.Win32.System.Com.SAFEARRAY* psa);
        
        /// <summary>
        /// Returns the dimension count directly, not an HRESULT. The bound calls number dimensions
        /// from 1 up to this count.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("OLEAUT32.dll", EntryPoint = "SafeArrayGetDim", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        internal static extern unsafe uint SafeArrayGetDim(global::Windows.Win32.System.Com.SAFEARRAY* psa);
        
        /// <summary>
        /// nDim counts from 1, not 0. The result is the lowest valid index, which need not be zero:
        /// an array created with lLbound 1 reports 1 here.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("OLEAUT32.dll", EntryPoint = "SafeArrayGetLBound", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        internal static extern unsafe global::Windows.Win32.Foundation.HRESULT SafeArrayGetLBound(global::Windows.Win32.System.Com.SAFEARRAY* psa, uint nDim, int* plLbound);
        
        /// <summary>
        /// The upper bound is inclusive, so the element count is upper minus lower plus one. For
        /// lower bound 0 and five elements this reports 4, and 4 - 0 + 1 = 5. An empty dimension
        /// with lower bound 0 reports -1.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("OLEAUT32.dll", EntryPoint = "SafeArrayGetUBound", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        internal static extern unsafe global::Windows.Win32.Foundation.HRESULT SafeArrayGetUBound(global::Windows.Win32.System.Com.SAFEARRAY* psa, uint nDim, int* plUbound);
        
        /// <summary>
        /// Copies one element into pv instead of exposing it in place. For BSTR, VARIANT and
        /// interface elements the copy is a new string, a variant copy or an added reference, which
        /// the caller then frees or releases. An index outside the bounds fails with an HRESULT.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("OLEAUT32.dll", EntryPoint = "SafeArrayGetElement", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        internal static extern unsafe global::Windows.Win32.Foundation.HRESULT SafeArrayGetElement(global::Windows.Win32.System.Com.SAFEARRAY* psa, int* rgIndices, void* pv);
        
        /// <summary>
        /// Reads the element type stored with the array. That type decides what storage pv must
        /// provide for SafeArrayGetElement and SafeArrayPutElement.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("OLEAUT32.dll", EntryPoint = "SafeArrayGetVartype", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        internal static extern unsafe global::Windows.Win32.Foundation.HRESULT SafeArrayGetVartype(global::Windows.Win32.System.Com.SAFEARRAY* psa, global::Windows.Win32.System.Variant.VARENUM* pvt);
        
        /// <summary>
        /// Frees the descriptor and every element, so strings are freed and interface references
        /// released. While the array is locked the call fails and leaves everything in place.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("OLEAUT32.dll", EntryPoint = "SafeArrayDestroy", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        internal static extern unsafe global::Windows.Win32.Foundation.HRESULT SafeArrayDestroy(global::Windows.Win32.System.Com.SAFEARRAY* psa);
        
        /// <summary>
        /// Stores a copy of *pv: a BSTR is duplicated and an interface gains a reference. The
        /// caller still owns its own value and must release it.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("OLEAUT32.dll", EntryPoint = "SafeArrayPutElement", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        internal static extern unsafe global::Windows.Win32.Foundation.HRESULT SafeArrayPutElement(global::Windows.Win32.System.Com.SAFEARRAY* psa, int* rgIndices, void* pv);
        
        /// <summary>
        /// Shrinking frees the elements that drop off, so pointers into those elements become
        /// invalid. The call fails while the array is locked.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("OLEAUT32.dll", EntryPoint = "SafeArrayRedim", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        internal static extern unsafe global::Windows.Win32.Foundation.HRESULT SafeArrayRedim(global::Windows.Win32.System.Com.SAFEARRAY* psa, global::Windows.Win32.System.Com.SAFEARRAYBOUND* psaboundNew);
        
        /// <summary>
        /// Finds a type library through its registration, by GUID and by major and minor version,
        /// with lcid picking a language variant. On success *pptlib holds an ITypeLib reference.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("OLEAUT32.dll", EntryPoint = "LoadRegTypeLib", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        internal static extern unsafe global::Windows.Win32.Foundation.HRESULT LoadRegTypeLib(global::System.Guid* rguid, ushort wVerMajor, ushort wVerMinor, uint lcid, global::Windows.Win32.System.Com.ITypeLib** pptlib);
        
        /// <summary>
        /// Releases a bitmap, brush, pen, font or other GDI object. It fails while the object is
        /// still selected into a device context, so restore the earlier selection with SelectObject
        /// first. Returns zero on failure.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("GDI32.dll", EntryPoint = "DeleteObject", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        internal static extern global::Windows.Win32.Foundation.BOOL DeleteObject(global::Windows.Win32.Graphics.Gdi.HGDIOBJ ho);
        
        /// <summary>
        /// nPlanes is normally 1. Each row in lpBits is padded to an even byte count; for example,
        /// a 10-pixel-wide 32-bit bitmap uses 40 bytes per row and 400 bytes for 10 rows. A null
        /// lpBits leaves the pixels undefined. Release the result with DeleteObject.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("GDI32.dll", EntryPoint = "CreateBitmap", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        internal static extern unsafe global::Windows.Win32.Graphics.Gdi.HBITMAP CreateBitmap(int nWidth, int nHeight, uint nPlanes, uint nBitCount, [global::System.Runtime.InteropServices.Optional] void* lpBits);
        
        /// <summary>
        /// A null hdc makes a memory context that matches the screen. It starts with only a 1-by-1
        /// monochrome bitmap selected, so select a real bitmap before drawing. Release it with
        /// DeleteDC, not ReleaseDC.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("GDI32.dll", EntryPoint = "CreateCompatibleDC", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        internal static extern global::Windows.Win32.Graphics.Gdi.HDC CreateCompatibleDC([global::System.Runtime.InteropServices.Optional] global::Windows.Win32.Graphics.Gdi.HDC hdc);
        
        /// <summary>
        /// For contexts from CreateCompatibleDC. Swap objects selected into the context back for
        /// the originals first, so that those objects can still be deleted afterwards.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("GDI32.dll", EntryPoint = "DeleteDC", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        internal static extern global::Windows.Win32.Foundation.BOOL DeleteDC(global::Windows.Win32.Graphics.Gdi.HDC hdc);
        
        /// <summary>
        /// Returns the number of scan lines copied, or zero on failure. Set
        /// lpbmi-&gt;bmiHeader.biSize before the call; the header then says which format the pixels
        /// are converted to. hbm must not be selected into a device context during the call.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("GDI32.dll", EntryPoint = "GetDIBits", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        internal static extern unsafe int GetDIBits(global::Windows.Win32.Graphics.Gdi.HDC hdc, global::Windows.Win32.Graphics.Gdi.HBITMAP hbm, uint start, uint cLines, [global::System.Runtime.InteropServices.Optional] void* lpvBits, global::Windows.Win32.Graphics.Gdi.BITMAPINFO* lpbmi, global::Windows.Win32.Graphics.Gdi.DIB_USAGE usage);
        
        /// <summary>
        /// Copies the description of a GDI object into pv, writing at most c bytes, and returns the
        /// number of bytes written or zero on failure. The W entry point matters for fonts, whose
        /// description includes a face name.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("GDI32.dll", EntryPoint = "GetObjectW", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        internal static extern unsafe int GetObject(global::Windows.Win32.Graphics.Gdi.HGDIOBJ h, int c, [global::System.Runtime.InteropServices.Optional] void* pv);
        
        /// <summary>
        /// Returns the object that was selected in that slot before. Keep it, and select it back
        /// before deleting either the context or the new object. For objects other than regions,
        /// failure returns null.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("GDI32.dll", EntryPoint = "SelectObject", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        internal static extern global::Windows.Win32.Graphics.Gdi.HGDIOBJ SelectObject(global::Windows.Win32.Graphics.Gdi.HDC hdc, global::Windows.Win32.Graphics.Gdi.HGDIOBJ h);
        
        /// <summary>
        /// Raw binding, where prgsz points to cElems consecutive pointers to null-terminated
        /// strings.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("PROPSYS.dll", EntryPoint = "InitPropVariantFromStringVector", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.1.2600")]
        internal static extern unsafe global::Windows.Win32.Foundation.HRESULT InitPropVariantFromStringVector([global::System.Runtime.InteropServices.Optional] global::Windows.Win32.Foundation.PCWSTR* prgsz, uint cElems, global::Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* ppropvar);
        
        /// <summary>
        /// Raw binding. The variant receives its own vector of the cElems values, so the source
        /// array can be reused or freed once the call returns.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("PROPSYS.dll", EntryPoint = "InitPropVariantFromUInt32Vector", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.1.2600")]
        internal static extern unsafe global::Windows.Win32.Foundation.HRESULT InitPropVariantFromUInt32Vector([global::System.Runtime.InteropServices.Optional] uint* prgn, uint cElems, global::Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* ppropvar);
        
        /// <summary>
        /// Converts as well as reads: a variant holding a number or another convertible type
        /// produces its text form.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("PROPSYS.dll", EntryPoint = "PropVariantToStringAlloc", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.1.2600")]
        internal static extern unsafe global::Windows.Win32.Foundation.HRESULT PropVariantToStringAlloc(global::Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* propvar, global::Windows.Win32.Foundation.PWSTR* ppszOut);
        
        /// <summary>
        /// Raw binding. *pprgsz receives an array of *pcElem string pointers, and all of them are
        /// native allocations.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("PROPSYS.dll", EntryPoint = "PropVariantToStringVectorAlloc", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.1.2600")]
        internal static extern unsafe global::Windows.Win32.Foundation.HRESULT PropVariantToStringVectorAlloc(global::Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* propvar, global::Windows.Win32.Foundation.PWSTR** pprgsz, uint* pcElem);
        
        /// <summary>
        /// Raw binding. *pprgn receives *pcElem values in one native block.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("PROPSYS.dll", EntryPoint = "PropVariantToUInt32VectorAlloc", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.1.2600")]
        internal static extern unsafe global::Windows.Win32.Foundation.HRESULT PropVariantToUInt32VectorAlloc(global::Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* propvar, uint** pprgn, uint* pcElem);
        
        /// <summary>
        /// Copies the source rectangle onto the destination with blending, and stretches when the
        /// two sizes differ; a 16-by-16 source drawn into 32-by-32 covers each source pixel with
        /// four destination pixels. ftn carries AC_SRC_OVER and, for per-pixel alpha, AC_SRC_ALPHA.
        /// Returns zero when a rectangle lies outside its surface or a size is negative.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("MSIMG32.dll", EntryPoint = "AlphaBlend", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        internal static extern global::Windows.Win32.Foundation.BOOL AlphaBlend(global::Windows.Win32.Graphics.Gdi.HDC hdcDest, int xoriginDest, int yoriginDest, int wDest, int hDest, global::Windows.Win32.Graphics.Gdi.HDC hdcSrc, int xoriginSrc, int yoriginSrc, int wSrc, int hSrc, global::Windows.Win32.Graphics.Gdi.BLENDFUNCTION ftn);
        
        /// <summary>
        /// Frees the image list and every image it holds. The handle must not be used afterwards.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("COMCTL32.dll", EntryPoint = "ImageList_Destroy", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows6.0.6000")]
        internal static extern global::Windows.Win32.Foundation.BOOL ImageList_Destroy([global::System.Runtime.InteropServices.Optional] global::Windows.Win32.UI.Controls.HIMAGELIST himl);
        
        /// <summary>
        /// A dx and dy of zero draw the whole image. With CLR_NONE as rgbBk the image is drawn with
        /// no background colour, so the destination shows through transparent parts.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("COMCTL32.dll", EntryPoint = "ImageList_DrawEx", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows6.0.6000")]
        internal static extern global::Windows.Win32.Foundation.BOOL ImageList_DrawEx(global::Windows.Win32.UI.Controls.HIMAGELIST himl, int i, global::Windows.Win32.Graphics.Gdi.HDC hdcDst, int x, int y, int dx, int dy, global::Windows.Win32.Foundation.COLORREF rgbBk, global::Windows.Win32.Foundation.COLORREF rgbFg, global::Windows.Win32.UI.Controls.IMAGE_LIST_DRAW_STYLE fStyle);
        
        /// <summary>
        /// Bound without SetLastError, so this declaration alone does not keep the failure code;
        /// the FreeLibrary wrapper records it. Each successful call drops one reference on the
        /// module, and the module unloads when the count reaches zero.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "FreeLibrary", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        internal static extern global::Windows.Win32.Foundation.BOOL FreeLibraryCore(global::Windows.Win32.Foundation.HMODULE hLibModule);
        
        /// <summary>
        /// Bound the same way as FreeLibraryCore, and the CloseHandle wrapper records its error.
        /// Close a handle exactly once, since its value can be reused for a new object after
        /// closing.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "CloseHandle", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        internal static extern global::Windows.Win32.Foundation.BOOL CloseHandleCore(global::Windows.Win32.Foundation.HANDLE hObject);
        
        /// <summary>
        /// Returns a null module on failure. hFile is reserved and must be null, which is how the
        /// string overload passes it.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "LoadLibraryExW", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        internal static extern global::Windows.Win32.Foundation.HMODULE LoadLibraryExCore(global::Windows.Win32.Foundation.PCWSTR lpLibFileName, [global::System.Runtime.InteropServices.Optional] global::Windows.Win32.Foundation.HANDLE hFile, global::Windows.Win32.System.LibraryLoader.LOAD_LIBRARY_FLAGS dwFlags);
        
        /// <summary>
        /// Returns null when the memory was freed. The GlobalFree wrapper records the error that
        /// goes with the returned handle.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "GlobalFree", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        internal static extern global::Windows.Win32.Foundation.HGLOBAL GlobalFreeCore([global::System.Runtime.InteropServices.Optional] global::Windows.Win32.Foundation.HGLOBAL hMem);
        
        /// <summary>
        /// Returns a null HGLOBAL on failure. The handle need not be freed; LockResource turns it
        /// into a pointer.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "LoadResource", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        internal static extern global::Windows.Win32.Foundation.HGLOBAL LoadResourceCore([global::System.Runtime.InteropServices.Optional] global::Windows.Win32.Foundation.HMODULE hModule, global::Windows.Win32.Foundation.HRSRC hResInfo);
        
        /// <summary>
        /// Returns the resource size in bytes, or 0 on failure.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "SizeofResource", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        internal static extern uint SizeofResourceCore([global::System.Runtime.InteropServices.Optional] global::Windows.Win32.Foundation.HMODULE hModule, global::Windows.Win32.Foundation.HRSRC hResInfo);
        
        /// <summary>
        /// When cchBufferMax is 0, lpBuffer receives a read-only pointer into the resource itself
        /// instead of a copy, and the result is the string's length. That text is not
        /// null-terminated.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("USER32.dll", EntryPoint = "LoadStringW", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        internal static extern int LoadStringCore([global::System.Runtime.InteropServices.Optional] global::Windows.Win32.Foundation.HINSTANCE hInstance, uint uID, global::Windows.Win32.Foundation.PWSTR lpBuffer, int cchBufferMax);
        
        /// <summary>
        /// name may be a string or an integer ID carried in the pointer. A cx and cy of 0 without a
        /// default-size flag use the image's own size.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("USER32.dll", EntryPoint = "LoadImageW", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        internal static extern global::Windows.Win32.Foundation.HANDLE LoadImageCore([global::System.Runtime.InteropServices.Optional] global::Windows.Win32.Foundation.HINSTANCE hInst, global::Windows.Win32.Foundation.PCWSTR name, global::Windows.Win32.UI.WindowsAndMessaging.GDI_IMAGE_TYPE type, int cx, int cy, global::Windows.Win32.UI.WindowsAndMessaging.IMAGE_FLAGS fuLoad);
        
        /// <summary>
        /// Returns zero on failure, and the BitBlt wrapper records the error. hdcSrc may be null
        /// only for raster operations that ignore the source.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("GDI32.dll", EntryPoint = "BitBlt", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        internal static extern global::Windows.Win32.Foundation.BOOL BitBltCore(global::Windows.Win32.Graphics.Gdi.HDC hdc, int x, int y, int cx, int cy, [global::System.Runtime.InteropServices.Optional] global::Windows.Win32.Graphics.Gdi.HDC hdcSrc, int x1, int y1, global::Windows.Win32.Graphics.Gdi.ROP_CODE rop);
        
        /// <summary>
        /// Returns a null bitmap on failure. With a null hSection the system allocates the pixel
        /// memory and offset is ignored.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("GDI32.dll", EntryPoint = "CreateDIBSection", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        internal static extern unsafe global::Windows.Win32.Graphics.Gdi.HBITMAP CreateDIBSectionCore([global::System.Runtime.InteropServices.Optional] global::Windows.Win32.Graphics.Gdi.HDC hdc, global::Windows.Win32.Graphics.Gdi.BITMAPINFO* pbmi, global::Windows.Win32.Graphics.Gdi.DIB_USAGE usage, void** ppvBits, [global::System.Runtime.InteropServices.Optional] global::Windows.Win32.Foundation.HANDLE hSection, uint offset);
        
        /// <summary>
        /// The interface ID comes from typeof(T).GUID, so T must carry a Guid attribute that
        /// matches the interface it stands for. Otherwise the object is asked for the wrong
        /// interface, and the returned pointer is cast to T* anyway.
        /// </summary>
        internal static unsafe global::Windows.Win32.Foundation.HRESULT CoCreateInstance<T>(in global::System.Guid rclsid, global::Windows.Win32.System.Com.IUnknown* pUnkOuter, global::Windows.Win32.System.Com.CLSCTX dwClsContext, out T* ppv)
            where T : unmanaged
        {
            // Receives the raw interface pointer before it is typed as T*.
            void* ppvLocal;
            global::System.Guid guid = typeof(T).GUID;
            // This resolves to the in-Guid overload below, which pins both GUIDs and the out slot
            // for the duration of the native call.
            var __result = CoCreateInstance(rclsid, pUnkOuter, dwClsContext, guid, out ppvLocal);
            // The pointer is cast even when the call fails. Check the HRESULT before using ppv.
            ppv = (T*)ppvLocal;
            // The HRESULT is passed back unchanged, so failures show up only through it and
            // nothing throws here.
            return __result;
        }
        
        /// <summary>
        /// The in parameters let callers pass Guid values directly instead of taking their
        /// addresses. Priority 1 makes the compiler choose this overload over a lower-priority one
        /// whenever both fit the arguments.
        /// </summary>
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal static unsafe global::Windows.Win32.Foundation.HRESULT CoCreateInstance(in global::System.Guid rclsid, [global::System.Runtime.InteropServices.OptionalAttribute()] global::Windows.Win32.System.Com.IUnknown* pUnkOuter, global::Windows.Win32.System.Com.CLSCTX dwClsContext, in global::System.Guid riid, out void* ppv)
        {
            // The pins stay active only inside these blocks. The native call writes the interface
            // pointer straight into the caller's out variable through ppvLocal.
            fixed (void** ppvLocal = &ppv)
            {
                // Pinning is needed because the native call takes raw addresses, while rclsid and
                // riid may live in movable memory such as the fields of a heap object.
                fixed (global::System.Guid* riidLocal = &riid)
                {
                    fixed (global::System.Guid* rclsidLocal = &rclsid)
                    {
                        // ppv is usable only when the returned HRESULT reports success.
                        return CoCreateInstance(rclsidLocal, pUnkOuter, dwClsContext, riidLocal, ppvLocal);
                    }
                }
            }
        }
        
        /// <summary>
        /// Takes the variant by reference, so a local PROPVARIANT can be cleared without taking its
        /// address. Afterwards the same variable can go to another InitPropVariantFrom call.
        /// </summary>
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal static unsafe global::Windows.Win32.Foundation.HRESULT PropVariantClear(ref global::Windows.Win32.System.Com.StructuredStorage.PROPVARIANT pvar)
        {
            fixed (global::Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* pvarLocal = &pvar)
            {
                return PropVariantClear(pvarLocal);
            }
        }
        
        /// <summary>
        /// The out parameters replace three pointer arguments. For example, RGB(255, 0, 0) gives
        /// hue 0, luminance 120 and saturation 240, and any grey such as RGB(128, 128, 128) gives
        /// saturation 0.
        /// </summary>
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal static unsafe void ColorRGBToHLS(global::Windows.Win32.Foundation.COLORREF clrRGB, out ushort pwHue, out ushort pwLuminance, out ushort pwSaturation)
        {
            // The out parameters are pinned only across the call. All three are filled together
            // from one colour.
            fixed (ushort* pwSaturationLocal = &pwSaturation)
            {
                fixed (ushort* pwLuminanceLocal = &pwLuminance)
                {
                    fixed (ushort* pwHueLocal = &pwHue)
                    {
                        // Nothing is returned, so there is no failure signal to check.
                        ColorRGBToHLS(clrRGB, pwHueLocal, pwLuminanceLocal, pwSaturationLocal);
                    }
                }
            }
        }
        
        /// <summary>
        /// This wrapper and the other ...Core-backed ones below record the error the same way. Read
        /// Marshal.GetLastPInvokeError right after a failed call and before any other P/Invoke.
        /// </summary>
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.1.2600")]
        internal static global::Windows.Win32.Foundation.BOOL FreeLibrary(global::Windows.Win32.Foundation.HMODULE hLibModule)
        {
            // Clearing the system error first means a zero read back afterwards comes from this
            // call and not from an earlier one.
            global::System.Runtime.InteropServices.Marshal.SetLastSystemError(0);
            // A nonzero BOOL means the module reference was dropped; zero means the call failed.
            var __result = FreeLibraryCore(hLibModule);
            // Copying the value into the P/Invoke slot lets Marshal.GetLastPInvokeError report
            // this call's error. Other interop or runtime work could overwrite the raw system
            // error in between.
            global::System.Runtime.InteropServices.Marshal.SetLastPInvokeError(global::System.Runtime.InteropServices.Marshal.GetLastSystemError());
            return __result;
        }
        
        /// <summary>
        /// The string form suits named resource types. Integer types such as RT_BITMAP are already
        /// PCWSTR values, so they bind to the raw extern without pinning.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal static unsafe Windows.Win32.Foundation.BOOL EnumResourceNames([global::System.Runtime.InteropServices.OptionalAttribute()] Windows.Win32.Foundation.HMODULE hModule, string lpType, delegate* unmanaged[Stdcall]<Windows.Win32.Foundation.HMODULE, Windows.Win32.Foundation.PCWSTR, Windows.Win32.Foundation.PWSTR, nint, Windows.Win32.Foundation.BOOL> lpEnumFunc, nint lParam)
        {
            // Pinning a string yields a null-terminated UTF-16 pointer that stays valid only
            // inside this block. A null string passes a null pointer.
            fixed (char* lpTypeLocal = lpType)
            {
                // The callback and lParam pass through untouched. Any data the callback reaches
                // through lParam must stay alive until this call returns.
                return EnumResourceNames(hModule, (Windows.Win32.Foundation.PCWSTR)lpTypeLocal, lpEnumFunc, lParam);
            }
        }
        
        /// <summary>
        /// Returns zero on failure and leaves the cause in the P/Invoke error slot, the same way
        /// FreeLibrary does.
        /// </summary>
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        internal static global::Windows.Win32.Foundation.BOOL CloseHandle(global::Windows.Win32.Foundation.HANDLE hObject)
        {
            global::System.Runtime.InteropServices.Marshal.SetLastSystemError(0);
            var __result = CloseHandleCore(hObject);
            global::System.Runtime.InteropServices.Marshal.SetLastPInvokeError(global::System.Runtime.InteropServices.Marshal.GetLastSystemError());
            return __result;
        }
        
        /// <summary>
        /// Returns a null module on failure, with the cause recorded by the overload it forwards
        /// to. Balance each successful load with FreeLibrary on the returned module.
        /// </summary>
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.1.2600")]
        internal static unsafe global::Windows.Win32.Foundation.HMODULE LoadLibraryEx(string lpLibFileName, global::Windows.Win32.System.LibraryLoader.LOAD_LIBRARY_FLAGS dwFlags)
        {
            // The path pointer is valid only for this call. The loader does not keep it.
            fixed (char* lpLibFileNameLocal = lpLibFileName)
            {
                // hFile is always passed as default (null) here, so only dwFlags changes how the
                // library is loaded.
                return LoadLibraryEx((global::Windows.Win32.Foundation.PCWSTR)lpLibFileNameLocal, hFile: default, dwFlags);
            }
        }
        
        /// <summary>
        /// This overload records the error. The string overload pins the path and then forwards
        /// here.
        /// </summary>
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.1.2600")]
        internal static global::Windows.Win32.Foundation.HMODULE LoadLibraryEx(global::Windows.Win32.Foundation.PCWSTR lpLibFileName, [global::System.Runtime.InteropServices.Optional] global::Windows.Win32.Foundation.HANDLE hFile, global::Windows.Win32.System.LibraryLoader.LOAD_LIBRARY_FLAGS dwFlags)
        {
            global::System.Runtime.InteropServices.Marshal.SetLastSystemError(0);
            var __result = LoadLibraryExCore(lpLibFileName, hFile, dwFlags);
            global::System.Runtime.InteropServices.Marshal.SetLastPInvokeError(global::System.Runtime.InteropServices.Marshal.GetLastSystemError());
            return __result;
        }
        
        /// <summary>
        /// A string that starts with '#' is read as a decimal ID, so "#2" as the type means the
        /// same as RT_BITMAP. For example, name "#101" with type "#2" finds bitmap 101. A null
        /// string pins to a null pointer.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal static unsafe Windows.Win32.Foundation.HRSRC FindResource([global::System.Runtime.InteropServices.OptionalAttribute()] Windows.Win32.Foundation.HMODULE hModule, string lpName, string lpType)
        {
            // Both names are pinned only for the lookup. The returned HRSRC does not refer back to
            // these managed strings.
            fixed (char* lpTypeLocal = lpType)
            {
                fixed (char* lpNameLocal = lpName)
                {
                    // Returns a null HRSRC when nothing matches. A non-null result then goes to
                    // LoadResource and SizeofResource.
                    return FindResource(hModule, (Windows.Win32.Foundation.PCWSTR)lpNameLocal, (Windows.Win32.Foundation.PCWSTR)lpTypeLocal);
                }
            }
        }
        
        /// <summary>
        /// A null return means success. On failure the same handle comes back.
        /// </summary>
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.1.2600")]
        internal static global::Windows.Win32.Foundation.HGLOBAL GlobalFree([global::System.Runtime.InteropServices.OptionalAttribute()] global::Windows.Win32.Foundation.HGLOBAL hMem)
        {
            global::System.Runtime.InteropServices.Marshal.SetLastSystemError(0);
            var __result = GlobalFreeCore(hMem);
            global::System.Runtime.InteropServices.Marshal.SetLastPInvokeError(global::System.Runtime.InteropServices.Marshal.GetLastSystemError());
            return __result;
        }
        
        /// <summary>
        /// The returned handle is then passed to LockResource to get the resource bytes.
        /// SizeofResource gives their length, since the data carries no terminator.
        /// </summary>
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        internal static global::Windows.Win32.Foundation.HGLOBAL LoadResource([global::System.Runtime.InteropServices.OptionalAttribute()] global::Windows.Win32.Foundation.HMODULE hModule, global::Windows.Win32.Foundation.HRSRC hResInfo)
        {
            global::System.Runtime.InteropServices.Marshal.SetLastSystemError(0);
            // A null result means the resource could not be loaded.
            var __result = LoadResourceCore(hModule, hResInfo);
            global::System.Runtime.InteropServices.Marshal.SetLastPInvokeError(global::System.Runtime.InteropServices.Marshal.GetLastSystemError());
            return __result;
        }
        
        /// <summary>
        /// Zero means failure, and the cause is then in the P/Invoke error slot. For example, a
        /// 1,024-byte resource returns 1024, so reads through the LockResource pointer must stay
        /// below that offset.
        /// </summary>
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        internal static uint SizeofResource([global::System.Runtime.InteropServices.OptionalAttribute()] global::Windows.Win32.Foundation.HMODULE hModule, global::Windows.Win32.Foundation.HRSRC hResInfo)
        {
            global::System.Runtime.InteropServices.Marshal.SetLastSystemError(0);
            var __result = SizeofResourceCore(hModule, hResInfo);
            global::System.Runtime.InteropServices.Marshal.SetLastPInvokeError(global::System.Runtime.InteropServices.Marshal.GetLastSystemError());
            return __result;
        }
        
        /// <summary>
        /// The span's length is not checked against cchBufferMax. cchBufferMax must not exceed
        /// lpBuffer.Length, or the native call can write past the pinned buffer.
        /// </summary>
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal static unsafe int LoadString([global::System.Runtime.InteropServices.OptionalAttribute()] global::Windows.Win32.Foundation.HINSTANCE hInstance, uint uID, global::System.Span<char> lpBuffer, int cchBufferMax)
        {
            // For an empty span the pinned pointer is null.
            fixed (char* lpBufferLocal = &lpBuffer.GetPinnableReference())
            {
                // Forwards to the PWSTR overload, which records the error. With a 256-char span
                // and a cchBufferMax of 256, a 4-character string returns 4 and fills the first 5
                // chars including the terminator. A longer string is cut to 255 chars and still
                // terminated.
                return LoadString(hInstance, uID, (global::Windows.Win32.Foundation.PWSTR)lpBufferLocal, cchBufferMax);
            }
        }
        
        /// <summary>
        /// Returns the number of characters copied, not counting the terminator, or 0 when the
        /// string resource does not exist.
        /// </summary>
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        internal static int LoadString([global::System.Runtime.InteropServices.OptionalAttribute()] global::Windows.Win32.Foundation.HINSTANCE hInstance, uint uID, global::Windows.Win32.Foundation.PWSTR lpBuffer, int cchBufferMax)
        {
            global::System.Runtime.InteropServices.Marshal.SetLastSystemError(0);
            var __result = LoadStringCore(hInstance, uID, lpBuffer, cchBufferMax);
            global::System.Runtime.InteropServices.Marshal.SetLastPInvokeError(global::System.Runtime.InteropServices.Marshal.GetLastSystemError());
            return __result;
        }
        
        /// <summary>
        /// A null name pins to a null pointer. To load by integer ID, call the PCWSTR overload with
        /// the ID carried in the pointer.
        /// </summary>
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal static unsafe Windows.Win32.Foundation.HANDLE LoadImage([global::System.Runtime.InteropServices.OptionalAttribute()] Windows.Win32.Foundation.HINSTANCE hInst, string name, Windows.Win32.UI.WindowsAndMessaging.GDI_IMAGE_TYPE type, int cx, int cy, Windows.Win32.UI.WindowsAndMessaging.IMAGE_FLAGS fuLoad)
        {
            fixed (char* nameLocal = name)
            {
                return LoadImage(hInst, (Windows.Win32.Foundation.PCWSTR)nameLocal, type, cx, cy, fuLoad);
            }
        }
        
        /// <summary>
        /// The returned handle's type depends on the type argument. The caller releases it with the
        /// matching GDI or USER call.
        /// </summary>
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        internal static global::Windows.Win32.Foundation.HANDLE LoadImage([global::System.Runtime.InteropServices.OptionalAttribute()] global::Windows.Win32.Foundation.HINSTANCE hInst, global::Windows.Win32.Foundation.PCWSTR name, global::Windows.Win32.UI.WindowsAndMessaging.GDI_IMAGE_TYPE type, int cx, int cy, global::Windows.Win32.UI.WindowsAndMessaging.IMAGE_FLAGS fuLoad)
        {
            global::System.Runtime.InteropServices.Marshal.SetLastSystemError(0);
            // A null handle means failure, and the cause is recorded on the next line.
            var __result = LoadImageCore(hInst, name, type, cx, cy, fuLoad);
            global::System.Runtime.InteropServices.Marshal.SetLastPInvokeError(global::System.Runtime.InteropServices.Marshal.GetLastSystemError());
            return __result;
        }
        
        /// <summary>
        /// The copy is a separate array that the caller owns and must release with
        /// SafeArrayDestroy.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal static unsafe global::Windows.Win32.Foundation.HRESULT SafeArrayCopy(global::Windows.Win32.System.Com.SAFEARRAY* psa, out global::Windows.Win32.System.Com.SAFEARRAY* ppsaOut)
        {
            // ppsaOut is pinned so that the native call can store the new array pointer straight
            // into the caller's out variable.
            fixed (global::Windows.Win32.System.Com.SAFEARRAY** ppsaOutLocal = &ppsaOut)
            {
                // Check the HRESULT before using or destroying the output, since a failed copy
                // gives no usable array.
                return SafeArrayCopy(psa, ppsaOutLocal);
            }
        }
        
        /// <summary>
        /// Only one bound can be passed through this overload, so cDims must be 1. A larger count
        /// would read past the single pinned structure.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal static unsafe global::Windows.Win32.System.Com.SAFEARRAY* SafeArrayCreate(global::Windows.Win32.System.Variant.VARENUM vt, uint cDims, in global::Windows.Win32.System.Com.SAFEARRAYBOUND rgsabound)
        {
            fixed (global::Windows.Win32.System.Com.SAFEARRAYBOUND* rgsaboundLocal = &rgsabound)
            {
                // Returns null on failure. For example, lLbound 1 with cElements 10 gives valid
                // indices 1 to 10.
                return SafeArrayCreate(vt, cDims, rgsaboundLocal);
            }
        }
        
        /// <summary>
        /// Pairs with SafeArrayGetUBound to walk a dimension. With lower bound 1 and upper bound
        /// 10, a loop from 1 through 10 inclusive visits every element.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal static unsafe global::Windows.Win32.Foundation.HRESULT SafeArrayGetLBound(global::Windows.Win32.System.Com.SAFEARRAY* psa, uint nDim, out int plLbound)
        {
            fixed (int* plLboundLocal = &plLbound)
            {
                return SafeArrayGetLBound(psa, nDim, plLboundLocal);
            }
        }
        
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal static unsafe global::Windows.Win32.Foundation.HRESULT SafeArrayGetUBound(global::Windows.Win32.System.Com.SAFEARRAY* psa, uint nDim, out int plUbound)
        {
            fixed (int* plUboundLocal = &plUbound)
            {
                return SafeArrayGetUBound(psa, nDim, plUboundLocal);
            }
        }
        
        /// <summary>
        /// Only one index is pinned, which fits one-dimensional arrays only. pv must point to
        /// storage of the array's element type.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal static unsafe global::Windows.Win32.Foundation.HRESULT SafeArrayGetElement(global::Windows.Win32.System.Com.SAFEARRAY* psa, in int rgIndices, void* pv)
        {
            fixed (int* rgIndicesLocal = &rgIndices)
            {
                return SafeArrayGetElement(psa, rgIndicesLocal, pv);
            }
        }
        
        /// <summary>
        /// An array created without type information can fail here instead of returning a type, so
        /// check the HRESULT before trusting pvt.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal static unsafe global::Windows.Win32.Foundation.HRESULT SafeArrayGetVartype(global::Windows.Win32.System.Com.SAFEARRAY* psa, out global::Windows.Win32.System.Variant.VARENUM pvt)
        {
            fixed (global::Windows.Win32.System.Variant.VARENUM* pvtLocal = &pvt)
            {
                return SafeArrayGetVartype(psa, pvtLocal);
            }
        }
        
        /// <summary>
        /// As with the get overload, a single index limits this to one-dimensional arrays.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal static unsafe global::Windows.Win32.Foundation.HRESULT SafeArrayPutElement(global::Windows.Win32.System.Com.SAFEARRAY* psa, in int rgIndices, void* pv)
        {
            fixed (int* rgIndicesLocal = &rgIndices)
            {
                return SafeArrayPutElement(psa, rgIndicesLocal, pv);
            }
        }
        
        /// <summary>
        /// The new bound replaces the outermost dimension.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal static unsafe global::Windows.Win32.Foundation.HRESULT SafeArrayRedim(global::Windows.Win32.System.Com.SAFEARRAY* psa, in global::Windows.Win32.System.Com.SAFEARRAYBOUND psaboundNew)
        {
            // psaboundNew is pinned as a single structure, which matches the single bound the
            // native call reads.
            fixed (global::Windows.Win32.System.Com.SAFEARRAYBOUND* psaboundNewLocal = &psaboundNew)
            {
                return SafeArrayRedim(psa, psaboundNewLocal);
            }
        }
        
        /// <summary>
        /// pptlib is still a raw pointer. On success the caller owns a reference to the type
        /// library and must release it.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal static unsafe global::Windows.Win32.Foundation.HRESULT LoadRegTypeLib(in global::System.Guid rguid, ushort wVerMajor, ushort wVerMinor, uint lcid, global::Windows.Win32.System.Com.ITypeLib** pptlib)
        {
            // Only the GUID needs pinning, because pptlib is already a pointer that the caller
            // supplies.
            fixed (global::System.Guid* rguidLocal = &rguid)
            {
                return LoadRegTypeLib(rguidLocal, wVerMajor, wVerMinor, lcid, pptlib);
            }
        }
        
        /// <summary>
        /// Returns zero on failure and records the cause. For example, copying a 100-by-50 area
        /// from (10, 20) in the source to (0, 0) in the destination passes x 0, y 0, cx 100, cy 50,
        /// x1 10, y1 20.
        /// </summary>
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        internal static global::Windows.Win32.Foundation.BOOL BitBlt(global::Windows.Win32.Graphics.Gdi.HDC hdc, int x, int y, int cx, int cy, [global::System.Runtime.InteropServices.Optional] global::Windows.Win32.Graphics.Gdi.HDC hdcSrc, int x1, int y1, global::Windows.Win32.Graphics.Gdi.ROP_CODE rop)
        {
            global::System.Runtime.InteropServices.Marshal.SetLastSystemError(0);
            var __result = BitBltCore(hdc, x, y, cx, cy, hdcSrc, x1, y1, rop);
            global::System.Runtime.InteropServices.Marshal.SetLastPInvokeError(global::System.Runtime.InteropServices.Marshal.GetLastSystemError());
            return __result;
        }
        
        /// <summary>
        /// The bits pointer belongs to the returned bitmap. It stays valid only until that bitmap
        /// is deleted with DeleteObject.
        /// </summary>
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal static unsafe global::Windows.Win32.Graphics.Gdi.HBITMAP CreateDIBSection([global::System.Runtime.InteropServices.OptionalAttribute()] global::Windows.Win32.Graphics.Gdi.HDC hdc, global::Windows.Win32.Graphics.Gdi.BITMAPINFO* pbmi, global::Windows.Win32.Graphics.Gdi.DIB_USAGE usage, out void* ppvBits, [global::System.Runtime.InteropServices.OptionalAttribute()] global::Windows.Win32.Foundation.HANDLE hSection, uint offset)
        {
            fixed (void** ppvBitsLocal = &ppvBits)
            {
                // Forwards to the pointer overload so that the error is recorded. ppvBits is
                // meaningful only when the returned bitmap is not null.
                return CreateDIBSection(hdc, pbmi, usage, ppvBitsLocal, hSection, offset);
            }
        }
        
        /// <summary>
        /// pbmi describes size and format. A negative biHeight gives a top-down bitmap, whose first
        /// row in memory is the top row of the image.
        /// </summary>
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        internal static unsafe global::Windows.Win32.Graphics.Gdi.HBITMAP CreateDIBSection([global::System.Runtime.InteropServices.OptionalAttribute()] global::Windows.Win32.Graphics.Gdi.HDC hdc, global::Windows.Win32.Graphics.Gdi.BITMAPINFO* pbmi, global::Windows.Win32.Graphics.Gdi.DIB_USAGE usage, void** ppvBits, [global::System.Runtime.InteropServices.OptionalAttribute()] global::Windows.Win32.Foundation.HANDLE hSection, uint offset)
        {
            global::System.Runtime.InteropServices.Marshal.SetLastSystemError(0);
            var __result = CreateDIBSectionCore(hdc, pbmi, usage, ppvBits, hSection, offset);
            global::System.Runtime.InteropServices.Marshal.SetLastPInvokeError(global::System.Runtime.InteropServices.Marshal.GetLastSystemError());
            return __result;
        }
        
        /// <summary>
        /// If lpbmi-&gt;bmiHeader.biBitCount is 0 for this call, the header is filled in without a
        /// colour table.
        /// </summary>
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        internal static unsafe int GetDIBits(global::Windows.Win32.Graphics.Gdi.HDC hdc, global::Windows.Win32.Graphics.Gdi.HBITMAP hbm, uint start, uint cLines, global::Windows.Win32.Graphics.Gdi.BITMAPINFO* lpbmi, global::Windows.Win32.Graphics.Gdi.DIB_USAGE usage)
        {
            // With a null bits pointer only the BITMAPINFO is filled in and no pixel rows are
            // copied. This is the call used to learn a bitmap's format and size.
            return GetDIBits(hdc, hbm, start, cLines, null, lpbmi, usage);
        }
        
        /// <summary>
        /// Returns the number of bytes written, or zero on failure.
        /// </summary>
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        internal static unsafe int GetObject(global::Windows.Win32.Graphics.Gdi.HGDIOBJ h, [global::System.Runtime.InteropServices.OptionalAttribute()] global::System.Span<byte> pv)
        {
            // The byte count passed is the span's length, so the buffer must be at least as large
            // as the structure being requested. An empty span pins to null, which asks only for
            // the size needed.
            fixed (byte* pvLocal = &pv.GetPinnableReference())
            {
                return GetObject(h, pv.Length, pvLocal);
            }
        }
        
        /// <summary>
        /// Each string gets its own pinned handle. A fixed statement pins a fixed set of objects,
        /// and the number of strings is known only at run time.
        /// </summary>
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.1.2600")]
        internal static unsafe global::Windows.Win32.Foundation.HRESULT InitPropVariantFromStringVector([global::System.Runtime.InteropServices.Optional] global::System.ReadOnlySpan<string> prgsz, out global::Windows.Win32.System.Com.StructuredStorage.PROPVARIANT ppropvar)
        {
            // Pooled arrays can be longer than requested, so only the first prgsz.Length slots are
            // filled, freed and passed on. The leftover slots are never read.
            global::System.Runtime.InteropServices.GCHandle[] prgszGCHandles = global::System.Buffers.ArrayPool<global::System.Runtime.InteropServices.GCHandle>.Shared.Rent(prgsz.Length);
            // Holds the pinned addresses in the same order as prgsz, so element i of the native
            // vector comes from prgsz[i].
            global::Windows.Win32.Foundation.PCWSTR[] prgszLocal = global::System.Buffers.ArrayPool<global::Windows.Win32.Foundation.PCWSTR>.Shared.Rent(prgsz.Length);
            for (int i = 0; i < prgsz.Length; i++)
            {
                // Each string stays pinned until the finally block. That covers the whole native
                // call, which reads the strings through these addresses.
                prgszGCHandles[i] = global::System.Runtime.InteropServices.GCHandle.Alloc(prgsz[i], global::System.Runtime.InteropServices.GCHandleType.Pinned);
                // For a string, AddrOfPinnedObject gives the address of its first char, and the
                // chars are null-terminated in memory.
                prgszLocal[i] = (global::Windows.Win32.Foundation.PCWSTR)(char*)prgszGCHandles[i].AddrOfPinnedObject();
            }
            
            try
            {
                fixed (global::Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* ppropvarLocal = &ppropvar)
                {
                    // An empty input rents a zero-length array, which pins to null with an element
                    // count of 0.
                    fixed (global::Windows.Win32.Foundation.PCWSTR* prgszLocal1 = prgszLocal)
                    {
                        return InitPropVariantFromStringVector(prgszLocal1, (uint)prgsz.Length, ppropvarLocal);
                    }
                }
            }
            finally
            {
                // The handles are freed before the arrays go back to the pool, so no pinned string
                // outlives this call. The PROPVARIANT must hold its own copies and be released
                // with PropVariantClear.
                for (int i = 0; i < prgsz.Length; i++)
                {
                    prgszGCHandles[i].Free();
                }
                // Because this runs in a finally block, the arrays go back to the pool whether the
                // native call succeeds, fails or throws.
                global::System.Buffers.ArrayPool<global::System.Runtime.InteropServices.GCHandle>.Shared.Return(prgszGCHandles);
                global::System.Buffers.ArrayPool<global::Windows.Win32.Foundation.PCWSTR>.Shared.Return(prgszLocal);
            }
        }
        
        /// <summary>
        /// Unlike the string version, the uint values need no pin per element. The span's memory is
        /// pinned once for the whole call.
        /// </summary>
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.1.2600")]
        internal static unsafe global::Windows.Win32.Foundation.HRESULT InitPropVariantFromUInt32Vector([global::System.Runtime.InteropServices.Optional] global::System.ReadOnlySpan<uint> prgn, out global::Windows.Win32.System.Com.StructuredStorage.PROPVARIANT ppropvar)
        {
            fixed (global::Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* ppropvarLocal = &ppropvar)
            {
                // An empty span pins to null, and its zero length is passed as the element count.
                fixed (uint* prgnLocal = &prgn.GetPinnableReference())
                {
                    return InitPropVariantFromUInt32Vector(prgnLocal, (uint)prgn.Length, ppropvarLocal);
                }
            }
        }
        
        /// <summary>
        /// On success ppszOut points to native memory that the caller releases with CoTaskMemFree.
        /// It is not a managed string.
        /// </summary>
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.1.2600")]
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal static unsafe global::Windows.Win32.Foundation.HRESULT PropVariantToStringAlloc(in global::Windows.Win32.System.Com.StructuredStorage.PROPVARIANT propvar, out global::Windows.Win32.Foundation.PWSTR ppszOut)
        {
            fixed (global::Windows.Win32.Foundation.PWSTR* ppszOutLocal = &ppszOut)
            {
                fixed (global::Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* propvarLocal = &propvar)
                {
                    // ppszOut may be used and freed only when the returned HRESULT reports
                    // success.
                    return PropVariantToStringAlloc(propvarLocal, ppszOutLocal);
                }
            }
        }
        
        /// <summary>
        /// Both the returned array and every string in it are native allocations. Each string and
        /// then the array must be freed with CoTaskMemFree, pcElem strings in all.
        /// </summary>
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.1.2600")]
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal static unsafe global::Windows.Win32.Foundation.HRESULT PropVariantToStringVectorAlloc(in global::Windows.Win32.System.Com.StructuredStorage.PROPVARIANT propvar, out global::Windows.Win32.Foundation.PWSTR* pprgsz, out uint pcElem)
        {
            fixed (uint* pcElemLocal = &pcElem)
            {
                fixed (global::Windows.Win32.Foundation.PWSTR** pprgszLocal = &pprgsz)
                {
                    fixed (global::Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* propvarLocal = &propvar)
                    {
                        // Free each of the pcElem strings before the array that lists them,
                        // because the array holds the only pointers to them.
                        return PropVariantToStringVectorAlloc(propvarLocal, pprgszLocal, pcElemLocal);
                    }
                }
            }
        }
        
        /// <summary>
        /// The returned array of pcElem values is native memory that the caller frees with
        /// CoTaskMemFree.
        /// </summary>
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.1.2600")]
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal static unsafe global::Windows.Win32.Foundation.HRESULT PropVariantToUInt32VectorAlloc(in global::Windows.Win32.System.Com.StructuredStorage.PROPVARIANT propvar, out uint* pprgn, out uint pcElem)
        {
            fixed (uint* pcElemLocal = &pcElem)
            {
                fixed (uint** pprgnLocal = &pprgn)
                {
                    fixed (global::Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* propvarLocal = &propvar)
                    {
                        // For example, a pcElem of 3 makes pprgn[0] through pprgn[2] valid, and
                        // pprgn[3] is past the end of the block.
                        return PropVariantToUInt32VectorAlloc(propvarLocal, pprgnLocal, pcElemLocal);
                    }
                }
            }
        }
    }
}
