using UnityEngine;

/// <summary>
/// The scene's level object; _CheckReadyStatusList holds the objects whose ObStatus it waits for.
/// </summary>
public class CoCommonLevel : MonoBehaviour
{
    public GameObject[] _CheckReadyStatusList;
}
