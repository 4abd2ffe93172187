/*
 * Builds one Newtonsoft.Json settings instance through JsonSettings.CreateJsonSettings and uses it
 * in both Serialize and Deserialize, so payloads are read back with the same settings they were
 * written with.
 */
using Newtonsoft.Json;
using FendeVio.Models.Json;

namespace FendeVio.Core.Processing.Cache;

/// <summary>JSON settings aligned with <see cref="Metadata.ElevationMetadataJson"/> for Mongo payloads.</summary>
public static class ProcessedJobJson
{
    public static JsonSerializerSettings Settings { get; } = JsonSettings.CreateJsonSettings();

    public static string Serialize<T>(T value) =>
        JsonConvert.SerializeObject(value, Settings);

    public static T? Deserialize<T>(string json) =>
        JsonConvert.DeserializeObject<T>(json, Settings);
}
