using UnityEngine;

namespace FennoDex.Util
{
    public static class GameObjectExtension
    {
        /// <summary>
        /// LuaUtil.initGameObject as an extension: parents obj under parent with an identity local
        /// transform, renaming it when name is given.
        /// </summary>
        public static void initGameObject(this GameObject obj, Transform parent, string name = null)
        {
            LuaUtil.initGameObject(obj, parent, name);
        }
    }
}
