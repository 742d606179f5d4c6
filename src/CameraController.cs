/*
 * Camera component that only stores a start position and level offset bounds.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public Vector3 StartPos { get; set; }
    public Vector2 MinLevelOffset { get; set; }
    public Vector2 MaxLevelOffset { get; set; }
}
