// Stand-in for the Unity engine's logging, attributes, renderers, audio and resource loading: the
// members this game calls. Nothing is drawn; the audio sources print the clip they play.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public enum LogType { Log }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogException(Exception exception) { Console.WriteLine($"{exception.GetType().Name}: {exception.Message}"); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public enum RuntimeInitializeLoadType { AfterSceneLoad }

    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { this.loadType = loadType; }

        public RuntimeInitializeLoadType loadType { get; }
    }

    public class Sprite : Object { }

    public class Texture2D : Object { }

    /// <summary>
    /// The stand-in draws nothing, so nothing reads a material's values.
    /// </summary>
    public class Material : Object
    {
        public void SetFloat(string name, float value) { }

        public void SetTexture(string name, Texture2D value) { }
    }

    public class SpriteRenderer : Component
    {
        private Material _material;

        public Sprite sprite { get; set; }
        public int sortingOrder { get; set; }

        /// <summary>
        /// This renderer's own material, made on first use.
        /// </summary>
        public Material material => _material ??= new Material();
    }

    public class Animator : Component
    {
        /// <summary>
        /// The stand-in draws nothing, so there is no state to play.
        /// </summary>
        public void Play(string stateName) { }
    }

    public class AudioClip : Object { }

    /// <summary>
    /// The stand-in's speaker is the console: each play prints a line that names the clip.
    /// </summary>
    public class AudioSource : Component
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }

        public void Play() { Debug.Log($"[audio] {clip.name}{(loop ? " (loop)" : "")}"); }

        public void PlayOneShot(AudioClip oneShot) { Debug.Log($"[audio] {oneShot.name}"); }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; }
    }

    public static class Resources
    {
        /// <summary>
        /// Reads a text asset from the Resources folder beside the program; the path has no extension.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            string file = Directory.EnumerateFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault();
            return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } as T;
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true }); }
    }
}
