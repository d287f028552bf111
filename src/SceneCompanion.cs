using UnityEngine;

/// <summary>
/// The companion shown in a scene.
/// </summary>
public class SceneCompanion : MonoBehaviour
{
}
