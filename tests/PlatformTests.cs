/*
 * Checks small platform helpers: KAEtcetera's forwarding to the Android plugin, whose calls are
 * read from the captured log, a BinaryFormatter round trip of an input configuration, and the
 * CultureInfo wrapper's number constructors and GetCultureInfo.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class PlatformTests
{
    [Fact]
    public void KAEtceteraForwardsToTheAndroidPluginWithTheArgumentsItPassesOn()
    {
        // The temporary file exists, so saving it succeeds. The same path with ".missing" added
        // does not exist and gives false.
        string photo = Path.GetTempFileName();
        bool saved = false, missingSaved = true;
        string log = TestMap.Log(delegate
        {
            KAEtcetera.showWebView("Title", "http://localhost/page");
            KAEtcetera.showWebPage("http://localhost/other", true, "Title");
            KAEtcetera.askForReview(3, 4, 5, "Rate", "Rate us", "com.example.app");
            KAEtcetera.askForReviewNow("Rate", "Now", "com.example.app", true);
            KAEtcetera.showAlert("Hi", "There", "OK", "Cancel");
            KAEtcetera.speak("Hello", TTSQueueMode.Add);
            saved = KAEtcetera.saveImageToGallery(photo, "Photo");
            missingSaved = KAEtcetera.saveImageToGallery(photo + ".missing", "Photo");
        });
        File.Delete(photo);

        Assert.Contains("EtceteraAndroid.showWebView(http://localhost/page)", log);
        // showWebPage is expected to reach the same plugin call as showWebView, with only the URL
        // passed on.
        Assert.Contains("EtceteraAndroid.showWebView(http://localhost/other)", log);
        // The log shows the three numbers and the two texts but not the package name, and ends
        // with False.
        Assert.Contains("EtceteraAndroid.askForReview(3, 4, 5, Rate, Rate us, False)", log);
        // askForReviewNow passes on its flag as True and also drops the package name.
        Assert.Contains("EtceteraAndroid.askForReviewNow(Rate, Now, True)", log);
        Assert.Contains("EtceteraAndroid.showAlert(Hi, There, OK, Cancel)", log);
        Assert.Contains("EtceteraAndroid.speak(Hello, Add)", log);
        Assert.True(saved);
        Assert.False(missingSaved);
        Assert.Equal(string.Empty, KAEtcetera.urbanAirshipGetAPID());
    }

    [Fact]
    public void AnInputConfigIsStoredAndReadBackWithItsValues()
    {
        // Every nested object is filled, so the round trip covers each type in the graph.
        // BinaryFormatter needs each of those types to be marked Serializable.
        KeyConfig key = new KeyConfig();
        key._PrimKeyName = "Jump";
        key._Values = new Values();
        JoystickConfig joystick = new JoystickConfig();
        joystick._PrefabName = "PfJoystick";
        joystick._StickPos = new JoyStickPos();
        InputConfig config = new InputConfig();
        config._Keys = new KeyConfig[] { key };
        config._Touches = new TouchConfig[] { new TouchConfig() };
        config._Touches[0]._Touches = new TouchID[] { new TouchID() };
        config._Joystick = joystick;
        config._AxisConf = new AxisConfig[] { new AxisConfig() };
        config._Axis = new Axis();

        MemoryStream stored = new MemoryStream();
        new BinaryFormatter().Serialize(stored, config);
        stored.Position = 0;
        InputConfig read = (InputConfig)new BinaryFormatter().Deserialize(stored);

        Assert.Equal("Jump", read._Keys[0]._PrimKeyName);
        // _PrimKey is never set, so it comes back as the default KeyCode.None.
        Assert.Equal(KeyCode.None, read._Keys[0]._PrimKey);
        Assert.Equal("PfJoystick", read._Joystick._PrefabName);
        Assert.Single(read._Touches[0]._Touches);
        Assert.Single(read._AxisConf);
    }

    [Fact]
    public void CultureNumbersGiveTheirCultureAndGetCultureInfoAnswersTheCurrentOne()
    {
        // 1033 is the Windows locale id of en-US, with or without the second argument.
        Assert.Equal("en-US", new CultureInfo(1033).Name);
        Assert.Equal("en-US", new CultureInfo(1033, true).Name);
        // The name passed in is not used: the current culture itself is returned.
        Assert.Same(System.Globalization.CultureInfo.CurrentCulture, CultureInfo.GetCultureInfo("fr-FR"));
    }
}
