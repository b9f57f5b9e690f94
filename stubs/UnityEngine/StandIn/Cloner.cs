// Not Unity API: the deep copy behind Object.Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine.StandIn
{
    internal static class Cloner
    {
        static readonly object Keep = new object();
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // Copies the hierarchy with its components and their fields; references into the copied
        // hierarchy point at the copy. The copy is a root and gets Awake/OnEnable when active.
        internal static Object Clone(Object original)
        {
            GameObject src = original is Component ? ((Component)original).gameObject : original as GameObject;
            if (src == null)
            {
                Object o = original.Copy();
                o.destroyed = false;
                o.name = original.name + "(Clone)";
                return o;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> comps = new List<Component>();
            GameObject root = Create(src, null, map, comps);
            root.name = src.name + "(Clone)";
            foreach (Component c in comps) CopyFields(c, map[c], c.GetType(), map);
            root.Refresh();
            return (Object)map[original];
        }

        static GameObject Create(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> comps)
        {
            GameObject g = new GameObject(src.name);
            map[src] = g;
            g.tag = src.tag;
            g.layer = src.layer;
            g.SetActiveRaw(src.activeSelf);
            Transform t = g.transform, st = src.transform;
            map[st] = t;
            t.SetParentRaw(parent);
            t.lp = st.lp;
            t.lr = st.lr;
            t.ls = st.ls;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                map[c] = n;
                comps.Add(c);
                if (c is Behaviour) ((Behaviour)n).isEnabled = ((Behaviour)c).isEnabled;
                g.Attach(n);
            }
            foreach (Transform child in st.children) Create(child.gameObject, t, map, comps);
            return g;
        }

        // The fields declared below the engine's base classes, public and private.
        static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map)
        {
            // Unity's Instantiate copies only the fields it serializes, which are public ones and
            // those marked SerializeField. This copies private fields as well, skipping only
            // NonSerialized and const ones.
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsLiteral) continue;
                    object v = Map(f.GetValue(src), map);
                    if (v != Keep) f.SetValue(dst, v);
                }
        }

        // Objects in the copied hierarchy map to their copies; arrays, lists, dictionaries and the game's
        // [Serializable] objects are copied; other objects (delegates, helpers) are not, as Unity does not serialize them.
        static object Map(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            object c;
            if (map.TryGetValue(v, out c)) return c;
            if (v is Object) return v;
            if (v is Array)
            {
                Array a = (Array)((Array)v).Clone();
                map[v] = a;
                if (a.Rank == 1)
                    for (int i = 0; i < a.Length; i++)
                    {
                        object e = Map(a.GetValue(i), map);
                        if (e != Keep) a.SetValue(e, i);
                    }
                return a;
            }
            if (v is Delegate) return Keep;
            bool ctor = t.GetConstructor(Type.EmptyTypes) != null;
            if (v is IList && ctor)
            {
                IList l = (IList)Activator.CreateInstance(t);
                map[v] = l;
                foreach (object e in (IList)v) { object m = Map(e, map); l.Add(m == Keep ? e : m); }
                return l;
            }
            // Unity does not serialize dictionaries, so its clone keeps whatever the new object
            // was constructed with; here the dictionary and its contents are copied into the
            // clone.
            if (v is IDictionary && ctor)
            {
                IDictionary d = (IDictionary)Activator.CreateInstance(t);
                map[v] = d;
                foreach (DictionaryEntry e in (IDictionary)v)
                {
                    object k = Map(e.Key, map), m = Map(e.Value, map);
                    d[k == Keep ? e.Key : k] = m == Keep ? e.Value : m;
                }
                return d;
            }
            if (!t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == typeof(object).Assembly) return Keep;
            object n = RuntimeHelpers.GetUninitializedObject(t);
            map[v] = n;
            CopyFields(v, n, t, map);
            return n;
        }
    }
}
