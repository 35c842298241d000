// Stand-in for the Unity engine's physics (UnityEngine), not the engine: bodies moved by the fixed
// step, sphere and box colliders pushed apart, collision and trigger messages, raycasts and
// overlap queries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
public enum ForceMode { Impulse, Acceleration }

public class Rigidbody : Component {
    public Vector3 velocity;
    public float mass = 1, drag;
    public bool isKinematic, useGravity = true;

    public void AddForce(Vector3 force, ForceMode mode) =>
        velocity += mode == ForceMode.Impulse ? force / mass : force * Time.deltaTime;
}

public abstract class Collider : Behaviour {
    public bool isTrigger;
    public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();
    public abstract Vector3 ClosestPoint(Vector3 position);
    internal float Distance(Vector3 position) => (ClosestPoint(position) - position).magnitude;
}

public class SphereCollider : Collider {
    public float radius = 0.5f;

    public override Vector3 ClosestPoint(Vector3 position) {
        var d = position - transform.position;
        return d.magnitude <= radius ? position : transform.position + d.normalized * radius;
    }
}

public class BoxCollider : Collider {
    public Vector3 size = new(1, 1, 1);

    public override Vector3 ClosestPoint(Vector3 p) {
        Vector3 c = transform.position, h = size / 2;
        return new(Math.Clamp(p.x, c.x - h.x, c.x + h.x), Math.Clamp(p.y, c.y - h.y, c.y + h.y), Math.Clamp(p.z, c.z - h.z, c.z + h.z));
    }
}

public class Collision {
    public GameObject gameObject;
}

public struct RaycastHit {
    public Vector3 point;
    public Collider collider;
}

public static class Physics {
    static readonly Vector3 gravity = new(0, -9.81f, 0);
    static HashSet<(Collider, Collider, bool)> contacts = new();

    static bool Moves(Rigidbody body) => body && !body.isKinematic;
    static Collider[] Colliders() => Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray();

    internal static void Step(float dt) {
        foreach (var b in Object.FindObjectsOfType<Rigidbody>().Where(b => !b.isKinematic)) {
            if (b.useGravity) b.velocity += gravity * dt;
            b.velocity *= 1 - b.drag * dt;
            b.transform.position += b.velocity * dt;
        }
        var touching = new HashSet<(Collider, Collider, bool)>();
        var resting = new HashSet<Rigidbody>();
        var cs = Colliders();
        for (int i = 0; i < cs.Length; i++)
            for (int j = i + 1; j < cs.Length; j++) {
                Collider a = cs[i], b = cs[j];
                var s = a as SphereCollider ?? b as SphereCollider;
                if (!a || !b || s is null) continue;
                var o = s == a ? b : a;
                bool trigger = a.isTrigger || b.isTrigger;
                Rigidbody sb = s.attachedRigidbody, ob = o.attachedRigidbody;
                var d = s.transform.position - o.ClosestPoint(s.transform.position);
                if (!(trigger ? sb || ob : Moves(sb) || Moves(ob)) || d.magnitude >= s.radius) continue;
                touching.Add((a, b, trigger));
                if (!trigger) {
                    // Bodies that touch are pushed apart and lose the speed that takes them into each other.
                    var n = d.normalized;
                    float push = (s.radius - d.magnitude) / (Moves(sb) && Moves(ob) ? 2 : 1);
                    if (Moves(sb)) {
                        sb.transform.position += n * push;
                        sb.velocity -= n * Math.Min(0, Vector3.Dot(sb.velocity, n));
                        resting.Add(sb);
                    }
                    if (Moves(ob)) {
                        ob.transform.position -= n * push;
                        ob.velocity -= n * Math.Max(0, Vector3.Dot(ob.velocity, n));
                        resting.Add(ob);
                    }
                }
                if (!contacts.Contains((a, b, trigger))) {
                    Send(a, b, trigger);
                    Send(b, a, trigger);
                }
            }
        contacts = touching;
        // A slow body that rests on another goes to sleep, still at exactly zero.
        foreach (var r in resting) if (r.velocity.magnitude < 0.1f) r.velocity = Vector3.zero;
    }

    static void Send(Collider to, Collider other, bool trigger) {
        foreach (var m in to.gameObject.GetComponents<MonoBehaviour>())
            if (trigger) m.Call("OnTriggerEnter", other);
            else m.Call("OnCollisionEnter", new Collision { gameObject = other.gameObject });
    }

    // Marches along the ray by the distance to the nearest collider; colliders that hold the
    // origin are skipped.
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity) {
        hit = default;
        var cs = Colliders().Where(c => c.Distance(origin) > 0).ToArray();
        for (float t = 0, i = 0; i < 100 && t <= maxDistance && cs.Length > 0; i++) {
            var p = origin + direction.normalized * t;
            var c = cs.MinBy(k => k.Distance(p));
            float d = c.Distance(p);
            if (d < 1e-3f) {
                hit = new RaycastHit { point = p, collider = c };
                return true;
            }
            t += d;
        }
        return false;
    }

    public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
        Colliders().Where(c => (layerMask >> c.gameObject.layer & 1) == 1 && c.Distance(position) <= radius).ToArray();
}
}
