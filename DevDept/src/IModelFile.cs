/*
 * Opens a model document from a path and saves one to a path or a stream.
 */
using System.IO;

internal interface IModelFile : IPathChecker
{
    IModelDocument Open(string path);
    void Save(IModelDocument document, string path);
    void Save(IModelDocument document, Stream stream);
}
