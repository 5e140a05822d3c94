// Stand-in for the Unity engine, which can't run here: only the members that src/ calls, plus what
// the console host in example/ needs to build a scene and run frames. No Transform, physics, rendering or input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
    // The engine's loop, driven by the host: the objects of the loaded scenes, frames, invokes and coroutines.
    public static class Engine
    {
        // Builds the named scene's objects; registered by the host.
        public static Action<string> BuildScene;
        static float time;
        static int frame;
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        static readonly List<Routine> Routines = new List<Routine>();

        class Routine { public MonoBehaviour owner; public IEnumerator steps; public float at; public int frame; }

        // A new engine: no objects, no saved prefs, time 0.
        public static void Reset() {
            Objects.Clear();
            Behaviours.Clear();
            Routines.Clear();
            PlayerPrefs.DeleteAll();
            time = 0;
            frame = 0;
        }

        // One frame, seconds after the last: Start or Update of each script, then the coroutines and invokes that fell due.
        public static void Frame(float seconds) {
            time += seconds;
            frame++;
            foreach (var behaviour in Behaviours.ToArray()) {
                if (!Behaviours.Contains(behaviour)) continue;
                if (behaviour.started) {
                    behaviour.Call("Update");
                }
                else {
                    behaviour.started = true;
                    if (behaviour.Call("Start") is IEnumerator routine) behaviour.StartCoroutine(routine);
                }
            }
            foreach (var routine in Routines.ToArray())
                if (routine.frame < frame && time >= routine.at && Routines.Contains(routine)) Step(routine);
        }

        internal static void Run(MonoBehaviour owner, IEnumerator steps) {
            var routine = new Routine { owner = owner, steps = steps };
            Routines.Add(routine);
            Step(routine);
        }

        // Runs a coroutine to its next yield: after WaitForSeconds it resumes once they have passed, else on the next frame.
        static void Step(Routine routine) {
            try {
                if (!routine.steps.MoveNext()) {
                    Routines.Remove(routine);
                    return;
                }
                routine.frame = frame;
                routine.at = routine.steps.Current is WaitForSeconds wait ? time + wait.seconds : time;
            }
            catch (Exception e) {
                Routines.Remove(routine);
                Fail(e);
            }
        }

        internal static void Fail(Exception e) {
            Console.WriteLine("Error: " + e.GetType().Name + ": " + e.Message);
        }

        internal static void Destroy(GameObject obj) {
            Objects.Remove(obj);
            Behaviours.RemoveAll(b => b.gameObject == obj);
            Routines.RemoveAll(r => r.owner.gameObject == obj);
        }
    }

    public class GameObject
    {
        public string name;
        public string tag;
        internal bool kept;
        bool active = true;

        public GameObject(string name, string tag = "Untagged") {
            this.name = name;
            this.tag = tag;
            Engine.Objects.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public void SetActive(bool value) {
            if (value != active) Debug.Log(name + (value ? " shown" : " hidden"));
            active = value;
        }

        // Adds the script and runs its Awake at once; a destroyed object takes no more scripts.
        public T AddComponent<T>() where T : MonoBehaviour, new() {
            var component = new T { gameObject = this };
            if (Engine.Objects.Contains(this)) {
                Engine.Behaviours.Add(component);
                component.Call("Awake");
            }
            return component;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) {
            return Engine.Objects.Where(o => o.tag == tag).ToArray();
        }
    }

    public class MonoBehaviour
    {
        public GameObject gameObject { get; internal set; }
        internal bool started;

        public void StartCoroutine(IEnumerator routine) {
            Engine.Run(this, routine);
        }

        public void Invoke(string methodName, float time) {
            StartCoroutine(InvokeLater(methodName, time));
        }

        IEnumerator InvokeLater(string methodName, float time) {
            yield return new WaitForSeconds(time);
            Call(methodName);
        }

        // Calls the script's method of that name, private ones too; an exception is printed as an error.
        internal object Call(string methodName) {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try {
                return method?.Invoke(this, null);
            }
            catch (TargetInvocationException e) {
                Engine.Fail(e.InnerException);
                return null;
            }
        }

        public static void print(object message) {
            Debug.Log(message);
        }

        public static T FindObjectOfType<T>() where T : MonoBehaviour {
            return Engine.Behaviours.OfType<T>().FirstOrDefault();
        }

        public static void Destroy(GameObject obj) {
            Engine.Destroy(obj);
        }

        public static void DontDestroyOnLoad(GameObject target) {
            target.kept = true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    // A blocking HTTP GET; HttpClient honours the http_proxy setting.
    public class WWW
    {
        public string text { get; }
        public string error { get; }
        public int bytesDownloaded { get; }

        public WWW(string url) {
            try {
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) }) {
                    var body = client.GetByteArrayAsync(url).Result;
                    bytesDownloaded = body.Length;
                    text = System.Text.Encoding.UTF8.GetString(body);
                }
            }
            catch (Exception e) {
                error = (e.InnerException ?? e).Message;
            }
        }

        // Nothing is held once the download is over.
        public void Dispose() {
        }
    }

    // Saved strings, kept in memory.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue) {
            return values.TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static void SetString(string key, string value) {
            values[key] = value;
        }

        public static void DeleteAll() {
            values.Clear();
        }
    }

    public static class Application
    {
        // The app's version, as the host sets it.
        public static string version { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message) {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message) {
            Console.WriteLine("Warning: " + message);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        string value;

        public string text {
            get { return value; }
            set {
                this.value = value;
                Debug.Log(gameObject.name + ": " + value);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Destroys every object not kept, then has the host build the scene.
        public static void LoadScene(string sceneName) {
            foreach (var obj in Engine.Objects.Where(o => !o.kept).ToArray()) Engine.Destroy(obj);
            Debug.Log("Scene loaded: " + sceneName);
            Engine.BuildScene?.Invoke(sceneName);
        }
    }
}
