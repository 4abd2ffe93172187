using devDept.Geometry;

namespace FendeVio.Core.Fabrication
{
    /// <summary>
    /// A single tool operation.
    /// </summary>
    public class FabricationData
    {
        /// <summary>
        /// Centre and box size start at the origin and the direction along +Z; Depth stays 0 until
        /// it is set.
        /// </summary>
        public FabricationData(string toolName, double toolDiameter, string fabType)
        {
            Center         = new Point3D();
            Direction      = Vector3D.AxisZ;
            BoxSize        = new Point3D();
            ToolName       = toolName;
            ToolDiameter   = toolDiameter;
            FabType        = fabType;
        }

        /// <summary>Operation type.</summary>
        public string    FabType      { get; set; }

        /// <summary>Spindle direction for this operation.</summary>
        public Vector3D  Direction    { get; set; }

        /// <summary>Name of the router tool used for this operation.</summary>
        public string    ToolName     { get; set; }

        /// <summary>Diameter of the tool in drawing units.</summary>
        public double    ToolDiameter { get; set; }

        /// <summary>Centre of the operation.</summary>
        public Point3D   Center       { get; set; }

        /// <summary>Bounding box size of the operation region in drawing units.</summary>
        public Point3D   BoxSize      { get; set; }

        /// <summary>Maximum cut depth along the tool axis in drawing units.</summary>
        public double Depth           { get; set; }

        /// <summary>
        /// Applies the transformation to the centre and the direction of the operation.
        /// </summary>
        public void TransformBy(Transformation transformation)
        {
            // Only the centre and direction move; BoxSize and Depth are kept as they are, so a
            // transform that scales or rotates does not change them.
            Center = transformation * Center;
            Direction = transformation * Direction;
        }
    }
}
