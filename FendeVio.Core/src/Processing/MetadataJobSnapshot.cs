using Newtonsoft.Json;
using FendeVio.Models;
using FendeVio.Models.Json;

namespace FendeVio.Core.Processing;

/// <summary>
/// A deep copy of a job, taken once and shared by the metadata generation of every elevation, so
/// edits made to the job meanwhile do not reach a running generation.
/// </summary>
public sealed class MetadataJobSnapshot
{
    private MetadataJobSnapshot(Job job) => Job = job;

    public Job Job { get; }

    public static MetadataJobSnapshot CreateFrom(Job job)
    {
        var settings = JsonSettings.CreateJsonSettings();
        return new MetadataJobSnapshot(JsonConvert.DeserializeObject<Job>(JsonConvert.SerializeObject(job, settings), settings)!);
    }
}
