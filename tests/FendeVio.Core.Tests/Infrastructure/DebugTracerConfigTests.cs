/*
 * Tests DebugTracerConfig loading and saving. The config lives in a file named debugtracer.json
 * somewhere under the folder named by the appdata environment variable. Each test instance points
 * appdata at its own new temp folder, and Dispose restores the old value and deletes the folder.
 */
using FendeVio.Core.Infrastructure.Diagnostics;
using Newtonsoft.Json.Linq;

namespace FendeVio.Core.Tests.Infrastructure;

public sealed class DebugTracerConfigTests : IDisposable
{
    /// <summary>
    /// A fresh GUID-named folder per test instance keeps config files from leaking between tests.
    /// </summary>
    private readonly string _appData = Path.Combine(Path.GetTempPath(), "fv-appdata-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
    private readonly string? _previous = Environment.GetEnvironmentVariable("appdata");

    public DebugTracerConfigTests() => Environment.SetEnvironmentVariable("appdata", _appData);

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("appdata", _previous);
        if (Directory.Exists(_appData)) Directory.Delete(_appData, true);
    }

    /// <summary>
    /// The file is searched for in every subfolder. Single throws if there is none or more than
    /// one.
    /// </summary>
    private string ConfigFile => Directory.GetFiles(_appData, "debugtracer.json", SearchOption.AllDirectories).Single();

    [Fact]
    public void Load_without_a_file_saves_a_default_with_every_category_disabled()
    {
        var config = DebugTracerConfig.Load();

        // The category keys are exactly the enum names, and every value is false.
        Assert.Equal(Enum.GetNames<DebugCategory>().Order(), config.Categories.Keys.Order());
        Assert.DoesNotContain(true, config.Categories.Values);
        Assert.Equal(Enum.GetValues<DebugCategory>().Length, ((JObject)JObject.Parse(File.ReadAllText(ConfigFile))["Categories"]!).Count);
    }

    [Fact]
    public void Enabled_categories_survive_a_save_and_load_and_a_missing_one_is_saved_back_as_its_default()
    {
        var config = DebugTracerConfig.Load();
        config.EnableAll();
        config.SetEnabled(DebugCategory.Reports, false);
        // The Settings key is removed before saving. After the reload it reads as disabled, and
        // the file again holds every category.
        config.Categories.Remove(nameof(DebugCategory.Settings));
        config.Save();

        var loaded = DebugTracerConfig.Load();

        Assert.True(loaded.IsEnabled(DebugCategory.Metalogic));
        Assert.False(loaded.IsEnabled(DebugCategory.Reports));
        Assert.False(loaded.IsEnabled(DebugCategory.Settings));
        Assert.Equal(Enum.GetValues<DebugCategory>().Length, ((JObject)JObject.Parse(File.ReadAllText(ConfigFile))["Categories"]!).Count);
    }

    [Fact]
    public void A_broken_file_is_replaced_by_the_default()
    {
        DebugTracerConfig.Load();
        // The file is overwritten with invalid JSON. Load falls back to the defaults and leaves
        // valid JSON in the file.
        File.WriteAllText(ConfigFile, "{ not json");

        var config = DebugTracerConfig.Load();

        Assert.False(config.IsEnabled(DebugCategory.Debug));
        Assert.NotNull(JObject.Parse(File.ReadAllText(ConfigFile)));
    }
}
