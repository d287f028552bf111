// Stand-in for NGUI, a UI plugin of the game engine that can't be had here: the panel's clip range
// and the grid's cell width, which the companion menu reads to centre a single item.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public Vector4 clipRange;
}

public class UIGrid : MonoBehaviour
{
    public float cellWidth;
}
