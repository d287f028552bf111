// Stand-in for the game engine's asset bundles. A bundle under RS_DATA/ is a blank placeholder: a
// text file naming, one to a line, the components of its prefab.
using System;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        private string[] mComponentNames;

        /// <summary>
        /// Null when the file is missing.
        /// </summary>
        public static AssetBundle LoadFromFile(string inPath)
        {
            if (!File.Exists(inPath))
            {
                return null;
            }
            AssetBundle bundle = new AssetBundle();
            bundle.mComponentNames = File.ReadAllLines(inPath);
            return bundle;
        }

        /// <summary>
        /// A prefab GameObject named after the asset, with the bundle's components. It is no scene
        /// object until instantiated.
        /// </summary>
        public Object LoadAsset(string inName, Type inType)
        {
            GameObject prefab = new GameObject(inName, false);
            foreach (string componentName in mComponentNames)
            {
                if (componentName.Trim().Length > 0)
                {
                    prefab.AddComponentQuiet(FindType(componentName.Trim()));
                }
            }
            return prefab;
        }

        private static Type FindType(string inName)
        {
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(inName) ?? assembly.GetType("UnityEngine." + inName);
                if (type != null)
                {
                    return type;
                }
            }
            throw new TypeLoadException("No component type " + inName);
        }
    }
}
