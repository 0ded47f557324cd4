// Stand-in for the Unity engine's player loop. Unity itself calls the scripts; here the host and the
// tests call Engine.Frame to run one frame (Start, FixedUpdate, trigger contacts, Update, due Invokes
// and coroutines, per-frame engine work, end-of-frame coroutines, destroys), and build scenes and
// prefab assets with BeginScene/EndScene and AssetMode.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(Object target, float time)> destroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly List<MonoBehaviour> deferred = new List<MonoBehaviour>();
        static int loading;
        static bool endOfFrame;

        /// <summary>While true, new GameObjects are prefab assets: no script runs on them.</summary>
        public static bool AssetMode { get; set; }

        static readonly List<Action> later = new List<Action>();

        /// <summary>Runs an answer on the next frame, as an asynchronous service would.</summary>
        internal static void Later(Action answer) { later.Add(answer); }

        /// <summary>Stand-ins with state of their own clear it here when the player starts afresh.</summary>
        internal static event Action ResetHooks;

        /// <summary>The scene's live components of a type (what the host's taps reach).</summary>
        public static IEnumerable<T> Components<T>() where T : Component { return SceneObjects().OfType<T>(); }

        /// <summary>Work done once a frame after the coroutines (tweens register here).</summary>
        public static event Action FrameHooks;

        /// <summary>Clears every object and pending call, as a fresh start of the player.</summary>
        public static void Reset()
        {
            loading = 0;
            foreach (var go in objects.ToList()) DestroyNow(go);
            ResetHooks?.Invoke();
            Application.QuitRequested = false;
            objects.Clear(); later.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); deferred.Clear();
            AssetMode = false;
            Time.time = 0; Time.deltaTime = 0; Time.frameCount = 0; Time.timeScale = 1f;
            Input.Reset();
        }

        /// <summary>Objects built until EndScene wait for the scene to load before Awake runs.</summary>
        public static void BeginScene() { loading++; }

        /// <summary>Runs Awake and OnEnable on the scene's objects, then raises SceneManager.sceneLoaded.</summary>
        public static void EndScene(string sceneName)
        {
            loading--;
            RunDeferred();
            SceneManagement.SceneManager.RaiseSceneLoaded(new SceneManagement.Scene(sceneName));
        }

        static void RunDeferred()
        {
            if (loading > 0) return;
            var pending = deferred.ToList();
            deferred.Clear();
            foreach (var b in pending) Sync(b);
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static IEnumerable<Object> SceneObjects()
        {
            foreach (var go in objects.ToList())
            {
                if (go.destroyed || go.isAsset) continue;
                yield return go;
                foreach (var c in go.components.ToList())
                    if (!c.destroyed) yield return c;
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return SceneObjects().OfType<MonoBehaviour>().ToList();
        }

        static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToList())
                foreach (var g in Subtree(child.gameObject)) yield return g;
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour b) Schedule(b);
        }

        internal static void ActivationChanged(GameObject go)
        {
            foreach (var b in Subtree(go).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList()) Schedule(b);
        }

        /// <summary>Syncs a script now, or once the scene or clone being built has loaded.</summary>
        static void Schedule(MonoBehaviour b)
        {
            if (loading == 0) Sync(b);
            else if (!deferred.Contains(b)) deferred.Add(b);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour mb && loading == 0) Sync(mb);
        }

        /// <summary>Brings one script's Awake/OnEnable/OnDisable in line with its object's state.</summary>
        static void Sync(MonoBehaviour b)
        {
            GameObject go = b.gameObject;
            if (b.destroyed || go.isAsset) return;
            if (go.activeInHierarchy && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
                if (b.destroyed) return;
            }
            bool shouldRun = go.activeInHierarchy && b.enabled && !b.destroyed;
            if (shouldRun && !b.onEnableCalled)
            {
                b.onEnableCalled = true;
                Call(b, "OnEnable");
            }
            else if (!shouldRun && b.onEnableCalled)
            {
                b.onEnableCalled = false;
                Call(b, "OnDisable");
                if (!go.activeInHierarchy) StopCoroutines(b);
            }
        }

        static MethodInfo Find(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                if (found != null) break;
            }
            methods[key] = found;
            return found;
        }

        /// <summary>Calls a script message by name, as Unity does; an exception is logged and play goes on.</summary>
        internal static object Call(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = Find(b.GetType(), name, args.Length);
            if (m == null) return null;
            try
            {
                object result = m.Invoke(b, args);
                if (result is IEnumerator routine && (name == "Start")) b.StartCoroutine(routine);
                return result;
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        /// <summary>Sends OnApplicationPause(paused) to every running script, as the host's pause and resume do.</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (var b in Behaviours().Where(x => x.isActiveAndEnabled)) Call(b, "OnApplicationPause", paused);
        }

        /// <summary>Runs frames of the given length in seconds (1/60 s by default).</summary>
        public static void Frames(int count, float deltaTime = 1f / 60f)
        {
            for (int i = 0; i < count; i++) Frame(deltaTime);
        }

        /// <summary>One frame of the player loop.</summary>
        public static void Frame(float deltaTime = 1f / 60f)
        {
            Time.frameCount++;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.BeginFrame();

            foreach (var b in Behaviours().Where(x => x.isActiveAndEnabled && !x.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            // FixedUpdate runs exactly once a frame here, whatever the frame's length; Unity runs
            // it zero or more times a frame by its fixed timestep.
            foreach (var b in Behaviours().Where(x => x.isActiveAndEnabled && x.started)) Call(b, "FixedUpdate");
            RunCoroutines(w => w is WaitForFixedUpdate);
            Physics2DContacts.Step();
            // LateUpdate is never sent in this loop, while Unity sends it to every running script
            // after Update.
            foreach (var b in Behaviours().Where(x => x.isActiveAndEnabled && x.started)) Call(b, "Update");

            foreach (var inv in invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToList())
            {
                invokes.Remove(inv);
                if (!inv.owner.destroyed) Call(inv.owner, inv.method);
            }

            RunCoroutines(w => !(w is WaitForEndOfFrame) && !(w is WaitForFixedUpdate));
            var answers = later.ToList();
            later.Clear();
            foreach (var answer in answers)
            {
                try { answer(); }
                catch (Exception e) { Debug.LogException(e); }
            }
            FrameHooks?.Invoke();
            foreach (var c in SceneObjects().OfType<Component>().ToList())
                if (c.gameObject.activeInHierarchy) c.EngineUpdate();

            endOfFrame = true;
            RunCoroutines(w => w is WaitForEndOfFrame);
            endOfFrame = false;

            // Due destroys run after the end-of-frame coroutines, so those coroutines still see
            // the objects; Unity destroys before rendering, ahead of WaitForEndOfFrame.
            foreach (var d in destroys.Where(x => x.time <= Time.time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.target);
            }
            Input.EndFrame();
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour b, string method, float delay)
        {
            invokes.Add((b, method, Time.time + delay));
        }
        internal static void CancelInvokes(MonoBehaviour b, string method)
        {
            invokes.RemoveAll(i => ReferenceEquals(i.owner, b) && (method == null || i.method == method));
        }

        // ---- Coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var co in coroutines.Where(c => ReferenceEquals(c.owner, owner) && ReferenceEquals(c.root, routine))) co.finished = true;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var co in coroutines.Where(c => ReferenceEquals(c.owner, owner))) co.finished = true;
        }

        static void RunCoroutines(Func<object, bool> phase)
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.finished || co.owner.destroyed) { co.finished = true; continue; }
                if (!phase(co.waitingFor) || !Ready(co)) continue;
                Step(co);
            }
            coroutines.RemoveAll(c => c.finished);
        }

        static bool Ready(Coroutine co)
        {
            object w = co.waitingFor;
            if (w is WaitForEndOfFrame) return true;
            if (co.yieldFrame >= Time.frameCount) return false;
            if (w is WaitForSeconds) return Time.time >= co.resumeTime;
            if (w is Coroutine inner) return inner.finished;
            if (w is WWW www) return www.isDone;
            return true;
        }

        static void Step(Coroutine co)
        {
            try
            {
                while (co.stack.Count > 0)
                {
                    IEnumerator top = co.stack.Peek();
                    if (!top.MoveNext())
                    {
                        co.stack.Pop();
                        continue;
                    }
                    object current = top.Current;
                    if (current is IEnumerator nested && !(current is WWW))
                    {
                        co.stack.Push(nested);
                        continue;
                    }
                    co.waitingFor = current;
                    co.yieldFrame = current is WaitForEndOfFrame && !endOfFrame ? Time.frameCount - 1 : Time.frameCount;
                    if (current is WaitForSeconds wait) co.resumeTime = Time.time + wait.seconds;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            co.finished = true;
        }

        // ---- Destroy ----
        internal static void QueueDestroy(Object target, float delay)
        {
            destroys.Add((target, Time.time + delay));
        }

        /// <summary>Destroys at once (the engine's end-of-frame step; Object.DestroyImmediate in Unity).</summary>
        internal static void DestroyNow(Object target)
        {
            if (target.destroyed) return;
            if (target is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToList()) DestroyComponent(c);
                go.destroyed = true;
                Transform parent = go.transform.parentRef;
                if (!ReferenceEquals(parent, null)) parent.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (target is Component comp)
            {
                DestroyComponent(comp);
                comp.gameObject.components.Remove(comp);
            }
            else
            {
                target.destroyed = true;
                target.OnDestroyed();
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour b)
            {
                if (b.onEnableCalled) { b.onEnableCalled = false; Call(b, "OnDisable"); }
                if (b.awoken) Call(b, "OnDestroy");
                StopCoroutines(b);
                CancelInvokes(b, null);
            }
            c.destroyed = true;
            c.OnDestroyed();
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Transform parent)
        {
            if (original is GameObject go)
            {
                var map = new Dictionary<Object, Object>();
                loading++;
                GameObject copy = CloneTree(go, parent, map);
                copy.name = go.name + "(Clone)";
                foreach (var c in map.Values.OfType<Component>()) Remap(c, map);
                loading--;
                RunDeferred();
                return copy;
            }
            if (original is Component comp)
            {
                var copy = (GameObject)Clone(comp.gameObject, parent);
                // Returns the first copied component of the same type. With two components of one
                // type on the original, cloning the second one gives the copy of the first; Unity
                // returns the copy of the component passed in.
                return copy.components.First(c => c.GetType() == comp.GetType());
            }
            // Unity's Instantiate also clones other objects, such as ScriptableObjects and
            // materials; here anything but a GameObject or Component throws.
            throw new ArgumentException("Instantiate: the original is not a GameObject or Component");
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            bool assetMode = AssetMode;
            AssetMode = false;
            var dst = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            AssetMode = assetMode;
            map[src] = dst;
            if (src.transform is RectTransform) dst.AddComponent<RectTransform>();
            map[src.transform] = dst.transform;
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localRotation = src.transform.localRotation;
            dst.transform.localScale = src.transform.localScale;
            if (!ReferenceEquals(parent, null))
            {
                dst.transform.parentRef = parent;
                parent.children.Add(dst.transform);
            }
            if (!src.activeSelf) dst.SetActive(false);
            foreach (var c in src.components.Skip(1).Where(c => !c.destroyed))
            {
                Component copy;
                if (c is MonoBehaviour)
                {
                    copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    Serialization.CopySerializedFields(c, copy);
                    ((Behaviour)copy).enabled = ((Behaviour)c).enabled;
                }
                else
                {
                    copy = c.ShallowCopy();
                    copy.id = Object.NewId();
                }
                copy.gameObjectRef = dst;
                dst.components.Add(copy);
                map[c] = copy;
                ComponentAdded(copy);
            }
            foreach (var child in src.transform.children.Where(t => !t.destroyed).ToList())
                CloneTree(child.gameObject, dst.transform, map);
            return dst;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            if (c is Transform) return;
            for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(c, Serialization.Remap(f.GetValue(c), map));
        }
    }
}
