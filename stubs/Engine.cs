// Stand-in for the Unity engine's own host: the frame loop, the small 2D physics step and the scene
// manager. The game's scripts never call it; the start (example/) and the tests drive it.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static float time;
        public static string scene;
        public static List<GameObject> objects = new List<GameObject>();
        public static List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static List<string> log = new List<string>();
        internal static string pending;
        internal static List<(float at, MonoBehaviour owner, IEnumerator routine, string method)> timers =
            new List<(float, MonoBehaviour, IEnumerator, string)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Prints one event line (a clip played, a scene loaded, an ad shown) and keeps it in log.
        /// </summary>
        public static void Print(string line)
        {
            log.Add(line);
            Console.WriteLine($"{time,7:0.00}  {line}");
        }

        public static void Load(string name)
        {
            // Clearing the list drops the old scene without sending OnDestroy, which Unity sends
            // to objects it unloads.
            objects.Clear();
            timers.Clear();
            touching.Clear();
            pending = null;
            scene = name;
            Print("scene " + name + " loaded");
            scenes.Find(s => s.name == name).build();
        }

        /// <summary>
        /// Keeps a template and its children out of the running scene.
        /// </summary>
        public static GameObject Prefab(GameObject template)
        {
            objects.Remove(template);
            foreach (Transform child in template.transform.children)
            {
                Prefab(child.gameObject);
            }
            return template;
        }

        /// <summary>
        /// One frame of 0.02 s: FixedUpdate, the physics step, Update, then the coroutines and
        /// invokes that are due, the destroys that are due and a scene load that was asked for.
        /// </summary>
        public static void Step()
        {
            // FixedUpdate runs exactly once per 0.02 s frame here. Unity runs it zero or more
            // times per frame on its own timestep.
            time += Time.deltaTime;
            Call("FixedUpdate");
            Physics();
            Call("Update");
            foreach (var timer in timers.ToArray())
            {
                if (timer.at <= time + 0.001f && timers.Remove(timer) && !timer.owner.destroyed)
                {
                    if (timer.routine != null)
                    {
                        Resume(timer.owner, timer.routine);
                    }
                    else
                    {
                        Send(timer.owner, timer.method);
                    }
                }
            }
            Input.pressed.Clear();
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyAt <= time + 0.001f)
                {
                    Remove(go);
                }
                foreach (Component component in go.components.ToArray())
                {
                    if (component.destroyAt <= time + 0.001f)
                    {
                        component.destroyed = true;
                        go.components.Remove(component);
                    }
                }
            }
            if (pending != null)
            {
                Load(pending);
            }
        }

        static void Remove(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            go.components.ForEach(c => c.destroyed = true);
            foreach (Transform child in go.transform.children)
            {
                Remove(child.gameObject);
            }
        }

        static void Call(string message)
        {
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component component in go.components.ToArray())
                {
                    if (component is MonoBehaviour behaviour && behaviour.enabled && go.activeInHierarchy)
                    {
                        if (!behaviour.started)
                        {
                            behaviour.started = true;
                            Send(behaviour, "Start");
                        }
                        Send(behaviour, message);
                    }
                }
            }
        }

        /// <summary>
        /// Calls the method of that name, private ones too, where the component has one.
        /// </summary>
        internal static void Send(Component target, string message, object argument = null)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(type, message)] = method;
            }
            method?.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument });
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                float wait = routine.Current is WaitForSeconds w ? w.seconds : Time.deltaTime;
                timers.Add((time + wait, owner, routine, null));
            }
        }

        /// <summary>
        /// Moves the bodies that are not kinematic, then sends enter messages for the collider
        /// boxes that begin to overlap.
        /// </summary>
        static void Physics()
        {
            foreach (GameObject go in objects.ToArray())
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body != null && !body.isKinematic && go.activeInHierarchy)
                {
                    // Gravity is a fixed 9.81 downward with no gravity scale or drag.
                    body.velocity.y -= 9.81f * Time.deltaTime;
                    go.transform.position += new Vector3(body.velocity.x, body.velocity.y, 0) * Time.deltaTime;
                }
            }
            List<Collider2D> colliders = objects.SelectMany(go => go.components.OfType<Collider2D>()).ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i];
                    Collider2D b = colliders[j];
                    // Only enter messages are sent. Unlike Unity, there is no Stay or Exit message
                    // while a pair keeps touching or after it parts.
                    if (!Overlap(a, b) || !now.Add((a, b)) || touching.Contains((a, b)))
                    {
                        continue;
                    }
                    if (a.isTrigger || b.isTrigger)
                    {
                        Message(a.gameObject, "OnTriggerEnter2D", b);
                        Message(b.gameObject, "OnTriggerEnter2D", a);
                    }
                    else
                    {
                        // Both bodies only lose their velocity and are not pushed apart, unlike
                        // Unity, which separates them.
                        Stop(a.gameObject);
                        Stop(b.gameObject);
                        Message(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                        Message(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                    }
                }
            }
            touching = now;
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            GameObject x = a.gameObject;
            GameObject y = b.gameObject;
            Vector3 d = x.transform.position - y.transform.position;
            // Colliders interact only when their layers are equal. In Unity, the layer collision
            // matrix decides this and by default lets all layers collide.
            return a.enabled && b.enabled && x.activeInHierarchy && y.activeInHierarchy && x.layer == y.layer
                && Root(x) != Root(y) && Math.Abs(d.x) < a.half.x + b.half.x && Math.Abs(d.y) < a.half.y + b.half.y;
        }

        static Transform Root(GameObject go)
        {
            Transform t = go.transform;
            while (t.parent != null)
            {
                t = t.parent;
            }
            return t;
        }

        static void Stop(GameObject go)
        {
            Rigidbody2D body = go.GetComponent<Rigidbody2D>();
            if (body != null && !body.isKinematic)
            {
                body.velocity = new Vector2(0, 0);
            }
        }

        static void Message(GameObject go, string message, object argument)
        {
            foreach (Component component in go.components.ToArray())
            {
                Send(component, message, argument);
            }
        }
    }
}
