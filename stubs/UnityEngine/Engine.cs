// Stand-in for the Unity engine, not the engine itself: the frame loop that a host plays, with time,
// input, the log and saved settings, holding only what the game's scripts and scene call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    // The host's side: the scene's objects and one call a frame.
    public static class Engine
    {
        /// <summary>
        /// A fixed step: every frame advances time by exactly 1/60 s, whereas Unity measures
        /// deltaTime from the real frame interval.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<GameObject> destroyed = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static int frame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
            public int startFrame;
        }

        public static IEnumerable<GameObject> Objects => objects.Where(o => o.activeInHierarchy);

        // A new, empty scene, as when the program starts again.
        public static void Reset()
        {
            objects.Clear();
            destroyed.Clear();
            routines.Clear();
            touching.Clear();
            frame = 0;
            Time.time = 0f;
            PlayerPrefs.Close();
        }

        // The scene holds a prefab only to copy it: it never runs itself.
        public static void Prefab(GameObject prefab)
        {
            objects.Remove(prefab);
            foreach (Transform child in prefab.transform)
            {
                Prefab(child.gameObject);
            }
        }

        // Plays frames with these keys held, pressed on the first of them.
        public static void Step(int frames, params KeyCode[] keys)
        {
            for (int i = 0; i < frames; i++)
            {
                Input.held = new HashSet<KeyCode>(keys);
                Input.pressed = i == 0;
                Frame();
            }
            Input.held.Clear();
        }

        static void Frame()
        {
            frame++;
            Time.time = frame * FrameTime;
            List<MonoBehaviour> fresh;
            while ((fresh = Behaviours().Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour behaviour in fresh)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            // Sent once per frame here, while Unity calls FixedUpdate at its own fixed timestep,
            // which can mean zero or several calls in a frame.
            Broadcast("FixedUpdate");
            Physics();
            Broadcast("Update");
            foreach (Routine routine in routines.ToList())
            {
                if (!routine.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(routine);
                }
                else if (routine.startFrame < frame && Time.time >= routine.resumeAt)
                {
                    routines.Remove(routine);
                    Resume(routine);
                }
            }
            Broadcast("LateUpdate");
            foreach (GameObject gone in destroyed)
            {
                // Unlike Unity, where a destroyed object compares equal to null, references to it
                // stay non-null here; it is only deactivated and dropped from the scene.
                gone.SetActive(false);
                gone.transform.parent = null;
                Prefab(gone); // out of the scene, as a prefab is
            }
            destroyed.Clear();
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.enabled);
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours().ToList())
            {
                Send(behaviour, message);
            }
        }

        // Calls the script's method of that name, private or not, as Unity's messages do.
        static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            if (!behaviour.enabled || !behaviour.gameObject.activeInHierarchy)
            {
                return;
            }
            (Type, string) key = (behaviour.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[key] = method;
            }
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        static void SendToObject(GameObject target, string message, object arg)
        {
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
            {
                Send(behaviour, message, arg);
            }
        }

        // Moves rigidbodies, then tells the objects whose colliders begin to overlap.
        static void Physics()
        {
            foreach (Rigidbody body in objects.SelectMany(o => o.GetComponents<Rigidbody>()).ToList())
            {
                body.transform.position += body.velocity * FrameTime;
            }
            List<Collider> colliders = objects.SelectMany(o => o.GetComponents<Collider>()).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    if (a.gameObject == b.gameObject || !a.Overlaps(b))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                    {
                        continue;
                    }
                    // Only enter messages are sent, once when a pair starts to overlap. No Stay or
                    // Exit message follows as in Unity, and solid colliders are never pushed
                    // apart.
                    if (a.isTrigger || b.isTrigger)
                    {
                        SendToObject(a.gameObject, "OnTriggerEnter", b);
                        SendToObject(b.gameObject, "OnTriggerEnter", a);
                    }
                    else
                    {
                        SendToObject(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject));
                        SendToObject(b.gameObject, "OnCollisionEnter", new Collision(a.gameObject));
                    }
                }
            }
            touching = now;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Resume(new Routine { owner = owner, body = body });
        }

        static void Resume(Routine routine)
        {
            if (routine.body.MoveNext())
            {
                float wait = routine.body.Current is WaitForSeconds w ? w.seconds : 0f;
                routine.resumeAt = Time.time + wait;
                routine.startFrame = frame;
                routines.Add(routine);
            }
        }

        internal static void Destroy(GameObject gone)
        {
            destroyed.Add(gone);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }

        public static float deltaTime => Engine.FrameTime;
    }

    public enum KeyCode
    {
        Space,
        LeftArrow,
        RightArrow,
        UpArrow,
        DownArrow,
        Mouse0
    }

    // Keys are set by the host for the frames it plays; the space bar is the Jump button.
    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static bool pressed;

        public static float GetAxis(string axisName)
        {
            if (axisName == "Horizontal")
            {
                return Axis(KeyCode.RightArrow, KeyCode.LeftArrow);
            }
            // Keys give -1, 0 or 1 at once, with none of the smoothing over frames that Unity's
            // keyboard axes have. An axis name other than these two gives 0.
            return axisName == "Vertical" ? Axis(KeyCode.UpArrow, KeyCode.DownArrow) : 0f;
        }

        static float Axis(KeyCode positive, KeyCode negative)
        {
            return (held.Contains(positive) ? 1f : 0f) - (held.Contains(negative) ? 1f : 0f);
        }

        public static bool GetKeyDown(KeyCode key) => pressed && held.Contains(key);

        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

        public static bool GetButtonDown(string buttonName) => buttonName == "Jump" && GetKeyDown(KeyCode.Space);

        public static bool GetButton(string buttonName) => buttonName == "Jump" && held.Contains(KeyCode.Space);
    }

    // Unity writes its log apart from the game's output: here, to standard error.
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine("Warning: " + message);
        }
    }

    // Kept in a file outside the repo, so that a record outlives the program; a host may point it elsewhere.
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify),
            "unity-stand-in", "PlayerPrefs.txt");
        static Dictionary<string, int> values;
        static FileStream file;

        public static int GetInt(string key, int defaultValue)
        {
            return Load().TryGetValue(key, out int value) ? value : defaultValue;
        }

        // The file stays open until the engine is reset, so that a write a frame stays cheap.
        public static void SetInt(string key, int value)
        {
            Load()[key] = value;
            if (file == null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
                file = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite);
            }
            file.SetLength(0);
            file.Write(Encoding.UTF8.GetBytes(string.Join("\n", values.Select(pair => pair.Key + "=" + pair.Value))));
            file.Flush();
        }

        internal static void Close()
        {
            file?.Dispose();
            file = null;
            values = null;
        }

        static Dictionary<string, int> Load()
        {
            if (values == null)
            {
                values = new Dictionary<string, int>();
                foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
                {
                    string[] pair = line.Split('=');
                    values[pair[0]] = int.Parse(pair[1]);
                }
            }
            return values;
        }
    }
}
