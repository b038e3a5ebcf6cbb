// Stand-in for the Unity engine, not the engine itself: plain physics, boxes along the axes and a
// ground plane at y = 0, with only the members that the game's scripts and scene call.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;

        // The collider's box before the object's scale.
        internal virtual Vector3 Size => Vector3.one;

        internal bool Overlaps(Collider other)
        {
            Vector3 a = transform.position;
            Vector3 b = other.transform.position;
            Vector3 reach = (Extent() + other.Extent()) * 0.5f;
            return MathF.Abs(a.x - b.x) < reach.x && MathF.Abs(a.y - b.y) < reach.y && MathF.Abs(a.z - b.z) < reach.z;
        }

        Vector3 Extent()
        {
            System.Numerics.Vector3 scaled = (System.Numerics.Vector3)Size * transform.localScale;
            return System.Numerics.Vector3.Abs(scaled);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Vector3 Size => size;
    }

    // A 1 x 2 x 1 box that stops on the ground.
    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }

        internal override Vector3 Size => new Vector3(1f, 2f, 1f);

        public void Move(Vector3 motion)
        {
            Vector3 next = transform.position + motion;
            isGrounded = next.y <= 0f;
            if (isGrounded)
            {
                next.y = 0f;
            }
            transform.position = next;
        }
    }

    // Mass 1 and no gravity: forces change the velocity, and the velocity moves the object.
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool freezeRotation;

        public void AddForce(Vector3 force)
        {
            velocity += force * Time.deltaTime;
        }
    }

    public class Collision
    {
        public Collision(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public GameObject gameObject { get; }
    }
}
