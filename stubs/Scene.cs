// Stand-in for the game engine, which no registry here serves: the scene's objects, their
// components, behaviours and coroutines, and the host side (Engine) that runs a frame. Only what
// the game's scripts call, plus what the scene and the frame loop need.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public virtual string name { get; set; }
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string p_name) {
            name = p_name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type p_type) {
            Component v_component = (Component)Activator.CreateInstance(p_type);
            v_component.gameObject = this;
            components.Add(v_component);
            return v_component;
        }

        public Component GetComponent(Type p_type) {
            return components.Find(p_type.IsInstanceOfType);
        }

        /// <summary>
        /// The first object in the scene list with that name matches; Unity skips inactive objects,
        /// which this stub has no notion of.
        /// </summary>
        public static GameObject Find(string p_name) {
            return Engine.objects.Find(v_object => v_object.name == p_name);
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public AudioSource audio => (AudioSource)GetComponent(typeof(AudioSource));
        public GUITexture guiTexture => (GUITexture)GetComponent(typeof(GUITexture));
        public Renderer renderer => (Renderer)GetComponent(typeof(Renderer));
        public Camera camera => (Camera)GetComponent(typeof(Camera));

        public Component GetComponent(Type p_type) {
            return gameObject.GetComponent(p_type);
        }
    }

    public class Transform : Component {
        public Vector3 position;
    }

    public class MonoBehaviour : Component {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator p_routine) {
            Coroutine v_coroutine = new Coroutine(p_routine);
            Engine.coroutines.Add(v_coroutine);
            v_coroutine.Advance();
            return v_coroutine;
        }

        // The engine calls its messages (Start, Update, OnTriggerStay) by name, where a script has them.
        internal void Send(string p_message, params object[] p_args) {
            // Only public instance methods are looked up here, unlike Unity, which also calls a
            // private Start, Update or OnTriggerStay.
            MethodInfo v_method = GetType().GetMethod(p_message, BindingFlags.Public | BindingFlags.Instance);
            v_method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, p_args, null);
        }
    }

    public sealed class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float p_seconds) {
            seconds = p_seconds;
        }
    }

    public sealed class Coroutine {
        private readonly IEnumerator routine;
        private object wait;
        private int frame;
        private double until;
        internal bool done;

        internal Coroutine(IEnumerator p_routine) {
            routine = p_routine;
        }

        // null resumes next frame, WaitForSeconds after that much scaled time, a Coroutine once it has ended.
        internal bool Ready => wait is WaitForSeconds ? Engine.time >= until
            : wait is Coroutine v_other ? v_other.done : Engine.frameCount > frame;

        internal void Advance() {
            if(!routine.MoveNext()) {
                done = true;
                return;
            }
            wait = routine.Current;
            frame = Engine.frameCount;
            if(wait is WaitForSeconds v_seconds)
                until = Engine.time + v_seconds.seconds;
        }
    }

    /// <summary>
    /// The host side: the loaded scene and the frame step that the example and the tests share.
    /// </summary>
    public static class Engine {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static double time;
        internal static int frameCount;
        /// <summary>Builds the level asked for, once the old scene is dropped.</summary>
        public static Action<int> levelLoader;

        /// <summary>Starts the program afresh on the given level.</summary>
        public static void Start(int p_level) {
            time = 0;
            frameCount = 0;
            Time.timeScale = 1f;
            Input.touches = new Touch[0];
            Application.levelToLoad = p_level;
            Load();
        }

        public static void Step(float p_real_seconds) {
            frameCount++;
            Time.unscaledDeltaTime = p_real_seconds;
            Time.deltaTime = p_real_seconds * Time.timeScale;
            time += Time.deltaTime;
            List<MonoBehaviour> v_behaviours = objects.SelectMany(v_object => v_object.components).OfType<MonoBehaviour>().ToList();
            foreach(MonoBehaviour v_behaviour in v_behaviours.Where(v_behaviour => !v_behaviour.started)) {
                v_behaviour.started = true;
                v_behaviour.Send("Start");
            }
            foreach(MonoBehaviour v_behaviour in v_behaviours)
                v_behaviour.Send("Update");
            List<Collider> v_colliders = objects.Select(v_object => (Collider)v_object.GetComponent(typeof(Collider))).Where(v_collider => v_collider != null).ToList();
            // Triggers here are checked after Update and need no Rigidbody, and OnTriggerStay goes
            // only to the trigger's own behaviours; in Unity it runs in the physics step before
            // Update, needs a Rigidbody on one of the pair, and goes to both objects.
            foreach(Collider v_trigger in v_colliders.Where(v_collider => v_collider.isTrigger))
                foreach(Collider v_other in v_colliders.Where(v_collider => v_collider != v_trigger && v_collider.Overlaps(v_trigger)))
                    foreach(MonoBehaviour v_behaviour in v_trigger.gameObject.components.OfType<MonoBehaviour>())
                        v_behaviour.Send("OnTriggerStay", v_other);
            foreach(Coroutine v_coroutine in coroutines.ToList())
                if(!v_coroutine.done && v_coroutine.Ready)
                    v_coroutine.Advance();
            coroutines.RemoveAll(v_coroutine => v_coroutine.done);
            if(Application.levelToLoad >= 0)
                Load();
        }

        // The old scene's objects are dropped, and their coroutines end with them.
        private static void Load() {
            objects.Clear();
            coroutines.Clear();
            Application.loadedLevel = Application.levelToLoad;
            Application.levelToLoad = -1;
            levelLoader?.Invoke(Application.loadedLevel);
        }
    }
}
