/*
 * Marks a shape as no triangle, or gives its point's direction.
 */
namespace FendeVio.Core.Metadata;

public enum TrianglePointDirection
{
    NotATriangle,
    Left,
    Right
}
