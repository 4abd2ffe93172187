/*
 * Supplies layers as an array, sheets as a collection and a sequence of indexed items.
 */
using System.Collections.Generic;

internal interface ILayerSource
{
    Layer[] GetLayerArray();
    ICollection<Sheet> GetSheets();
    IEnumerable<IIndexed> GetIndices();
}
