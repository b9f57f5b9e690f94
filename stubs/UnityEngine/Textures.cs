// Stand-in for Unity's Texture, Texture2D, RenderTexture, Material and Shader: they keep the values set on them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        byte[] data;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        // Keeps the bytes; a PNG gives its size, as Unity resizes the texture to the image.
        public bool LoadImage(byte[] data)
        {
            this.data = data;
            // Reads only a PNG header's size and never decodes pixels; a JPG, which Unity also
            // loads, gives false here.
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }
    }

    public enum RenderTextureFormat { ARGB32 = 0 }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format = RenderTextureFormat.ARGB32)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Shader : Object
    {
        static readonly List<string> ids = new List<string>();
        /// <summary>
        /// Any name gives a new Shader here; Unity returns null for one it can't find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
        public static int PropertyToID(string name)
        {
            if (!ids.Contains(name)) ids.Add(name);
            return ids.IndexOf(name);
        }
    }

    public class Material : Object
    {
        Dictionary<object, object> properties = new Dictionary<object, object>();
        public Shader shader;
        public Material(Material source) { CopyPropertiesFromMaterial(source); shader = source.shader; name = source.name; }
        public void CopyPropertiesFromMaterial(Material mat) { properties = new Dictionary<object, object>(mat.properties); }
        public void SetTexture(string propertyName, Texture texture) { properties[propertyName] = texture; }
        public void SetVector(int nameID, Vector4 vector) { properties[nameID] = vector; }
    }
}
