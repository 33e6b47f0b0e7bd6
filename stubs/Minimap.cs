// Stand-in for the minimap asset-store package: its canvas controller and map markers.
using UnityEngine;

public class MapCanvasController : MonoBehaviour
{
    public Transform playerTransform;
}

public class MapMarker : MonoBehaviour
{
    public float markerSize;
    public Sprite markerSprite;
}
