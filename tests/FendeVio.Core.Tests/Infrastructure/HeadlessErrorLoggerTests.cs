/*
 * Checks that HeadlessErrorLogger sends every IErrorLogger call to the injected ILogger. Exception
 * calls log at Error with the exception attached, and the analysis and client events log at
 * Information.
 */
using FendeVio.Core.Infrastructure;
using FendeVio.Models;
using Microsoft.Extensions.Logging;

namespace FendeVio.Core.Tests.Infrastructure;

public class HeadlessErrorLoggerTests
{
    [Fact]
    public async Task Every_call_writes_to_the_injected_logger()
    {
        var log = new RecordingLogger<HeadlessErrorLogger>();
        IErrorLogger logger = new HeadlessErrorLogger(log);
        var error = new InvalidOperationException("boom");

        await logger.Log(error, new() { ["job"] = 1 });
        await logger.Catch(error, showMessage: true);
        logger.Display(error);
        logger.Display(error, "Title");
        await logger.LogEventForAnalysis("analysed");
        logger.LogClientEvent(new ClientEventLog());

        // The six calls give six entries in call order, so the fixed indexes below line up with
        // the calls above.
        Assert.Equal(
            [LogLevel.Error, LogLevel.Error, LogLevel.Error, LogLevel.Error, LogLevel.Information, LogLevel.Information],
            log.Entries.Select(e => e.Level));
        Assert.All(log.Entries.Take(4), e => Assert.Same(error, e.Exception));
        // Display without a title logs a fixed message; with a title, the title becomes the
        // message.
        Assert.Equal("Headless processing exception", log.Entries[2].Message);
        Assert.Equal("Title", log.Entries[3].Message);
        Assert.StartsWith("analysed", log.Entries[4].Message);
    }
}
