/*
 * Groups a loaded AssetBundle with a ResourceManager callback and a function name.
 */
using UnityEngine;

namespace FennoDex.Resource
{
    internal class BundleItem
    {
        internal AssetBundle ab;
        internal ResourceManager.Callback callback;
        internal string func;
    }
}
