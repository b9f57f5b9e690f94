// Stand-in for Unity's GameObject: components, active state, tag, layer, Find, SendMessage.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset;
        Transform trans;
        bool selfActive = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            trans = new Transform();
            trans.go = this;
            components.Add(trans);
            Player.objects.Add(this);
        }

        public Transform transform { get { return trans; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted here; Unity throws when the tag is not defined in the project's
        /// tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        /// <summary>
        /// Any int is kept here; Unity only allows layers 0 to 31 and logs an error for others.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf { get { return selfActive; } }
        public bool activeInHierarchy { get { return selfActive && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); } }
        // Prefab-like objects (Player.Asset) are not in the scene: no messages, not found.
        internal bool IsAsset { get { return trans.root.gameObject.asset; } }

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            selfActive = value;
            Refresh();
        }
        internal void SetActiveRaw(bool value) { selfActive = value; }

        // Calls Awake/OnEnable/OnDisable on the subtree's behaviours whose state changed.
        internal void Refresh()
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour) ((MonoBehaviour)c).Refresh();
            foreach (Transform t in trans.children.ToArray()) t.gameObject.Refresh();
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour) ((MonoBehaviour)c).Refresh();
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour) Player.behaviours.Add((MonoBehaviour)c);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            Type t = Player.FindType(type);
            return t == null ? null : GetComponent(t);
        }
        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T) return (T)(object)c;
            return default(T);
        }
        public Component[] GetComponents(Type type) { return components.FindAll(type.IsInstanceOfType).ToArray(); }
        public T[] GetComponents<T>() { return Collect<T>(false, false).ToArray(); }

        public Component GetComponentInChildren(Type type)
        {
            foreach (Component c in Collect<Component>(true, false)) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponentInChildren<T>()
        {
            List<T> l = Collect<T>(true, false);
            return l.Count > 0 ? l[0] : default(T);
        }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            return Collect<Component>(true, includeInactive).FindAll(type.IsInstanceOfType).ToArray();
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Collect<T>(true, includeInactive).ToArray(); }

        List<T> Collect<T>(bool children, bool includeInactive)
        {
            List<T> l = new List<T>();
            if (children && !includeInactive && !activeInHierarchy) return l;
            Add(l, children, includeInactive);
            return l;
        }
        void Add<T>(List<T> l, bool children, bool includeInactive)
        {
            foreach (Component c in components) if (c is T) l.Add((T)(object)c);
            if (children)
                foreach (Transform t in trans.children)
                    if (includeInactive || t.gameObject.selfActive) t.gameObject.Add(l, true, includeInactive);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour && Player.Call((MonoBehaviour)c, methodName, value, true)) received = true;
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // Active objects only; "a/b" walks the hierarchy from an object named a.
        public static GameObject Find(string name)
        {
            string[] p = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (GameObject g in Player.objects)
            {
                if (g.name != p[0] || g.IsAsset || !g.activeInHierarchy) continue;
                if (name.StartsWith("/") && g.trans.parent != null) continue;
                if (p.Length == 1) return g;
                Transform t = g.trans.Find(p[1]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
    }
}
