namespace FendeVio.Core.Util;

/// <summary>
/// Reads location codes: short codes joined by '-', such as "CM-2".
/// </summary>
public static class LocationCodeLookup
{
    public const char Separator = '-';

    /// <summary>
    /// Replaces each whole code <paramref name="from"/> in <paramref name="locationCode"/> with
    /// <paramref name="to"/>; a code that merely contains <paramref name="from"/> ("CMX") is
    /// kept. An empty location code comes back as it is.
    /// </summary>
    public static string Replace(string locationCode, string from, string to)
    {
        if (string.IsNullOrEmpty(locationCode))
            return locationCode;

        var codes = locationCode.Split(Separator);
        for (int i = 0; i < codes.Length; i++)
        {
            if (codes[i] == from)
                codes[i] = to;
        }

        return string.Join(Separator, codes);
    }
}
