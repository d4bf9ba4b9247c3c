// Stand-in for Unity's player loop (not the real engine), and the host side that the start and the
// tests use: run frames of 0.02 s, fill a scene on load, read what was reported.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 0.02f;

        // The active scene's objects; a prefab is a GameObject taken out of this list.
        public static readonly List<GameObject> Objects = new List<GameObject>();
        // Log lines, sounds, animator triggers, scene loads and quit, in order.
        public static readonly List<string> Reports = new List<string>();
        // The host fills the named scene when it loads.
        public static Action<string> FillScene;
        public static string Scene { get; private set; }
        public static bool HasQuit { get; internal set; }

        internal static int frames;
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static string pendingScene;
        static HashSet<(CircleCollider2D, CircleCollider2D)> contacts = new HashSet<(CircleCollider2D, CircleCollider2D)>();

        public static void Reset()
        {
            Objects.Clear();
            Reports.Clear();
            coroutines.Clear();
            toDestroy.Clear();
            contacts.Clear();
            Input.axes.Clear();
            frames = 0;
            Scene = pendingScene = null;
            HasQuit = false;
        }

        public static void Report(string line)
        {
            Reports.Add(line);
            Console.WriteLine(line);
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / Step); n > 0 && !HasQuit; n--) RunFrame();
        }

        public static void RunFrame()
        {
            frames++;
            var live = Objects.Where(o => o.activeSelf).SelectMany(o => o.components).ToList();
            var behaviours = live.OfType<MonoBehaviour>().ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (var behaviour in behaviours) behaviour.Send("FixedUpdate");
            PhysicsStep(live);
            foreach (var behaviour in behaviours) behaviour.Send("Update");
            foreach (var coroutine in coroutines.ToList()) if (coroutine.Ready) coroutine.Step();

            var camera = Camera.main;
            foreach (var renderer in live.OfType<SpriteRenderer>())
            {
                bool seen = camera != null && camera.Sees(renderer.transform.position);
                if (renderer.visible && !seen) renderer.gameObject.Send("OnBecameInvisible");
                renderer.visible = seen;
            }

            foreach (var obj in toDestroy) obj.Remove();
            toDestroy.Clear();
            foreach (var coroutine in coroutines) coroutine.done |= coroutine.owner.destroyed || coroutine.owner.gameObject.destroyed;
            coroutines.RemoveAll(c => c.done);
            if (pendingScene != null) Load(pendingScene);
        }

        // Moves the bodies, then sends the enter messages for pairs of circles that have just begun to overlap.
        static void PhysicsStep(List<Component> live)
        {
            foreach (var body in live.OfType<Rigidbody2D>()) body.position += body.velocity * Step;

            var colliders = live.OfType<CircleCollider2D>().ToList();
            var touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    CircleCollider2D a = colliders[i], b = colliders[j];
                    if (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) continue;
                    if (Vector2.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
                    touching.Add((a, b));
                    if (contacts.Contains((a, b))) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        a.gameObject.Send("OnTriggerEnter2D", b);
                        b.gameObject.Send("OnTriggerEnter2D", a);
                    }
                    else
                    {
                        a.gameObject.Send("OnCollisionEnter2D", new Collision2D(b.gameObject));
                        b.gameObject.Send("OnCollisionEnter2D", new Collision2D(a.gameObject));
                    }
                }
            contacts = touching;
        }

        // Destroys every object of the scene, makes the named one active and has the host fill it.
        static void Load(string sceneName)
        {
            foreach (var obj in Objects) obj.destroyed = true;
            Objects.Clear();
            foreach (var coroutine in coroutines) coroutine.done = true;
            coroutines.Clear();
            contacts.Clear();
            pendingScene = null;
            Scene = sceneName;
            Report("scene " + sceneName);
            FillScene?.Invoke(sceneName);
        }
    }
}
