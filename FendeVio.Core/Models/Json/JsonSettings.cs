using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace FendeVio.Models.Json;

public static class JsonSettings
{
    /// <summary>
    /// The one serializer setup for stored, cached and hashed payloads: camel-cased names, the
    /// runtime type written wherever it differs from the declared one (so commands keep their
    /// types), and shared objects written once and referenced after, so a payload comes back as
    /// it went in.
    /// </summary>
    public static JsonSerializerSettings CreateJsonSettings() => new()
    {
        ContractResolver = new CamelCasePropertyNamesContractResolver(),
        TypeNameHandling = TypeNameHandling.Auto,
        PreserveReferencesHandling = PreserveReferencesHandling.Objects,
    };
}
