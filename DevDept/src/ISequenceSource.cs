/*
 * Yields a sequence either on its own or from a given SequenceBuilder.
 */
using System.Collections.Generic;

internal interface ISequenceSource<T>
{
    IEnumerable<T> GetSequence();
    IEnumerable<T> GetSequence(SequenceBuilder builder);
}
