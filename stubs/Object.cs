// Stand-in for the Unity engine: objects, game objects, components and transforms.
// No renderer and no physics; the frame loop that drives them is in Engine.cs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        // Takes effect in the frame's destroy step once the delay (scaled time) has passed.
        public static void Destroy(Object obj, float t)
        {
            if (obj != null) Engine.destroys.Add(new KeyValuePair<Object, double>(obj, Engine.time + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.kept = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // The original is cast to GameObject, so passing a component throws here. Unity clones
            // that component's game object and returns the clone's matching component.
            GameObject go = (GameObject)(Object)original;
            return (T)(Object)Engine.Copy(go, go.transform.position, go.transform.rotation, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Copy((GameObject)original, position, rotation, null);
        }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o && this == o; }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, kept, asset;
        public string tag = "Untagged";
        public Transform transform;

        // HOST: makes a scene object (or, while Engine.Prefab builds one, an asset).
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Bind(transform);
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            // Deactivating stops the coroutines of objects no longer active but sends no
            // OnDisable. Unity calls OnDisable on each enabled script.
            if (value) Engine.Enable(this);
            else Engine.coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
        }

        // HOST: adds a component; a RectTransform takes the place of the Transform.
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            if (c is Transform t)
            {
                t.position = transform.position;
                t.parent = transform.parent;
                t.children = transform.children;
                foreach (Transform child in t.children) child.parentT = t;
                if (t.parent != null) t.parent.children.Remove(transform);
                components.Remove(transform);
                transform = t;
            }
            Bind(c);
            if (!Engine.building && !asset && activeInHierarchy && c is MonoBehaviour m) Engine.Wake(m);
            return c;
        }

        internal void Bind(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default(T);
        }

        public static GameObject FindWithTag(string tag)
        {
            GameObject[] found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that nothing uses gives an empty array here. Unity throws for a tag that is
            // not defined in the project.
            return Engine.objects.FindAll(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray();
        }

        /// <summary>
        /// A message that no script on the object has is silently dropped. Unity's default logs an
        /// error that the message has no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour m) Engine.Send(m, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, started;

        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        internal virtual Component Copy()
        {
            Component c = (Component)MemberwiseClone();
            c.awoken = c.started = c.destroyed = false;
            return c;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentT; }
            set
            {
                if (parentT != null) parentT.children.Remove(this);
                parentT = value;
                if (value == null) return;
                value.children.Add(this);
                if (value.gameObject.asset) Engine.MakeAsset(gameObject);
            }
        }

        // Moves in the object's own rotated space.
        public void Translate(Vector3 translation) { position = position + rotation.Rotate(translation, 1); }

        public Vector3 InverseTransformPoint(Vector3 point) { return rotation.Rotate(point - position, -1); }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                // Turning a script off sends no OnDisable, unlike Unity.
                if (value && awoken && gameObject.activeInHierarchy && this is MonoBehaviour m) Engine.Send(m, "OnEnable");
            }
        }
    }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class Sprite : Object { }
    public class AnimationClip : Object { }
}
