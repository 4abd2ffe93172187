/// <summary>
/// Lists element types grouped by dimension: the node, then edges, faces and solids, with each
/// group led by its MIX entry. The unknown type is 0 and NONE is -1, so a default value reads as
/// unknown rather than none.
/// </summary>
internal enum Cm2ElementType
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
