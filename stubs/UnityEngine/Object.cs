// Stand-in for the game engine's UnityEngine.Object: not the engine, just what the scripts call, so
// they run in a console process. A destroyed object compares equal to null, as in the engine.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool mDestroyed = false;
        private string mName = string.Empty;

        // A component shares the name of its GameObject, as in the engine.
        public string name
        {
            get { Component component = this as Component; return component != null ? component.gameObject.mName : mName; }
            set { Component component = this as Component; if (component != null) component.gameObject.mName = value; else mName = value; }
        }

        public static implicit operator bool(Object inObject)
        {
            return !ReferenceEquals(inObject, null) && !inObject.mDestroyed;
        }

        public static bool operator ==(Object inA, Object inB)
        {
            if (!inA || !inB)
            {
                return !inA && !inB;
            }
            return ReferenceEquals(inA, inB);
        }

        public static bool operator !=(Object inA, Object inB)
        {
            return !(inA == inB);
        }

        public override bool Equals(object inOther)
        {
            return this == (inOther as Object);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Clones the GameObject (or the component's GameObject) with its children and components.
        /// Field values are copied, references into the cloned hierarchy point to the clones, then
        /// Awake runs on each cloned behaviour.
        /// </summary>
        public static Object Instantiate(Object inOriginal)
        {
            Component component = inOriginal as Component;
            GameObject source = component != null ? component.gameObject : (GameObject)inOriginal;
            Dictionary<Object, Object> clones = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, clones);
            foreach (KeyValuePair<Object, Object> pair in clones)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, clones);
                }
            }
            // The engine runs Awake only on clones that are active; this stub runs it on every
            // cloned behaviour, inactive ones included.
            foreach (Object clone in new List<Object>(clones.Values))
            {
                MonoBehaviour behaviour = clone as MonoBehaviour;
                if (behaviour != null)
                {
                    behaviour.CallAwake();
                }
            }
            return component != null ? clones[component] : copy;
        }

        private static GameObject CloneTree(GameObject inSource, Transform inParent, Dictionary<Object, Object> inClones)
        {
            // The engine names the top clone after the original with "(Clone)" added; here every
            // clone keeps the source's name unchanged, so lookups by name match both.
            GameObject copy = new GameObject(inSource.name);
            copy.SetActive(inSource.activeSelf);
            copy.transform.parent = inParent;
            copy.transform.localPosition = inSource.transform.localPosition;
            copy.transform.localScale = inSource.transform.localScale;
            inClones[inSource] = copy;
            inClones[inSource.transform] = copy.transform;
            foreach (Component component in inSource.mComponents)
            {
                if (!(component is Transform))
                {
                    inClones[component] = copy.AddComponentQuiet(component.GetType());
                }
            }
            foreach (Transform child in inSource.transform.mChildren.ToArray())
            {
                CloneTree(child.gameObject, copy.transform, inClones);
            }
            return copy;
        }

        private static void CopyFields(Object inSource, Object inCopy, Dictionary<Object, Object> inClones)
        {
            for (Type type = inSource.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // The engine copies only serialized fields; this copies every instance field,
                    // private and non-serialized ones included, so runtime state carries over into
                    // the clone.
                    field.SetValue(inCopy, Repoint(field.GetValue(inSource), inClones));
                }
            }
        }

        private static object Repoint(object inValue, Dictionary<Object, Object> inClones)
        {
            Object reference = inValue as Object;
            if (!ReferenceEquals(reference, null) && inClones.ContainsKey(reference))
            {
                return inClones[reference];
            }
            Object[] references = inValue as Object[];
            if (references != null)
            {
                Array copy = Array.CreateInstance(references.GetType().GetElementType(), references.Length);
                for (int index = 0; index < references.Length; ++index)
                {
                    copy.SetValue(Repoint(references[index], inClones), index);
                }
                return copy;
            }
            return inValue;
        }

        /// <summary>
        /// Takes effect at the end of the frame. A component is removed from its GameObject; a
        /// GameObject goes with its children and components.
        /// </summary>
        public static void Destroy(Object inObject)
        {
            if (inObject)
            {
                PlayerLoop.mToDestroy.Add(inObject);
            }
        }

        public static void DontDestroyOnLoad(Object inObject)
        {
            Component component = inObject as Component;
            GameObject gameObject = component != null ? component.gameObject : (GameObject)inObject;
            gameObject.mKeptOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject gameObject in PlayerLoop.mSceneObjects)
            {
                // The engine leaves inactive objects out of FindObjectsOfType; this stub checks
                // only for destruction, so inactive objects and their components are found too.
                if (gameObject && gameObject is T)
                {
                    found.Add(gameObject as T);
                }
                foreach (Component component in gameObject.mComponents)
                {
                    if (component && component is T)
                    {
                        found.Add(component as T);
                    }
                }
            }
            return found.ToArray();
        }
    }
}
