// Stand-in for Unity's Time, Debug, Application, Input, Camera, Resources, scenes and the small built-in components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, time;
        public static float timeScale = 1f;
        public static int frameCount;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        /// <summary>
        /// Draws nothing, unlike Unity, which shows the ray in the editor.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public enum SystemLanguage { English, Vietnamese }
    public enum RuntimePlatform { Android, IPhonePlayer, OSXPlayer }

    public static class Application
    {
        public static string persistentDataPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SwordGame");
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static string identifier = "com.welritec.sword.warrior";
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch { public TouchPhase phase; }

    public static class Input
    {
        internal static bool held, released;
        public static Vector3 mousePosition;
        /// <summary>
        /// Always 0, so no touch is ever seen, unlike Unity, which counts the fingers on the
        /// screen.
        /// </summary>
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { return new Touch(); }
        /// <summary>
        /// Only button 0 is tracked; other buttons always read as up.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && released; }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public static Camera main
        {
            // A disabled Camera component can still be returned here, unlike Unity, which gives
            // only an enabled camera.
            get { return Engine.Live().Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // Treats the camera as orthographic, facing +z, and unrotated; Unity also applies
            // perspective and the camera's rotation.
            float unit = orthographicSize * 2 / Screen.height;
            var c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1)); }
    }

    public static class Resources
    {
        // What the host registered under the path, built once as an asset; null for a missing asset, as in Unity.
        public static Object Load(string path)
        {
            if (Engine.loaded.TryGetValue(path, out var o)) return o;
            if (!Engine.assets.TryGetValue(path, out var make)) return null;
            Engine.buildingAsset = true;
            try { o = make(); }
            finally { Engine.buildingAsset = false; }
            return Engine.loaded[path] = o;
        }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    public class TextMesh : Component { public string text; }
    public class AudioClip : Object { }
    public class AudioSource : Behaviour
    {
        public bool mute, isPlaying;
        public AudioClip clip;
        /// <summary>
        /// A muted source stays stopped and a playing one never ends, unlike Unity, where muted
        /// sources still play and isPlaying turns false when the clip finishes.
        /// </summary>
        public void Play() { isPlaying = !mute; }
        /// <summary>
        /// Replaces the source's clip, unlike Unity, whose PlayOneShot leaves the clip unchanged.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { if (!mute) { this.clip = clip; isPlaying = true; } }
    }
    public class TrailRenderer : Component { public string sortingLayerName; public int sortingOrder; }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }

    // The host's part: what Unity's editor and player do outside the scripts (scenes, prefabs, frames, input).
    public static class Host
    {
        public static IList<string> Errors { get { return Engine.errors; } }
        public static void Scene(string name, Action build) { Engine.scenes[name] = build; }
        public static void Prefab(string path, Func<Object> build) { Engine.assets[path] = build; Engine.loaded.Remove(path); }
        public static void LoadScene(string name) { Engine.LoadScene(name); }
        public static void Step(float dt = 1 / 30f) { Engine.Step(dt); Input.released = false; }
        public static void Run(float seconds, float dt = 1 / 30f) { for (float t = 0; t < seconds; t += dt) Step(dt); }
        public static bool RunUntil(Func<bool> done, float seconds, float dt = 1 / 30f)
        {
            for (float t = 0; t < seconds && !done(); t += dt) Step(dt);
            return done();
        }
        public static void Pause(bool paused) { Engine.Broadcast("OnApplicationPause", paused); }
        public static void Quit() { Engine.Broadcast("OnApplicationQuit"); }
        public static void Mouse(Vector3 position, bool down)
        {
            Input.mousePosition = position;
            Input.released = Input.held && !down;
            Input.held = down;
        }
        public static void Touch(GameObject picked, bool doubleTap = false) { HedgehogTeam.EasyTouch.EasyTouch.Raise(picked, doubleTap); }
        public static void Seed(int seed) { Engine.random = new System.Random(seed); }
        // The objects on screen now (live and active), as a player sees them; with hidden, the inactive ones too.
        public static IEnumerable<GameObject> Objects(bool hidden = false) { return Engine.Live().Where(g => hidden || g.activeInHierarchy).ToList(); }
        public static IEnumerable<MonoBehaviour> Behaviours(GameObject go) { return go.components.OfType<MonoBehaviour>().ToList(); }

        // Empties the world: every object, pending call, registration and clock, as a fresh player start.
        public static void Reset()
        {
            foreach (var go in Engine.roots.ToList()) Engine.DestroyNow(go);
            Engine.roots.Clear(); Engine.coroutines.Clear(); Engine.invokes.Clear(); Engine.destroys.Clear();
            Engine.scenes.Clear(); Engine.assets.Clear(); Engine.loaded.Clear(); Engine.errors.Clear(); Engine.touching.Clear();
            Engine.pendingScene = null; Engine.activeScene = "";
            Time.timeScale = 1f; Time.time = 0; Time.frameCount = 0;
            Input.held = Input.released = false;
            DG.Tweening.DOTween.KillAll();
            GoogleMobileAds.Api.RewardBasedVideoAd.Instance = new GoogleMobileAds.Api.RewardBasedVideoAd();
            UniRate.Instance = new UniRate();
            HedgehogTeam.EasyTouch.EasyTouch.Clear();
            UnityEngine.Purchasing.StandInStore.Pays = false;
        }

        // Builds objects as a scene does: Awake and OnEnable run once the whole build has been made.
        public static void Build(Action build) { Engine.Build(build); }

        // Fills the component's empty inspector fields that point at engine or plug-in parts with blank child objects,
        // arrays with `length` entries unless `lengths` names the field.
        public static T Blank<T>(T component, int length = 8, params (string field, int length)[] lengths) where T : Component
        {
            for (var type = component.GetType(); type.Assembly != typeof(Host).Assembly; type = type.BaseType)
                foreach (var f in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    if (f.GetValue(component) != null || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))) continue;
                    var element = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                    if (!typeof(Object).IsAssignableFrom(element) || element.Assembly != typeof(Host).Assembly || element == typeof(Object)) continue;
                    if (!f.FieldType.IsArray) { f.SetValue(component, Part(component, element, f.Name)); continue; }
                    int n = lengths.Where(l => l.field == f.Name).Select(l => l.length).DefaultIfEmpty(length).First();
                    var arr = Array.CreateInstance(element, n);
                    for (int i = 0; i < n; i++) arr.SetValue(Part(component, element, f.Name + i), i);
                    f.SetValue(component, arr);
                }
            return component;
        }

        static Object Part(Component owner, Type type, string name)
        {
            if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject)) return Activator.CreateInstance(type) as Object;
            var go = new GameObject(name);
            go.transform.parent = owner.transform;
            go.transform.localPosition = Vector3.zero;
            if (type == typeof(GameObject)) return go;
            if (type == typeof(Transform)) return go.transform;
            if (type == typeof(Collider)) type = typeof(BoxCollider);
            if (type == typeof(Collider2D)) type = typeof(BoxCollider2D);
            return go.AddComponent(type);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
        public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
    }
}
