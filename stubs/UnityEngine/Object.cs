// Stand-in for UnityEngine.Object and the serialization attributes: a destroyed object compares
// equal to null and is false in a condition, as in Unity.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type Type;

        public RequireComponent(Type type)
        {
            Type = type;
        }
    }

    public class Object
    {
        internal bool destroyed;
        private string objectName = string.Empty;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool anull = IsNull(a);
            bool bnull = IsNull(b);
            if (anull || bnull)
                return anull && bnull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            return this == other as Object;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            Engine.Destroy(obj, t);
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (var c in go.components)
                    if (!c.destroyed && type.IsInstanceOfType(c))
                        return c;
            }
            return null;
        }

        public static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(source, null, map);
            foreach (var pair in map)
            {
                if (pair.Value is Component)
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
            }
            Engine.Activated(copy);
            return original is GameObject ? copy : map[original];
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Instantiate(original);
            GameObject go = copy as GameObject ?? ((Component)copy).gameObject;
            go.transform.position = position;
            go.transform.localRotation = rotation;
            return copy;
        }

        private static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            // Every object in the copied tree, children included, gets "(Clone)" added to its
            // name. Unity adds it to the root copy only.
            var go = new GameObject(source.name + "(Clone)");
            go.tag = source.tag;
            go.layer = source.layer;
            go.SetActiveQuiet(source.activeSelf);
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.localRotation = source.transform.localRotation;
            if (parent != null)
                go.transform.SetParentLocal(parent);
            foreach (var c in source.components)
            {
                if (c is Transform || c.destroyed)
                    continue;
                map[c] = go.AddComponentQuiet(c.GetType());
            }
            foreach (Transform child in source.transform)
                Clone(child.gameObject, go.transform, map);
            return go;
        }

        // Copies a component's fields as the prefab holds them; references inside the copied
        // hierarchy point at the copies. The engine's own bookkeeping is not copied.
        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // All instance fields are copied, private and unserialized ones too. Values that are
            // not Objects, such as lists, are shared by reference. Unity copies only serialized
            // fields and gives the clone its own lists.
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(from);
                    Object mapped;
                    if (value is Object && map.TryGetValue((Object)value, out mapped))
                        value = mapped;
                    f.SetValue(to, value);
                }
            }
        }
    }

    public class Sprite : Object
    {
        /// <summary>A blank sprite: only its name is known (the art is not part of this project).</summary>
        public Sprite(string spriteName)
        {
            name = spriteName;
        }
    }
}
