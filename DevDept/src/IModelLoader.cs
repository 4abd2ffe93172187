/// <summary>
/// Loads a model document from a container, with an optional load filter.
/// </summary>
internal interface IModelLoader
{
    IModelDocument Load(IModelContainer container);
    IModelDocument Load(IModelContainer container, LoadFilter filter);
}
