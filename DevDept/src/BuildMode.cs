/// <summary>
/// Distinguishes no build mode, a runtime build and a debug build, with None as the zero default.
/// </summary>
internal enum BuildMode
{
    None = 0,
    Runtime = 1,
    Debug = 2,
}
