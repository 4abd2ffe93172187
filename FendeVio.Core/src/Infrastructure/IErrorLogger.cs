/*
 * Declares error reporting: exceptions are logged async or sync with optional extra data, caught
 * with an optional message, or displayed, and messages or client event entries are logged for
 * analysis.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FendeVio.Models;

namespace FendeVio.Core.Infrastructure;

public interface IErrorLogger
{
    Task Log(Exception e, Dictionary<string, object>? data = null);
    void LogSync(Exception e, Dictionary<string, object>? data = null);
    Task Catch(Exception e, bool showMessage = true);
    void Catch2(Exception e, bool showMessage = true, Dictionary<string, object>? data = null);
    void Display(Exception e, string? title = null);
    Task LogEventForAnalysis(string message, Dictionary<string, object>? data = null);
    void LogClientEvent(ClientEventLog entry);
}
