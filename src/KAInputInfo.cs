/*
 * Declares the serializable data shapes for input settings: InputConfig groups key, touch,
 * joystick, axis and UI button entries with scene and platform groups, and Unity serializes their
 * public fields because each class is marked Serializable.
 */
using UnityEngine;

[System.Serializable]
public class KeyConfig
{
	/// <summary>
	/// Each binding pairs a KeyCode with a separate name string, for a primary key and an alternate
	/// key.
	/// </summary>
	public KeyCode _PrimKey;
	public string _PrimKeyName;
	public KeyCode _AltKey;
	public string _AltKeyName;
	public Values _Values;
}

[System.Serializable]
public class JoystickConfig
{
	public JoyStickPos _StickPos;
	public string _ResourcesPath;
	public string _PrefabName;
	public Values _Values;
	
}

[System.Serializable]
public class TouchConfig
{
	public TouchID[] _Touches;
	public Values _Values;
}

[System.Serializable]
public class InputConfig
{
	public SceneGroup _Scenes;
	public PlatformGroup _Platforms;
	public KeyConfig[] _Keys;
	public TouchConfig[] _Touches;
	public JoystickConfig _Joystick;
	public AxisConfig[] _AxisConf;
	public UIButtonConfig[] _UIConf;
	public Axis _Axis;
}

// The types of the config fields above; no file reads their members.
[System.Serializable]
public class Values
{
}

[System.Serializable]
public class JoyStickPos
{
}

[System.Serializable]
public class TouchID
{
}

[System.Serializable]
public class SceneGroup
{
}

[System.Serializable]
public class PlatformGroup
{
}

[System.Serializable]
public class AxisConfig
{
}

[System.Serializable]
public class UIButtonConfig
{
}

[System.Serializable]
public class Axis
{
}
