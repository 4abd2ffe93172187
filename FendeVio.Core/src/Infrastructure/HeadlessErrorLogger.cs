/*
 * Implements IErrorLogger by forwarding every call to an injected ILogger. Exceptions are logged
 * at Error level and analysis or client events at Information. Nothing is shown to a user, and the
 * Task-returning methods finish synchronously with a completed task.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using FendeVio.Models;

namespace FendeVio.Core.Infrastructure
{
    public sealed class HeadlessErrorLogger : IErrorLogger
    {
        private readonly ILogger<HeadlessErrorLogger> _logger;

        public HeadlessErrorLogger(ILogger<HeadlessErrorLogger> logger)
        {
            _logger = logger;
        }

        public Task Log(Exception e, Dictionary<string, object>? data = null)
        {
            _logger.LogError(e, "Headless processing error {Data}", data);
            return Task.CompletedTask;
        }

        public void LogSync(Exception e, Dictionary<string, object>? data = null)
        {
            _logger.LogError(e, "Headless processing error {Data}", data);
        }

        public Task Catch(Exception e, bool showMessage = true)
        {
            _logger.LogError(e, "Headless processing exception");
            return Task.CompletedTask;
        }

        public void Catch2(Exception e, bool showMessage = true, Dictionary<string, object>? data = null)
        {
            _logger.LogError(e, "Headless processing exception {Data}", data);
        }

        public void Display(Exception e, string? title = null)
        {
            // The title is the sole structured argument, with fixed text used when it is null.
            _logger.LogError(e, "{Title}", title ?? "Headless processing exception");
        }

        public Task LogEventForAnalysis(string message, Dictionary<string, object>? data = null)
        {
            _logger.LogInformation("{Message} {Data}", message, data);
            return Task.CompletedTask;
        }

        public void LogClientEvent(ClientEventLog entry)
        {
            _logger.LogInformation("Client event {Entry}", entry);
        }
    }
}
