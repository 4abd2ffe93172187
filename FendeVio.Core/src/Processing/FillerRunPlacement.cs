/*
 * Immutable value pairing a jamb with an X/Y position and a mirror flag.
 */
using FendeVio.Core.Metadata;

namespace FendeVio.Core.Processing;

internal readonly record struct FillerRunPlacement(MetaVertical Jamb, double X, double Y, bool Mirrored);
