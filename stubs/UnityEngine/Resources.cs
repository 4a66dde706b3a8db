// Stand-in for the Unity 3.x engine's Resources: Resources/<path>.txt is a TextAsset, Resources/<path>.json the fields of a prefab's components.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object asset;
            if (s_loaded.TryGetValue(path, out asset))
                return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (File.Exists(file + ".txt"))
            {
                asset = new TextAsset { text = File.ReadAllText(file + ".txt") };
            }
            else
            {
                // A path with no .txt file gives a game object, which is empty when no .json
                // exists either. Unity returns null for a missing resource.
                GameObject go = new GameObject(Path.GetFileName(path));
                go.MakeAsset();
                if (File.Exists(file + ".json"))
                    using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file + ".json")))
                        foreach (JsonProperty component in doc.RootElement.EnumerateObject())
                            Fill(go.AddComponent(FindType(component.Name)), component.Value);
                asset = go;
            }
            asset.name = Path.GetFileName(path);
            s_loaded[path] = asset;
            return asset;
        }

        static Type FindType(string name)
        {
            foreach (Type t in typeof(Resources).Assembly.GetTypes())
                if (t.Name == name && typeof(Component).IsAssignableFrom(t))
                    return t;
            throw new ArgumentException("no component type " + name);
        }

        static void Fill(Component c, JsonElement fields)
        {
            foreach (JsonProperty p in fields.EnumerateObject())
            {
                FieldInfo f = c.GetType().GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                Type t = f.FieldType;
                object value;
                if (t == typeof(string))
                    value = p.Value.GetString();
                else if (t.IsEnum)
                    value = Enum.Parse(t, p.Value.ToString());
                else
                    value = Convert.ChangeType(p.Value.ToString(), t, System.Globalization.CultureInfo.InvariantCulture);
                f.SetValue(c, value);
            }
        }
    }
}
