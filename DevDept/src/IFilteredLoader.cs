/*
 * Builds a model document from a list of elements under the given import settings.
 */
using System.Collections.Generic;

internal interface IFilteredLoader
{
    IModelDocument Load(IList<Element> elements, ImportSettings settings);
}
