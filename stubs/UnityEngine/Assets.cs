// Stand-in for UnityEngine's Resources, AssetBundle and TextAsset (Unity isn't available here).
// The art is missing, so loads hand out blank placeholders of the asked type, named by their path;
// a TextAsset reads its data file from the output's Resources/ folder when there is one.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset() : this(new byte[0]) { }
        TextAsset(byte[] data) { this.data = data; }

        public string text => System.Text.Encoding.UTF8.GetString(data);

        internal static TextAsset FromFile(string file) => new TextAsset(File.ReadAllBytes(file));
    }

    internal static class Placeholders
    {
        internal static Object Make(Type type, string name, string resourcePath)
        {
            Object o;
            if (type == typeof(TextAsset) && resourcePath != null && FindResourceFile(resourcePath) is string file)
                o = TextAsset.FromFile(file);
            else if (typeof(ScriptableObject).IsAssignableFrom(type))
                o = ScriptableObject.CreateInstance(type);
            else if (typeof(GameObject) == type || typeof(Component).IsAssignableFrom(type))
            {
                var prefab = new GameObject(name, typeof(Transform), false);
                if (type == typeof(GameObject)) return prefab;
                var c = (Component)Activator.CreateInstance(type, true);
                prefab.Attach(c);
                return c;
            }
            else
                o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        static string FindResourceFile(string path)
        {
            foreach (string ext in new[] { ".json", ".txt", ".bytes" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file)) return file;
            }
            return null;
        }
    }

    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        public static T Load<T>(string path) where T : Object
        {
            // Every path gives a cached placeholder here, where Unity returns null for a path with
            // no asset.
            if (!loaded.TryGetValue((path, typeof(T)), out Object o) || o == null)
                loaded[(path, typeof(T))] = o = Placeholders.Make(typeof(T), path, path);
            return (T)o;
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public class AssetBundle : Object
    {
        readonly Dictionary<(string, Type), Object> assets = new Dictionary<(string, Type), Object>();
        bool unloaded;

        public static AssetBundle LoadFromFile(string path)
        {
            // The file is never read; Unity returns null when the bundle can't be loaded.
            return new AssetBundle { name = Path.GetFileName(path) };
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            var request = new AssetBundleCreateRequest { assetBundle = LoadFromFile(path) };
            // The request is completed before it is returned, where Unity's may still be loading
            // then.
            request.Complete();
            return request;
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            if (unloaded) return null;
            if (!assets.TryGetValue((name, typeof(T)), out Object o) || o == null)
                assets[(name, typeof(T))] = o = Placeholders.Make(typeof(T), name, null);
            return (T)o;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            unloaded = true;
            if (unloadAllLoadedObjects)
                foreach (Object o in assets.Values) DestroyImmediate(o);
            assets.Clear();
        }
    }
}
