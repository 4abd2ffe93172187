/*
 * Holds the ribbon framework's COM class identifier and creates instances through
 * CoCreateInstance, giving back a raw interface pointer of the requested type T along with the
 * HRESULT.
 */
using Windows.Win32.Foundation;
using Windows.Win32.System.Com;

namespace Windows.Win32.UI.Ribbon;

[global::System.Runtime.InteropServices.Guid("926749FA-2615-4987-8845-C33E65F2B957")]
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
internal unsafe class UIRibbonFramework
{
    // {926749FA-2615-4987-8845-C33E65F2B957}
    private static readonly global::System.Guid CLSID_UIRibbonFramework = new(0x926749FA, 0x2615, 0x4987, 0x88, 0x45, 0xC3, 0x3E, 0x65, 0xF2, 0xB9, 0x57);

    /// <summary>
    /// Direct construction always throws NotSupportedException, and the Obsolete attribute makes
    /// such calls raise a build warning that points callers to CreateInstance.
    /// </summary>
    [global::System.Obsolete("Marshaling is disabled, so direct instantiation of co-creatable classes is not supported. Use UIRibbonFramework.CreateInstance<T> instead.")]
    public UIRibbonFramework()
    {
        throw new global::System.NotSupportedException("Marshaling is disabled, so direct instantiation of co-creatable classes is not supported. Use UIRibbonFramework.CreateInstance<T> instead.");
    }

    public static HRESULT CreateInstance<T>(out T* @instance)
        where T : unmanaged
    {
        // CLSCTX_SERVER lets an in-process, local or remote server supply the object. The HRESULT
        // comes straight back, so callers must check it before they use instance.
        return PInvoke.CoCreateInstance<T>(in CLSID_UIRibbonFramework, null, CLSCTX.CLSCTX_SERVER, out @instance);
    }
}
