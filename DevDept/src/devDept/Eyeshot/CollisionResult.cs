/*
 * Pairs the two colliding entries with the entities found in the collision.
 */
namespace devDept.Eyeshot
{
    public struct CollisionResult
    {
        public (CollisionData, CollisionData) CollidedEntities;
        public devDept.Eyeshot.Entities.Entity[] CollisionItems;
    }
}
