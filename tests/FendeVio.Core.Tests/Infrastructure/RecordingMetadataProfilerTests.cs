/*
 * Checks RecordingMetadataProfiler. Each span that is disposed records its name and elapsed time.
 * Output is one line per entry, with the name padded to at least 52 columns and the time ending in
 * " ms", listed either in completion order or merged by name with the slowest first.
 */
using FendeVio.Core.Infrastructure;

namespace FendeVio.Core.Tests.Infrastructure;

public class RecordingMetadataProfilerTests
{
    [Fact]
    public void Formats_list_spans_in_completion_order_or_merged_by_name_slowest_first()
    {
        var profiler = new RecordingMetadataProfiler();
        var outer = profiler.BeginSpan("Outer");
        using (profiler.BeginSpan("Load")) Thread.Sleep(5);
        using (profiler.BeginSpan("load")) { }
        using (profiler.BeginSpan("Load")) Thread.Sleep(5);
        outer.Dispose();
        // Disposing a span twice adds no second entry, which is why four entries are expected, not
        // five.
        outer.Dispose();

        var byTime = profiler.FormatSortedByMillisecondsDescending().Split(Environment.NewLine);
        var inOrder = profiler.FormatCompletionOrder().Split(Environment.NewLine);

        // The inner spans complete before Outer does, so Outer comes last.
        Assert.Equal(["Load", "load", "Load", "Outer"], inOrder.Select(l => l[..52].TrimEnd()));
        // Names merge case-sensitively: the two "Load" spans become one line and "load" stays
        // apart. Outer is slowest because it covers both sleeps.
        Assert.Equal(["Outer", "Load", "load"], byTime.Select(l => l[..52].TrimEnd()));
        Assert.All(byTime, l => Assert.EndsWith(" ms", l));
    }

    [Fact]
    public void A_long_name_keeps_one_space_before_its_time()
    {
        var profiler = new RecordingMetadataProfiler();
        var name = new string('n', 60);
        profiler.BeginSpan(name).Dispose();

        // A 60-character name overruns the padding, yet one space still separates it from the
        // time.
        Assert.StartsWith(name + " ", profiler.FormatCompletionOrder());
    }
}
