// Stand-ins for outside services that these machines can't reach: the ad network (AdManager), the
// analytics agent (AnalyticAgent), Facebook (KASocial.Facebook) and the server clock (ServerTime).
// Each logs what it would send; none answers with canned data.
using System;
using UnityEngine;

public enum AdType { FACEBOOK_INT }

public enum AdMode { ALWAYS }

public class AdManager
{
    private static AdManager mInstance = new AdManager();
    private static bool mIsReady = true;

    public static AdManager pInstance { get { return mInstance; } }
    public static bool pIsReady { get { return mIsReady; } set { mIsReady = value; } }

    public void DisplayAd(AdType inType, AdMode inMode)
    {
        Debug.Log("Ad displayed: " + inType + " " + inMode);
    }
}

public class AnalyticAgent
{
    public static void LogEvent(string inEvent, string inValue1, string inValue2, string inValue3)
    {
        Debug.Log("Analytics event: " + inEvent + " " + inValue1 + " " + inValue2 + " " + inValue3);
    }
}

public class KASocial
{
    public class Facebook
    {
        public static void Share(string inMessage, string inLink, string inLinkName, string inCaption, string inDescription, string inPicture)
        {
            Debug.Log("Facebook post: " + string.Join(" | ", new string[] { inMessage, inLink, inLinkName, inCaption, inDescription, inPicture }));
        }
    }
}

public class ServerTime
{
    public static DateTime pCurrentTime { get { return DateTime.Now; } }
}
