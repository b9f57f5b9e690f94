// Stand-in for Unity's Object: null semantics after Destroy, Instantiate, Destroy, DontDestroyOnLoad.
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Object
    {
        string objName;
        internal bool destroyed;
        internal bool dontDestroy;

        public virtual string name { get { return objName; } set { objName = value; } }
        public HideFlags hideFlags { get; set; }

        // Unity: a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>
        /// This is a runtime hash code, so two live objects can share an ID here, while Unity gives
        /// each object its own ID.
        /// </summary>
        public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        internal Object Copy() { return (Object)MemberwiseClone(); }

        public static Object Instantiate(Object original) { return Cloner.Clone(original); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object o = Cloner.Clone(original);
            Transform t = o is GameObject ? ((GameObject)o).transform : o is Component ? ((Component)o).transform : null;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return o;
        }

        // Unity destroys at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (obj != null && !Player.destroyQueue.Contains(obj)) Player.destroyQueue.Add(obj);
        }
        public static void DestroyImmediate(Object obj) { Player.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target is Component ? ((Component)target).gameObject : target as GameObject;
            if (g != null) g.transform.root.gameObject.dontDestroy = true;
        }
    }

    public enum HideFlags { None = 0, DontSave = 4, NotEditable = 8 }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum Space { World, Self }
}
