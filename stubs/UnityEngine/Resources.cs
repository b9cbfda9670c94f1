// Stand-in for the Unity engine's Resources: returns the assets the host registered under a path
// (EngineHost.RegisterResource). A TextAsset asked for by name with nothing registered is read from
// the file <EngineHost.ResourcesFolder>/<name>.json, .txt or the exact name.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly List<KeyValuePair<string, Object>> s_Assets = new List<KeyValuePair<string, Object>>();

        internal static void Register(string path, Object asset)
        {
            int i = s_Assets.FindIndex(p => p.Key == path);
            if (i >= 0) s_Assets[i] = new KeyValuePair<string, Object>(path, asset);
            else s_Assets.Add(new KeyValuePair<string, Object>(path, asset));
        }

        internal static void Clear() => s_Assets.Clear();

        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type systemTypeInstance)
        {
            foreach (var p in s_Assets)
                if (p.Key == path && p.Value != null && systemTypeInstance.IsInstanceOfType(p.Value)) return p.Value;
            if (systemTypeInstance == typeof(TextAsset))
            {
                foreach (string file in new[] { path + ".json", path + ".txt", path })
                {
                    string full = Path.Combine(EngineHost.ResourcesFolder, file);
                    if (File.Exists(full)) return new TextAsset(File.ReadAllText(full)) { name = Path.GetFileName(path) };
                }
            }
            return null;
        }

        /// <summary>Every asset registered directly in that folder that is a T, in registration order.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var list = new List<T>();
            string prefix = path.TrimEnd('/') + "/";
            foreach (var p in s_Assets)
                if (p.Key.StartsWith(prefix) && p.Key.IndexOf('/', prefix.Length) < 0 && p.Value is T t && t != null) list.Add(t);
            return list.ToArray();
        }
    }
}
