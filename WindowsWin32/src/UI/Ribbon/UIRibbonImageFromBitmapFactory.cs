/*
 * Holds the class identifier for the ribbon's bitmap-to-image factory and creates it through
 * CoCreateInstance, returning a raw pointer typed as the caller's requested interface T together
 * with the HRESULT.
 */
using Windows.Win32.Foundation;
using Windows.Win32.System.Com;

namespace Windows.Win32.UI.Ribbon;

[global::System.Runtime.InteropServices.Guid("0F7434B6-59B6-4250-999E-D168D6AE4293")]
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
internal unsafe class UIRibbonImageFromBitmapFactory
{
    // {0F7434B6-59B6-4250-999E-D168D6AE4293}
    private static readonly global::System.Guid CLSID_UIRibbonImageFromBitmapFactory = new(0x0F7434B6, 0x59B6, 0x4250, 0x99, 0x9E, 0xD1, 0x68, 0xD6, 0xAE, 0x42, 0x93);

    /// <summary>
    /// Calling this constructor always throws NotSupportedException. The Obsolete attribute warns
    /// at build time, so new code uses CreateInstance instead of new.
    /// </summary>
    [global::System.Obsolete("Marshaling is disabled, so direct instantiation of co-creatable classes is not supported. Use UIRibbonImageFromBitmapFactory.CreateInstance<T> instead.")]
    public UIRibbonImageFromBitmapFactory()
    {
        throw new global::System.NotSupportedException("Marshaling is disabled, so direct instantiation of co-creatable classes is not supported. Use UIRibbonImageFromBitmapFactory.CreateInstance<T> instead.");
    }

    public static HRESULT CreateInstance<T>(out T* @instance)
        where T : unmanaged
    {
        // The object may come from an in-process, local or remote server. When the call fails, the
        // returned HRESULT reports it, and instance must not be used until that HRESULT shows
        // success.
        return PInvoke.CoCreateInstance<T>(in CLSID_UIRibbonImageFromBitmapFactory, null, CLSCTX.CLSCTX_SERVER, out @instance);
    }
}
