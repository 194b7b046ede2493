// Stand-in for UnityEngine.Resources: blank placeholder files under a Resources folder become assets of the asked type.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        static readonly string[] s_TextExtensions = { ".txt", ".csv", ".tsv", ".json", ".xml", ".bytes", ".html", ".htm", ".yaml" };

        // UNITY_RESOURCES_PATH, else the Resources folder next to the first Game.sln above the current or the program's folder.
        static string Root()
        {
            string env = Environment.GetEnvironmentVariable("UNITY_RESOURCES_PATH");
            if (!string.IsNullOrEmpty(env)) return env;
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                {
                    if (File.Exists(Path.Combine(d.FullName, "Game.sln"))) return Path.Combine(d.FullName, "Resources");
                }
            }
            return null;
        }

        static List<string> Files(string folder)
        {
            List<string> files = new List<string>();
            string root = Root();
            if (root == null || !Directory.Exists(root)) return files;
            string dir = Path.Combine(root, folder ?? "");
            if (!Directory.Exists(dir)) return files;
            foreach (string f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
            {
                if (!f.EndsWith(".meta")) files.Add(f);
            }
            files.Sort(StringComparer.Ordinal);
            return files;
        }

        static string Key(string file)
        {
            string rel = Path.GetRelativePath(Root(), file).Replace('\\', '/');
            string ext = Path.GetExtension(rel);
            return ext.Length > 0 ? rel.Substring(0, rel.Length - ext.Length) : rel;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            path = path.Replace('\\', '/').Trim('/');
            string match = null;
            foreach (string f in Files(Path.GetDirectoryName(path)))
            {
                string key = Key(f);
                if (key == path) return Make(f, systemTypeInstance);
                if (match == null && string.Equals(key, path, StringComparison.OrdinalIgnoreCase)) match = f;
            }
            return match == null ? null : Make(match, systemTypeInstance);
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> list = new List<T>();
            foreach (string f in Files(path))
            {
                T asset = Make(f, typeof(T)) as T;
                if (asset != null) list.Add(asset);
            }
            return list.ToArray();
        }

        static Object Make(string file, Type type)
        {
            // Whether a file loads as text is decided only by its extension, whereas Unity goes by
            // the type the asset was imported as.
            bool text = Array.IndexOf(s_TextExtensions, Path.GetExtension(file).ToLowerInvariant()) >= 0;
            if (type == typeof(Object)) type = text ? typeof(TextAsset) : typeof(GameObject);
            string cacheKey = file + "|" + type.FullName;
            Object asset;
            if (s_Cache.TryGetValue(cacheKey, out asset) && !Object.IsNull(asset)) return asset;
            string name = Path.GetFileNameWithoutExtension(file);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = new GameObject(name, true);
                asset = type == typeof(GameObject) ? go : go.AddComponent(type);
            }
            else if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type))
            {
                return null;
            }
            else
            {
                asset = (Object)Activator.CreateInstance(type, true);
                asset.m_Name = name;
                TextAsset ta = asset as TextAsset;
                if (ta != null) ta.m_Text = File.ReadAllText(file);
            }
            s_Cache[cacheKey] = asset;
            return asset;
        }
    }
}
