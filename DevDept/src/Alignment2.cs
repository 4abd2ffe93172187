/*
 * Pairs a list of indices with the Alignment mode that applies to them.
 */
using System.Collections.Generic;

internal struct Alignment2
{
    public IList<int> Indices;
    public Alignment Mode;
}
