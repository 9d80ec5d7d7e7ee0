// A plain stand-in for the Unity engine, which is not rebuilt here: box physics, raycasts and a
// camera with one fixed field of view. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public enum ForceMode { Impulse }

public class Rigidbody : Component
{
    public Vector3 velocity;
    public bool useGravity = true;
    public bool freezeRotation;

    /// <summary>
    /// An impulse on a body of mass 1.
    /// </summary>
    public void AddForce(Vector3 force, ForceMode mode) { velocity += force; }
}

/// <summary>
/// A box of the given size around its object's position.
/// </summary>
public class Collider : Component
{
    public bool isTrigger;
    public Vector3 size = Vector3.one;
}

public class Collision
{
    public GameObject gameObject { get; internal set; }
}

public struct Ray
{
    public Vector3 origin, direction;

    public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
}

public struct RaycastHit
{
    public Collider collider { get; internal set; }
}

public static class Physics
{
    private const float gravity = 9.81f;
    internal static HashSet<(Collider, Collider)> touching = new();

    private static List<Collider> Colliders() => Object.FindObjectsOfType<Collider>().ToList();

    /// <summary>
    /// How deep two boxes overlap on each axis; negative where they are apart.
    /// </summary>
    private static Vector3 Depth(Collider a, Collider b)
    {
        Vector3 d = a.transform.position - b.transform.position;
        Vector3 reach = (a.size + b.size) * 0.5f;
        return new Vector3(reach.x - Math.Abs(d.x), reach.y - Math.Abs(d.y), reach.z - Math.Abs(d.z));
    }

    /// <summary>
    /// The nearest active box that the ray enters, leaving out any that holds its origin.
    /// </summary>
    public static bool Raycast(Ray ray, out RaycastHit hitInfo)
    {
        hitInfo = default;
        float nearest = float.MaxValue;
        foreach (Collider box in Colliders())
        {
            float enter = float.MinValue, exit = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float low = (box.transform.position[i] - box.size[i] / 2 - ray.origin[i]) / ray.direction[i];
                float high = (box.transform.position[i] + box.size[i] / 2 - ray.origin[i]) / ray.direction[i];
                enter = Math.Max(enter, Math.Min(low, high));
                exit = Math.Min(exit, Math.Max(low, high));
            }
            if (enter > 0 && enter <= exit && enter < nearest)
            {
                nearest = enter;
                hitInfo.collider = box;
            }
        }
        return hitInfo.collider != null;
    }

    /// <summary>
    /// Moves the bodies, pushes solid ones out of solid boxes, and sends the messages of pairs
    /// that start to overlap.
    /// </summary>
    internal static void Step(float deltaTime)
    {
        List<Collider> all = Colliders();
        Rigidbody[] bodies = all.Select(c => c.GetComponent<Rigidbody>()).ToArray();
        for (int k = 0; k < all.Count; k++)
        {
            Collider box = all[k];
            Rigidbody body = bodies[k];
            if (body == null) continue;
            if (body.useGravity) body.velocity.y -= gravity * deltaTime;
            box.transform.position += body.velocity * deltaTime;
            foreach (Collider other in all)
            {
                Vector3 depth = Depth(box, other);
                if (box.isTrigger || other.isTrigger || other == box || depth.x <= 0 || depth.y <= 0 || depth.z <= 0) continue;
                int axis = depth.x < depth.y ? (depth.x < depth.z ? 0 : 2) : (depth.y < depth.z ? 1 : 2);
                Vector3 push = Vector3.zero;
                push[axis] = box.transform.position[axis] < other.transform.position[axis] ? -depth[axis] : depth[axis];
                box.transform.position += push;
                body.velocity = Vector3.zero;
            }
        }
        HashSet<(Collider, Collider)> now = new();
        for (int i = 0; i < all.Count; i++)
        {
            for (int j = i + 1; j < all.Count; j++)
            {
                Collider a = all[i], b = all[j];
                Vector3 depth = Depth(a, b);
                // Boxes that touch still count, so a body resting on another gets one message.
                if (bodies[i] == null && bodies[j] == null
                    || depth.x < -0.01f || depth.y < -0.01f || depth.z < -0.01f) continue;
                now.Add((a, b));
                if (touching.Contains((a, b)) || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
                bool trigger = a.isTrigger || b.isTrigger;
                Tell(a, trigger ? b : new Collision { gameObject = b.gameObject });
                Tell(b, trigger ? a : new Collision { gameObject = a.gameObject });
            }
        }
        touching = now;
    }

    private static void Tell(Collider receiver, object other)
    {
        if (!receiver.gameObject.activeInHierarchy) return;
        foreach (MonoBehaviour script in receiver.gameObject.components.OfType<MonoBehaviour>().ToArray())
        {
            script.Send(other is Collision ? "OnCollisionEnter" : "OnTriggerEnter", other);
        }
    }
}

/// <summary>
/// Looks along its forward with a fixed vertical field of view of 60 degrees.
/// </summary>
public class Camera : Component
{
    private static readonly float tangent = MathF.Tan(MathF.PI / 6);

    public Ray ScreenPointToRay(Vector3 pos)
    {
        float half = Screen.height / 2f;
        Vector3 local = new Vector3((pos.x - Screen.width / 2f) / half * tangent, (pos.y - half) / half * tangent, 1);
        return new Ray(transform.position, transform.rotation * local);
    }

    public Vector3 WorldToScreenPoint(Vector3 position)
    {
        Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
        float half = Screen.height / 2f;
        return new Vector3(Screen.width / 2f + local.x / local.z / tangent * half, half + local.y / local.z / tangent * half, local.z);
    }
}
