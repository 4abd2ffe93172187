/*
 * Holds Key128 items alongside separate used-count and capacity fields.
 */
#pragma warning disable 1591

internal sealed class EntryBuffer { public Key128[] Items; public uint UsedCount, Capacity; }
