// Stand-in for the game engine's player loop: the host calls RunFrame once for each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static List<GameObject> mSceneObjects = new List<GameObject>();
        internal static List<Object> mToDestroy = new List<Object>();

        /// <summary>
        /// Start once on each new behaviour, then Update, then OnGUI, then what Destroy marked.
        /// </summary>
        public static void RunFrame()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>(Object.FindObjectsOfType<MonoBehaviour>());
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.mStarted && IsRunning(behaviour))
                {
                    behaviour.mStarted = true;
                    behaviour.CallMessage("Start");
                }
            }
            foreach (string message in new string[] { "Update", "OnGUI" })
            {
                foreach (MonoBehaviour behaviour in behaviours)
                {
                    if (behaviour.mStarted && IsRunning(behaviour))
                    {
                        behaviour.CallMessage(message);
                    }
                }
            }
            GUI.mPressed = null;
            while (mToDestroy.Count > 0)
            {
                Object inObject = mToDestroy[0];
                mToDestroy.RemoveAt(0);
                DestroyNow(inObject);
            }
        }

        /// <summary>
        /// Only the object's own active flag is checked, not its parents' or the behaviour's
        /// enabled flag, unlike Unity, which runs Update only on enabled behaviours active in the
        /// hierarchy.
        /// </summary>
        private static bool IsRunning(MonoBehaviour inBehaviour)
        {
            return inBehaviour && inBehaviour.gameObject.activeSelf && !mToDestroy.Contains(inBehaviour) && !mToDestroy.Contains(inBehaviour.gameObject);
        }

        internal static void DestroyNow(Object inObject)
        {
            GameObject gameObject = inObject as GameObject;
            if (gameObject == null)
            {
                Component component = inObject as Component;
                if (component != null)
                {
                    component.mDestroyed = true;
                    component.gameObject.mComponents.Remove(component);
                }
                return;
            }
            foreach (Transform child in gameObject.transform.mChildren.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            foreach (Component component in gameObject.mComponents)
            {
                component.mDestroyed = true;
            }
            gameObject.transform.parent = null;
            gameObject.mDestroyed = true;
            mSceneObjects.Remove(gameObject);
        }
    }

    public static class Application
    {
        private static string mLoadedLevelName = string.Empty;

        public static string loadedLevelName { get { return mLoadedLevelName; } }

        /// <summary>
        /// Destroys every object that DontDestroyOnLoad did not keep; the host builds the new
        /// scene's objects, since no scene files exist.
        /// </summary>
        public static void LoadLevel(string inName)
        {
            mLoadedLevelName = inName;
            foreach (GameObject gameObject in PlayerLoop.mSceneObjects.ToArray())
            {
                Transform root = gameObject.transform;
                while (root.parent != null)
                {
                    root = root.parent;
                }
                if (gameObject && !root.gameObject.mKeptOnLoad)
                {
                    PlayerLoop.DestroyNow(gameObject);
                }
            }
        }
    }

    public static class GUI
    {
        internal static string mPressed = null;

        /// <summary>
        /// For the host: the button with this text is pressed in the next frame.
        /// </summary>
        public static void Press(string inText)
        {
            mPressed = inText;
        }

        /// <summary>
        /// The rectangle is ignored, and every button whose text matches the text given to Press
        /// returns true, unlike Unity, which tests the mouse against the rectangle.
        /// </summary>
        public static bool Button(Rect inPosition, string inText)
        {
            return inText == mPressed;
        }
    }
}
