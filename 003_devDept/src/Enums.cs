#pragma warning disable 1591

internal enum BuildMode : int
{
    None = 0,
    Runtime = 1,
    Debug = 2,
}

internal enum ActivationMode : byte
{
    Deactivation = 0,
    Activation = 1,
    Check = 2,
}

/// <summary>
/// Values run from 0 to 17 with no gaps; ERROR marks the end of the range.
/// </summary>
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
/// CM2_NONE is negative and CM2_UNKNOWN_ELEMENT_TYPE is zero, so a check for values greater than
/// zero excludes both.
/// </summary>
internal enum Cm2ElementType : int
{
    CM2_UNKNOWN_ELEMENT_TYPE = 0,
    CM2_NONE = -1,
    CM2_NODE = 1,
    CM2_EDGE_MIX = 2,
    CM2_EDGE2 = 3,
    CM2_EDGE3 = 4,
    CM2_FACE_MIX = 5,
    CM2_FACET3 = 6,
    CM2_FACEQ4 = 7,
    CM2_FACET6 = 8,
    CM2_FACEQ8 = 9,
    CM2_FACEQ9 = 10,
    CM2_SOLID_MIX = 11,
    CM2_TETRA4 = 12,
    CM2_TETRA10 = 13,
    CM2_PYRAMID5 = 14,
    CM2_PYRAMID13 = 15,
    CM2_PYRAMID14 = 16,
    CM2_WEDGE6 = 17,
    CM2_WEDGE15 = 18,
    CM2_WEDGE18 = 19,
    CM2_HEXA8 = 20,
    CM2_HEXA20 = 21,
    CM2_HEXA27 = 22,
}

internal enum Axis : byte
{
    X = 0,
    Y = 1,
    Z = 2,
}

internal enum UserRole : byte
{
    None = 0,
    Developer = 1,
    EndUser = 2,
}

/// <summary>
/// Each error is a distinct power of two, so several can be combined in one value and tested with a
/// bitwise AND; DWG_NOERR is zero and means no bit is set.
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
