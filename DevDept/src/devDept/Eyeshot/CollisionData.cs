/*
 * Describes one side of a collision: the entity, its transformation, the parent name and the stack
 * of block references above it.
 */
using System.Collections.Generic;

namespace devDept.Eyeshot
{
    public struct CollisionData
    {
        public devDept.Geometry.Transformation Transformation;
        public string ParentName;
        public Stack<devDept.Eyeshot.Entities.BlockReference> Parents;
        public devDept.Eyeshot.Entities.Entity Entity;
    }
}
