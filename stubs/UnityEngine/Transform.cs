// Stand-in for the Unity engine's Transform: parent and children, local position and scale.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private Transform _parent;
        private readonly List<Transform> _children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return _parent; }
            // Only the links change here: localPosition and localScale stay as they were, unlike
            // Unity, which keeps the world position on a parent change.
            set
            {
                if (_parent != null)
                {
                    _parent._children.Remove(this);
                }
                else
                {
                    SceneManagement.SceneManager.roots.Remove(gameObject);
                }
                _parent = value;
                if (value != null)
                {
                    value._children.Add(this);
                }
                else if (!gameObject.destroyed)
                {
                    SceneManagement.SceneManager.roots.Add(gameObject);
                }
            }
        }

        public int childCount
        {
            get { return _children.Count; }
        }

        public Transform GetChild(int index)
        {
            return _children[index];
        }

        /// <summary>
        /// The direct child of that name, active or not, or null.
        /// </summary>
        public Transform Find(string childName)
        {
            // A name containing slashes is compared whole, unlike Unity, which reads it as a path
            // through nested children.
            return _children.Find(c => c.name == childName);
        }
    }
}
