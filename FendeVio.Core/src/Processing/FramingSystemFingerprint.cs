/*
 * Serializes each framing system to a JSON token with the shared settings and strips volatile
 * properties at every depth. It then collects the tokens into one array and hashes its compact
 * text, so systems with equal content give the same hex digest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using FendeVio.Models.Json;

namespace FendeVio.Core.Processing;

// Deterministic SHA-256 over the serialized fields of a FramingSystem list.
public class FramingSystemFingerprint
{
    // Properties removed (at every nesting level) before hashing.
    private static readonly string[] IgnoredProperties = new[]
    {
        "lastModified",
        "createdOn",
        "createdBy",
        "lastModifiedBy",
        "notes",
        "url",
        "cadFilePath",
    };

    public static string Compute(IEnumerable<object> systems)
    {
        var serializer = JsonSerializer.Create(JsonSettings.CreateJsonSettings());
        var merged = new JArray();
        foreach (var sys in systems)
        {
            // Null entries are kept as JSON null, so element positions, and with them the hash,
            // still account for them.
            if (sys == null) { merged.Add(JValue.CreateNull()); continue; }
            var token = JToken.FromObject(sys, serializer);
            StripIgnored(token);
            merged.Add(token);
        }
        // Formatting.None produces a stable key/value/comma/colon delimiter
        // layout regardless of whitespace differences in the source JSON.
        var canonical = merged.ToString(Formatting.None);
        var bytes = SHA256.HashData(Encoding.UTF8.GetBytes(canonical));
        // Returns the 32-byte digest as 64 uppercase hex characters.
        return Convert.ToHexString(bytes);
    }

    private static void StripIgnored(JToken token)
    {
        // Only objects and arrays are walked; scalar tokens are left unchanged.
        if (token is JObject obj)
        {
            foreach (var key in IgnoredProperties) obj.Remove(key);
            // Recurses into every remaining property value, so nested objects also lose the
            // ignored keys.
            foreach (var prop in obj.Properties().ToList())
            {
                StripIgnored(prop.Value);
            }
        }
        else if (token is JArray arr)
        {
            foreach (var item in arr) StripIgnored(item);
        }
    }
}
