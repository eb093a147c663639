// Stand-in for Unity's asset types (AssetBundle, Texture2D, Sprite, AudioClip, Material, Mesh and
// the renderers). AssetBundle reads the plug-in's placeholder bundle, a plain text file with one
// asset a line:
//   Texture2D <name>                                   a blank 1x1 texture
//   GameObject <name> <Component>... [> <child> <Component>...]...
// Each "> child" starts a child object of the asset's root. Component names are the simple names
// of the stand-in types. The objects it makes are assets: they are never awoken or updated.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        readonly Dictionary<string, string[]> entries = new Dictionary<string, string[]>();
        readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static AssetBundle LoadFromStream(Stream stream)
        {
            var bundle = new AssetBundle();
            using var reader = new StreamReader(stream);
            for (var line = reader.ReadLine(); line != null; line = reader.ReadLine())
            {
                var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length >= 2 && !words[0].StartsWith("#")) bundle.entries[words[1]] = words;
            }
            return bundle;
        }

        /// <summary>The same name gives the same object each time; an unknown name gives null.</summary>
        public Object LoadAsset(string name)
        {
            if (!loaded.TryGetValue(name, out var asset) && entries.TryGetValue(name, out var words))
                loaded[name] = asset = words[0] == "Texture2D" ? new Texture2D(1, 1) { name = name } : Build(words);
            return asset;
        }

        public T LoadAsset<T>(string name) where T : Object => LoadAsset(name) as T;

        static GameObject Build(string[] words)
        {
            var root = new GameObject(words[1]) { isAsset = true };
            var current = root;
            for (int i = 2; i < words.Length; i++)
            {
                if (words[i] == ">")
                {
                    current = new GameObject(words[++i]) { isAsset = true };
                    current.transform.SetParent(root.transform, false);
                }
                else current.AddComponent(typeof(AssetBundle).Assembly.GetTypes().Single(t => t.Name == words[i]));
            }
            return root;
        }
    }

    public enum FilterMode { Point, Bilinear, Trilinear }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public int width { get; }
        public int height { get; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture.name };
    }

    public class AudioClip : Object { }
    public class Material : Object { }
    public class Mesh : Object { }

    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class Renderer : Component { }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
}
