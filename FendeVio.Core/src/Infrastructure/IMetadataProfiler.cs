/*
 * Times named spans: BeginSpan returns a disposable, and disposing it ends the span. The no-op
 * profiler hands back one shared empty disposable, so each span costs no allocation. The recording
 * profiler starts a stopwatch per span and, on first disposal, appends the name and elapsed
 * milliseconds to a list. That list can be printed in completion order or merged by name and
 * sorted by total time. A span that is never disposed is never recorded.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace FendeVio.Core.Infrastructure;

/// <summary>
/// Metadata extraction pipeline profiling.
/// <para><see cref="RecordingMetadataProfiler"/> is <b>not thread-safe</b>; use only on a single
/// thread at a time.</para>
/// </summary>
public interface IMetadataProfiler
{
    IDisposable BeginSpan(string name);
}

public readonly struct MetadataSpanTiming
{
    public MetadataSpanTiming(string name, double milliseconds)
    {
        Name = name;
        Milliseconds = milliseconds;
    }

    public string Name { get; }

    public double Milliseconds { get; }
}

/// <summary>Zero-overhead default when profiling is not wired.</summary>
public sealed class NoOpMetadataProfiler : IMetadataProfiler
{
    public static readonly NoOpMetadataProfiler Instance = new();

    private NoOpMetadataProfiler()
    {
    }

    public IDisposable BeginSpan(string name) => NoOpDisposable.Instance;

    private sealed class NoOpDisposable : IDisposable
    {
        public static readonly NoOpDisposable Instance = new();

        public void Dispose()
        {
        }
    }
}

/// <summary>Records span durations until <see cref="Clear"/>. Not thread-safe.</summary>
public sealed class RecordingMetadataProfiler : IMetadataProfiler
{
    private readonly List<MetadataSpanTiming> _completed = new();

    public IReadOnlyList<MetadataSpanTiming> CompletedSpans => _completed;

    public void Clear() => _completed.Clear();

    public IDisposable BeginSpan(string name)
    {
        // The stopwatch starts here, so the time between BeginSpan and Dispose is what gets
        // measured.
        var sw = Stopwatch.StartNew();
        return new SpanScope(this, name, sw);
    }

    private void Complete(string name, Stopwatch sw)
    {
        sw.Stop();
        _completed.Add(new MetadataSpanTiming(name, sw.Elapsed.TotalMilliseconds));
    }

    /// <summary>Log block sorted by elapsed ms descending; repeated span names are merged.</summary>
    public string FormatSortedByMillisecondsDescending()
    {
        var merged = new Dictionary<string, double>(StringComparer.Ordinal);
        foreach (var span in _completed)
        {
            // On a name's first occurrence TryGetValue leaves acc at 0. For example, two "Parse"
            // spans of 3.0 and 2.5 ms merge into one 5.5 ms line.
            merged.TryGetValue(span.Name, out var acc);
            merged[span.Name] = acc + span.Milliseconds;
        }

        IEnumerable<string> lines = merged
            .OrderByDescending(kv => kv.Value)
            .Select(kv => $"{PadName(kv.Key)}{kv.Value,10:F1} ms");
        return string.Join(Environment.NewLine, lines);
    }

    /// <summary>Spans in the order they completed.</summary>
    public string FormatCompletionOrder()
    {
        IEnumerable<string> lines = _completed.Select(s => $"{PadName(s.Name)}{s.Milliseconds,10:F1} ms");
        return string.Join(Environment.NewLine, lines);
    }

    /// <summary>
    /// Names are padded to 52 columns. Longer names get a single space so the number still stays
    /// separated.
    /// </summary>
    private static string PadName(string name) => name.Length >= 52 ? name + " " : name.PadRight(52);

    private sealed class SpanScope : IDisposable
    {
        private readonly RecordingMetadataProfiler _owner;
        private readonly string _name;
        private readonly Stopwatch _sw;
        /// <summary>
        /// Guards against repeat disposal so a span is recorded only once.
        /// </summary>
        private bool _disposed;

        public SpanScope(RecordingMetadataProfiler owner, string name, Stopwatch sw)
        {
            _owner = owner;
            _name = name;
            _sw = sw;
        }

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            _owner.Complete(_name, _sw);
        }
    }
}
