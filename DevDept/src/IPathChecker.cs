/// <summary>
/// Answers whether something exists at a path.
/// </summary>
internal interface IPathChecker
{
    bool Exists(string path);
}
