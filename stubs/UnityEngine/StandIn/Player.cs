// Not Unity API: the host's part of Unity's player (frames, reset, platform and paths, prefab-like assets).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine.StandIn
{
    public static class Player
    {
        public static RuntimePlatform Platform = RuntimePlatform.WindowsEditor;
        /// <summary>
        /// A shared folder under the system temp directory, while Unity's persistent data path is a
        /// folder of its own for each application.
        /// </summary>
        public static string PersistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin");
        public static string StreamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static bool QuitRequested;
        // Every exception a message or coroutine threw (Unity logs them and goes on).
        public static readonly List<string> Exceptions = new List<string>();
        // The keys pressed down in the next frame (Input.GetKeyDown), as a device would report them.
        public static readonly List<KeyCode> KeysDown = new List<KeyCode>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        internal static int frame;

        // A prefab-like object, out of the scene: Resources and AssetBundle hand it out by this name,
        // and Instantiate makes live copies of it. Add its components and children after this call.
        public static GameObject Asset(string name)
        {
            GameObject g = new GameObject(name);
            g.asset = true;
            assets[name] = g;
            return g;
        }
        internal static Object FindAsset(string name)
        {
            Object o;
            return assets.TryGetValue(name, out o) && o != null ? o : null;
        }

        // One frame in Unity's order.
        public static void Frame(float seconds)
        {
            frame++;
            Time.unscaledDeltaTime = seconds;
            // The frame time is used whole, with no cap like Unity's Time.maximumDeltaTime, and is
            // scaled by Time.timeScale as in Unity.
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Starts();
            // FixedUpdate runs exactly once per Frame whatever seconds is, while Unity runs it
            // zero or more times a frame at its fixed timestep.
            Each("FixedUpdate");
            Starts();
            Each("Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.lastFrame != frame) c.Step();
            coroutines.RemoveAll(c => c.done);
            Each("LateUpdate");
            KeysDown.Clear();
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
        }

        // Destroys every object and clears the engine's state between tests.
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parent == null) DestroyNow(g);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            assets.Clear();
            frame = 0;
            Time.time = 0;
            Time.timeScale = 1;
            Random.seed = 0;
            QuitRequested = false;
            Exceptions.Clear();
            KeysDown.Clear();
            PlayerPrefs.Reset();
            Application.Reset();
        }

        static void Starts()
        {
            for (bool any = true; any; )
            {
                any = false;
                foreach (MonoBehaviour b in behaviours.ToArray())
                    if (b.on && !b.started && !b.destroyed) { b.started = any = true; Call(b, "Start"); }
            }
        }
        static void Each(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.on && b.started && !b.destroyed) Call(b, message);
        }

        // Calls a message by name, private or public, as Unity does; false when there is no such method.
        internal static bool Call(MonoBehaviour b, string name, object arg = null, bool hasArg = false)
        {
            MethodInfo m = null;
            foreach (MethodInfo x in Methods(b.GetType(), name))
            {
                ParameterInfo[] ps = x.GetParameters();
                if (ps.Length == 0 && m == null) m = x;
                if (ps.Length == 1 && hasArg && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) { m = x; break; }
            }
            if (m == null) return false;
            try
            {
                object r = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
            }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            return true;
        }
        static MethodInfo[] Methods(Type t, string name)
        {
            string key = t.AssemblyQualifiedName + ":" + name;
            MethodInfo[] r;
            if (methods.TryGetValue(key, out r)) return r;
            List<MethodInfo> l = new List<MethodInfo>();
            for (Type x = t; x != typeof(MonoBehaviour); x = x.BaseType)
                foreach (MethodInfo m in x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1 && !m.IsAbstract) l.Add(m);
            return methods[key] = l.ToArray();
        }

        internal static void LogException(Exception e)
        {
            Application.Log(e.GetType().Name + ": " + e.Message, LogType.Exception, e.StackTrace);
        }

        // A component type by its name, from any loaded assembly.
        internal static Type FindType(string name)
        {
            Type t;
            if (types.TryGetValue(name, out t)) return t;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types; }
                foreach (Type x in all)
                    if (x != null && (x.Name == name || x.FullName == name) && typeof(Component).IsAssignableFrom(x)) t = x;
                if (t != null) break;
            }
            return types[name] = t;
        }

        internal static void StopCoroutines(MonoBehaviour b)
        {
            foreach (Coroutine c in coroutines) if (c.owner == b) c.done = true;
        }

        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            GameObject g = o as GameObject;
            if (g != null)
            {
                g.transform.SetParentRaw(null);
                Kill(g);
            }
            else if (o is Transform) Debug.LogError("Can't destroy Transform component of '" + ((Transform)o).name + "'.");
            else if (o is Component)
            {
                Kill((Component)o);
                ((Component)o).go.components.Remove((Component)o);
            }
            else o.destroyed = true;
        }
        static void Kill(GameObject g)
        {
            // The transform lives until the messages are sent: OnDestroy may still move a child away.
            foreach (Component c in g.components.ToArray()) if (!(c is Transform)) Kill(c);
            foreach (Transform t in g.transform.children.ToArray()) Kill(t.gameObject);
            g.transform.destroyed = true;
            g.destroyed = true;
            objects.Remove(g);
        }
        static void Kill(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null)
            {
                if (b.on) { b.on = false; Call(b, "OnDisable"); }
                StopCoroutines(b);
                behaviours.Remove(b);
                if (b.awoken) Call(b, "OnDestroy");
            }
            c.destroyed = true;
        }
    }
}
