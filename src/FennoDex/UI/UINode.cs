using UnityEngine;
using FennoDex.Resource;
using FennoDex.Util;

namespace FennoDex.UI
{
    /// <summary>
    /// Places UI prefabs from a bundle; uiCamera is the UI camera, set by UIManager.
    /// </summary>
    public static class UINode
    {
        public static Camera uiCamera;

        /// <summary>
        /// An instance of bundle/prefab under parent, named prefab; null when the bundle has no such prefab.
        /// </summary>
        public static GameObject create(string bundle, string prefab, Transform parent)
        {
            Object asset = ResourceManager.Instance.loadFromBundle(bundle, prefab);
            if (asset == null)
            {
                return null;
            }
            GameObject go = Object.Instantiate(asset) as GameObject;
            LuaUtil.initGameObject(go, parent, prefab);
            return go;
        }
    }
}
