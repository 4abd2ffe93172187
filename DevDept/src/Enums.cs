/*
 * Declares small enumerations: a byte-backed activation mode, topology kinds numbered 0 to 17,
 * five tool shapes, and DWG error codes.
 */
#pragma warning disable 1591

internal enum ActivationMode : byte
{
    Deactivation = 0,
    Activation = 1,
    Check = 2,
}

internal enum TopologyKind : int
{
    NONE = 0,
    VERTEX = 1,
    VERTEX_CYL = 2,
    EDGE = 3,
    EDGE_HORIZ = 4,
    EDGE_SHAFT = 5,
    EDGE_HORIZ_CYL = 6,
    EDGE_HORIZ_TOR = 7,
    EDGE_BALL = 8,
    EDGE_POS = 9,
    EDGE_NEG = 10,
    EDGE_CYL = 11,
    EDGE_CONE = 12,
    EDGE_CONE_BASE = 13,
    FACET = 14,
    FACET_TIP = 15,
    FACET_CYL = 16,
    ERROR = 17,
}

internal enum ToolType : int
{
    ball = 0,
    bull = 1,
    flat = 2,
    drill = 3,
    generic = 4,
}

/// <summary>
/// Each nonzero value is a distinct power of two, so several errors fit in one int by bitwise OR.
/// For example, WRONGCRC with INVALIDTYPE gives 1 | 8 = 9, and zero means no error.
/// </summary>
internal enum DwgError : int
{
    DWG_NOERR = 0,
    DWG_ERR_WRONGCRC = 1,
    DWG_ERR_NOTYETSUPPORTED = 2,
    DWG_ERR_UNHANDLEDCLASS = 4,
    DWG_ERR_INVALIDTYPE = 8,
    DWG_ERR_INVALIDHANDLE = 16,
    DWG_ERR_INVALIDEED = 32,
    DWG_ERR_VALUEOUTOFBOUNDS = 64,
    DWG_ERR_CLASSESNOTFOUND = 128,
    DWG_ERR_SECTIONNOTFOUND = 256,
    DWG_ERR_PAGENOTFOUND = 512,
    DWG_ERR_INTERNALERROR = 1024,
    DWG_ERR_INVALIDDWG = 2048,
    DWG_ERR_IOERROR = 4096,
    DWG_ERR_OUTOFMEM = 8192,
}

#pragma warning restore 1591
