/*
 * Serves binary blobs, bitmaps and one icon from the assembly's embedded resources through static
 * accessors. GetResourceManager builds one ResourceManager on first use and caches it in
 * resourceMan. Every accessor then asks that manager for the object named by the string
 * MessageResources.dll returns for a fixed number, and casts the result to byte[], Bitmap or Icon.
 * The culture kept by SetResourceCulture is passed to every lookup, so setting it changes what all
 * later accessor calls return. No call order is required, since the manager is created lazily by
 * whichever accessor runs first.
 */
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Resources;

/// <summary>
/// The DebuggerNonUserCode attribute below makes the debugger treat these members as non-user code,
/// so with Just My Code enabled, stepping passes over them instead of into them.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal sealed class ImageResources {

    /// <summary>
    /// Stays null until GetResourceManager first runs, then holds the one manager that every
    /// accessor shares for the rest of the process.
    /// </summary>
    private static global::System.Resources.ResourceManager resourceMan;

    /// <summary>
    /// Null unless SetResourceCulture has been called; a null culture passed to GetObject makes the
    /// ResourceManager use the current thread's UI culture for lookup and fallback.
    /// </summary>
    private static global::System.Globalization.CultureInfo resourceCulture;

    /// <summary>
    /// Holds no state and every other member is static, so creating an instance gives callers
    /// nothing extra; all access goes through the static methods.
    /// </summary>
    internal ImageResources() {
    }

    /// <summary>
    /// Creates the manager only when the field is still null, so every later call reuses the cached
    /// instance and its internal resource-set cache.
    /// </summary>
    internal static global::System.Resources.ResourceManager GetResourceManager() {
        if ((resourceMan == null)) {
            // The ResourceManager looks for resources under the base name from
            // MessageResources.dll in the assembly that defines ImageResources. If no embedded
            // resource matches that base name, construction still succeeds, and the first
            // GetObject call throws MissingManifestResourceException instead.
            resourceMan = new global::System.Resources.ResourceManager(MessageResources.dll(1561489233), typeof(ImageResources).Assembly);
        }
        return resourceMan;
    }

    /// <summary>
    /// Returns whatever SetResourceCulture last stored, which is null until a culture has been set.
    /// </summary>
    internal static global::System.Globalization.CultureInfo GetResourceCulture() {
        return resourceCulture;
    }

    /// <summary>
    /// Affects only lookups made after the call, and it does not replace the cached manager.
    /// Passing null restores lookups by the current UI culture.
    /// </summary>
    internal static void SetResourceCulture(global::System.Globalization.CultureInfo culture) {
        resourceCulture = culture;
    }

    /// <summary>
    /// Pattern shared by every accessor: fetch the named object for resourceCulture, then cast it.
    /// If the name is found in neither the requested culture nor its fallbacks, GetObject returns
    /// null and the cast passes that null through. If the stored object has another type, the cast
    /// throws InvalidCastException.
    /// </summary>
    internal static byte[] GetBytes01() {
        return ((byte[])(GetResourceManager().GetObject(MessageResources.dll(1561489316), resourceCulture)));
    }

    /// <summary>
    /// The numeric argument selects the resource only through the string MessageResources.dll
    /// returns. That string must match a stored name exactly, or this method returns null rather
    /// than failing.
    /// </summary>
    internal static byte[] GetBytes02() {
        return ((byte[])(GetResourceManager().GetObject(MessageResources.dll(1561489305), resourceCulture)));
    }

    internal static byte[] GetBytes03() {
        return ((byte[])(GetResourceManager().GetObject(MessageResources.dll(1561489288), resourceCulture)));
    }

    internal static byte[] GetBytes04() {
        return ((byte[])(GetResourceManager().GetObject(MessageResources.dll(1561489403), resourceCulture)));
    }

    /// <summary>
    /// The number suffixes in the method names form one running sequence across all return types.
    /// So the suffix says nothing about the type, and only the declared return type shows whether a
    /// call yields bytes, a bitmap or an icon.
    /// </summary>
    internal static byte[] GetBytes05() {
        return ((byte[])(GetResourceManager().GetObject(MessageResources.dll(1561489368), resourceCulture)));
    }

    internal static byte[] GetBytes06() {
        return ((byte[])(GetResourceManager().GetObject(MessageResources.dll(1561488437), resourceCulture)));
    }

    internal static byte[] GetBytes07() {
        return ((byte[])(GetResourceManager().GetObject(MessageResources.dll(1561488400), resourceCulture)));
    }

    internal static byte[] GetBytes08() {
        return ((byte[])(GetResourceManager().GetObject(MessageResources.dll(1561488415), resourceCulture)));
    }

    /// <summary>
    /// Last of the first run of byte-array accessors; the next two methods switch to Bitmap
    /// results.
    /// </summary>
    internal static byte[] GetBytes09() {
        return ((byte[])(GetResourceManager().GetObject(MessageResources.dll(1561488397), resourceCulture)));
    }

    /// <summary>
    /// First Bitmap accessor. The cast requires the stored object to be a System.Drawing.Bitmap, so
    /// this class depends on System.Drawing being available wherever it runs.
    /// </summary>
    internal static global::System.Drawing.Bitmap GetBitmap10() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561495653), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap11() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488507), resourceCulture)));
    }

    /// <summary>
    /// Byte array between two Bitmap accessors; the sequence mixes types freely, so a new entry's
    /// return type must match what the resource actually holds.
    /// </summary>
    internal static byte[] GetBytes12() {
        return ((byte[])(GetResourceManager().GetObject(MessageResources.dll(1561488490), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap13() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488478), resourceCulture)));
    }

    internal static byte[] GetBytes14() {
        return ((byte[])(GetResourceManager().GetObject(MessageResources.dll(1561488462), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap15() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488548), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap16() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488533), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap17() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488516), resourceCulture)));
    }

    /// <summary>
    /// Starts a run of three byte-array accessors, each resolving its own name through
    /// MessageResources.dll with a separate number.
    /// </summary>
    internal static byte[] GetBytes18() {
        return ((byte[])(GetResourceManager().GetObject(MessageResources.dll(1561488624), resourceCulture)));
    }

    internal static byte[] GetBytes19() {
        return ((byte[])(GetResourceManager().GetObject(MessageResources.dll(1561488617), resourceCulture)));
    }

    internal static byte[] GetBytes20() {
        return ((byte[])(GetResourceManager().GetObject(MessageResources.dll(1561488602), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap21() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488692), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap22() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488678), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap23() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488658), resourceCulture)));
    }

    /// <summary>
    /// Unlike the bitmaps around it, this entry casts to byte[]; a stored image here would make the
    /// cast throw.
    /// </summary>
    internal static byte[] GetBytes24() {
        return ((byte[])(GetResourceManager().GetObject(MessageResources.dll(1561488668), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap25() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488655), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap26() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488740), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap27() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488731), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap28() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488714), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap29() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488827), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap30() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488811), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap31() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488797), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap32() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488881), resourceCulture)));
    }

    /// <summary>
    /// Its argument lies outside the close range used by the neighbouring accessors, but it follows
    /// the same lookup and cast as all the rest.
    /// </summary>
    internal static global::System.Drawing.Bitmap GetBitmap33() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561491937), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap34() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488871), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap35() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488852), resourceCulture)));
    }

    /// <summary>
    /// Returns raw bytes for the caller to interpret; this class does not parse or check their
    /// contents.
    /// </summary>
    internal static byte[] GetBytes36() {
        return ((byte[])(GetResourceManager().GetObject(MessageResources.dll(1561488862), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap37() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561487924), resourceCulture)));
    }

    internal static byte[] GetBytes38() {
        return ((byte[])(GetResourceManager().GetObject(MessageResources.dll(1561487935), resourceCulture)));
    }

    /// <summary>
    /// Second of two adjacent byte-array accessors; both follow the null-on-missing rule described
    /// for the first accessor.
    /// </summary>
    internal static byte[] GetBytes39() {
        return ((byte[])(GetResourceManager().GetObject(MessageResources.dll(1561487892), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap40() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561487879), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap41() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561487990), resourceCulture)));
    }

    internal static byte[] GetBytes42() {
        return ((byte[])(GetResourceManager().GetObject(MessageResources.dll(1561487975), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap43() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561487965), resourceCulture)));
    }

    internal static byte[] GetBytes44() {
        return ((byte[])(GetResourceManager().GetObject(MessageResources.dll(1561487948), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap45() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488062), resourceCulture)));
    }

    /// <summary>
    /// The number passed here also sits apart from those of its neighbours, and the lookup is
    /// unchanged.
    /// </summary>
    internal static global::System.Drawing.Bitmap GetBitmap46() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561493912), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap47() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488043), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap48() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561491633), resourceCulture)));
    }

    /// <summary>
    /// Begins another pair of byte-array accessors; like every accessor, it reads the shared
    /// resourceCulture field at call time.
    /// </summary>
    internal static byte[] GetBytes49() {
        return ((byte[])(GetResourceManager().GetObject(MessageResources.dll(1561488024), resourceCulture)));
    }

    internal static byte[] GetBytes50() {
        return ((byte[])(GetResourceManager().GetObject(MessageResources.dll(1561488009), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap51() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561489860), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap52() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488122), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap53() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488102), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap54() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561493932), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap55() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488085), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap56() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488067), resourceCulture)));
    }

    /// <summary>
    /// Byte-array pair again, between two runs of bitmaps.
    /// </summary>
    internal static byte[] GetBytes57() {
        return ((byte[])(GetResourceManager().GetObject(MessageResources.dll(1561488078), resourceCulture)));
    }

    internal static byte[] GetBytes58() {
        return ((byte[])(GetResourceManager().GetObject(MessageResources.dll(1561488189), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap59() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488172), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap60() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488155), resourceCulture)));
    }

    /// <summary>
    /// Last byte-array accessor before the icon entry.
    /// </summary>
    internal static byte[] GetBytes61() {
        return ((byte[])(GetResourceManager().GetObject(MessageResources.dll(1561488137), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap62() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488231), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap63() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488218), resourceCulture)));
    }

    /// <summary>
    /// The only accessor in this class that casts to System.Drawing.Icon, so the stored object must
    /// be an Icon and not a Bitmap of the same image.
    /// </summary>
    internal static global::System.Drawing.Icon GetIcon64() {
        return ((global::System.Drawing.Icon)(GetResourceManager().GetObject(MessageResources.dll(1561488204), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap65() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488318), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap66() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488272), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap67() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488260), resourceCulture)));
    }

    /// <summary>
    /// Bitmap accessor whose number lies far from those of its neighbours, with the same lookup and
    /// cast as the rest.
    /// </summary>
    internal static global::System.Drawing.Bitmap GetBitmap68() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561493891), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap69() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488376), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap70() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488361), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap71() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488340), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap72() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561490744), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap73() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561488321), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap74() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561487408), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap75() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561487392), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap76() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561487378), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap77() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561487390), resourceCulture)));
    }

    /// <summary>
    /// Final byte-array accessor in the class; every later method returns a Bitmap.
    /// </summary>
    internal static byte[] GetBytes78() {
        return ((byte[])(GetResourceManager().GetObject(MessageResources.dll(1561487372), resourceCulture)));
    }

    /// <summary>
    /// One more Bitmap accessor whose number lies apart from the nearby ones; the lookup path is
    /// identical.
    /// </summary>
    internal static global::System.Drawing.Bitmap GetBitmap79() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561493920), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap80() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561487457), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap81() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561487471), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap82() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561487450), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap83() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561487429), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap84() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561487538), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap85() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561487548), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap86() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561487527), resourceCulture)));
    }

    /// <summary>
    /// Here too the number lies apart from those around it, and the cast still requires a Bitmap.
    /// </summary>
    internal static global::System.Drawing.Bitmap GetBitmap87() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561494486), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap88() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561487508), resourceCulture)));
    }

    internal static global::System.Drawing.Bitmap GetBitmap89() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561487492), resourceCulture)));
    }

    /// <summary>
    /// Last accessor in the class. Like all the others, its first call can trigger creation of the
    /// shared manager if nothing has used it yet.
    /// </summary>
    internal static global::System.Drawing.Bitmap GetBitmap90() {
        return ((global::System.Drawing.Bitmap)(GetResourceManager().GetObject(MessageResources.dll(1561487605), resourceCulture)));
    }
}
