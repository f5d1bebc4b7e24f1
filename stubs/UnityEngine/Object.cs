// Stand-in for the Unity engine's UnityEngine.Object (Unity can't run here): names, Instantiate
// that copies a whole GameObject tree, Destroy, and the "false when null or destroyed" test.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Stands in for UnityEngine.Object, with a destroyed flag that the bool conversion reads.
    /// Unlike Unity, Instantiate accepts only a GameObject and throws on a cast for any other
    /// object, such as a component. Destroy also acts at once rather than after the current Update
    /// loop, so the object tests false and leaves its parent, or a component leaves its list, in
    /// the same frame.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        /// <summary>
        /// Copies the GameObject tree with its components. References from a copied component to
        /// an object inside the original tree are pointed at that object's copy.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            GameObject source = (GameObject)original;
            var copies = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, copies);
            copy.name = source.name + "(Clone)";
            foreach (Object c in copies.Values)
            {
                if (!(c is Component) || c is Transform)
                {
                    continue;
                }
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Object value = f.GetValue(c) as Object;
                        Object mapped;
                        if (!ReferenceEquals(value, null) && copies.TryGetValue(value, out mapped))
                        {
                            f.SetValue(c, mapped);
                        }
                    }
                }
            }
            return copy;
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name);
            copy.transform.parent = parent;
            copy.activeSelf = source.activeSelf;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component cc = c.ShallowCopy();
                cc.gameObject = copy;
                copy.components.Add(cc);
                copies[c] = cc;
            }
            for (int i = 0; i < source.transform.childCount; i++)
            {
                CopyTree(source.transform.GetChild(i).gameObject, copy.transform, copies);
            }
            return copy;
        }

        /// <summary>
        /// Takes effect at once: a destroyed object leaves its parent and its components stop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                MarkDestroyed(go);
                go.transform.parent = null;
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            for (int i = 0; i < go.transform.childCount; i++)
            {
                MarkDestroyed(go.transform.GetChild(i).gameObject);
            }
        }
    }
}
