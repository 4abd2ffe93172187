/*
 * Steps of an elevation processing item, from queued to completed or failed.
 */
namespace FendeVio.Core.Processing;

public enum ElevationProcessingState
{
    Queued = 0,
    Dequeued = 1,
    Started = 2,
    Completed = 3,
    Failed = 4,
}
