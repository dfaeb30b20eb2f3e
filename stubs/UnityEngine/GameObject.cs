// Stand-in for UnityEngine.GameObject: name, tag, layer, active state, components, and the
// lookups by name and tag, which see active objects only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;
        internal bool isAsset;

        /// <summary>
        /// Any string is accepted here, unlike Unity, whose tag setter rejects a tag not defined in
        /// the project.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            components.Add(new Transform { go = this });
            if (!asset)
                Engine.Register(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!active || destroyed)
                    return false;
                Transform parent = transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        public Collider2D collider2D
        {
            get { return GetComponent<Collider2D>(); }
        }

        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = AddComponentQuiet(type);
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(r.Type) == null)
                    AddComponent(r.Type);
            }
            Engine.Added(c);
            return c;
        }

        internal Component AddComponentQuiet(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            Engine.Deserialize(c);
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            return GetComponent(typeof(T)) as T;
        }

        public T[] GetComponents<T>() where T : class
        {
            var found = new List<T>();
            foreach (var c in components)
                if (!c.destroyed && c is T)
                    found.Add(c as T);
            return found.ToArray();
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (!c.destroyed && type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            bool was = activeInHierarchy;
            active = value;
            if (was && !value)
                Engine.Deactivated(this);
            else if (!was && activeInHierarchy)
                Engine.Activated(this);
        }

        internal void SetActiveQuiet(bool value)
        {
            active = value;
        }

        public void SendMessage(string methodName)
        {
            if (!Engine.Send(this, methodName, null))
                Engine.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// This matches the name exactly. Unity also reads a name containing '/' as a path down the
        /// hierarchy, and this stub does not.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (var go in Engine.SceneObjects())
                if (go.name == name && go.activeInHierarchy)
                    return go;
            return null;
        }

        /// <summary>
        /// A tag that no object carries gives null here, unlike Unity, which throws for a tag that
        /// is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in Engine.SceneObjects())
                if (go.tag == tag && go.activeInHierarchy)
                    return go;
            return null;
        }
    }
}
