// Stand-in for the Unity engine (not its code): box colliders, triggers and rigidbodies, stepped
// with the fixed update.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    // An upright box of this size around its object's world position.
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        // Pushes the body away from the point while it is within the radius.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = transform.position - explosionPosition;
            if (away.magnitude <= explosionRadius)
                velocity += away.normalized * (explosionForce * Time.deltaTime);
        }
    }

    static class Physics
    {
        internal static readonly HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();

        // Moves the rigidbodies, then tells both objects of each pair of boxes that starts or
        // stops overlapping: triggers get OnTriggerEnter/Exit, solid pairs OnCollisionEnter.
        internal static void Step()
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
                body.transform.position += body.velocity * Time.fixedDeltaTime;
            contacts.RemoveWhere(p => !p.Item1.gameObject.activeInHierarchy || !p.Item2.gameObject.activeInHierarchy);
            BoxCollider[] boxes = Object.FindObjectsOfType<BoxCollider>();
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (Overlap(a, b))
                    {
                        if (!contacts.Add((a, b)))
                            continue;
                        Tell(a, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)b : new Collision { gameObject = b.gameObject });
                        Tell(b, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)a : new Collision { gameObject = a.gameObject });
                    }
                    else if (contacts.Remove((a, b)) && trigger)
                    {
                        Tell(a, "OnTriggerExit", b);
                        Tell(b, "OnTriggerExit", a);
                    }
                }
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 d = a.transform.position - b.transform.position;
            return Math.Abs(d.x) * 2 < a.size.x + b.size.x && Math.Abs(d.y) * 2 < a.size.y + b.size.y && Math.Abs(d.z) * 2 < a.size.z + b.size.z;
        }

        static void Tell(Collider collider, string message, object other)
        {
            foreach (MonoBehaviour behaviour in collider.gameObject.GetComponents<MonoBehaviour>())
                behaviour.Send(message, other);
        }
    }
}
