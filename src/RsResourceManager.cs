/*
 * Serves files and bundle assets from the program's folder. Each request is answered through a
 * closure queued on a single instance, which is created on first use. Update swaps out the queue
 * and runs it, so handlers always run on a later frame.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public enum RsResourceLoadEvent
{
    COMPLETE,
    ERROR,
}

public delegate void RsResourceEventHandler(string inURL, RsResourceLoadEvent inEvent, float inProgress, object inObject);

/// <summary>
/// Loads the game's data and bundles from RS_DATA/ under the program's folder. Handlers run on a
/// later frame, never inside the call. A missing file answers ERROR; an empty one COMPLETE with null.
/// </summary>
public class RsResourceManager : MonoBehaviour
{
    private static RsResourceManager mInstance = null;
    private static Dictionary<string, UnityEngine.Object> mAssets = new Dictionary<string, UnityEngine.Object>();
    private List<Action> mAnswers = new List<Action>();

    /// <summary>
    /// The scene loaded last.
    /// </summary>
    public static string pCurrentLevel { get { return Application.loadedLevelName; } }

    private static string GetPath(string inURL)
    {
        return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, inURL);
    }

    private static void Answer(Action inAnswer)
    {
        if (mInstance == null)
        {
            GameObject manager = new GameObject("RsResourceManager");
            // Kept across LoadLevel, so queued answers survive a scene change such as the one in
            // MapScene.Build.
            DontDestroyOnLoad(manager);
            mInstance = manager.AddComponent<RsResourceManager>();
        }
        mInstance.mAnswers.Add(inAnswer);
    }

    void Update()
    {
        List<Action> answers = mAnswers;
        // The list is swapped before running. Answers queued by a handler go to the new list and
        // run next frame instead of changing the list being walked.
        mAnswers = new List<Action>();
        foreach (Action answer in answers)
        {
            answer();
        }
    }

    public static void Load(string inURL, RsResourceEventHandler inHandler)
    {
        string path = GetPath(inURL);
        if (!File.Exists(path))
        {
            // A missing file answers ERROR with progress 0.
            Answer(delegate { inHandler(inURL, RsResourceLoadEvent.ERROR, 0, null); });
            return;
        }
        string text = File.ReadAllText(path);
        // A file holding only whitespace answers COMPLETE with a null object. Otherwise the
        // untrimmed text is passed.
        Answer(delegate { inHandler(inURL, RsResourceLoadEvent.COMPLETE, 1, text.Trim().Length > 0 ? text : null); });
    }

    /// <summary>
    /// Answers with the asset's prefab under the url inBundleURL + "/" + inAssetName.
    /// </summary>
    public static void LoadAssetFromBundle(string inBundleURL, string inAssetName, RsResourceEventHandler inHandler, Type inType)
    {
        string url = inBundleURL + "/" + inAssetName;
        UnityEngine.Object asset;
        // Assets are cached by the combined url. A bundle that fails to open is not cached, so the
        // next call retries it.
        if (!mAssets.TryGetValue(url, out asset))
        {
            AssetBundle bundle = AssetBundle.LoadFromFile(GetPath(inBundleURL));
            if (bundle != null)
            {
                asset = bundle.LoadAsset(inAssetName, inType);
                // A null asset from an opened bundle is cached too, so later calls answer ERROR
                // without reopening the bundle.
                mAssets[url] = asset;
            }
        }
        Answer(delegate { inHandler(url, asset != null ? RsResourceLoadEvent.COMPLETE : RsResourceLoadEvent.ERROR, 1, asset); });
    }

    public static void ReleaseBundleData(string inURL)
    {
        // The key must be the combined form: bundle "X" and asset "Y" are cached as "X/Y".
        mAssets.Remove(inURL);
    }

    public static void LoadLevel(string inLevelName)
    {
        Application.LoadLevel(inLevelName);
    }
}
