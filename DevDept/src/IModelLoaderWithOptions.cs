/// <summary>
/// Loads a model document from a container under load options, with an optional filter.
/// </summary>
internal interface IModelLoaderWithOptions
{
    IModelDocument Load(IModelContainer container, LoadOptions options);
    IModelDocument Load(IModelContainer container, LoadFilter filter, LoadOptions options);
}
