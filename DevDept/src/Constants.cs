/// <summary>
/// Shared chunk size of 65536, static and writable at run time.
/// </summary>
internal static class Constants
{
	public static int ChunkSize = 65536;
}
