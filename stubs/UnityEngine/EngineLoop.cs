// Stand-in for the Unity engine (UnityEngine): the player loop that Unity runs, the object registry, Time, and the
// small host-facing EngineLoop API (not Unity's) that drives it. Plain replacement so the game's scripts run outside Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        internal const float Step = 0.02f;

        public static float time { get; internal set; }

        /// <summary>
        /// Every frame here advances by the same 0.02 seconds, so deltaTime never changes; Unity
        /// measures deltaTime from the real length of each frame.
        /// </summary>
        public static float deltaTime => Step;

        public static float fixedDeltaTime => Step;

        /// <summary>
        /// Here this is the simulated game time, so it moves only when a frame is run; Unity gives
        /// real wall-clock seconds since startup, which keep counting regardless of frames or
        /// pauses.
        /// </summary>
        public static float realtimeSinceStartup => time;

        public static int frameCount { get; internal set; }
    }

    public static class EngineLoop
    {
        internal const float Epsilon = 1e-4f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Timed> invokes = new List<Timed>();
        private static readonly List<Timed> destroys = new List<Timed>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static string activeScene = "";
        internal static string pendingScene;
        internal static bool quitRequested;

        public static bool QuitRequested => quitRequested;

        public static IEnumerable<GameObject> Roots => objects.Where(o => o.transform.parent is null).ToArray();

        public static void RunFrame()
        {
            Time.frameCount++;
            Time.time = (float)(Time.frameCount * (double)Time.Step);
            MonoBehaviour[] behaviours = components.OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.started && b.awoken && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            // FixedUpdate is sent exactly once per frame here, just before Update, and LateUpdate
            // is never sent; Unity runs FixedUpdate zero or more times per frame on its own fixed
            // clock and sends LateUpdate after Update.
            CallStarted(behaviours, "FixedUpdate");
            CallStarted(behaviours, "Update");
            foreach (NavMeshAgent agent in components.OfType<NavMeshAgent>().ToArray())
            {
                if (agent.isActiveAndEnabled)
                {
                    agent.Move(Time.deltaTime);
                }
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.Due(Time.frameCount, Time.time))
                {
                    c.Step();
                }
            }
            foreach (Timed call in invokes.Where(i => i.due <= Time.time + Epsilon).ToArray())
            {
                invokes.Remove(call);
                SafeInvoke(call.target, call.method, null);
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.finished && c.wait == Coroutine.Wait.EndOfFrame)
                {
                    c.Step();
                }
            }
            for (int round = 0; round < 100; round++)
            {
                Timed[] due = destroys.Where(d => d.due <= Time.time + Epsilon).ToArray();
                if (due.Length == 0)
                {
                    break;
                }
                foreach (Timed d in due)
                {
                    destroys.Remove(d);
                    DestroyNow(d.target);
                }
            }
            if (pendingScene != null)
            {
                // A pending load is applied only at the end of RunFrame.
                LoadScene();
            }
        }

        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
            {
                MethodInfo method = FindMethod(b.GetType(), "OnApplicationPause", 1);
                if (method != null && b.isActiveAndEnabled)
                {
                    SafeInvoke(b, method, new object[] { paused });
                }
            }
        }

        public static void Shutdown()
        {
            for (int round = 0; round < 10 && objects.Count > 0; round++)
            {
                foreach (GameObject root in Roots)
                {
                    DestroyNow(root);
                }
            }
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            pendingScene = null;
            activeScene = "";
            quitRequested = false;
            Time.frameCount = 0;
            Time.time = 0f;
            Random.InitState(0);
            SceneManager.ClearSceneLoaded();
        }

        private static void CallStarted(MonoBehaviour[] behaviours, string method)
        {
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.started && b.isActiveAndEnabled)
                {
                    Send(b, method);
                }
            }
        }

        /// <summary>
        /// No objects are built from the named scene here: the load only destroys the roots not
        /// marked to be kept, records the name and raises sceneLoaded, whereas Unity also creates
        /// the new scene's objects.
        /// </summary>
        private static void LoadScene()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject root in Roots)
            {
                if (!root.keepOnLoad)
                {
                    DestroyNow(root);
                }
            }
            activeScene = name;
            try
            {
                SceneManager.RaiseSceneLoaded(new Scene(name), LoadSceneMode.Single);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (!was && now)
            {
                ActivateTree(go);
            }
            else if (was && !now)
            {
                DeactivateTree(go);
            }
        }

        internal static void ActivateTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!c.destroyed && go.activeInHierarchy)
                {
                    Awaken(c);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeInHierarchy)
                {
                    ActivateTree(child.gameObject);
                }
            }
        }

        internal static void Awaken(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (c is Behaviour b && b.isEnabled && !c.destroyed && c.gameObject.activeInHierarchy)
            {
                Enable(b);
            }
        }

        internal static void Enable(Behaviour b)
        {
            if (!b.live)
            {
                b.live = true;
                Send(b, "OnEnable");
            }
        }

        internal static void Disable(Behaviour b)
        {
            if (b.live)
            {
                b.live = false;
                Send(b, "OnDisable");
            }
        }

        private static void DeactivateTree(GameObject go)
        {
            foreach (GameObject o in Subtree(go))
            {
                foreach (Component c in o.components.ToArray())
                {
                    if (c is Behaviour b)
                    {
                        Disable(b);
                    }
                    if (c is MonoBehaviour m)
                    {
                        StopCoroutines(m);
                    }
                }
            }
        }

        private static List<GameObject> Subtree(GameObject go)
        {
            var list = new List<GameObject> { go };
            for (int i = 0; i < list.Count; i++)
            {
                list.AddRange(list[i].transform.children.Select(t => t.gameObject));
            }
            return list;
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (!(obj is null))
            {
                destroys.Add(new Timed(obj, null, Time.time + delay));
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj) || obj.destroying)
            {
                return;
            }
            obj.destroying = true;
            if (obj is GameObject go)
            {
                DeactivateTree(go);
                List<GameObject> tree = Subtree(go);
                foreach (GameObject o in tree)
                {
                    foreach (Component c in o.components.ToArray())
                    {
                        if (c.awoken && !c.destroyed)
                        {
                            Send(c, "OnDestroy");
                        }
                    }
                }
                go.transform.Attach(null);
                foreach (GameObject o in tree)
                {
                    o.destroyed = true;
                    objects.Remove(o);
                    foreach (Component c in o.components)
                    {
                        Forget(c);
                    }
                }
            }
            else if (obj is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
            }
            else if (obj is Component component)
            {
                if (component is Behaviour b)
                {
                    Disable(b);
                }
                if (component.awoken)
                {
                    Send(component, "OnDestroy");
                }
                component.gameObject.components.Remove(component);
                Forget(component);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void Forget(Component c)
        {
            c.destroyed = true;
            components.Remove(c);
            if (c is MonoBehaviour m)
            {
                StopCoroutines(m);
                invokes.RemoveAll(i => ReferenceEquals(i.target, m));
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.Where(c => ReferenceEquals(c.owner, owner)).ToArray())
            {
                c.Stop();
            }
        }

        internal static void AddInvoke(MonoBehaviour target, MethodInfo method, float delay)
        {
            invokes.Add(new Timed(target, method, Time.time + delay));
        }

        internal static void CancelInvoke(MonoBehaviour target, string methodName)
        {
            invokes.RemoveAll(i => ReferenceEquals(i.target, target) && i.method.Name == methodName);
        }

        internal static void Send(Component c, string name)
        {
            if (c is MonoBehaviour)
            {
                MethodInfo method = FindMethod(c.GetType(), name, 0);
                if (method != null)
                {
                    SafeInvoke(c, method, null);
                }
            }
        }

        internal static void SafeInvoke(object target, MethodInfo method, object[] args)
        {
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            string key = type.AssemblyQualifiedName + ":" + name + ":" + parameterCount;
            if (!methods.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && !m.IsGenericMethodDefinition && Fits(m.GetParameters().Length, parameterCount));
                }
                methods[key] = found;
            }
            return found;
        }

        private static bool Fits(int count, int wanted)
        {
            return wanted < 0 ? count <= 1 : count == wanted;
        }

        private sealed class Timed
        {
            internal readonly Object target;
            internal readonly MethodInfo method;
            internal readonly float due;

            internal Timed(Object target, MethodInfo method, float due)
            {
                this.target = target;
                this.method = method;
                this.due = due;
            }
        }
    }
}
