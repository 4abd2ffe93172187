/*
 * Reads a model container from a path and writes one to a path or a stream, along with the
 * inherited Exists check.
 */
using System.IO;

internal interface IFileReader : IPathChecker
{
    IModelContainer Read(string path);
    void Write(IModelContainer container, string path);
    void Write(IModelContainer container, Stream stream);
}
