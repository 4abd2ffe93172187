/*
 * Lists the states of a work unit, from Idle at zero through in progress to cancelled, failed or
 * completed.
 */
namespace devDept
{
    public enum workUnitStatus
    {
        Idle = 0,
        InProgress = 1,
        Cancelled = 2,
        Failed = 3,
        Completed = 4,
    }
}
