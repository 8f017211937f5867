// Stand-in for the Unity engine's player loop: script messages, coroutines, invokes, destruction, cloning and scene loads on simulated time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static float fixedAccumulator;
        static bool initialized;
        internal static int loading;

        /// <summary>
        /// Runs after the scripts' Update each frame (the tween engine hangs on it).
        /// </summary>
        public static event Action AfterUpdate;

        /// <summary>
        /// Set by Application.Quit; the host ends its loop on it.
        /// </summary>
        public static bool QuitRequested;

        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due, rate;
        }

        /// <summary>
        /// Destroys every object and clears the timers, so a new run starts from an empty world.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in Objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
            Objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            Time.Reset();
            Input.Reset();
            Physics.Reset();
            fixedAccumulator = 0;
            initialized = false;
            QuitRequested = false;
            SceneManager.ResetLoads();
        }

        /// <summary>
        /// One frame: Start, FixedUpdate and triggers on the fixed step, Update, coroutines and invokes,
        /// then destruction and any scene load asked for during the frame.
        /// </summary>
        public static void Frame()
        {
            float dt = Time.frameStep;
            List<MonoBehaviour> scripts = Live();
            foreach (MonoBehaviour m in scripts) if (!m.started && m.live) { m.started = true; Call(m, "Start"); }
            fixedAccumulator += dt * Time.timeScale;
            // There is no cap on fixed steps per frame. A frame step of 0.5 with fixedDeltaTime
            // 0.02 runs FixedUpdate 25 times in one frame, whereas Unity stops catching up once
            // Time.maximumDeltaTime is used up.
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (MonoBehaviour m in scripts) if (m.started && m.live) Call(m, "FixedUpdate");
                Physics.Step();
            }
            Time.Advance(dt);
            foreach (MonoBehaviour m in scripts) if (m.started && m.live) Call(m, "Update");
            RunCoroutines();
            RunInvokes();
            AfterUpdate?.Invoke();
            foreach (MonoBehaviour m in scripts) if (m.started && m.live) Call(m, "LateUpdate");
            FlushDestroyed();
            Input.EndFrame();
            SceneManager.EndFrame();
        }

        /// <summary>
        /// Runs frames until the given simulated seconds have passed.
        /// </summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Time.frameStep);
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        static List<MonoBehaviour> Live()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in Objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour m && m.live) list.Add(m);
            }
            return list;
        }

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            string key = type.FullName + "." + name + "/" + argCount;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
            }
            methods[key] = found;
            return found;
        }

        internal static void Call(Component target, string name, params object[] args)
        {
            MethodInfo m = FindMethod(target.GetType(), name, args.Length);
            if (m == null) return;
            try
            {
                object result = m.Invoke(target, args);
                if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine, name);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Wake(Component c)
        {
            if (loading > 0 || !(c is Behaviour b) || c.destroyed) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(c, "Awake");
            }
            if (b.enabled && !b.live && c.gameObject.activeInHierarchy && !c.destroyed)
            {
                b.live = true;
                Call(c, "OnEnable");
            }
        }

        internal static void Disable(Behaviour b)
        {
            b.live = false;
            Call(b, "OnDisable");
        }

        internal static void Activate(GameObject go)
        {
            if (loading > 0) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                Wake(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf && go.activeInHierarchy) Activate(child.gameObject);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour b && b.live) Disable(b);
            }
            coroutines.RemoveAll(co => co.owner.gameObject == go);
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var co = new Coroutine { owner = owner, root = routine, methodName = methodName };
            co.stack.Push(routine);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                co.done = true;
                return co;
            }
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == (object)owner && match(c)).ToList())
            {
                co.done = true;
                coroutines.Remove(co);
            }
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                    co.stack.Clear();
                }
                if (!more)
                {
                    if (co.stack.Count > 0) co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator sub)
                {
                    co.stack.Push(sub);
                    continue;
                }
                co.waitingFor = y;
                if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                if (y is WaitForSecondsRealtime r) co.resumeAt = Time.realtimeSinceStartup + r.seconds;
                return;
            }
            coroutines.Remove(co);
        }

        static bool Ready(Coroutine co)
        {
            switch (co.waitingFor)
            {
                case WaitForSeconds _: return Time.time >= co.resumeAt - 1e-5f;
                case WaitForSecondsRealtime _: return Time.realtimeSinceStartup >= co.resumeAt - 1e-5f;
                case AsyncOperation op: return op.isDone;
                case CustomYieldInstruction c: return !c.keepWaiting;
                case Coroutine inner: return inner.done;
                // A null yield, and any other yield not listed, resumes in the next RunCoroutines
                // pass. So a coroutine started during Start or Update that yields null runs on in
                // that same frame, and WaitForFixedUpdate and WaitForEndOfFrame resume after
                // Update. Unity waits a frame for null, resumes WaitForFixedUpdate after the
                // physics step and WaitForEndOfFrame after rendering.
                default: return true;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner == null) { co.done = true; coroutines.Remove(co); continue; }
                if (Ready(co)) Advance(co);
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
        {
            invokes.Add(new Invocation { owner = owner, method = method, due = Time.time + delay, rate = rate });
        }

        static void RunInvokes()
        {
            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.owner == null) { invokes.Remove(inv); continue; }
                if (Time.time < inv.due - 1e-5f) continue;
                if (inv.rate > 0) inv.due += inv.rate;
                else invokes.Remove(inv);
                Call(inv.owner, inv.method);
            }
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        static void FlushDestroyed()
        {
            while (destroyQueue.Count > 0)
            {
                Object obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                if (obj.destroyed) continue;
                if (obj is GameObject go) DestroyNow(go);
                else if (obj is Component c) DestroyComponent(c);
                else obj.destroyed = true;
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c is Behaviour b)
            {
                if (b.live) Disable(b);
                if (b.awoken) Call(c, "OnDestroy");
            }
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        internal static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy) Deactivate(go);
            foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour b && b.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
            }
            coroutines.RemoveAll(co => co.owner.gameObject == go);
            go.transform.Detach();
            go.destroyed = true;
            Objects.Remove(go);
        }

        /// <summary>
        /// Loads a registered scene: destroys what is not kept across loads, builds the new scene with
        /// messages held back, then wakes its objects as a scene load does.
        /// </summary>
        internal static void LoadSceneNow(int index)
        {
            foreach (GameObject go in Objects.ToArray())
            {
                if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            }
            int before = Objects.Count;
            loading++;
            try
            {
                SceneManager.Build(index);
            }
            finally
            {
                loading--;
            }
            foreach (GameObject go in Objects.Skip(before).ToArray())
            {
                if (go.transform.parent == null && go.activeInHierarchy) Activate(go);
            }
            if (!initialized)
            {
                initialized = true;
                RunInitializers();
            }
        }

        static void RunInitializers()
        {
            foreach (Type t in typeof(EngineLoop).Assembly.GetTypes())
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    // The attribute's load type is ignored. Every such method runs once, after the
                    // first loaded scene's objects have had Awake and OnEnable. In Unity a
                    // BeforeSceneLoad method runs before them.
                    if (m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() != null) m.Invoke(null, null);
                }
            }
        }

        /// <summary>
        /// Copies a hierarchy with its components' serialized fields; references into the copied
        /// hierarchy point at the copy's own objects.
        /// </summary>
        internal static GameObject CloneHierarchy(GameObject source, Transform parent, out Dictionary<object, object> map)
        {
            map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            loading++;
            GameObject copy;
            try
            {
                copy = CreateCopies(source, map);
                copy.name = source.name + "(Clone)";
                foreach (var pair in map.ToList())
                {
                    if (pair.Key is Component src && !(src is Transform)) CopyFields(src, pair.Value, src.GetType(), map);
                }
                if (parent != null) copy.transform.SetParent(parent, false);
            }
            finally
            {
                loading--;
            }
            if (copy.activeInHierarchy) Activate(copy);
            return copy;
        }

        static GameObject CreateCopies(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            if (!source.activeSelf) copy.SetActive(false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.Attach(copy);
                if (c is Behaviour b && !b.enabled) ((Behaviour)made).enabled = false;
                map[c] = made;
            }
            foreach (Transform child in source.transform.children)
            {
                CreateCopies(child.gameObject, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = (f.IsPublic && !f.IsNotSerialized) || f.GetCustomAttribute<SerializeField>() != null;
                    if (!serialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    object value = CopyValue(f.GetValue(src), map);
                    if (value != Skip) f.SetValue(dst, value);
                }
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
            if (value is Object) return map.TryGetValue(value, out object mapped) ? mapped : value;
            if (value is Array array)
            {
                Array made = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) made.SetValue(CopyValue(array.GetValue(i), map), i);
                return made;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList made = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) made.Add(CopyValue(item, map));
                return made;
            }
            if (value.GetType().IsValueType) return value;
            if (value.GetType().IsSerializable)
            {
                object made = Activator.CreateInstance(value.GetType(), true);
                CopyFields(value, made, value.GetType(), map);
                return made;
            }
            return Skip;
        }

        static readonly object Skip = new object();
    }
}
