// Stand-in for Unity's object model: Object (identity, destroyed-as-null, Instantiate, Destroy),
// GameObject, Component, Behaviour, MonoBehaviour (coroutines), Transform and RectTransform,
// and the inspector attributes the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        [NonSerialized] readonly int id = ++lastId;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }
        public int GetInstanceID() => id;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        // A destroyed object compares equal to null, like in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && IsNull(this);
        public override int GetHashCode() => id;

        public static Object Instantiate(Object original) => Cloner.Clone(original, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Cloner.Clone(original, (position, rotation));
        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Cloner.Clone(original, (position, rotation));

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) { if (obj) Host.pendingDestroy.Add(obj); }
        public static void DestroyImmediate(Object obj) => Host.DestroyNow(obj);
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool activeFlag = true, prefabFlag;
        /// <summary>
        /// Any string is accepted here; Unity throws when a tag that is not defined in the tag
        /// manager is set.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool withTransform)
        {
            this.name = name;
            if (withTransform) AddComponent<Transform>();
            Host.sceneObjects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => activeFlag;
        public bool activeInHierarchy
        {
            get { Transform p = transform.parentT; return activeFlag && (p == null || p.gameObject.activeInHierarchy); }
        }
        // An asset (prefab) or a part of one: not in the scene.
        internal bool IsAsset
        {
            get { Transform p = transform.parentT; return prefabFlag || (p != null && p.gameObject.IsAsset); }
        }
        internal bool InScene => !destroyed && !IsAsset && activeInHierarchy;

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            activeFlag = value;
            // Deactivating stops the coroutines of every script that is now inactive.
            if (!value) foreach (var mb in GetComponentsInChildren<MonoBehaviour>(true)) Host.StopCoroutines(mb);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        internal Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObjectRef = this;
            components.Add(c);
            bool ui = type.Namespace == "UnityEngine.UI" || type == typeof(Canvas);
            if (ui && components[0].GetType() == typeof(Transform)) transform.ReplaceWithRect();
            if (c is MonoBehaviour mb) { Cloner.FillSerializedDefaults(mb); Host.unstarted.Add(mb); }
            return c;
        }

        public T GetComponent<T>() { foreach (var c in components) if (c is T t) return t; return default; }
        public Component GetComponent(Type type) { foreach (var c in components) if (type.IsInstanceOfType(c)) return c; return null; }
        public T[] GetComponents<T>() { var l = new List<T>(); foreach (var c in components) if (c is T t) l.Add(t); return l.ToArray(); }

        // Self first, then the children depth-first; active objects only unless includeInactive.
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        internal T GetComponentInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return default;
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (var child in transform.children)
            {
                found = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null) return found;
            }
            return default;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            CollectInChildren(l, includeInactive);
            return l.ToArray();
        }
        void CollectInChildren<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            list.AddRange(GetComponents<T>());
            foreach (var child in transform.children) child.gameObject.CollectInChildren(list, includeInactive);
        }
        // Self first, then the parents; active objects only.
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parentT)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        // Calls the named method (private too) on every script of this object.
        public void SendMessage(string methodName) => SendMessage(methodName, null);
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy) return;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Host.Call(mb, methodName, value, value != null);
        }

        public static GameObject Find(string name)
        {
            foreach (var go in Host.sceneObjects) if (go.InScene && go.name == name) return go;
            return null;
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws a
        /// UnityException for it.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in Host.sceneObjects) if (go.InScene && go.tag == tag) return go;
            return null;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject gameObjectRef;
        public GameObject gameObject => gameObjectRef;
        public Transform transform => gameObjectRef.transform;
        public override string name { get => gameObjectRef.name; set => gameObjectRef.name = value; }
        public string tag { get => gameObjectRef.tag; set => gameObjectRef.tag = value; }
        public T GetComponent<T>() => gameObjectRef.GetComponent<T>();
        public Component GetComponent(Type type) => gameObjectRef.GetComponent(type);
        public T GetComponentInChildren<T>() => gameObjectRef.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => gameObjectRef.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started;
        // Runs the routine at once up to its first yield; the frame resumes it after Update.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (!gameObjectRef.activeInHierarchy)
            {
                Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            Host.coroutines.Add(co);
            co.Step();
            return co;
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // A running coroutine: resumes the frame after a yield, or once the WaitForSeconds time has passed.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool done;
        long readyFrame;
        double readyTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }
        internal bool Ready => Host.frameCount >= readyFrame && Time.now + 1e-6 >= readyTime;

        internal void Step()
        {
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Host.LogException(e, owner, "coroutine"); more = false; }
            if (!more) { done = true; return; }
            readyFrame = Host.frameCount + 1;
            readyTime = routine.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
        }
    }

    public class Transform : Component
    {
        // Parent link and children are rebuilt by Instantiate, not copied.
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }

        public Transform parent { get => parentT; set => SetParent(value, true); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            for (var p = newParent; p != null; p = p.parentT) if (p == this) return;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            parentT?.children.Remove(this);
            parentT = newParent;
            newParent?.children.Add(this);
            if (!worldPositionStays) return;
            position = pos;
            rotation = rot;
            if (newParent != null)
            {
                Vector3 ps = newParent.lossyScale;
                localScl = new Vector3(ps.x != 0 ? scale.x / ps.x : localScl.x, ps.y != 0 ? scale.y / ps.y : localScl.y,
                                       ps.z != 0 ? scale.z / ps.z : localScl.z);
            }
            else localScl = scale;
        }

        public Vector3 position
        {
            get => parentT == null ? localPos : parentT.TransformPoint(localPos);
            set => localPos = parentT == null ? value : parentT.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentT == null ? localRot : parentT.rotation * localRot;
            set => localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl);
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 inParent = localPos + localRot * Vector3.Scale(localScl, p);
            return parentT == null ? inParent : parentT.TransformPoint(inParent);
        }
        public Vector3 InverseTransformPoint(Vector3 world)
        {
            Vector3 inParent = parentT == null ? world : parentT.InverseTransformPoint(world);
            Vector3 v = Quaternion.Inverse(localRot) * (inParent - localPos);
            return new Vector3(localScl.x != 0 ? v.x / localScl.x : 0, localScl.y != 0 ? v.y / localScl.y : 0,
                               localScl.z != 0 ? v.z / localScl.z : 0);
        }

        public void LookAt(Transform target) { if (target) LookAt(target.position); }
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(dir);
        }

        // Direct child by name.
        public Transform FindChild(string name)
        {
            // Only exact child names match here; Unity's Transform.Find also reads a name
            // containing slashes as a path down the hierarchy.
            foreach (var c in children) if (c.name == name) return c;
            return null;
        }

        // UI components turn the plain Transform into a RectTransform, keeping place and family.
        internal void ReplaceWithRect()
        {
            var rt = new RectTransform { gameObjectRef = gameObjectRef, parentT = parentT, children = children,
                                         localPos = localPos, localRot = localRot, localScl = localScl };
            if (parentT != null) parentT.children[parentT.children.IndexOf(this)] = rt;
            foreach (var c in children) c.parentT = rt;
            gameObjectRef.components[0] = rt;
            destroyed = true;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
    }

    public abstract class PropertyAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : PropertyAttribute
    {
        /// <summary>
        /// The header text is dropped here; Unity's HeaderAttribute keeps it in its header field.
        /// </summary>
        public HeaderAttribute(string header) { }
    }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : PropertyAttribute
    {
        /// <summary>
        /// The bounds are dropped here; Unity's RangeAttribute keeps them in its min and max
        /// fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute
    {
        /// <summary>
        /// The menu name is dropped here; Unity's AddComponentMenu keeps it as componentMenu.
        /// </summary>
        public AddComponentMenu(string menuName) { }
    }
}
