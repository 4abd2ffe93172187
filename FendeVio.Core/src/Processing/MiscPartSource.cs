/*
 * Tells whether a misc part was generated, added by hand, or taken from inventory.
 */
namespace FendeVio.Core.Processing;

public enum MiscPartSource
{
    Generated,
    ManuallyAdded,
    Inventory
}
