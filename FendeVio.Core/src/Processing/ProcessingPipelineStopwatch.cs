using System.Diagnostics;

namespace FendeVio.Core.Processing;

/// <summary>Times the stages of one pipeline run, in the order they ran.</summary>
public sealed class ProcessingPipelineStopwatch
{
    private readonly List<(string Name, TimeSpan Elapsed)> _stages = [];

    /// <summary>The stage is recorded even when it throws.</summary>
    public void Time(string name, Action work)
    {
        var stopwatch = Stopwatch.StartNew();
        try
        {
            work();
        }
        finally
        {
            _stages.Add((name, stopwatch.Elapsed));
        }
    }

    public async Task<T> TimeAsync<T>(string name, Func<Task<T>> work)
    {
        var stopwatch = Stopwatch.StartNew();
        try
        {
            return await work();
        }
        finally
        {
            _stages.Add((name, stopwatch.Elapsed));
        }
    }

    /// <summary>One line a stage, "name: n ms".</summary>
    public string Report()
        => string.Join(Environment.NewLine, _stages.Select(s => $"{s.Name}: {s.Elapsed.TotalMilliseconds:F0} ms"));
}
