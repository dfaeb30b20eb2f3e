// Stand-in for UnityEngine.Component, Behaviour, MonoBehaviour (coroutines) and Transform (a
// position tree: a child's world position is its parent's plus its local position).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go.transform; }
        }

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        public Collider2D collider2D
        {
            get { return go.collider2D; }
        }

        public Collider collider
        {
            get { return go.collider; }
        }

        public Renderer renderer
        {
            get { return go.renderer; }
        }

        public T GetComponent<T>() where T : class
        {
            return go.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here: unlike Unity, where switching enabled sends OnEnable or OnDisable,
        /// changing it sends no message, and the engine only reads it before Start and Update.
        /// </summary>
        public bool enabled = true;
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal object waitingFor;
        internal double resumeAt;
        internal long steppedFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awakened;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }
    }

    public sealed class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                SetParentLocal(value);
                position = world;
            }
        }

        internal void SetParentLocal(Transform value)
        {
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = value;
            if (value != null)
                value.children.Add(this);
        }

        public Vector3 position
        {
            // Unlike Unity, the parent's rotation and scale are ignored; a parent at (10, 0, 0)
            // with a local position of (1, 2, 0) gives a world position of (11, 2, 0).
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public int childCount
        {
            get { return LiveChildren().Count; }
        }

        public Transform GetChild(int index)
        {
            return LiveChildren()[index];
        }

        public Transform FindChild(string childName)
        {
            foreach (var child in LiveChildren())
                if (child.name == childName)
                    return child;
            return null;
        }

        public IEnumerator GetEnumerator()
        {
            return LiveChildren().GetEnumerator();
        }

        private List<Transform> LiveChildren()
        {
            return children.FindAll(c => !c.gameObject.destroyed);
        }
    }
}
