/// <summary>
/// Stores a role as a byte: none, developer or end user, with None as zero.
/// </summary>
internal enum UserRole : byte
{
    None = 0,
    Developer = 1,
    EndUser = 2,
}
