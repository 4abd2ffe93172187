using System;

namespace FendeVio.Core.Infrastructure;

public interface IMetadataProfiler
{
    /// <summary>
    /// Dispose the returned span to end it, for example in a using block.
    /// </summary>
    IDisposable BeginSpan(string name);
}
