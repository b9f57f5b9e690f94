// Stand-in for Unity's Component, Behaviour and MonoBehaviour (messages, coroutines).
using System;
using System.Collections;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public Component GetComponent(string type) { return go.GetComponent(type); }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component[] GetComponents(Type type) { return go.GetComponents(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return go.GetComponentsInChildren(type, includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy && t.GetComponent<T>() != null) return t.GetComponent<T>();
            return default(T);
        }
        public Renderer renderer { get { return go.GetComponent<Renderer>(); } }
        public Camera camera { get { return go.GetComponent<Camera>(); } }
        public Collider collider { get { return go.GetComponent<Collider>(); } }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; if (this is MonoBehaviour) ((MonoBehaviour)this).Refresh(); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, on;

        // Awake when the object first becomes active, then OnEnable/OnDisable as enabled and active change.
        internal void Refresh()
        {
            if (destroyed || go == null) return;
            if (!go.activeInHierarchy) Player.StopCoroutines(this);
            if (!awoken && go.activeInHierarchy && !go.IsAsset)
            {
                awoken = true;
                Player.Call(this, "Awake");
                if (destroyed) return;
            }
            bool want = awoken && isEnabled && go.activeInHierarchy && !go.IsAsset;
            if (want == on) return;
            on = want;
            Player.Call(this, want ? "OnEnable" : "OnDisable");
        }

        /// <summary>
        /// Unlike Unity, which refuses to start a coroutine on an inactive object and logs an
        /// error, this stub starts it and runs it to its first wait whatever the object's state.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(this, routine);
            Player.coroutines.Add(c);
            c.Step();
            return c;
        }
        // Unity 4 stops by name only the coroutines started by name; the game starts none that way.
        public void StopCoroutine(string methodName) { }
        // The game starts no Invoke, so there is nothing to cancel.
        public void CancelInvoke() { }
    }
}
