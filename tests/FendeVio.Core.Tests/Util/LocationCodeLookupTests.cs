using FendeVio.Core.Util;

namespace FendeVio.Core.Tests.Util;

public class LocationCodeLookupTests
{
    [Theory]
    [InlineData("CM", "EM")]
    [InlineData("CM-2", "EM-2")]
    [InlineData("H1-CM-CM", "H1-EM-EM")]
    [InlineData("CMX-2", "CMX-2")]
    [InlineData("", "")]
    public void Replace_swaps_whole_codes_only(string code, string expected)
        => Assert.Equal(expected, LocationCodeLookup.Replace(code, "CM", "EM"));
}
