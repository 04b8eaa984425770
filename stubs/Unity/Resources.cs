// Stand-in for the Unity engine (Resources, TextAsset, Sprite, AssetBundle): text assets are read
// from the Resources folder shipped beside the game; every other asset (prefab, sprite, clip,
// effect, asset-bundle entry) is art or scene data that is not here and comes back as a blank
// placeholder named after its path.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text = "";
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public static class Resources
    {
        private static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>The folder of shipped data: Resources beside the game's assembly.</summary>
        public static string Folder
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        internal static void ClearCache()
        {
            prefabs.Clear();
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type type)
        {
            if (type == typeof(TextAsset))
                return LoadText(path);
            if (type == typeof(Sprite) || type == typeof(AudioClip) || type == typeof(Texture) || type == typeof(Texture2D))
            {
                Object o = (Object)Activator.CreateInstance(type);
                o.name = path;
                return o;
            }
            if (type == typeof(Object) && File.Exists(TextPath(path)))
                return LoadText(path);
            GameObject go;
            if (!prefabs.TryGetValue(path, out go) || go == null)
            {
                // A path with no asset still gives a blank placeholder, cached per path; Unity's
                // Resources.Load returns null.
                go = EngineHost.Placeholder(path.Substring(path.LastIndexOf('/') + 1));
                prefabs[path] = go;
                if (EngineHost.prefabLoader != null)
                    EngineHost.prefabLoader(path, go);
            }
            if (typeof(Component).IsAssignableFrom(type))
                return go.GetComponent(type);
            return go;
        }

        private static string TextPath(string path)
        {
            string dir = Path.GetDirectoryName(Path.Combine(Folder, path));
            string name = Path.GetFileName(path);
            if (!Directory.Exists(dir))
                return "";
            foreach (string f in Directory.GetFiles(dir))
                if (Path.GetFileNameWithoutExtension(f) == name)
                    return f;
            return "";
        }

        private static TextAsset LoadText(string path)
        {
            string file = TextPath(path);
            if (file.Length == 0)
                return null;
            TextAsset asset = new TextAsset();
            asset.name = Path.GetFileName(path);
            asset.text = File.ReadAllText(file);
            return asset;
        }
    }

    public class AssetBundle : Object
    {
        public static AssetBundle LoadFromFile(string path)
        {
            // No file is opened, so any path gives a bundle; Unity returns null when the file
            // cannot be loaded.
            AssetBundle bundle = new AssetBundle();
            bundle.name = Path.GetFileName(path);
            return bundle;
        }

        public Object LoadAsset(string name, Type type)
        {
            // Looks the asset up in Resources under a folder named after the bundle file, not
            // inside any bundle.
            return Resources.Load(bundleName + "/" + System.IO.Path.GetFileNameWithoutExtension(name), type);
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return (T)LoadAsset(name, typeof(T));
        }

        private string bundleName
        {
            get { return name; }
        }
    }
}
