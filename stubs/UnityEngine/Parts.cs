// Stand-in for the Unity engine's assets and parts (textures, materials, renderers, camera,
// animator, audio, UI, WWW file loading, Android calls, NavMesh agent). Nothing is drawn or heard:
// each keeps what it was given so that it can be read back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Audio;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        int Index(int x, int y)
        {
            x = Math.Max(0, Math.Min(width - 1, x));
            y = Math.Max(0, Math.Min(height - 1, y));
            return y * width + x;
        }

        public Color GetPixel(int x, int y) { return pixels[Index(x, y)]; }
        public void SetPixel(int x, int y, Color color) { pixels[Index(x, y)] = Clamp(color); }
        public Color[] GetPixels() { return (Color[])pixels.Clone(); }
        public void SetPixels(Color[] colors) { pixels = colors.Select(Clamp).ToArray(); }
        /// <summary>
        /// Does nothing: set pixels can be read back at once, with or without Apply.
        /// </summary>
        public void Apply() { }
        static Color Clamp(Color c) { return new Color(Mathf.Clamp01(c.r), Mathf.Clamp01(c.g), Mathf.Clamp01(c.b), Mathf.Clamp01(c.a)); }
    }

    public class Sprite : Object { }

    public class Mesh : Object { }

    public class Shader : Object
    {
        /// <summary>
        /// Every name gives a shader, while Unity's Find gives null for a name it doesn't know.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material(Shader shader) { name = shader.name; }

        public Material(Material source)
        {
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
            textures = new Dictionary<string, Texture>(source.textures);
        }

        public void SetColor(string property, Color c) { colors[property] = c; }
        public Color GetColor(string property) { Color c; return colors.TryGetValue(property, out c) ? c : new Color(0, 0, 0, 0); }
        public void SetFloat(string property, float v) { floats[property] = v; }
        public float GetFloat(string property) { float v; return floats.TryGetValue(property, out v) ? v : 0; }
        public void SetTexture(string property, Texture t) { textures[property] = t; }
        public Texture GetTexture(string property) { Texture t; return textures.TryGetValue(property, out t) ? t : null; }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
    }

    public class Renderer : Component
    {
        public Material material;
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer { }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Camera : Behaviour
    {
        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return EngineHost.FindAll<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera"); }
        }
    }

    /// <summary>Keeps the bools and triggers it was set; GetBool reads them back.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> values = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { values[name] = value; }
        /// <summary>
        /// A trigger is kept as a bool that stays true, while Unity resets a trigger once a
        /// transition uses it.
        /// </summary>
        public void SetTrigger(string name) { values[name] = true; }
        public bool GetBool(string name) { bool v; return values.TryGetValue(name, out v) && v; }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class AudioClip : Object
    {
        public float length;
        public bool isReadyToPlay = true;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>Plays nothing aloud: its time runs with game time while it plays, until the clip ends.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public AudioMixerGroup outputAudioMixerGroup;
        public float time;
        bool playing;
        public readonly List<AudioClip> oneShots = new List<AudioClip>();

        public bool isPlaying { get { return playing && enabled && gameObject.activeInHierarchy; } }

        public void Play()
        {
            time = 0;
            playing = clip != null;
        }

        public void Stop()
        {
            time = 0;
            playing = false;
        }

        public void Pause() { playing = false; }

        /// <summary>
        /// One-shots are only listed: they don't make isPlaying true or take any time, unlike
        /// Unity.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot) { oneShots.Add(oneShot); }

        internal void Advance(float dt)
        {
            if (!isPlaying)
                return;
            time += dt;
            if (time >= clip.length)
                Stop();
        }
    }

    /// <summary>
    /// Reads a "file:///" address; a WAV file's clip gets its length from the header. Any other
    /// file fails to decode: error is set and its clip never gets ready to play.
    /// </summary>
    public class WWW
    {
        readonly string path;
        public string error;

        public WWW(string url) { path = url.StartsWith("file:///") ? url.Substring("file:///".Length) : url; }

        public AudioClip GetAudioClip(bool threeD)
        {
            byte[] bytes = File.ReadAllBytes(path);
            var clip = new AudioClip { name = Path.GetFileName(path) };
            int byteRate = 0;
            for (int i = 12; i + 8 <= bytes.Length; i += 8 + BitConverter.ToInt32(bytes, i + 4))
            {
                string id = System.Text.Encoding.ASCII.GetString(bytes, i, 4);
                if (id == "fmt ")
                    byteRate = BitConverter.ToInt32(bytes, i + 16);
                else if (id == "data" && byteRate > 0)
                {
                    clip.length = (float)BitConverter.ToInt32(bytes, i + 4) / byteRate;
                    break;
                }
            }
            if (clip.length == 0)
            {
                error = "Cannot decode " + clip.name;
                clip.isReadyToPlay = false;
            }
            return clip;
        }
    }

    /// <summary>No Android here: each call is recorded in calls, and what it returns is a stand-in object.</summary>
    public class AndroidJavaObject
    {
        public static readonly List<string> calls = new List<string>();
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Record("new", args);
        }

        protected void Record(string member, object[] args)
        {
            calls.Add(className + "." + member + "(" + string.Join(", ", args) + ")");
        }

        /// <summary>
        /// For example, GetStatic&lt;AndroidJavaObject&gt;("y") on class "x" records "x.y()" and
        /// returns an object named "x.y", which itself records "x.y.new()"; string gives "x.y", and
        /// any other type its default, such as 0 or false.
        /// </summary>
        protected T Answer<T>(string member)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(className + "." + member);
            return typeof(T) == typeof(string) ? (T)(object)(className + "." + member) : default(T);
        }

        public void Call(string method, params object[] args) { Record(method, args); }
        public T Call<T>(string method, params object[] args) { Record(method, args); return Answer<T>(method); }
        public override string ToString() { return className; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
        public T GetStatic<T>(string field) { Record(field, new object[0]); return Answer<T>(field); }
        public T CallStatic<T>(string method, params object[] args) { Record(method, args); return Answer<T>(method); }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Keeps the values set on it, as an exposed mixer parameter would.</summary>
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        /// <summary>
        /// Any name is accepted and true is returned, while Unity's mixer returns false for a
        /// parameter that is not exposed.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
    }

    public class AudioMixerGroup : Object { }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;
        public bool hasPath;
        /// <summary>
        /// No path is computed and the agent never moves; hasPath stays true.
        /// </summary>
        public bool SetDestination(Vector3 target) { destination = target; hasPath = true; return true; }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent<T>
    {
        readonly List<Action<T>> listeners = new List<Action<T>>();
        public void AddListener(Action<T> call) { listeners.Add(call); }
        public void Invoke(T arg) { foreach (Action<T> call in listeners.ToList()) call(arg); }

        /// <summary>Sets the field and calls the listeners, only when the value changes.</summary>
        internal void Change(ref T field, T value)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            field = value;
            Invoke(value);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    /// <summary>A value change calls onValueChanged, as dragging the slider does.</summary>
    public class Slider : Behaviour
    {
        float current;
        public Events.UnityEvent<float> onValueChanged = new Events.UnityEvent<float>();

        public float value
        {
            get { return current; }
            // The value is not clamped, unlike Unity's slider, which keeps it between minValue and
            // maxValue.
            set { onValueChanged.Change(ref current, value); }
        }
    }

    /// <summary>Typing calls onValueChanged; ending the edit calls onEndEdit.</summary>
    public class InputField : Behaviour
    {
        string current = "";
        public bool isFocused;
        public Events.UnityEvent<string> onValueChanged = new Events.UnityEvent<string>();
        /// <summary>
        /// No member here calls onEndEdit; only a direct Invoke fires it.
        /// </summary>
        public Events.UnityEvent<string> onEndEdit = new Events.UnityEvent<string>();

        public string text
        {
            get { return current; }
            set { onValueChanged.Change(ref current, value); }
        }

        public void ActivateInputField() { isFocused = true; }
    }
}
