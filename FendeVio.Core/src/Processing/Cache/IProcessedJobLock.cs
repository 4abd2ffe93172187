namespace FendeVio.Core.Processing.Cache;

/// <summary>Holds a job's processing lock until disposed.</summary>
public interface IProcessedJobLock : IAsyncDisposable
{
}
