// Stand-in for the game engine's Component, MonoBehaviour and Transform.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject mGameObject;

        public GameObject gameObject { get { return mGameObject; } }
        public Transform transform { get { return mGameObject.transform; } }

        public T GetComponent<T>()
        {
            return mGameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool mStarted = false;

        // The engine calls these by name whatever their access.
        internal void CallMessage(string inMethodName)
        {
            MethodInfo method = GetType().GetMethod(inMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
            if (method != null)
            {
                method.Invoke(this, null);
            }
        }

        internal void CallAwake()
        {
            CallMessage("Awake");
        }
    }

    public class Transform : Component
    {
        internal List<Transform> mChildren = new List<Transform>();
        private Transform mParent = null;

        public Vector3 localPosition = Vector3.zero;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return mParent; }
            // In the engine, setting parent keeps the world position by changing localPosition;
            // this stub leaves localPosition as it was, so the object jumps with its new parent.
            set
            {
                if (mParent != null)
                {
                    mParent.mChildren.Remove(this);
                }
                mParent = value;
                if (value != null)
                {
                    value.mChildren.Add(this);
                }
            }
        }

        public int childCount { get { return mChildren.Count; } }

        public Transform GetChild(int inIndex)
        {
            return mChildren[inIndex];
        }

        // Parents only move their children; scale and rotation are left out.
        public Vector3 position
        {
            get { return mParent != null ? mParent.position + localPosition : localPosition; }
            set { localPosition = mParent != null ? value + mParent.position * -1 : value; }
        }
    }
}
