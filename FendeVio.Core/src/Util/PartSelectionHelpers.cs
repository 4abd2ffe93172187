using FendeVio.Models;

namespace FendeVio.Core.Util;

public static class PartSelectionHelpers
{
    /// <summary>
    /// The part as it is used and the finish it takes: the finish named by
    /// <paramref name="finishId"/> (the elevation's, else the job's). A part that is not in the
    /// job, or a finish id the job does not define, gives no finish.
    /// </summary>
    public static (Part? Part, Finish? Finish) DetermineFinishToUse(Part? part, Dictionary<string, Finish> finishesById, string? finishId)
    {
        if (part is null || finishId is null || !finishesById.TryGetValue(finishId, out var finish))
        {
            return (part, null);
        }

        return (part, finish);
    }
}
