// Stand-in for Unity's AssetBundle and Resources: an asset asked for by name is a blank placeholder
// (or the object the host made with Player.Asset); and for Texture, Texture2D, RenderTexture, Material,
// Shader and AudioClip, which keep the values set on them.
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
        {
            return new AssetBundleCreateRequest { assetBundle = new AssetBundle(), isDone = true };
        }
        public bool Contains(string name) { return true; }
        public Object Load(string name) { return Resources.Load(name); }
        public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public static class Resources
    {
        // The host's object of that name, or an empty GameObject of that name out of the scene.
        public static Object Load(string path)
        {
            string name = Path.GetFileName(path);
            return Player.FindAsset(name) ?? Player.Asset(name);
        }
        public static Object LoadAssetAtPath(string assetPath, System.Type type)
        {
            string name = Path.GetFileName(assetPath);
            if (name.EndsWith(".txt")) name = name.Substring(0, name.Length - 4);
            return Load(Path.GetFileNameWithoutExtension(name));
        }
        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
    }
}
