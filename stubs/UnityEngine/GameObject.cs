// Stand-in for the game engine's GameObject: a named holder of components in the scene.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> mComponents = new List<Component>();
        internal bool mKeptOnLoad = false;
        private bool mActive = true;
        private Transform mTransform;

        public GameObject(string inName) : this(inName, true)
        {
        }

        // A prefab is no scene object: it gets no Awake, Start or Update until it is instantiated.
        internal GameObject(string inName, bool inInScene)
        {
            name = inName;
            mTransform = (Transform)AddComponentQuiet(typeof(Transform));
            if (inInScene)
            {
                PlayerLoop.mSceneObjects.Add(this);
            }
        }

        public Transform transform { get { return mTransform; } }
        public bool activeSelf { get { return mActive; } }

        public void SetActive(bool inActive)
        {
            mActive = inActive;
        }

        internal Component AddComponentQuiet(Type inType)
        {
            Component component = (Component)Activator.CreateInstance(inType, true);
            component.mGameObject = this;
            mComponents.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)AddComponentQuiet(typeof(T));
            MonoBehaviour behaviour = component as MonoBehaviour;
            // The engine holds Awake back until an inactive GameObject is activated; this stub
            // runs Awake at once whatever activeSelf says, and calls no OnEnable.
            if (behaviour != null && PlayerLoop.mSceneObjects.Contains(this))
            {
                behaviour.CallAwake();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in mComponents)
            {
                if (component && component is T)
                {
                    return (T)(object)component;
                }
            }
            return default(T);
        }

        public void SendMessage(string inMethodName)
        {
            SendMessage(inMethodName, null);
        }

        /// <summary>
        /// Calls the method of that name, with the argument when it takes one, on each component.
        /// </summary>
        public void SendMessage(string inMethodName, object inValue)
        {
            // By default the engine logs an error when no component has the method and sends
            // nothing to inactive objects; this stub stays silent and ignores activeSelf.
            foreach (Component component in mComponents.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(inMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null && component)
                {
                    method.Invoke(component, method.GetParameters().Length == 0 ? null : new object[] { inValue });
                }
            }
        }
    }
}
