// Stand-in for the game engine's assets and parts (ScriptableObject, TextAsset, Resources, Camera,
// AudioSource, Animator, renderers, coroutine yields): headless, written from the game's own calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
    public class ScriptableObject : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Font : Object
    {
        public Font(string name) { this.name = name; }
        /// <summary>A font drawn from the system's font of that name (headless: the name alone).</summary>
        public static Font CreateDynamicFontFromOSFont(string fontname, int size) => new Font(fontname);
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string menuName;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DefaultExecutionOrder : Attribute
    {
        public DefaultExecutionOrder(int order) { this.order = order; }
        public int order { get; }
    }

    /// <summary>
    /// Assets the host registers, then the files in Resources/ beside the program: path.json filled
    /// into a ScriptableObject, path.txt as a TextAsset. A missing asset gives null.
    /// </summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            if (assets.TryGetValue(path, out Object asset)) return asset as T;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (typeof(T) == typeof(TextAsset)) return File.Exists(file + ".txt") ? new TextAsset(File.ReadAllText(file + ".txt")) as T : null;
            if (!File.Exists(file + ".json")) return null;
            var loaded = (T)JsonConvert.DeserializeObject(File.ReadAllText(file + ".json"), typeof(T));
            loaded.name = Path.GetFileName(path);
            return loaded;
        }

        public static T[] LoadAll<T>(string folder) where T : Object
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", folder);
            IEnumerable<string> files = Directory.Exists(dir) ? Directory.GetFiles(dir, "*.json").Select(f => folder + "/" + Path.GetFileNameWithoutExtension(f)) : Enumerable.Empty<string>();
            return assets.Keys.Where(k => k.StartsWith(folder + "/")).Concat(files).Select(Load<T>).Where(a => a != null).ToArray();
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The first camera of an active object.</summary>
        public static Camera main => Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Camera>()).FirstOrDefault();

        /// <summary>Orthographic: the screen centre maps to the camera position, orthographicSize is half the view height.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }
    }

    /// <summary>No sound is made: it only records what plays.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        // Runtime state: a copy made by Instantiate starts with no trigger set.
        [NonSerialized] readonly HashSet<string> triggers = new HashSet<string>();
        public void SetTrigger(string name) => triggers.Add(name);
        public bool GetBool(string name) => triggers.Contains(name);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer { }

    public class TrailRenderer : Renderer
    {
        public void Clear() { }
    }

    public class Collider2D : Behaviour { }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class YieldInstruction
    {
        internal virtual bool keepWaiting => false;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        readonly float end;
        public WaitForSeconds(float seconds) { end = Time.time + seconds; }
        internal override bool keepWaiting => Time.time < end;
    }

    public sealed class WaitUntil : YieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        internal override bool keepWaiting => !predicate();
    }

    /// <summary>A routine run in the host's frames: yield null or 0 waits a frame.</summary>
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal int frame;

        internal void Next()
        {
            if (routine.MoveNext()) wait = routine.Current;
            else Stop();
        }

        internal void Stop() => Host.routines.Remove(this);
    }
}
