// Stand-in for the Unity engine (UnityEngine), which is not rebuilt: only the members that the game
// scripts call. Scenes are not loaded, nothing is rendered or played: what the engine would show is
// one Debug.Log line on standard output. Engine.Step, which the host calls, runs one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Takes the object, and a GameObject's components, out of the frames.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject) {
                gameObject.components.ForEach(x => x.destroyed = true);
            }
        }

        /// <summary>
        /// No scene is ever unloaded here, so every object already lives on.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Stands for the scene's wiring: each empty [SerializeField] field whose type is a component
        /// gets that component, added to this GameObject. Then Awake runs, as it does in Unity.
        /// </summary>
        public Component AddComponent(Type type)
        {
            // As in Unity, the base class MonoBehaviour itself can't be added.
            if (type == typeof(MonoBehaviour)) {
                Debug.LogError("Can't add a MonoBehaviour itself to " + name);
                return null;
            }
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
                if (field.IsDefined(typeof(SerializeField)) && typeof(Component).IsAssignableFrom(field.FieldType) && field.GetValue(component) == null) {
                    field.SetValue(component, AddComponent(field.FieldType));
                }
            }
            if (component is MonoBehaviour behaviour) {
                Engine.behaviours.Add(behaviour);
                behaviour.Call("Awake");
            }
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SendMessage(string methodName, object value)
        {
            components.ToList().ForEach(x => x.Call(methodName, value));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal void Call(string methodName, params object[] args)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>
        /// Runs the routine at once up to its first yield; the frames resume it.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            coroutine.Resume();
            Engine.coroutines.Add(coroutine);
            return coroutine;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        private object waitFor;
        private float resumeAt;

        /// <summary>
        /// A yielded coroutine is waited for, WaitForSeconds for the frames' time; anything else
        /// resumes on the next frame.
        /// </summary>
        internal bool IsWaiting => waitFor is Coroutine coroutine ? !coroutine.done : Time.time < resumeAt;

        /// <summary>
        /// As in Unity, an exception ends the coroutine and is logged.
        /// </summary>
        internal void Resume()
        {
            try {
                done = !routine.MoveNext();
            } catch (Exception e) {
                Debug.LogError(e);
                done = true;
            }
            waitFor = routine.Current;
            resumeAt = Time.time + (waitFor is WaitForSeconds wait ? wait.seconds : 0);
        }
    }

    /// <summary>
    /// Not part of Unity: the host's handle on this stand-in.
    /// </summary>
    public static class Engine
    {
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        /// <summary>
        /// The key is down for the next frame.
        /// </summary>
        public static void Press(KeyCode key)
        {
            keysDown.Add(key);
        }

        /// <summary>
        /// One frame: Start once before the first Update, Update on every live behaviour, then the
        /// coroutines.
        /// </summary>
        public static void Step()
        {
            Time.time += Time.deltaTime;
            behaviours.RemoveAll(x => x.destroyed);
            foreach (var behaviour in behaviours.Where(x => !x.started).ToList()) {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            behaviours.ToList().ForEach(x => x.Call("Update"));
            coroutines.RemoveAll(x => x.done || x.owner.destroyed);
            coroutines.Where(x => !x.IsWaiting).ToList().ForEach(x => x.Resume());
            keysDown.Clear();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class RectTransform : Transform
    {
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        /// <summary>
        /// Equal when closer than Unity's tolerance.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;

        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        public override bool Equals(object other) => other is Vector3 vector && this == vector;

        public override int GetHashCode() => HashCode.Combine(x, y, z);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    public enum TextureFormat
    {
        RGB24
    }

    /// <summary>
    /// Pixels kept as RGBA bytes.
    /// </summary>
    public class Texture2D : Object
    {
        public int width;
        public int height;
        private byte[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 4];
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height)
        {
        }

        public bool LoadImage(byte[] data)
        {
            var image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            width = image.Width;
            height = image.Height;
            pixels = image.Data;
            return true;
        }

        /// <summary>
        /// There is no renderer: the screen is blank, as a new texture already is.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            var stream = new MemoryStream();
            new ImageWriter().WritePng(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
            return stream.ToArray();
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture };
        }
    }

    public class Animator : Component
    {
        public void SetTrigger(string name)
        {
            Debug.Log(gameObject.name + ": trigger " + name);
        }

        public void SetBool(string name, bool value)
        {
            Debug.Log(gameObject.name + ": " + name + " = " + value);
        }

        public void Play(int stateNameHash)
        {
            Debug.Log(gameObject.name + ": play state " + stateNameHash);
        }

        public static int StringToHash(string name)
        {
            return name.Aggregate(17, (hash, c) => hash * 31 + c);
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes;

        public string text => Encoding.UTF8.GetString(bytes);
    }

    public class Font : Object
    {
    }

    public enum HorizontalWrapMode
    {
        Wrap,
        Overflow
    }

    public static class Resources
    {
        /// <summary>
        /// Reads Resources/path.(any extension) beside the program: a font for .ttf or .otf, else a
        /// TextAsset. Null when there is none.
        /// </summary>
        public static Object Load(string path)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var found = Directory.GetFiles(Path.GetDirectoryName(file), Path.GetFileName(file) + ".*").FirstOrDefault();
            if (found == null) {
                return null;
            }
            if (found.EndsWith(".ttf") || found.EndsWith(".otf")) {
                return new Font { name = Path.GetFileName(path) };
            }
            return new TextAsset { name = Path.GetFileName(path), bytes = File.ReadAllBytes(found) };
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public enum SystemLanguage
    {
        English,
        Japanese
    }

    public static class Application
    {
        private static string dataPath = Path.Combine(Path.GetTempPath(), "persistent-data");

        /// <summary>
        /// Settable here, by the host or a test.
        /// </summary>
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            set { dataPath = value; }
        }

        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

        public static SystemLanguage systemLanguage => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English;

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }

        public static void Quit()
        {
            Debug.Log("Quit");
        }
    }

    public enum KeyCode
    {
        UpArrow,
        DownArrow
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keysDown.Contains(key);
        }
    }

    public static class Time
    {
        internal static float time;

        public static float deltaTime => 1f / 60;
    }

    public static class Screen
    {
        public static int width => 320;

        public static int height => 480;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public class AsyncOperation
    {
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    /// <summary>
    /// A real HTTP GET, made when it is created.
    /// </summary>
    public class WWW
    {
        public byte[] bytes;
        public string error;

        public WWW(string url)
        {
            try {
                var response = Networking.UnityWebRequest.Fetch(url);
                bytes = response.Content.ReadAsByteArrayAsync().Result;
                if (!response.IsSuccessStatusCode) {
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            } catch (Exception e) {
                error = e.Message;
            }
        }
    }
}
