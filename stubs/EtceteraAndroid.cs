// Stand-in for the Android plugin behind KAEtcetera, a device that these machines lack: each call
// writes its name and its arguments to the log.
using System.IO;
using UnityEngine;

public class EtceteraAndroid
{
    public enum ScalingMode { None, AspectFit, AspectFill, Fill }

    private static void Call(string inName, params object[] inArguments)
    {
        Debug.Log("EtceteraAndroid." + inName + "(" + string.Join(", ", inArguments) + ")");
    }

    public static void playMovie(string pathOrUrl, uint bgColor, bool showControls, ScalingMode scalingMode, bool closeOnTouch) { Call("playMovie", pathOrUrl, bgColor, showControls, scalingMode, closeOnTouch); }
    public static void showToast(string text, bool useShortDuration) { Call("showToast", text, useShortDuration); }
    /// <summary>
    /// On a device the plugin answers a dialog or picture prompt later through its manager's
    /// events; this stub raises none, so code waiting for a button or a picture never gets an
    /// answer.
    /// </summary>
    public static void showAlert(string title, string message, string positiveButton) { Call("showAlert", title, message, positiveButton); }
    public static void showAlert(string title, string message, string positiveButton, string negativeButton) { Call("showAlert", title, message, positiveButton, negativeButton); }
    public static void showAlertPrompt(string title, string message, string promptHint, string promptText, string positiveButton, string negativeButton) { Call("showAlertPrompt", title, message, promptHint, promptText, positiveButton, negativeButton); }
    public static void showAlertPromptWithTwoFields(string title, string message, string promptHintOne, string promptTextOne, string promptHintTwo, string promptTextTwo, string positiveButton, string negativeButton) { Call("showAlertPromptWithTwoFields", title, message, promptHintOne, promptTextOne, promptHintTwo, promptTextTwo, positiveButton, negativeButton); }
    public static void showProgressDialog(string title, string message) { Call("showProgressDialog", title, message); }
    public static void hideProgressDialog() { Call("hideProgressDialog"); }
    public static void showWebView(string url) { Call("showWebView", url); }
    public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML) { Call("showEmailComposer", toAddress, subject, text, isHTML); }
    public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML, string attachmentFilePath) { Call("showEmailComposer", toAddress, subject, text, isHTML, attachmentFilePath); }
    public static void showSMSComposer(string text) { Call("showSMSComposer", text); }
    public static void promptToTakePhoto(string name) { Call("promptToTakePhoto", name); }
    public static void promptForPictureFromAlbum(string name) { Call("promptForPictureFromAlbum", name); }
    public static void promptToTakeVideo(string name) { Call("promptToTakeVideo", name); }

    public static bool saveImageToGallery(string pathToPhoto, string title)
    {
        Call("saveImageToGallery", pathToPhoto, title);
        // The plugin saves the image into the device gallery; this stub saves nothing and only
        // reports whether the file exists.
        return File.Exists(pathToPhoto);
    }

    public static void scaleImageAtPath(string pathToImage, float scale) { Call("scaleImageAtPath", pathToImage, scale); }
    public static void initTTS() { Call("initTTS"); }
    public static void teardownTTS() { Call("teardownTTS"); }
    public static void speak(string text) { Call("speak", text); }
    public static void speak(string text, TTSQueueMode queueMode) { Call("speak", text, queueMode); }
    public static void stop() { Call("stop"); }
    public static void playSilence(long durationInMs, TTSQueueMode queueMode) { Call("playSilence", durationInMs, queueMode); }
    public static void setPitch(float pitch) { Call("setPitch", pitch); }
    public static void setSpeechRate(float rate) { Call("setSpeechRate", rate); }
    public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore) { Call("askForReview", launchesUntilPrompt, hoursUntilFirstPrompt, hoursBetweenPrompts, title, message, isAmazonAppStore); }
    public static void askForReviewNow(string title, string message, bool isAmazonAppStore) { Call("askForReviewNow", title, message, isAmazonAppStore); }
    public static void resetAskForReview() { Call("resetAskForReview"); }
}

public enum TTSQueueMode { Flush, Add }
