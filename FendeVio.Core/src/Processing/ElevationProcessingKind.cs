/*
 * Tells pipeline processing apart from fabrication processing for an elevation.
 */
namespace FendeVio.Core.Processing;

public enum ElevationProcessingKind
{
    Pipeline = 0,
    Fabrication = 1,
}
