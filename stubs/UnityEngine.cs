// Stand-in for the Unity engine (UnityEngine), not Unity itself: only the members that this
// project's scripts call, and a frame loop (Engine) that runs them as Unity would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>The object and its scripts stop at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            Engine.doomed.Add(obj);
        }
    }

    public class GameObject : Object
    {
        bool active = true;
        /// <summary>
        /// Any string is taken as a tag in this stub; Unity accepts only tags defined in the
        /// project and fails on others.
        /// </summary>
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        /// <summary>Joins the loaded scene.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes in this stub; Unity also calls OnEnable or OnDisable on the
            // object's scripts when the active state changes.
            active = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            // Awake runs here at once, even on an inactive object; Unity holds Awake back until
            // the object is first active.
            Engine.Call(component, "Awake", null);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>Calls the method on each script of the object, whatever its access.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // This stub delivers to inactive objects too and stays silent when no script has the
            // method. Unity sends nothing to inactive objects and by default logs an error when no
            // script receives the message.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Call(behaviour, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>Position only, no rotation: a child's position is its parent's plus its own.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        /// <summary>
        /// forward is a plain field here, changed only by LookAt; in Unity it is read from the
        /// rotation.
        /// </summary>
        public Vector3 forward = new Vector3(0f, 0f, 1f);
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            parent = newParent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
            position = world;
        }

        public void LookAt(Transform target)
        {
            forward = (target.position - position).normalized;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public Vector3 normalized
        {
            get { float m = magnitude; return m > 0f ? new Vector3(x / m, y / m, z / m) : this; }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public override string ToString()
        {
            return FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            Coroutine coroutine = StartCoroutine((IEnumerator)Engine.Call(this, methodName, value));
            coroutine.method = methodName;
            return coroutine;
        }

        /// <summary>Stops every coroutine of this behaviour that was started by that name.</summary>
        public void StopCoroutine(string methodName)
        {
            Engine.coroutines.RemoveAll(c => c.owner == this && c.method == methodName);
        }

        /// <summary>Runs to the first yield at once.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            Engine.Resume(coroutine);
            return coroutine;
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Invocation { owner = this, method = methodName, due = Engine.time + time });
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal object waitingOn;
        internal double resumeAt;
        internal int frame;
    }

    class Invocation
    {
        internal MonoBehaviour owner;
        internal string method;
        internal double due;
    }

    /// <summary>Counts scaled game time: never finishes while Time.timeScale is 0.</summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;

        public static float deltaTime
        {
            // Every frame here lasts exactly one step, so deltaTime is always 0.02 times
            // timeScale; in Unity it is the measured time of the frame.
            get { return Engine.step * timeScale; }
        }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }

        public static float MoveTowards(float current, float target, float maxDelta)
        {
            return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
        }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        /// <summary>Stand-in only: the saved ints, for the host to show.</summary>
        public static readonly SortedDictionary<string, int> saved = new SortedDictionary<string, int>();

        public static int GetInt(string key)
        {
            return saved.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            saved[key] = value;
        }

        public static void DeleteAll()
        {
            saved.Clear();
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public enum ScreenOrientation
    {
        Portrait,
        LandscapeRight
    }

    public static class Screen
    {
        public static ScreenOrientation orientation;
    }

    public static class Application
    {
        /// <summary>
        /// A fixed identifier in this stub; Unity reports the application's identifier from its
        /// player settings.
        /// </summary>
        public static string identifier = "com.example.busgame";
        /// <summary>Stand-in only: the last URL opened.</summary>
        public static string openedURL;

        /// <summary>Remembers and prints the URL; launches nothing.</summary>
        public static void OpenURL(string url)
        {
            openedURL = url;
            Console.WriteLine("OpenURL " + url);
        }
    }

    public class Collider : Component
    {
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Renderer : Component
    {
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    /// <summary>Fetches with HttpClient, which honours http_proxy.</summary>
    public class WWW
    {
        readonly Task<byte[]> fetch;

        public WWW(string url)
        {
            fetch = new HttpClient { Timeout = TimeSpan.FromSeconds(10) }.GetByteArrayAsync(url);
        }

        public bool isDone
        {
            get { return fetch.IsCompleted; }
        }

        /// <summary>The bytes of the body; 0 when the fetch failed.</summary>
        public int bytesDownloaded
        {
            get { return fetch.IsCompletedSuccessfully ? fetch.Result.Length : 0; }
        }

        internal void Wait()
        {
            ((IAsyncResult)fetch).AsyncWaitHandle.WaitOne();
        }
    }

    /// <summary>
    /// Stand-in only: the host's handle on the frame loop, the loaded scene and the trigger
    /// contacts. Each frame is 0.02 s of unscaled time; physics steps follow scaled time.
    /// </summary>
    public static class Engine
    {
        public const float step = 0.02f;
        const double slack = 1e-6;
        /// <summary>The scene names in build order, and the host's builder of a scene's objects.</summary>
        public static string[] scenes = new string[0];
        public static Action<int> buildScene;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<GameObject, Collider>> contacts = new List<KeyValuePair<GameObject, Collider>>();
        internal static double time, fixedTime;
        internal static int frame, sceneIndex = -1, pendingScene = -1;

        public static IEnumerable<GameObject> Objects
        {
            get { return objects; }
        }

        /// <summary>Clears the scene, time, saved ints and the stand-ins' records.</summary>
        public static void Reset()
        {
            objects.Clear();
            doomed.Clear();
            coroutines.Clear();
            invokes.Clear();
            contacts.Clear();
            time = fixedTime = 0;
            sceneIndex = pendingScene = -1;
            Time.timeScale = 1f;
            AudioListener.pause = false;
            PlayerPrefs.DeleteAll();
            Application.openedURL = null;
            Advertisements.Advertisement.shown = 0;
        }

        /// <summary>The other collider is inside the trigger from now on, until Leave.</summary>
        public static void Stay(GameObject trigger, Collider other)
        {
            // No OnTriggerEnter is ever sent in this stub, only OnTriggerStay and OnTriggerExit;
            // Unity sends OnTriggerEnter when a collider first enters a trigger.
            contacts.Add(new KeyValuePair<GameObject, Collider>(trigger, other));
        }

        public static void Leave(GameObject trigger, Collider other)
        {
            if (contacts.Remove(new KeyValuePair<GameObject, Collider>(trigger, other)))
            {
                trigger.SendMessage("OnTriggerExit", other);
            }
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / step); i > 0; i--)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            if (pendingScene >= 0)
            {
                objects.ToList().ForEach(Kill);
                contacts.Clear();
                sceneIndex = pendingScene;
                pendingScene = -1;
                buildScene(sceneIndex);
            }
            frame++;
            time += (double)step * Time.timeScale;
            ForEachBehaviour(null);
            while (fixedTime + step <= time + slack)
            {
                fixedTime += step;
                foreach (KeyValuePair<GameObject, Collider> contact in contacts.ToList())
                {
                    if (contact.Key.activeInHierarchy && contact.Value.gameObject.activeInHierarchy)
                    {
                        contact.Key.SendMessage("OnTriggerStay", contact.Value);
                    }
                }
            }
            ForEachBehaviour("Update");
            foreach (Invocation invocation in invokes.ToList())
            {
                if (invocation.owner.destroyed || invocation.due <= time + slack)
                {
                    invokes.Remove(invocation);
                    if (!invocation.owner.destroyed)
                    {
                        Call(invocation.owner, invocation.method, null);
                    }
                }
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (coroutine.owner.destroyed || !coroutine.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(coroutine);
                }
                else if (coroutine.frame != frame && (!(coroutine.waitingOn is WaitForSeconds) || coroutine.resumeAt <= time + slack))
                {
                    (coroutine.waitingOn as WWW)?.Wait();
                    coroutines.Remove(coroutine);
                    Resume(coroutine);
                }
            }
            doomed.ToList().ForEach(Kill);
            doomed.Clear();
        }

        static void ForEachBehaviour(string method)
        {
            foreach (GameObject gameObject in objects.ToList())
            {
                foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (behaviour.destroyed || !gameObject.activeInHierarchy)
                    {
                        continue;
                    }
                    if (!behaviour.started)
                    {
                        behaviour.started = true;
                        Call(behaviour, "Start", null);
                    }
                    if (method != null)
                    {
                        Call(behaviour, method, null);
                    }
                }
            }
        }

        internal static void Resume(Coroutine coroutine)
        {
            bool more = false;
            try
            {
                more = coroutine.routine != null && coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
            }
            if (more)
            {
                coroutine.waitingOn = coroutine.routine.Current;
                coroutine.frame = frame;
                WaitForSeconds wait = coroutine.waitingOn as WaitForSeconds;
                coroutine.resumeAt = wait == null ? 0 : time + wait.seconds;
                coroutines.Add(coroutine);
            }
        }

        /// <summary>
        /// Calls a method by name whatever its access, with the value only where it takes one. As in
        /// Unity, what a script throws is logged and the frame goes on.
        /// </summary>
        internal static object Call(Component target, string methodName, object value)
        {
            MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
                return null;
            }
        }

        static void Kill(Object obj)
        {
            obj.destroyed = true;
            GameObject gameObject = obj as GameObject;
            Component component = obj as Component;
            if (gameObject != null)
            {
                objects.Remove(gameObject);
                gameObject.components.ForEach(c => c.destroyed = true);
                gameObject.transform.children.ToList().ForEach(child => Kill(child.gameObject));
                gameObject.transform.SetParent(null);
            }
            else if (component != null)
            {
                component.gameObject.components.Remove(component);
            }
        }
    }
}
