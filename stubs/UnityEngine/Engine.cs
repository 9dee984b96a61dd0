// A stand-in for the Unity engine, not the engine: the player loop that the host (examples/Player) drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The stand-in's player loop: scenes, frames, messages and coroutines. The host sets
    /// <see cref="SceneLoader"/> and calls <see cref="Load"/> and <see cref="Frame"/>.</summary>
    public static class Engine
    {
        public const float FixedStep = 1f / 30f;
        static List<GameObject> objects = new List<GameObject>();
        static List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static bool sceneReady;
        internal static string pendingLevel;

        /// <summary>Sets up the named scene's objects; false when the host has no such scene.</summary>
        public static Func<string, bool> SceneLoader;
        /// <summary>Where printed lines go (the host's console by default).</summary>
        public static TextWriter Out = Console.Out;
        /// <summary>Exceptions thrown by the scripts' messages, as Unity logs and goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static string LoadedLevel { get; private set; }
        public static int FrameCount { get; private set; }

        internal static void Print(string line) { Out.WriteLine(line); }

        internal static void Register(GameObject go) { objects.Add(go); }

        public static IEnumerable<GameObject> Objects()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && !go.prefab) yield return go;
        }

        /// <summary>Takes an object (and its children) out of the scene, to be instantiated as a prefab.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.prefab = true;
            foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
            return go;
        }

        internal static void Adopt(GameObject clone)
        {
            clone.prefab = false;
            objects.Add(clone);
            foreach (Transform child in clone.transform.children) Adopt(child.gameObject);
            if (clone.transform.parent == null && clone.active) Activated(clone);
        }

        /// <summary>Ends the current scene and sets up the named one.</summary>
        public static void Load(string level)
        {
            pendingLevel = null;
            foreach (Routine r in routines) r.done = true;
            routines = new List<Routine>();
            foreach (GameObject go in objects) go.DestroyTree();
            objects = new List<GameObject>();
            touching.Clear();
            Input.Clear();
            Keyboard.open = null;
            GUI.ResetFrame();
            Time.LevelLoaded();
            sceneReady = false;
            LoadedLevel = level;
            if (SceneLoader == null || !SceneLoader(level)) Print("Level '" + level + "' is not set up by this player: the scene is empty");
            sceneReady = true;
            foreach (GameObject go in Objects())
                if (go.transform.parent == null && go.active) Activated(go);
        }

        internal static void Added(Component c)
        {
            if (sceneReady && c is MonoBehaviour mb && !c.gameObject.prefab && c.gameObject.active) Wake(mb);
        }

        internal static void Activated(GameObject go)
        {
            if (!sceneReady || go.prefab) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Wake(mb);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.active) Activated(child.gameObject);
        }

        internal static void Enabled(MonoBehaviour mb)
        {
            if (sceneReady && !mb.gameObject.prefab) Send(mb, "OnEnable");
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed) Send(mb, "OnEnable");
        }

        static MethodInfo Message(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (candidate.Name == name && candidate.GetParameters().Length <= 1) { m = candidate; break; }
            messages[(type, name)] = m;
            return m;
        }

        /// <summary>Calls a message on a behaviour if its script has one; an exception is logged, as Unity does.</summary>
        public static object Send(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = Message(mb.GetType(), name);
            if (m == null) return null;
            try
            {
                object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine) StartCoroutine(mb, routine);
                return result;
            }
            catch (TargetInvocationException e)
            {
                Errors.Add(e.InnerException);
                Print("Exception in " + mb.GetType().Name + "." + name + ": " + e.InnerException);
                return null;
            }
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            foreach (GameObject go in Objects())
                if (go.active)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour mb && mb.enabled && mb.awoken && !mb.destroyed && !go.destroyed) yield return mb;
        }

        static void Broadcast(string name)
        {
            foreach (MonoBehaviour mb in Running()) Send(mb, name);
        }

        /// <summary>Sends a message such as OnApplicationPause to every running behaviour.</summary>
        public static void Broadcast(string name, object arg)
        {
            foreach (MonoBehaviour mb in Running()) Send(mb, name, arg);
        }

        /// <summary>Runs one frame: Start (also of objects made by other Starts), FixedUpdate and triggers, Update, coroutines, LateUpdate, OnGUI.</summary>
        public static void Frame()
        {
            FrameCount++;
            Time.Advance();
            for (bool more = true; more; )
            {
                more = false;
                foreach (MonoBehaviour mb in Running())
                    if (!mb.started)
                    {
                        mb.started = more = true;
                        Send(mb, "Start");
                    }
            }
            // FixedUpdate is sent exactly once per frame here, unlike Unity, which calls it zero
            // or more times per frame to keep pace with its fixed timestep.
            Broadcast("FixedUpdate");
            Triggers();
            Broadcast("Update");
            foreach (Routine r in routines.ToArray()) r.Step();
            routines.RemoveAll(r => r.done);
            foreach (GameObject go in Objects())
                if (go.active && go.GetComponent<Animation>() is Animation a) a.Advance(Time.deltaTime);
            Broadcast("LateUpdate");
            GUI.BeginFrame();
            // OnGUI is sent once per behaviour per frame here, unlike Unity, which sends it at
            // least for a layout and a repaint event each frame and again for input events.
            foreach (MonoBehaviour mb in Running())
            {
                Send(mb, "OnGUI");
                GUI.EndBehaviour();
            }
            GUI.EndFrame();
            Input.EndFrame();
            Keyboard.EndFrame();
            PlayerPrefs.Save();
            objects.RemoveAll(go => go.destroyed);
            if (pendingLevel != null) Load(pendingLevel);
        }

        /// <summary>
        /// Any two enabled colliders on different objects fire OnTriggerEnter once when they start
        /// to overlap. This stub checks neither isTrigger nor a Rigidbody and never sends
        /// OnTriggerStay or OnTriggerExit, unlike Unity, which needs a trigger collider and a
        /// Rigidbody and sends all three.
        /// </summary>
        static void Triggers()
        {
            var colliders = new List<Collider>();
            foreach (GameObject go in Objects())
                if (go.active)
                    foreach (Component c in go.components)
                        if (c is Collider col && col.enabled) colliders.Add(col);
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject) continue;
                    bool overlap = a.Overlaps(b);
                    if (!overlap) { touching.Remove((a, b)); continue; }
                    if (!touching.Add((a, b))) continue;
                    foreach (Component c in a.gameObject.components.ToArray())
                        if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed) Send(mb, "OnTriggerEnter", b);
                    foreach (Component c in b.gameObject.components.ToArray())
                        if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed) Send(mb, "OnTriggerEnter", a);
                }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Routine { owner = owner, body = routine, coroutine = new Coroutine() };
            routines.Add(r);
            r.Advance();
            return r.coroutine;
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public Coroutine coroutine;
            public object waitingFor;
            public bool done;
            int frame;

            public void Advance()
            {
                frame = FrameCount;
                try
                {
                    if (body.MoveNext())
                    {
                        waitingFor = body.Current;
                        if (waitingFor is WaitForSeconds w) w.until = Time.time + w.seconds;
                        return;
                    }
                }
                catch (Exception e)
                {
                    Errors.Add(e);
                    Print("Exception in coroutine of " + owner.GetType().Name + ": " + e);
                }
                Finish();
            }

            void Finish()
            {
                done = true;
                coroutine.done = true;
            }

            /// <summary>
            /// A yielded value other than WaitForSeconds or a Coroutine waits one frame, and a
            /// routine stops only when its owner is null. Unity resumes its own yield instructions
            /// at their own points in the frame and also stops coroutines when their object is
            /// deactivated.
            /// </summary>
            public void Step()
            {
                if (done) return;
                if (owner == null) { Finish(); return; }
                if (frame == FrameCount) return;
                if (waitingFor is WaitForSeconds w && Time.time < w.until) return;
                if (waitingFor is Coroutine c && !c.done) return;
                Advance();
            }
        }
    }

    public sealed class Coroutine
    {
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal float seconds, until;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
