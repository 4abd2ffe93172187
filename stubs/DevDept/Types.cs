// Stand-in for outside and obfuscated types that the DevDept fragments name but whose
// sources are not in these files: type names only.

/// <summary>Element type of LookupTables' slot sets.</summary>
internal struct Slot
{
}

internal class Chunk
{
}

internal class Frame
{
}

internal class Block
{
}

internal class Header
{
}

internal class Body
{
}

internal class Origin
{
}

internal class bgr
{
}

internal class bpy
{
}

internal class bsq
{
}

internal class Alignment
{
}

internal class CallbackContext
{
}

internal class SequenceBuilder
{
}

internal class CipherParams
{
}

internal class ImportSettings
{
}

internal class Owner
{
}

internal class Profile
{
}

internal class ElementHandle
{
}

internal class StyleTable
{
    internal class StyleEntry
    {
    }
}
