// Stand-in for UnityEngine.Resources: reads the files of 003_OBTAVEL/Resources, copied beside the
// program. Text files load as TextAsset, sound files as AudioClip and .asset files (JSON naming
// their script) as ScriptableObject; any other asset, such as a prefab, is not there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] text_extensions = { ".txt", ".json", ".xml", ".csv", ".bytes", ".html", ".yaml" };
        static readonly string[] clip_extensions = { ".wav", ".ogg", ".mp3" };
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>The folder that stands for every Resources folder of the project.</summary>
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string dir = Path.GetDirectoryName(Path.Combine(root, path));
            if (!Directory.Exists(dir))
                return null;
            return Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => FromFile(f, systemTypeInstance)).FirstOrDefault(o => o != null);
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(root, path);
            if (!Directory.Exists(dir))
                return new T[0];
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => FromFile(f, typeof(T)) as T).Where(o => o != null).ToArray();
        }

        public static Object GetBuiltinResource(Type type, string path)
        {
            // This makes an empty asset of the given type, named after the path, where Unity
            // returns its real built-in asset.
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = Path.GetFileNameWithoutExtension(path);
            return asset;
        }

        static Object FromFile(string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            Object asset = null;
            if (type.IsAssignableFrom(typeof(TextAsset)) && text_extensions.Contains(ext))
                asset = Cached(file, () => new TextAsset(File.ReadAllText(file)));
            else if (type.IsAssignableFrom(typeof(AudioClip)) && clip_extensions.Contains(ext))
                asset = Cached(file, () => AudioClip.FromFile(file));
            else if (typeof(ScriptableObject).IsAssignableFrom(type) && ext == ".asset")
                asset = Cached(file, () => ReadAsset(file, type));
            if (asset != null)
                asset.name = Path.GetFileNameWithoutExtension(file);
            return asset;
        }

        /// <summary>A ScriptableObject asset: its script's class (m_Script) with the fields the
        /// file gives, written as JSON.</summary>
        static Object ReadAsset(string file, Type requested)
        {
            string json = File.ReadAllText(file);
            string script;
            using (var doc = System.Text.Json.JsonDocument.Parse(json))
                script = doc.RootElement.GetProperty("m_Script").GetString();
            var type = requested.Assembly.GetType(script) ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(script)).FirstOrDefault(t => t != null);
            if (type == null || !requested.IsAssignableFrom(type))
                return null;
            var asset = ScriptableObject.CreateInstance(type);
            JsonUtility.FromJsonOverwrite(json, asset);
            return asset;
        }

        static Object Cached(string file, Func<Object> make)
        {
            if (!loaded.TryGetValue(file, out var asset) || !asset)
                loaded[file] = asset = make();
            return asset;
        }
    }

    public class TextAsset : Object
    {
        readonly string content;

        public TextAsset() : this(string.Empty) { }

        public TextAsset(string text) { content = text; }

        public string text { get { return content; } }
    }
}
