// Stand-in for the game engine's small value types, components and services that the scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float inX, float inY, float inZ)
        {
            x = inX;
            y = inY;
            z = inZ;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public static Vector3 operator +(Vector3 inA, Vector3 inB)
        {
            return new Vector3(inA.x + inB.x, inA.y + inB.y, inA.z + inB.z);
        }

        public static Vector3 operator *(Vector3 inA, float inScale)
        {
            return new Vector3(inA.x * inScale, inA.y * inScale, inA.z * inScale);
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }

    [Serializable]
    public struct Vector4
    {
        public float x, y, z, w;

        public Vector4(float inX, float inY, float inZ, float inW)
        {
            x = inX;
            y = inY;
            z = inZ;
            w = inW;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float inX, float inY, float inWidth, float inHeight)
        {
            x = inX;
            y = inY;
            width = inWidth;
            height = inHeight;
        }
    }

    public enum KeyCode
    {
        None = 0,
    }

    public class Material : Object
    {
    }

    public class BoxCollider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }

    public static class Debug
    {
        public static void Log(object inMessage)
        {
            Console.WriteLine(inMessage);
        }

        public static void LogError(object inMessage)
        {
            Console.Error.WriteLine(inMessage);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the run, unlike Unity, which keeps them on disk between
        /// runs.
        /// </summary>
        private static Dictionary<string, string> mValues = new Dictionary<string, string>();

        public static string GetString(string inKey)
        {
            string value;
            return mValues.TryGetValue(inKey, out value) ? value : string.Empty;
        }

        public static void SetString(string inKey, string inValue)
        {
            mValues[inKey] = inValue;
        }
    }
}
