// Stand-in for Unity's Resources folder, assets and audio (Resources, TextAsset, AudioClip,
// AudioSource, WWW, AssetBundle). Prefabs are plain-text .prefab files (see the design), clips
// are .wav files whose length comes from their header; nothing is rendered or heard.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path) => Load(path, typeof(GameObject)) ?? Load(path, typeof(AudioClip)) ?? Load(path, typeof(TextAsset));

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path, Type type)
        {
            // Only .prefab, .wav and .txt files are found here; Unity also loads other files, such
            // as .json or .bytes text assets and .mp3 or .ogg clips.
            string ext = type == typeof(GameObject) ? ".prefab" : type == typeof(AudioClip) ? ".wav" : ".txt";
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", (path ?? "") + ext);
            if (path == null || !File.Exists(file)) return null;
            if (loaded.TryGetValue(file, out var asset)) return asset;
            string name = Path.GetFileName(path);
            if (type == typeof(AudioClip)) asset = new AudioClip { name = name, length = WavLength(File.ReadAllBytes(file)) };
            else if (type == typeof(TextAsset)) asset = new TextAsset { name = name, text = File.ReadAllText(file) };
            else asset = ParsePrefab(name, File.ReadAllLines(file));
            return loaded[file] = asset;
        }

        static float WavLength(byte[] wav)
        {
            int byteRate = 0;
            for (int i = 12; i + 8 <= wav.Length; i += 8 + BitConverter.ToInt32(wav, i + 4))
            {
                string chunk = System.Text.Encoding.ASCII.GetString(wav, i, 4);
                if (chunk == "fmt ") byteRate = BitConverter.ToInt32(wav, i + 16);
                if (chunk == "data") return BitConverter.ToInt32(wav, i + 4) / (float)byteRate;
            }
            return 0f;
        }

        static GameObject ParsePrefab(string name, string[] lines)
        {
            var rows = lines.Where(l => l.Trim().Length > 0)
                .Select(l => Regex.Matches(l, "\\S*\"[^\"]*\"|\\S+").Select(m => m.Value).ToArray()).ToList();
            GameObject root = null;
            Engine.loadingAsset = true;
            try
            {
                foreach (var row in rows)
                {
                    string path = row[0].TrimStart('-');
                    var go = new GameObject(path == "." ? name : path.Split('/').Last()) { activeSelf = !row[0].StartsWith("-") };
                    if (path == ".") root = go;
                    else go.transform.SetParent(path.Contains('/') ? root.transform.Find(path.Substring(0, path.LastIndexOf('/'))) : root.transform);
                    foreach (var item in row.Skip(1).Where(i => !i.Contains('='))) Components(go, item);
                }
                foreach (var row in rows)
                {
                    string path = row[0].TrimStart('-');
                    var go = path == "." ? root : root.transform.Find(path).gameObject;
                    Component target = null;
                    foreach (var item in row.Skip(1))
                    {
                        int eq = item.IndexOf('=');
                        if (eq < 0)
                        {
                            target = Components(go, item);
                            continue;
                        }
                        string member = item.Substring(0, eq);
                        var field = target.GetType().GetField(member);
                        var property = target.GetType().GetProperty(member);
                        var type = field?.FieldType ?? property.PropertyType;
                        object value = Value(root, type, item.Substring(eq + 1).Trim('"'));
                        if (field != null) field.SetValue(target, value);
                        else property.SetValue(target, value);
                    }
                }
            }
            finally
            {
                Engine.loadingAsset = false;
            }
            return root;
        }

        /// <summary>The named component of the object, added the first time the file names it.</summary>
        static Component Components(GameObject go, string typeName)
        {
            var type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types)
                .First(t => t.Name == typeName && typeof(Component).IsAssignableFrom(t));
            return go.GetComponent(type) ?? go.AddComponent(type);
        }

        static IEnumerable<Type> Types(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        static object Value(GameObject root, Type type, string text)
        {
            if (type.IsArray)
            {
                var parts = text.Split(',');
                var array = Array.CreateInstance(type.GetElementType(), parts.Length);
                for (int i = 0; i < parts.Length; i++) array.SetValue(Value(root, type.GetElementType(), parts[i]), i);
                return array;
            }
            if (text.StartsWith("@"))
            {
                var go = text == "@." ? root : root.transform.Find(text.Substring(1)).gameObject;
                return type == typeof(GameObject) ? go : go.GetComponent(type);
            }
            if (type.IsEnum) return Enum.Parse(type, text);
            if (type == typeof(Color))
            {
                var c = text.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                return new Color(c[0], c[1], c[2], c[3]);
            }
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    /// <summary>Plays nothing aloud: prints what it plays and stops, and keeps time as frames pass.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake;
        public float time;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            time = 0f;
            isPlaying = clip;
            if (isPlaying) Debug.Log("AudioSource: plays " + clip.name);
        }

        public void Stop()
        {
            if (isPlaying) Debug.Log("AudioSource: stops " + clip.name);
            isPlaying = false;
            time = 0f;
        }

        private void Update()
        {
            if (!isPlaying) return;
            time += Time.deltaTime;
            if (!clip || time >= clip.length)
            {
                Debug.Log("AudioSource: " + (clip ? clip.name : "clip") + " ends");
                isPlaying = false;
                time = 0f;
            }
        }
    }

    public class AssetBundle : Object
    {
        /// <summary>
        /// Always null here, since nothing sets it, while Unity's gives the bundle's main asset.
        /// </summary>
        public Object mainAsset { get; }

        /// <summary>
        /// Empty here, so nothing is freed, while Unity unloads the bundle and, when the argument
        /// is true, the objects loaded from it.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }

    /// <summary>No download is made here: the bundle stays empty.</summary>
    public class WWW
    {
        public WWW(string url)
        {
        }

        /// <summary>
        /// Always null here, since nothing sets it, while Unity's gives the bundle that was
        /// downloaded.
        /// </summary>
        public AssetBundle assetBundle { get; }
    }
}
