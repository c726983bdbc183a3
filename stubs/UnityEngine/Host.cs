// Stand-in for what Unity's player loop and devices do (the one stand-in-only class, Host): scenes,
// prefabs, the frame (Start, FixedUpdate, physics and triggers, Update, animator states, coroutines,
// destroys, scene loads), input; plus Instantiate's cloning (Cloner) and message calls by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.AI;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Host
    {
        internal const float FrameTime = 0.02f;
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static string activeSceneName = "";
        internal static int pendingScene = -1;
        internal static long frameCount;
        internal static List<GameObject> sceneObjects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Camera> cameras = new List<Camera>();
        internal static readonly List<MonoBehaviour> unstarted = new List<MonoBehaviour>();
        static Dictionary<(int, int), (Collider a, Collider b)> touching = new Dictionary<(int, int), (Collider, Collider)>();
        static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        static HashSet<int> mousePressed = new HashSet<int>(), mouseReleasing = new HashSet<int>();

        public static Vector3 MousePosition { get; set; }
        public static bool QuitRequested { get; internal set; }

        // Scenes by build index = order of AddScene.
        public static void AddScene(string name, Action build) { scenes.Add((name, build)); }

        // Loads at once: destroys the scene's objects (prefabs stay), then builds the new scene.
        public static void LoadScene(int index)
        {
            pendingScene = -1;
            if (index < 0 || index >= scenes.Count) { Console.Error.WriteLine("Scene " + index + " is not registered"); return; }
            foreach (var go in sceneObjects) if (!go.IsAsset) MarkDestroyed(go);
            sceneObjects = sceneObjects.FindAll(go => !go.destroyed);
            coroutines.RemoveAll(c => c.owner.destroyed);
            unstarted.RemoveAll(mb => mb.destroyed);
            pendingDestroy.Clear();
            touching.Clear();
            activeSceneName = scenes[index].name;
            scenes[index].build();
        }

        // go and its hierarchy become an asset: out of the scene, no messages, not found by Find*.
        public static void MakePrefab(GameObject go)
        {
            go.prefabFlag = true;
            foreach (var t in go.GetComponentsInChildren<Transform>(true)) sceneObjects.Remove(t.gameObject);
        }

        public static void PressKey(KeyCode key) { keysPressed.Add(key); }
        public static void PressMouse(int button) { mousePressed.Add(button); }

        // While animator's int parameter equals value the state is active (enter/exit on changes).
        public static void AddState(Animator animator, string parameter, int value, StateMachineBehaviour behaviour)
        {
            animator.states.Add(new Animator.State { parameter = parameter, value = value, behaviour = behaviour });
        }

        public static void Run(float seconds)
        {
            long frames = (long)Math.Round(seconds / FrameTime, MidpointRounding.AwayFromZero);
            for (long i = 0; i < frames; i++) Frame();
        }

        public static void Frame()
        {
            frameCount++;
            Time.now = frameCount * (double)FrameTime;
            Input.keysDown = keysPressed; keysPressed = new HashSet<KeyCode>();
            Input.mouseUp = mouseReleasing; mouseReleasing = new HashSet<int>(mousePressed);
            Input.mouseDown = mousePressed; mousePressed = new HashSet<int>();

            StartScripts();
            Broadcast("FixedUpdate");
            Physics();
            StartScripts();
            Broadcast("Update");
            AnimatorStates();
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed) co.done = true;
                else if (co.Ready) co.Step();
            }
            coroutines.RemoveAll(c => c.done);
            while (pendingDestroy.Count > 0)
            {
                var list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (var o in list) DestroyNow(o);
            }
            if (pendingScene >= 0) LoadScene(pendingScene);

            Input.keysDown = new HashSet<KeyCode>();
            Input.mouseDown = new HashSet<int>();
            Input.mouseUp = new HashSet<int>();
        }

        public static void Reset()
        {
            foreach (var go in sceneObjects) MarkDestroyed(go);
            sceneObjects = new List<GameObject>();
            scenes.Clear(); coroutines.Clear(); cameras.Clear(); unstarted.Clear(); pendingDestroy.Clear(); touching.Clear();
            activeSceneName = ""; pendingScene = -1;
            frameCount = 0; Time.now = 0;
            keysPressed.Clear(); mousePressed.Clear(); mouseReleasing.Clear();
            Input.keysDown.Clear(); Input.mouseDown.Clear(); Input.mouseUp.Clear();
            MousePosition = Vector3.zero;
            QuitRequested = false;
            Application.ClearQuitting();
            Screen.SetResolution(1280, 720, false);
            Random.rng = new System.Random();
        }

        // ---- the frame's parts ----

        static IEnumerable<MonoBehaviour> LiveScripts()
        {
            foreach (var go in sceneObjects.ToArray())
            {
                if (!go.InScene) continue;
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed && mb.enabled && go.InScene) yield return mb;
            }
        }

        // Start once for every enabled script on an active object, including ones made during Start.
        static void StartScripts()
        {
            for (bool again = true; again;)
            {
                again = false;
                foreach (var mb in unstarted.ToArray())
                {
                    if (mb.destroyed || mb.gameObject.IsAsset) { unstarted.Remove(mb); continue; }
                    if (!mb.enabled || !mb.gameObject.InScene) continue;
                    unstarted.Remove(mb);
                    mb.started = again = true;
                    if (Call(mb, "Start", null, false) is IEnumerator routine) mb.StartCoroutine(routine);
                }
            }
        }

        static void Broadcast(string message)
        {
            foreach (var mb in LiveScripts()) if (mb.started) Call(mb, message, null, false);
        }

        static void Physics()
        {
            var colliders = new List<(Collider c, Collider.Shape s)>();
            foreach (var go in sceneObjects.ToArray())
            {
                if (!go.InScene) continue;
                foreach (var c in go.components)
                {
                    // Bodies move only by their current velocity here, with no gravity and no
                    // collision response. A Unity Rigidbody with default settings falls under
                    // gravity and is pushed out of other non-trigger colliders.
                    if (c is Rigidbody rb) rb.transform.position += rb.velocity * FrameTime;
                    else if (c is NavMeshAgent agent && agent.enabled) agent.Step(FrameTime);
                }
            }
            foreach (var go in sceneObjects)
                if (go.InScene)
                    foreach (var c in go.components)
                        if (c is Collider col && col.enabled) colliders.Add((col, col.WorldShape()));

            var now = new Dictionary<(int, int), (Collider, Collider)>();
            var events = new List<(Collider a, Collider b, string message)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, sa) = colliders[i];
                    var (b, sb) = colliders[j];
                    // A pair counts here whenever either collider is a trigger, with no Rigidbody
                    // needed. Unity sends trigger messages only when at least one of the two
                    // colliders has a Rigidbody.
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !Overlap(sa, sb)) continue;
                    var key = (Math.Min(a.GetInstanceID(), b.GetInstanceID()), Math.Max(a.GetInstanceID(), b.GetInstanceID()));
                    now[key] = (a, b);
                    events.Add((a, b, touching.ContainsKey(key) ? "OnTriggerStay" : "OnTriggerEnter"));
                }
            // Pairs that stopped touching get Exit; a destroyed, inactive or disabled collider just drops out.
            foreach (var pair in touching)
                if (!now.ContainsKey(pair.Key) && Usable(pair.Value.a) && Usable(pair.Value.b))
                    events.Add((pair.Value.a, pair.Value.b, "OnTriggerExit"));
            touching = now;
            foreach (var (a, b, message) in events)
            {
                SendTrigger(a, b, message);
                SendTrigger(b, a, message);
            }
        }

        static bool Usable(Collider c) => !c.destroyed && c.enabled && c.gameObject.InScene;

        static void SendTrigger(Collider self, Collider other, string message)
        {
            foreach (var c in self.gameObject.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && mb.enabled && self.gameObject.InScene)
                    Call(mb, message, other, true);
        }

        static float Gap(float lo1, float hi1, float lo2, float hi2) => Math.Max(0, Math.Max(lo2 - hi1, lo1 - hi2));

        static bool Overlap(Collider.Shape a, Collider.Shape b)
        {
            if (a.box && b.box)
                return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y
                    && a.min.z <= b.max.z && b.min.z <= a.max.z;
            if (a.box) (a, b) = (b, a);
            // a is an upright segment with radius: split the distance into its XZ and Y parts.
            float dy = Gap(a.min.y, a.max.y, b.min.y, b.max.y), dx, dz, r = a.r;
            if (b.box)
            {
                dx = Math.Max(0, Math.Max(b.min.x - a.min.x, a.min.x - b.max.x));
                dz = Math.Max(0, Math.Max(b.min.z - a.min.z, a.min.z - b.max.z));
            }
            else { dx = a.min.x - b.min.x; dz = a.min.z - b.min.z; r += b.r; }
            return dx * dx + dy * dy + dz * dz <= r * r;
        }

        static void AnimatorStates()
        {
            var animators = new List<Animator>();
            foreach (var go in sceneObjects)
                foreach (var c in go.components)
                    if (c is Animator a && a.states.Count > 0) animators.Add(a);
            foreach (var an in animators)
                for (int i = 0; i < an.states.Count; i++)
                {
                    var s = an.states[i];
                    bool active = !an.destroyed && an.enabled && an.gameObject.InScene && an.GetInteger(s.parameter) == s.value;
                    if (active == an.activeStates.Contains(i)) continue;
                    try
                    {
                        if (active) { an.activeStates.Add(i); s.behaviour.OnStateEnter(an, default, 0); }
                        else { an.activeStates.Remove(i); s.behaviour.OnStateExit(an, default, 0); }
                    }
                    catch (Exception e) { LogException(e, an, "state " + s.parameter + "=" + s.value); }
                }
        }

        // ---- destroying ----

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components) { c.destroyed = true; if (c is MonoBehaviour mb) StopCoroutines(mb); }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                go.transform.parentT?.children.Remove(go.transform);
                foreach (var t in go.GetComponentsInChildren<Transform>(true))
                {
                    sceneObjects.Remove(t.gameObject);   // while alive: a destroyed object equals any other
                    MarkDestroyed(t.gameObject);
                }
            }
            else if (obj is Transform) Console.Error.WriteLine("Destroying the transform component is not allowed.");
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                if (c is MonoBehaviour mb) StopCoroutines(mb);
            }
            else obj.destroyed = true;
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (var co in coroutines) if (co.owner == (object)mb) co.done = true;
        }

        // ---- messages by name ----

        static readonly Dictionary<(Type, string, bool), (MethodInfo method, bool withArg)> methods = new Dictionary<(Type, string, bool), (MethodInfo, bool)>();

        // Finds the method by name on the script's class or its bases (private too); with an argument a
        // one-parameter method is preferred, a parameterless one is called without it.
        internal static object Call(MonoBehaviour mb, string name, object arg, bool hasArg)
        {
            var key = (mb.GetType(), name, hasArg);
            if (!methods.TryGetValue(key, out var found))
            {
                MethodInfo method = null;
                for (Type t = mb.GetType(); t != null && t.Assembly != typeof(Host).Assembly && method == null; t = t.BaseType)
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name != name) continue;
                        int n = m.GetParameters().Length;
                        if (n == 1 && hasArg) { method = m; break; }
                        if (n == 0) method = m;
                    }
                methods[key] = found = (method, method != null && method.GetParameters().Length == 1);
            }
            if (found.method == null) return null;
            try { return found.method.Invoke(mb, found.withArg ? new[] { arg } : null); }
            catch (Exception e) { LogException(e, mb, name); return null; }
        }

        // Like Unity, an exception in a script is reported and the game goes on.
        internal static void LogException(Exception e, Object where, string what)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            string[] stack = (e.StackTrace ?? "").Split('\n');
            Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + " (" + where.GetType().Name + "." + what + " on '" +
                                    (where.destroyed ? "destroyed" : where.name) + "')" + (stack.Length > 0 ? "\n" + stack[0].TrimEnd() : ""));
        }
    }

    // Instantiate: clones a GameObject's whole hierarchy, remapping references into it.
    static class Cloner
    {
        static readonly Assembly engine = typeof(Object).Assembly;
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, (Vector3 position, Quaternion rotation)? place)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject
                ?? throw new ArgumentException("Instantiate supports GameObjects and Components only.");
            var map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(src, null, map);
            foreach (var pair in map)
                if (pair.Key is Component c) CopyFields(c, pair.Value, map, 0);
            root.name = src.name + "(Clone)";
            root.transform.localPosition = place?.position ?? src.transform.position;
            root.transform.localRotation = place?.rotation ?? src.transform.rotation;
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false) { tag = src.tag, activeFlag = src.activeFlag };
            map[src] = go;
            foreach (var c in src.components)
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObjectRef = go;
                go.components.Add(copy);
                if (copy is MonoBehaviour mb) Host.unstarted.Add(mb);
                map[c] = copy;
            }
            go.transform.parentT = parent;
            parent?.children.Add(go.transform);
            foreach (var child in src.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        // Engine classes copy all their state; game classes their serialized fields.
        static bool Copied(FieldInfo f)
        {
            if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.IsLiteral) return false;
            if (f.DeclaringType.Assembly == engine) return true;
            return (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType);
        }

        static bool Serializable(Type t)
        {
            // An array of Lists, or a List of arrays or of Lists, counts as serializable here.
            // Unity's serializer does not serialize such nested containers, so those fields would
            // not be copied on Instantiate in Unity.
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsGenericTypeDefinition) return false;
            if (t.Assembly == engine) return t.IsValueType || typeof(UnityEvent).IsAssignableFrom(t);
            return t.Assembly != typeof(object).Assembly && t.IsDefined(typeof(SerializableAttribute), false);
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                    if (Copied(f)) f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _: return v;
                case Delegate d:
                    return d.Target is Object target && map.TryGetValue(target, out Object nt)
                        ? Delegate.CreateDelegate(d.GetType(), nt, d.Method) : d;
                case Array a:
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                    return na;
                case IList list:
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in list) nl.Add(CopyValue(e, map, depth));
                    return nl;
                case IDictionary dict:
                    var nd = (IDictionary)Activator.CreateInstance(v.GetType());
                    foreach (DictionaryEntry e in dict) nd[e.Key] = CopyValue(e.Value, map, depth);
                    return nd;
            }
            if (v.GetType().IsValueType || depth > 8) return v;
            object copy;
            try { copy = Activator.CreateInstance(v.GetType(), true); }
            catch (MissingMethodException) { return v; }
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }

        // A new script's serialized fields are never null in Unity: strings "", empty arrays, new objects.
        internal static void FillSerializedDefaults(object o, int depth = 0)
        {
            for (Type t = o.GetType(); t != null && t.Assembly != engine; t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                {
                    if (!Copied(f) || f.GetValue(o) != null) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(o, "");
                    else if (ft.IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (!typeof(Object).IsAssignableFrom(ft) && depth < 8)
                    {
                        object v;
                        try { v = Activator.CreateInstance(ft, true); }
                        catch (MissingMethodException) { continue; }
                        FillSerializedDefaults(v, depth + 1);
                        f.SetValue(o, v);
                    }
                }
        }
    }
}
