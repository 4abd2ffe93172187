/*
 * A logger for tests that keeps the level, exception and formatted message of every entry, treats
 * every level as enabled and does not track scopes.
 */
using Microsoft.Extensions.Logging;

namespace FendeVio.Core.Tests;

/// <summary>Keeps every entry written to it.</summary>
public sealed class RecordingLogger<T> : ILogger<T>
{
    public List<(LogLevel Level, Exception? Exception, string Message)> Entries { get; } = [];

    public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;

    public bool IsEnabled(LogLevel logLevel) => true;

    /// <summary>
    /// The formatter runs at write time, so each entry holds plain text; the list has no lock.
    /// </summary>
    public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter)
        => Entries.Add((logLevel, exception, formatter(state, exception)));
}
