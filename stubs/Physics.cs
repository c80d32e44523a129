// Stand-in for the Unity engine's 2D physics (not Unity's code): Collider2D, BoxCollider2D, Rigidbody2D,
// Physics2D.Raycast and RaycastHit2D. Boxes are axis-aligned and scaled; triggers are checked in Engine.cs.
using System;

namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);
        public Vector2 offset { get; set; }

        // World centre and half extents of the box.
        internal void Box(out Vector2 centre, out Vector2 half)
        {
            Vector3 scale = transform.lossyScale;
            Vector3 position = transform.position;
            centre = new Vector2(position.x + offset.x * scale.x, position.y + offset.y * scale.y);
            half = new Vector2(Math.Abs(size.x * scale.x) / 2f, Math.Abs(size.y * scale.y) / 2f);
        }
    }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType { get; set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }

        public Transform transform => collider == null ? null : collider.transform;
    }

    public static class Physics2D
    {
        // Only the zero-direction ray the game uses: the top collider under the point.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            return new RaycastHit2D { collider = Engine.Pick(origin) };
        }
    }
}
