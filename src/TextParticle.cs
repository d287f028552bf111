using UnityEngine;

/// <summary>
/// A floating text; OnClosed is called when it closes.
/// </summary>
public class TextParticle : MonoBehaviour
{
    public delegate void OnClosed();
}
